using System;

namespace C1.Word.Objects
{
	/// <summary>Represents a collection of styles in a RTF document.</summary>
	public class RtfStyleCollection : RtfCollection
	{
		#region Ctors
		internal RtfStyleCollection(RtfDocumentSection owner)
			: base(owner)
		{
			this.Init();
		}
		private void Init()
		{
			_lastTableIndex = 10;
			_lastParagraphIndex = 0;
		}
		#endregion Ctors

		#region Public
		/// <summary>Returns an element in the collection on the specified name.</summary>
		/// <param name="name">The name of retrieved style.</param>
		/// <returns>The specified style.</returns>
		public RtfStyle this[string name]
		{
			get
			{
				string seekingName = name.ToLower();
				RtfStyle partialMatch = null;

				foreach (RtfStyle style in this)
				{
					string currentName = style.Name.ToLower();
					if (seekingName.Equals(currentName))
						return style;

					if (partialMatch == null && (seekingName.Length >= 4 || currentName.Length >= 4))
					{
						if (seekingName.Length >= 4 && currentName.Length >= 4
							&& seekingName.Substring(seekingName.Length - 4).Equals(currentName.Substring(currentName.Length - 4)))
						{
							partialMatch = style;
						}
					}
				}
				return partialMatch;
			}
		}
		#endregion Public

		# region Internal
		internal int NextParagraphStyleId { get { return _lastParagraphIndex; } }
		internal int NextOtherStyleId { get { return _lastTableIndex; } }

		internal RtfStyle FindStyle(string subType, int styleIndex = -1)
		{
			RtfStyle result = null;
			foreach (RtfStyle style in this)
			{
				if (subType.ToLower().Equals(style.StyleTag.ToLower()))
				{
					if (result == null)
						result = style;

					if (styleIndex < 0 || styleIndex == style.StyleId)
						return style;
				}
			}

			if (result == null)
			{
				switch (subType.ToLower())
				{
					case "s":
						result = new RtfParagraphStyle(this);
						break;
					case "ts":
						result = new RtfTableStyle(this);
						break;
				}
			}
			return result;
		}
		
		internal override void ReadRtf(RtfReader reader)
		{
			int rowDepth = reader.Depth;

			while (reader.ReadNextElement(true, false))
			{
				switch (reader.CurrentElementType)
				{
					case RtfTokenKind.Group:
					case RtfTokenKind.IgnorableGroup:
						GroupToken l = (GroupToken)reader.CurrentElement;
						if (rowDepth > reader.Depth && l.Closed)
							return;
						if (!reader.ReadNextElement(false, false))
							continue;

						reader.RepeatNextElement();
						string subType = reader.CurrentControlWord;
						switch (subType)
						{
							case "s":
								RtfParagraphStyle paraStyle = new RtfParagraphStyle(this);
								paraStyle.ReadRtf(reader);
								Add(paraStyle);
								break;
							case "cs":
								RtfCharacterStyle charStyle = new RtfCharacterStyle(this);
								charStyle.ReadRtf(reader);
								Add(charStyle);
								break;
							case "ts":
								RtfTableStyle tableStyle = new RtfTableStyle(this);
								tableStyle.ReadRtf(reader);
								Add(tableStyle);
								break;
							case "ls":
								RtfListStyle listStyle = new RtfListStyle(this);
								listStyle.ReadRtf(reader);
								Add(listStyle);
								break;
							default:
								if (Count == 0)
								{
									RtfParagraphStyle defaultStyle = new RtfParagraphStyle(this);
									defaultStyle.ReadRtf(reader);
									Add(defaultStyle);
								}
								break;
						}
						break;
					case RtfTokenKind.NewLine:
					case RtfTokenKind.Text:
						break;
					default:
						RtfDocumentSection.SkipUnknown(reader);
						break;
				}
			}
		}
		internal override void ReadXml(System.Xml.XmlReader reader)
		{
		}

		internal override void WriteRtf(RtfWriter writer)
		{
			writer.WriteGroupStart();
			writer.WriteControlWord("stylesheet");
			foreach (RtfStyle style in this)
				style.WriteRtf(writer);
			writer.WriteGroupEnd();
		}

		internal override void WriteXml(System.Xml.XmlWriter writer)
		{
			string wordMLNamespaceUri = "http://schemas.microsoft.com/office/word/2003/wordml";

			writer.WriteStartElement("w", "styles", wordMLNamespaceUri);
			writer.WriteStartElement("w", "versionOfBuiltInStylenames", wordMLNamespaceUri);
			writer.WriteAttributeString("w", "val", wordMLNamespaceUri, "4");
			writer.WriteEndElement();

			foreach (RtfStyle style in this)
				style.WriteXml(writer);

			writer.WriteEndElement();
		}

		internal override void ReadText(System.IO.TextReader reader)
		{

		}

		internal override void WriteText(System.IO.TextWriter writer)
		{
		}
		#endregion Internal

		#region Overrides
		/// <summary>
		/// Returns an element in the collection on the specified index.
		/// </summary>
		public new RtfStyle this[int index]
		{
			get
			{
				return (RtfStyle)base[index];
			}
			set
			{
				base[index] = value;
			}
		}
		/// <summary>
		/// Returns a deep copy of this collection.
		/// </summary>
		/// <param name="owner">The owner with validation.</param>
		/// <returns>The deep copy.</returns>
		public override RtfCollection Clone(RtfObject owner)
		{
			if (!(owner is RtfDocumentSection))
				throw new FormatException("The owner is RTF document main section only.");

			RtfStyleCollection newItem = ((RtfDocumentSection)owner).Styles;
			newItem.Clear();
			for (int i = 0; i < this.Count; i++)
			{
				RtfStyle newChild = (RtfStyle)this[i].Clone();
				newItem.Add(newChild);
			}
			return newItem;
		}

		internal override bool ValidateItem(RtfObject item)
		{
			if (!(item is RtfStyle))
				throw new ArgumentException("Collection for only RTF style objects.");

			RtfStyle style = (RtfStyle)item;
			if (style.StyleId < 0)
			{
				if (item is RtfParagraphStyle)
				{
					style.StyleId = _lastParagraphIndex;
					_lastParagraphIndex++;
				}
				else
				{
					style.StyleId = _lastTableIndex;
					_lastTableIndex++;
				}
			}
			return base.ValidateItem(item);
		}

		internal override void Reset()
		{
			base.Reset();
			this.Init();
		}
		#endregion Overrides

        #region Private fields
        private int _lastParagraphIndex;
        private int _lastTableIndex;
        #endregion
    }
}
