using System;
using System.Collections.Generic;
using C1.Util;

namespace C1.Word.Objects
{
	/// <summary>Represents a base RTF table object.</summary>
	public abstract class RtfTableObject : RtfDiagonalObject
	{
		#region Ctors
		internal RtfTableObject(RtfObject owner)
			: base(owner)
		{
			this.Init();
		}
		internal RtfTableObject()
		{
			this.Init();
		}
		private void Init()
		{
		}
		#endregion Ctors

		#region Public
		/// <summary>Gets or sets the alignment style for cell's content of this table.</summary>
		/// <value>The alignment.</value>
		/// <seemalso cref="ContentAlignment" />
		public ContentAlignment Alignment
		{
			get
			{
				return _alignment;
			}
			set
			{
				_alignment = value;
			}
		}
		#endregion Public

		#region Overrides
		internal override void Reset()
		{
			base.Reset();
			this.Init();
		}
		#endregion Overrides

		#region Private fields
		private ContentAlignment _alignment;
		#endregion Private fields
	}

	/// <summary>Represents a RTF table object.</summary>
	public class RtfTable : RtfDiagonalObject, IDocumentContent, IContent
	{
		#region Ctors
		/// <summary>Creates a new table object with specified number of rows and columns.</summary>
		/// <param name="rows">The number of rows.</param>
		/// <param name="cols">The number of columns.</param>
		public RtfTable(int rows, int cols)
		{
			Init();
			_rows = new RtfRowCollection(this);
			for (int i = 0; i < rows; i++)
				_rows.Add(new RtfRow(this.Rows, cols));
			_colCount = cols;
		}

		internal RtfTable(RtfObject owner) : base(owner)
		{
			_rows = new RtfRowCollection(this);
			Init();
		}

		private void Init()
		{
			_colSpaceArr = new List<float>();
			_adjustCellsToFitPage = false;
			_lastHeaderRow = -1;
		}
		#endregion Ctors

		#region Public

		/// <summary>
		/// Gets or sets whether the cells' content will be adjusted to fit the page width.
		/// </summary>
		public bool IsCellsFitPage
		{
			get
			{
				return _adjustCellsToFitPage;
			}
			set
			{
				_adjustCellsToFitPage = value;
			}
		}
		/// <summary>
		/// Gets or sets whether the content of the cells are merged to fit the page width.
		/// </summary>
		public bool IsContentMerge
		{
			get
			{
				return _isContentMerge;
			}
			set
			{
				_isContentMerge = value;
			}
		}
		/// <summary>
		/// Gets the last header row.
		/// </summary>
		public int LastHeaderRow
		{
			get
			{
				return _lastHeaderRow;
			}
			set
			{
				_lastHeaderRow = value;
			}
		}

		/// <summary>Gets a collection of rows in this table.</summary>
		public RtfRowCollection Rows
		{
			get
			{
				return this._rows;
			}
		}

		/// <summary>
		/// Gets the greatest count of columns in all rows.
		/// </summary>
		public int ColumnCount
		{
			get
			{
				return _colCount;
			}
			internal set
			{
				_colCount = value;
			}
		}

		/// <summary>
		/// Gets the cell of this table on the specified position.
		/// </summary>
		/// <param name="row">The index of row to be retrieved.</param>
		/// <param name="col">The index of column to be retrieved.</param>
		/// <returns>The <see cref="RtfCell"/> object to be retrieved.</returns>
		public RtfCell this[int row, int col]
		{
			get
			{
				if (row < this._rows.Count && col < this._rows[row].Cells.Count)
					return this._rows[row].Cells[col];
				return null;
			}
		}

		/// <summary>
		/// Gets or sets the style of this table.
		/// </summary>
		public RtfTableStyle Style
		{
			get
			{
				return this._tableStyle;
			}
			set
			{
				this._tableStyle = value;
			}
		}

		/// <summary>Gets or sets the alignment style for cell's contents of this table.</summary>
		/// <value>The alignment.</value>
		/// <seemalso cref="ContentAlignment" />
		public ContentAlignment Alignment
		{
			get
			{
				return _alignment;
			}
			set
			{
				_alignment = value;
			}
		}
		#endregion Public

		#region Internal
		internal float TableWidth
		{
			get
			{
				return this._totalWidth;
			}
			set
			{
				this._totalWidth = value;
			}
		}
		internal List<float> ColumnEdges
		{
			get
			{
				return _colSpaceArr;
			}
		}
		internal float TableIndent
		{
			get
			{
				return _tableIndent;
			}
			set
			{
				_tableIndent = value;
			}
		}
		internal int NestingLevel
		{
			get
			{
				return 1 + this.CountAncestors(typeof(RtfTable));
			}
		}

		#endregion Internal

		#region Overrides
		internal override void ReadRtf(RtfReader reader)
		{
			_rows.ReadRtf(reader);
			ResolveColumnWidths();
		}

		internal override void WriteRtf(RtfWriter writer)
		{
			writer.WriteGroupStart();
			if (CellOwner != null)
				WriteNestedTableRTF(writer);
			else
				this._rows.WriteRtf(writer);
			writer.WriteGroupEnd();
		}

		internal override void ReadXml(System.Xml.XmlReader reader)
		{
		}
		internal override void WriteXml(System.Xml.XmlWriter writer)
		{
		}
		internal override void ReadText(System.IO.TextReader reader)
		{
		}

		internal override void WriteText(System.IO.TextWriter writer)
		{
			_rows.WriteText(writer);
		}
		/// <summary>
		/// Gets if this table is empty.
		/// </summary>
		public override bool IsEmpty
		{
			get
			{
				return (_rows == null || _rows.Count == 0);
			}
		}
		internal override void Reset()
		{
			base.Reset();
			this._rows.Clear();
			this.Init();
		}

		internal override void RegisterColors(C1WordDocument word)
		{
			if (_tableStyle != null && !string.IsNullOrEmpty(_tableStyle.Name)
				&& !word.DocumentSection.Styles.Contains(_tableStyle))
			{
				_tableStyle.RegisterColors(word);
				word.DocumentSection.Styles.Add(_tableStyle);
			}
			_rows.RegisterColors(word);
			base.RegisterColors(word);
		}

		#endregion Overrides

		#region Private
		internal void ResolveColumnWidths()
		{
			// 1. calculate and normalize width
			List<float> tempSpCollection = new List<float>();
			float detalSpace = 0.25F;
			int rowsCount = this._rows.Count;
			int maxCellsCount = 0;
			for (int i = 0; i < rowsCount; i++)
			{
				int cellsCount = this._rows[i].Cells.Count;
				maxCellsCount = Math.Max(maxCellsCount, cellsCount);
				for (int j = 0; j < cellsCount; j++)
				{
					RtfCell temp = this._rows[i].Cells[j];
					if (temp.StoredMergeType != RtfMergeCellType.HorizontalFirst)
					{
						bool contained = false;
						foreach (float item in tempSpCollection)
						{
							if (Math.Abs(item - temp.RightEdge) < detalSpace)
							{
								contained = true;
								break;
							}
						}
						if (!contained)
							tempSpCollection.Add(temp.RightEdge);
					}
				}
			}

			tempSpCollection.Sort();
			_colCount = maxCellsCount = Math.Max(maxCellsCount, tempSpCollection.Count);
			while (tempSpCollection.Count < maxCellsCount)
				tempSpCollection.Add(tempSpCollection[tempSpCollection.Count - 1]);

			
			for (int i = 0; i < rowsCount; i++)
			{
				RtfRow currentRow = this._rows[i];

				for (int j = this._rows[i].Cells.Count; j < maxCellsCount; j++)
				{
					RtfCell temp = new RtfCell(currentRow.Cells);
					temp.RightEdge = tempSpCollection[j];
					temp.WidthValue = temp.RightEdge - tempSpCollection[j - 1];
					currentRow.Cells.Add(temp);
				}

				//2.merged
				for (int j = 0; j < maxCellsCount; j++)
				{
					RtfCell temp = currentRow.Cells[j];
					RtfMergeCellType CellMergeType = temp.StoredMergeType;

					//1)
					if (temp.IsVisible)
					{
						int startCell = j;
						while (startCell < tempSpCollection.Count && Math.Abs(tempSpCollection[startCell] - temp.RightEdge) >= detalSpace)
						{
							C1WordDocument.Debug(startCell < maxCellsCount);
							startCell++;
						}

						for (int n = j; n < startCell; n++)
							currentRow.Cells.Insert(j + 1, new RtfCell(currentRow.Cells));

						int mergedColumns = startCell - j + 1;
						temp.SetMerged(1, mergedColumns);

						//Adjust width of merged cells
						if (mergedColumns > 1)
						{
							float mergeSpace = currentRow.LeftCellSpacing + currentRow.RightCellSpacing;
							float cellWidth = (temp.WidthValue - mergeSpace * (mergedColumns - 1)) / mergedColumns;
							for (int mc = 0; mc < mergedColumns; ++mc)
							{
								currentRow.Cells[j + mc].WidthValue = cellWidth;
							}
						}
					}

					//2)
					if (CellMergeType == RtfMergeCellType.VerticalPrevious)
					{
						int rowIndex = 1;
						while (!this._rows[i - rowIndex].Cells[j].IsVisible)
						{
							C1WordDocument.Debug(rowIndex < i);
							rowIndex++;
						}

						RtfCell preCell = this._rows[i - rowIndex].Cells[j];
						C1WordDocument.Debug(temp.MergedColumns == preCell.MergedColumns);
						preCell.SetMerged(rowIndex + 1, preCell.MergedColumns);
					}
				}

				// detect of odds
				int MaxIdentical = 0;
				for (int j = 0; j < maxCellsCount; ++j)
				{
					float currCellWidth = currentRow.Cells[j].WidthValue;
					int nIdentical = 0;
					for (int k = 0; k < maxCellsCount; ++k)
					{
						if (k != j && Math.Abs(currCellWidth - currentRow.Cells[k].WidthValue) < detalSpace)
							++nIdentical;
					}
					MaxIdentical = Math.Max(nIdentical, MaxIdentical);
				}
				for (int cell = 0; cell < maxCellsCount; ++cell)
				{
					RtfCell cur = currentRow.Cells[cell];
					float curWidth = cur.WidthValue;
					int nIdentical = 0;
					int nMergeCell = 0;
					for (int k = 0; k < maxCellsCount; ++k)
					{
						if (k != cell)
						{
							if (currentRow.Cells[k].IsWidthSet)
                                ++nMergeCell;
							else if (Math.Abs(curWidth - currentRow.Cells[k].WidthValue) < detalSpace)
								++nIdentical;
						}
					}

					if (nIdentical > maxCellsCount / 2)
						continue;

					if (nMergeCell != maxCellsCount - 1)
					{
						if (nIdentical == 0 || nIdentical < MaxIdentical)
                            cur.Width = curWidth;
                    }
				}
			}
		}

		internal void ReadNestedRows(RtfReader reader)
		{
			int depth = reader.Depth;
			do
			{
				RtfRow row = new RtfRow(this._rows);
				bool isRowParsed = true;
				int nestrowGroupdepth = int.MaxValue;
				while (isRowParsed)
				{
					if (reader.CurrentControlWord == "nestrow" || reader.Depth >= nestrowGroupdepth || reader.IsContent)
					{
						if (!reader.ReadNextElement(false, false))
							return;	// Table end
						continue;
					}

					if (reader.CurrentControlWord == "nonesttables")
					{
						nestrowGroupdepth = reader.Depth;
						if (reader.ReadNextElement(false, false))
							continue;
						return;
					}

					int temp = reader.Position;
					nestrowGroupdepth = int.MaxValue;
					RtfCell newCell = new RtfCell(row.Cells);
					newCell.ParseRtf(reader);

					switch (reader.CurrentElementType)
					{
						case RtfTokenKind.ControlWord:
							switch (reader.CurrentControlWord)
							{
								case "row":
								case "trowd":
									isRowParsed = false;
									break;

								case "nesttableprops":
									while (reader.CurrentControlWord == "nesttableprops" || reader.CurrentControlWord == "trowd")
										reader.ReadNextElement(false, false);
									reader.RepeatNextElement();
									isRowParsed = false;
									break;

								case "nestcell":
									row.Cells.Add(newCell);
									reader.ReadNextElement(false, false);
									break;

								case "cell":
									reader.ReadElementAt(temp);
									return;

								default:
									if (reader.Depth < depth)
										return;
									else
										break;
							}
							break;

						default:
							break;
					}
				}

				int rowNestingLevel = row.NestingLevel;
				row.ReadRtf(reader);
				if (rowNestingLevel > 0)
					this._rows.Add(row);

				if (depth < reader.Depth || !reader.ReadNextElement(false, false))
					return;

			} while (reader.IsBlankText || reader.IsClosingGroup || reader.CurrentControlWord == "trowd" || reader.CurrentControlWord == "nestrow");

			reader.RepeatNextElement();
		}
        private void WriteNestedTableRTF(RtfWriter writer)
        {
            foreach (RtfRow row in this.Rows)
            {
                for (int j = 0; j < row.Cells.Count; )
                {
                    RtfCell cell = row.Cells[j];
                    cell.WriteRtfContent(writer);
                    if (!cell.IsVisible)
                    {
                        cell = cell.MergedCell;
                    }
                    j += Math.Max(cell.MergedColumns, 1);
                }
                writer.WriteIgnorableGroupStart();
                writer.WriteControlWord("nesttableprops");
                row.WriteRtf(writer);
                writer.WriteGroupEnd();
                writer.WriteGroupStart();
                writer.WriteControlWord("nonesttables");
                writer.WriteControlWord("par");
                writer.WriteGroupEnd();
            }
            RtfInnerContent cellOwner = Owner as RtfInnerContent;
            if (cellOwner != null && cellOwner.GetNextContent(this) == null)
            {
                writer.WriteControlWord("pard");
                writer.WriteControlWord("intbl");
                int cellDepth = Owner.CountAncestors(typeof(RtfCell));
                if (cellDepth > 1)
                    writer.WriteControlWordValue("", cellDepth);
                writer.WriteEmptyText();
            }
        }
        #endregion Private

		#region Private fields
		private RtfRowCollection _rows;
		private RtfTableStyle _tableStyle;
		private ContentAlignment _alignment;
		private bool _adjustCellsToFitPage;
		private bool _isContentMerge;
		private int _lastHeaderRow;
		private int _colCount;
		private float _tableIndent;
		private float _totalWidth;
		private List<float> _colSpaceArr;
		#endregion Private fields
    }
}
