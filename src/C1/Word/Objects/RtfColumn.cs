using System;
using System.IO;
using System.Xml;

namespace C1.Word.Objects
{
	/// <summary>
	/// Represents the collection of text columns of an <see cref="RtfSection"/>.
	/// </summary>
	public class RtfColumnCollection : RtfCollection
	{
		internal RtfColumnCollection(RtfSection owner)
			: base(owner)
		{
		}

		/// <summary>
		/// Gets or sets the column at the specified index.
		/// </summary>
		/// <param name="index">Index of the column.</param>
		public new RtfColumn this[int index]
		{
			get { return (RtfColumn)base[index]; }
			set { base[index] = value; }
		}

		/// <summary>
		/// Removes all columns from this collection and copies the columns of this collection into the owner's collection.
		/// </summary>
		/// <param name="owner">The section that receives the copies.</param>
		/// <returns>The column collection of <paramref name="owner"/>.</returns>
		public override RtfCollection Clone(RtfObject owner)
		{
			if (!(owner is RtfSection))
				throw new FormatException("The owner is RTF section only.");
			RtfColumnCollection list = ((RtfSection)owner).Columns;
			list.Clear();
			for (int i = 0; i < Count; i++)
				list.Add(this[i].Clone());
			return list;
		}

		// reads \colsN and the \colsx, \colno, \colw, \colsr words that follow it
		internal override void ReadRtf(RtfReader reader)
		{
			Clear();
			int count = ((ValuedControlWordToken)reader.CurrentElement).Value;
			for (int i = 0; i < count; i++)
				Add(new RtfColumn());
			int index = 0;
			while (reader.ReadNextElement(false, false))
			{
				ValuedControlWordToken token = reader.CurrentElement as ValuedControlWordToken;
				if (token == null && reader.IsBlankText)
					continue;
				switch (token == null ? "" : reader.CurrentControlWord)
				{
					case "colsx":
						((RtfSection)Owner).ColumnSpacing = token.Value / 20f;
						break;
					case "colno":
						index = token.Value - 1;
						break;
					case "colw":
						if (index >= 0 && index < Count)
							this[index].Width = token.Value / 20f;
						break;
					case "colsr":
						if (index >= 0 && index < Count)
							this[index].RightSpacing = token.Value / 20f;
						break;
					default:
						reader.RepeatNextElement();
						return;
				}
			}
		}

		internal override void WriteRtf(RtfWriter writer)
		{
			writer.WriteControlWordValue("cols", Count);
			writer.WriteControlWordValue("colsx", ((RtfSection)Owner).ColumnSpacing);
			for (int i = 0; i < Count; i++)
			{
				RtfColumn column = this[i];
				if (column.Width < 0)
					continue;
				writer.WriteControlWordValue("colno", i + 1);
				writer.WriteControlWordValue("colw", column.Width);
				writer.WriteControlWordValue("colsr", column.RightSpacing);
			}
		}

		internal override void ReadXml(XmlReader reader)
		{
		}

		internal override void WriteXml(XmlWriter writer)
		{
		}

		internal override void ReadText(TextReader reader)
		{
		}

		internal override void WriteText(TextWriter writer)
		{
		}
	}

	/// <summary>
	/// Represents a text column of a section.
	/// </summary>
	public class RtfColumn : RtfObject
	{
		private float _width = -1;
		private float _rightSpacing;

		/// <summary>
		/// Initializes a new instance of the <see cref="RtfColumn"/> class with an automatic width.
		/// </summary>
		public RtfColumn()
		{
		}

		/// <summary>
		/// Gets or sets the width of the column, in points; -1 means an automatic (equal) width.
		/// </summary>
		public float Width
		{
			get { return _width; }
			set { _width = value; }
		}

		/// <summary>
		/// Gets or sets the space between this column and the next one, in points.
		/// </summary>
		public float RightSpacing
		{
			get { return _rightSpacing; }
			set { _rightSpacing = value; }
		}

		internal override void ReadRtf(RtfReader reader)
		{
		}

		internal override void WriteRtf(RtfWriter writer)
		{
		}

		internal override void ReadXml(XmlReader reader)
		{
		}

		internal override void WriteXml(XmlWriter writer)
		{
		}

		internal override void ReadText(TextReader reader)
		{
		}

		internal override void WriteText(TextWriter writer)
		{
		}
	}
}
