using System.IO;
using C1.Util;

namespace C1.Word.Objects
{
	/// <summary>
	/// Represents a row of an <see cref="RtfTable"/>.
	/// </summary>
	/// <remarks>
	/// A cell spans <see cref="LeftCellSpacing"/> + its width + <see cref="RightCellSpacing"/>;
	/// the first cell starts at <see cref="LeftCellPadding"/> (plus the table indent).
	/// </remarks>
	public class RtfRow : RtfTableObject
	{
		#region Ctors
		/// <summary>
		/// Creates a new row without cells for a table.
		/// </summary>
		/// <param name="owner">The row collection of the table.</param>
		public RtfRow(RtfRowCollection owner)
			: base(owner)
		{
			_cells = new RtfCellCollection(this);
		}

		/// <summary>
		/// Creates a new row with the specified number of cells for a table.
		/// </summary>
		/// <param name="owner">The row collection of the table.</param>
		/// <param name="cellCount">The number of cells.</param>
		public RtfRow(RtfRowCollection owner, int cellCount)
			: this(owner)
		{
			for (int i = 0; i < cellCount; i++)
				_cells.Add(new RtfCell(_cells));
		}
		#endregion Ctors

		#region Public
		/// <summary>Gets the cells of this row.</summary>
		public RtfCellCollection Cells
		{
			get { return _cells; }
		}

		/// <summary>Gets the index of this row in its table.</summary>
		public int Index
		{
			get { return ((RtfCollection)Owner).IndexOf(this); }
		}

		/// <summary>Gets the table of this row.</summary>
		public RtfTable OwnerTable
		{
			get { return Owner == null ? null : Owner.Owner as RtfTable; }
		}

		/// <summary>Gets or sets the height of the row, in points (0: automatic, negative: exact).</summary>
		public float Height
		{
			get { return _height; }
			set { _height = value; }
		}

		/// <summary>Gets or sets the width of the row in percent of the available width (100 by default).</summary>
		public float WidthPercent
		{
			get { return _widthPercent; }
			set { _widthPercent = value; }
		}

		/// <summary>Gets or sets the space between the left edge of a cell and its content, in points.</summary>
		public float LeftCellSpacing
		{
			get { return _leftSpacing; }
			set { _leftSpacing = value; }
		}

		/// <summary>Gets or sets the space between the top edge of a cell and its content, in points.</summary>
		public float TopCellSpacing
		{
			get { return _topSpacing; }
			set { _topSpacing = value; }
		}

		/// <summary>Gets or sets the space between the right edge of a cell and its content, in points.</summary>
		public float RightCellSpacing
		{
			get { return _rightSpacing; }
			set { _rightSpacing = value; }
		}

		/// <summary>Gets or sets the space between the bottom edge of a cell and its content, in points.</summary>
		public float BottomCellSpacing
		{
			get { return _bottomSpacing; }
			set { _bottomSpacing = value; }
		}

		/// <summary>Gets or sets the position of the left edge of the first cell, in points.</summary>
		public float LeftCellPadding
		{
			get { return _leftPadding; }
			set { _leftPadding = value; }
		}
		#endregion Public

		#region Internal
		// the number of \cell (\nestcell) words read for this row; a row without any is dropped
		internal int NestingLevel
		{
			get { return _cellsRead; }
			set { _cellsRead = value; }
		}

		// sets the right edge of each cell (RTF \cellx) from the widths and the spacing
		internal void Calculate(C1WordDocument document)
		{
			RtfTable table = OwnerTable;
			float x = _leftPadding + (table != null ? table.TableIndent : 0f);
			float scale = 1f;
			if (table != null && table.IsCellsFitPage)
			{
				float widths = 0f;
				foreach (RtfCell cell in _cells)
					widths += cell.WidthValue;
				RtfSection section = SectionOwner ?? document.CurrentSection;
				float room = section.ClientRectangle.Width * _widthPercent / 100f - x - _cells.Count * (_leftSpacing + _rightSpacing);
				if (widths > 0f && room > 0f)
					scale = room / widths;
			}
			foreach (RtfCell cell in _cells)
			{
				x += _leftSpacing + cell.WidthValue * scale + _rightSpacing;
				cell.RightEdge = x;
			}
		}

		// reads one row property word (\tr...)
		internal bool ReadRtfProperty(RtfReader reader)
		{
			if (ReadFillingColor(reader, "tr") || ReadShadingPattern(reader, "tr"))
				return true;
			ValuedControlWordToken token = reader.CurrentElement as ValuedControlWordToken;
			float value = token != null ? token.Value / 20f : 0f;
			switch (reader.CurrentControlWord)
			{
				case "trbrdrt":
				case "trbrdrl":
				case "trbrdrb":
				case "trbrdrr":
				case "trbrdrh":
				case "trbrdrv":
					ReadBorderSide(reader, reader.CurrentControlWord);
					return true;
				case "trql":
					Alignment = ContentAlignment.TopLeft;
					return true;
				case "trqc":
					Alignment = ContentAlignment.TopCenter;
					return true;
				case "trqr":
					Alignment = ContentAlignment.TopRight;
					return true;
				case "trgaph":
					_leftSpacing = _rightSpacing = value;
					return true;
				case "trleft":
					_leftPadding = value;
					return true;
				case "trrh":
					_height = value;
					return true;
				case "trpaddl":
					_leftSpacing = value;
					return true;
				case "trpaddt":
					_topSpacing = value;
					return true;
				case "trpaddr":
					_rightSpacing = value;
					return true;
				case "trpaddb":
					_bottomSpacing = value;
					return true;
				case "trftsWidth":
					_widthInPercent = token != null && token.Value == 2;
					return true;
				case "trwWidth":
					if (_widthInPercent)
						_widthPercent = token.Value / 50f;
					return true;
			}
			return false;
		}

		internal void WriteCellSpacing(RtfWriter writer)
		{
			writer.WriteControlWordValue("trpaddl", _leftSpacing);
			writer.WriteControlWordValue("trpaddt", _topSpacing);
			writer.WriteControlWordValue("trpaddr", _rightSpacing);
			writer.WriteControlWordValue("trpaddb", _bottomSpacing);
			writer.WriteControlWordValue("trpaddfl", 3);
			writer.WriteControlWordValue("trpaddft", 3);
			writer.WriteControlWordValue("trpaddfr", 3);
			writer.WriteControlWordValue("trpaddfb", 3);
		}
		#endregion Internal

		#region Overrides
		// reads \trowd, the row properties, the cell definitions and contents, up to \row (\nestrow)
		internal override void ReadRtf(RtfReader reader)
		{
			int depth = reader.Depth;
			while (reader.ReadNextElement(false, false))
			{
				string word = reader.CurrentControlWord;
				if (word == "row" || word == "nestrow")
					return;
				if (word.StartsWith("cl") || word == "cellx")
				{
					_cells.ReadRtf(reader);
					break;
				}
				if (!ReadRtfProperty(reader))
					RtfDocumentSection.SkipUnknown(reader);
			}

			// the width of a cell is what its edges leave after the spacing
			float left = _leftPadding;
			foreach (RtfCell cell in _cells)
			{
				if (cell.RightEdge < 0f)
					continue;
				cell.WidthValue = cell.RightEdge - left - _leftSpacing - _rightSpacing;
				left = cell.RightEdge;
			}

			// the definitions may be repeated before the word that ends the row
			while (reader.CurrentControlWord != "row" && reader.CurrentControlWord != "nestrow")
			{
				if ((reader.IsClosingGroup && reader.Depth < depth) || !reader.ReadNextElement(false, false))
					return;
			}
		}

		internal override void WriteRtf(RtfWriter writer)
		{
			Calculate(Document);
			RtfTable table = OwnerTable;
			writer.WriteControlWord("trowd");
			writer.WriteControlWordValue("trleft", _leftPadding + (table != null ? table.TableIndent : 0f));
			switch (Alignment)
			{
				case ContentAlignment.TopLeft:
				case ContentAlignment.MiddleLeft:
				case ContentAlignment.BottomLeft:
					writer.WriteControlWord("trql");
					break;
				case ContentAlignment.TopCenter:
				case ContentAlignment.MiddleCenter:
				case ContentAlignment.BottomCenter:
					writer.WriteControlWord("trqc");
					break;
				case ContentAlignment.TopRight:
				case ContentAlignment.MiddleRight:
				case ContentAlignment.BottomRight:
					writer.WriteControlWord("trqr");
					break;
			}
			if (_height != 0f)
				writer.WriteControlWordValue("trrh", _height);
			if (_widthPercent != 100f)
			{
				writer.WriteControlWordValue("trftsWidth", 2);
				writer.WriteControlWordValue("trwWidth", (int)System.Math.Round(_widthPercent * 50f));
			}
			WriteBorderSide(writer, "trbrdrt");
			WriteBorderSide(writer, "trbrdrl");
			WriteBorderSide(writer, "trbrdrb");
			WriteBorderSide(writer, "trbrdrr");
			WriteBorderSide(writer, "trbrdrh");
			WriteBorderSide(writer, "trbrdrv");
			WriteCellSpacing(writer);
			WritePattern(writer, "tr");
			WriteFilling(writer, "tr");

			foreach (RtfCell cell in _cells)
				cell.WriteRtf(writer);

			// a nested table has written the cell contents before its row definition
			if (table != null && table.CellOwner != null)
			{
				writer.WriteControlWord("nestrow");
				return;
			}
			foreach (RtfCell cell in _cells)
				cell.WriteRtfContent(writer);
			writer.WriteControlWord("row");
		}

		internal override void ReadText(TextReader reader)
		{
		}

		// the cells separated by tabs, one line per row
		internal override void WriteText(TextWriter writer)
		{
			for (int i = 0; i < _cells.Count; i++)
			{
				if (i > 0)
					writer.Write('\t');
				StringWriter cellText = new StringWriter();
				_cells[i].WriteText(cellText);
				writer.Write(cellText.ToString().Trim('\r', '\n'));
			}
			writer.WriteLine();
		}

		/// <summary>
		/// Creates a copy of this row with copies of its cells.
		/// </summary>
		/// <returns>The new row.</returns>
		public override RtfObject Clone()
		{
			RtfRow row = (RtfRow)base.Clone();
			row._cells = new RtfCellCollection(row);
			_cells.Clone(row);
			return row;
		}

		internal override void RegisterColors(C1WordDocument document)
		{
			_cells.RegisterColors(document);
			base.RegisterColors(document);
		}
		#endregion Overrides

		#region Private fields
		private RtfCellCollection _cells;
		private int _cellsRead;
		private float _height;
		private float _widthPercent = 100f;
		private bool _widthInPercent;
		private float _leftSpacing;
		private float _topSpacing;
		private float _rightSpacing;
		private float _bottomSpacing;
		private float _leftPadding;
		#endregion Private fields
	}
}
