using System;
using System.Drawing;
using System.Xml;
using System.IO;
using C1.Util;
using ContentAlignment = C1.Util.ContentAlignment;

namespace C1.Word.Objects
{
    /// <summary>
    /// Represents the RTF cell of <see cref="RtfTable"/>.
    /// </summary>
    public class RtfCell : RtfTableObject
    {
        #region Fields and properties

        private CellFlags               _flags;
        private RtfInnerContent         _rtfContent;
        private float                   _width = 112;
        private float                   _right = -1;
        private float                   _leftPadding = 0;
        private float                   _topPadding = 0;
        private float                   _rightPadding = 0f;
        private float                   _bottomPadding = 0f;
        private RtfTextFlow             _textFlow = RtfTextFlow.LeftToRight;
        private int                     _rows = 1;
        private int                     _columns = 1;
        private RtfCell                 _mergedCell = null;
        private RtfMergeCellType        _merge = RtfMergeCellType.None;
        /// <summary>
        /// Gets index.
        /// </summary>
        public int Index
        {
            get { return Row.Cells.IndexOf(this); }
        }
        /// <summary>
        /// Gets RTF contents.
        /// </summary>
        public RtfInnerContent Content
        {
            get
            {
                if (_rtfContent == null)
                    _rtfContent = new RtfInnerContent(this);
                return _rtfContent;
            }
        }
        /// <summary>
        /// Gets height of cell.
        /// </summary>
        public float Height
        {
            get
            {
                if (_mergedCell != null)
                    return 0;

                float result = Row.Height;
                if (_rows > 1)
                {
                    int index = Row.Index;
                    RtfTable table = Table;
                    for (int i = 1; i < _rows; i++)
                    {
                        RtfRow row = table.Rows[index + i];
                        result += row.TopCellSpacing + row.Height + row.BottomCellSpacing;
                    }
                }
                return result;
            }
        }
        /// <summary>
        /// Gets or sets width of cell.
        /// </summary>
        public float Width
        {
            get
            {
                if (_mergedCell != null)
                    return 0;

                if (_columns <= 1)
                    return _width;

                RtfRow row = Row;
                int index = Index;
                float width = _width;
                for (int i = 1; i < _columns; i++)
                {
                    RtfCell cell = row.Cells[index + i];
                    width += row.LeftCellSpacing + cell._width + row.RightCellSpacing;
                }
                return width;
            }
            set
            {
                _flags |= CellFlags.WidthSet;
                _width = value;
            }
        }
        /// <summary>
        /// Gets right position of cell.
        /// </summary>
        public float Right
        {
            get
            {
                if (_right < 0)
                {
                    var document = this.Document;
                    if (document != null)
                        Row.Calculate(document);
                }
                return _right;
            }
        }
        /// <summary>
        /// Gets or sets left padding of cell.
        /// </summary>
        public float LeftPadding { get { return _leftPadding; } set { _leftPadding = value; } }
        /// <summary>
        /// Gets or sets top padding of cell.
        /// </summary>
        public float TopPadding { get { return _topPadding; } set { _topPadding = value; } }
        /// <summary>
        /// Gets or sets right padding of cell.
        /// </summary>
        public float RightPadding { get { return _rightPadding; } set { _rightPadding = value; } }
        /// <summary>
        /// Gets or sets bottom padding of cell.
        /// </summary>
        public float BottomPadding { get { return _bottomPadding; } set { _bottomPadding = value; } }
        /// <summary>
        /// Gets or sets the flow direction of text in cell.
        /// </summary>
        public RtfTextFlow TextFlow { get { return _textFlow; } set { _textFlow = value; } }
        /// <summary>
        /// Gets type of merge of cell.
        /// </summary>
        public RtfMergeCellType Merge
        {
            get
            {
                if (_mergedCell == null)
                {
                    if (_rows > 1 && _columns > 1)
                        return RtfMergeCellType.BothFirst;
                    else if (_columns > 1)
                        return RtfMergeCellType.HorizontalFirst;
                    else if (_rows > 1)
                        return RtfMergeCellType.VerticalFirst;
                    else
                        return RtfMergeCellType.None;
                }
                else
                {
                    if (_mergedCell._rows > 1 && _mergedCell._columns > 1)
                        return RtfMergeCellType.BothPrevious;
                    else if (_mergedCell._columns > 1)
                        return RtfMergeCellType.HorizontalPrevious;
                    else if (_mergedCell._rows > 1)
                        return RtfMergeCellType.VerticalPrevious;
                    else
                        throw new FormatException("Incorrect merged cell.");
                }
            }
        }
        /// <summary>
        /// Gets merged cell.
        /// </summary>
        public RtfCell MergedCell { get { return _mergedCell; } }
        /// <summary>
        /// Gets whether cell is visible.
        /// </summary>
        public bool IsVisible { get { return _mergedCell == null; } }
        /// <summary>
        /// Gets whether is merged.
        /// </summary>
        public bool IsMerged { get { return _rows > 1 || _columns > 1; } }
        /// <summary>
        /// Gets number of rows.
        /// </summary>
        public int MergedRows { get { return _rows; } }
        /// <summary>
        /// Gets number of columns.
        /// </summary>
        public int MergedColumns { get { return _columns; } }
        /// <summary>
        /// Gets row of cell.
        /// </summary>
        public RtfRow Row
        {
            get { return Owner.Owner as RtfRow; }
        }
        internal RtfTable Table
        {
            get
            {
                if (Row == null)
                    return null;
                return Row.Owner.Owner as RtfTable; 
            }
        }
        internal bool IsWidthSet { get { return (_flags & CellFlags.WidthSet) != 0; } }
        internal float WidthValue { get { return _width; } set { _width = value; } }
        internal float RightEdge { get { return _right; } set { _right = value; } }
        internal RtfMergeCellType StoredMergeType { get { return _merge; } }
        #endregion
        #region Constructor

        internal RtfCell(RtfCellCollection parent) : base(parent)
        {
            Initialize();
        }

        private void Initialize()
        {
            _textFlow = RtfTextFlow.LeftToRight;
            _merge = RtfMergeCellType.None;
            _rows = _columns = 1;
            _width = 112;
            _right = -1;
        }

        #endregion
        #region Methods

        /// <summary>
        /// Creates merged cell.
        /// </summary>
        /// <param name="rows">Count of rows.</param>
        /// <param name="cols">Count of columns.</param>
        /// <returns>True if successed.</returns>
        public bool SetMerged(int rows, int cols)
        {
            return ApplyMerge(rows, cols, false);
        }

        internal float GetContentWidth()
        {
            int index = Index;
            RtfRow row = Row;
            return this.RightEdge - (index == 0 ? row.LeftCellPadding : row.Cells[index - 1].RightEdge) -
                row.LeftCellSpacing - LeftBorderWidth - RightBorderWidth - row.RightCellSpacing;
        }

        internal bool ApplyMerge(int rows, int cols, bool insertNewCells)
        {
            if (!IsVisible)
                return false;

            rows = Math.Max(1, rows);
            cols = Math.Max(1, cols);

            int ri = this.Row.Index;
            int ci = this.Index;

            if (IsMerged)
            {
                for (int row = 0; row < _rows; row++)
                    for (int col = 0; col < _columns; col++)
                        if (!(row == 0 && col == 0))
                        {
                            RtfCell cell = Table[ri + row, ci + col];
                            if (cell != null)
                                RemoveMergeCell(cell);
                        }
            }

            for (int row = 0; row < rows; row++)
                for (int col = 0; col < cols; col++)
                    if (row != 0 || col != 0)
                    {
                        RtfCell cell = Table[ri + row, ci + col];
                        RtfRow targetRow = Table.Rows[ri + row];
                        if (insertNewCells)
                        {
                            bool isNew = cell == null || cell.IsVisible;
                            if (isNew)
                            {
                                cell = new RtfCell(targetRow.Cells);
                                cell.WidthValue = 0f;
                                targetRow.Cells.Insert(ci + col, cell);
                            }
                        }
                        CopyBorders(cell, col > 0, row > 0);
                    }

            _merge = RtfMergeCellType.None;
            _rows = rows;
            _columns = cols;
            return true;
        }

        private void CopyBorders(RtfCell cell, bool right, bool bottom)
        {
            if (right && cell.RightBorderWidth > 0)
            {
                RightBorderStyle = cell.RightBorderStyle;
                RightBorderWidth = cell.RightBorderWidth;
                RightBorderColor = cell.RightBorderColor;
            }
            if (bottom && cell.BottomBorderWidth > 0)
            {
                BottomBorderStyle = cell.BottomBorderStyle;
                BottomBorderWidth = cell.BottomBorderWidth;
                BottomBorderColor = cell.BottomBorderColor;                
            }
            if (bottom)
                cell.WidthValue = WidthValue;

            RtfTable rtfTable = Table;
            bool isContentMerge = rtfTable != null && rtfTable.IsContentMerge;
            if (isContentMerge)
                foreach (RtfObject obj in cell.Content)
                {
                    if (Content.Count > 0)
                        Content.Add(new RtfLineBreak());
                    Content.Add(obj);
                }

            cell._merge = RtfMergeCellType.None;
            cell._mergedCell = this;
        }

        private void RemoveMergeCell(RtfCell cell)
        {
            cell._mergedCell = null;
        }
        
        internal void ParseRtf(RtfReader reader)
        {
            int level = reader.Depth;
            Type typeObject = null;
            bool isNeedAddObject = false;
            string groupName = String.Empty;
            do
            {
                switch (reader.CurrentElementType)
                {
                    case RtfTokenKind.Text:
                        if (reader.CurrentText != "")
                        {
                            reader.RepeatNextElement();
                            isNeedAddObject = true;
                        }
                        break;
                    case RtfTokenKind.ControlWord:
                    {
                        switch (reader.CurrentControlWord)
                        {
                            case "sectd":
                            case "trowd":
                            case "row":
                            case "nesttableprops":
                            case "nonesttables":
                                reader.RepeatNextElement();
                                return;
                            case "nestcell":
                            case "cell":
                                if (Row != null)
                                    Row.NestingLevel++;
                                return;
                            case "listtext":
                                Document.AssertDocumnetNotEmpty();
                                typeObject = typeof(RtfListText);
                                isNeedAddObject = true;
                                break;
                            case "pard":
                                Document.AssertDocumnetNotEmpty();
                                typeObject = typeof(RtfParagraph);
                                isNeedAddObject = true;
                                break;
                            case "field":
                                RtfField absField = RtfField.ReadField(reader, Content.Owner);
                                if (absField != null)
                                    Content.Add(absField);
                                break;
                            default:
                                isNeedAddObject = !groupName.Equals(reader.CurrentControlWord);
                                if (isNeedAddObject)
                                {
                                    groupName = reader.CurrentControlWord;
                                    reader.RepeatNextElement();
                                }
                                else
                                {
                                    reader.RepeatNextElement();
                                    return;
                                }
                                break;
                        }
                        break;
                    }
                    case RtfTokenKind.ValuedControlWord:
                        reader.RepeatNextElement();
                        isNeedAddObject = true;
                        break;
                    case RtfTokenKind.Group:
                    case RtfTokenKind.IgnorableGroup:
                        if (level >= reader.Depth)
                            continue;
                        else
                            return;
                    case RtfTokenKind.NewLine:
                        continue;
                    default:
                        RtfDocumentSection.SkipUnknown(reader);
                        continue;
                }

                if (isNeedAddObject)
                {
                    int temp = reader.Position;
                    RtfParagraph rtfParagraph = null;
                    if (typeObject == typeof(RtfListText))
                        rtfParagraph = new RtfListText(this);
                    else
                        rtfParagraph = new RtfParagraph(this);
                    rtfParagraph.ReadRtf(reader);
                    if (rtfParagraph.CellDepth > Table.NestingLevel)
                    {
                        reader.ReadElementAt(temp);
                        RtfTable rtfTable = new RtfTable(Content);
                        rtfTable.ReadNestedRows(reader);
                        Content.Add(rtfTable);
                    }
                    else if (typeObject != null)
                        Content.Add(rtfParagraph);
                    else
                    {
                        foreach (RtfObject obj in rtfParagraph.Content)
                            Content.Add(obj);
                    }
                    typeObject = null;
                    isNeedAddObject = false;
                }
            } while (reader.ReadNextElement(false, false));
        }

        internal void WriteRtfContent(RtfWriter writer)
        {
            if (_rtfContent != null)
            {
                if(_mergedCell == null)
                {
                    if (_rtfContent.Count == 1 && _rtfContent[0] is RtfString)
                    {
                        writer.WriteControlWord("pard");
                        writer.WriteControlWord("intbl");
                        writer.WriteControlWord("");
                        switch (Alignment)
                        {
                            case ContentAlignment.TopLeft:
                            case ContentAlignment.MiddleLeft:
                            case ContentAlignment.BottomLeft:
                                writer.WriteControlWord("ql");
                                break;
                            case ContentAlignment.TopCenter:
                            case ContentAlignment.MiddleCenter:
                            case ContentAlignment.BottomCenter:
                                writer.WriteControlWord("qc");
                                break;
                            case ContentAlignment.TopRight:
                            case ContentAlignment.MiddleRight:
                            case ContentAlignment.BottomRight:
                                writer.WriteControlWord("qr");
                                break; 
                        }
                    }

                    _rtfContent.WriteRtf(writer);
                }
            }

            if (CellOwner != null)
                writer.WriteControlWord("nestcell");
            else
                writer.WriteControlWord("cell");
        }

        internal bool TryReadCellProperty(RtfReader reader)
        {
            if (this.ReadFillingColor(reader, "cl"))
                return true;
            if (this.ReadShadingPattern(reader, "cl"))
                return true;

            ValuedControlWordToken token = reader.CurrentElement as ValuedControlWordToken;
            if (token != null)
                switch (reader.CurrentControlWord)
                {
                    case "clftsWidth":
                    case "clpadfl":
                    case "clpadft":
                    case "clpadfr":
                    case "clpadfb":
                        return true;
                    case "clwWidth":
                        WidthValue = token.Value / 20f;
                        return true;
                    case "clcbpat":
                        return true;
                    case "clpadl":
                        _leftPadding = token.Value / 20f;
                        return true;
                    case "clpadt":
                        _topPadding = token.Value / 20f;
                        return true;
                    case "clpadr":
                        _rightPadding = token.Value / 20f;
                        return true;
                    case "clpadb":
                        _bottomPadding = token.Value / 20f;
                        return true;
                    default:
                        return false;
                }

            if (reader.CurrentElement is ControlWordToken)
                switch (reader.CurrentControlWord)
                {
                    case "clmgf":
                        _merge = RtfMergeCellType.HorizontalFirst;
                        return true;
                    case "clvmgf":
                        _merge = RtfMergeCellType.VerticalFirst;
                        return true;
                    case "clmrg":
                        _merge = RtfMergeCellType.HorizontalPrevious;
                        return true;
                    case "clvmrg":
                        _merge = RtfMergeCellType.VerticalPrevious;
                        return true;
                    case "clvertalt":
                        switch (Alignment)
                        {
                            case ContentAlignment.MiddleLeft:
                            case ContentAlignment.BottomLeft:
                                Alignment = ContentAlignment.TopLeft;
                                break;
                            case ContentAlignment.MiddleCenter:
                            case ContentAlignment.BottomCenter:
                                Alignment = ContentAlignment.TopCenter;
                                break;
                            case ContentAlignment.MiddleRight:
                            case ContentAlignment.BottomRight:
                                Alignment = ContentAlignment.TopRight;
                                break;
                        }
                        return true;
                    case "clvertalc":
                        switch (Alignment)
                        {
                            case ContentAlignment.TopLeft:
                            case ContentAlignment.BottomLeft:
                                Alignment = ContentAlignment.MiddleLeft;
                                break;
                            case ContentAlignment.TopCenter:
                            case ContentAlignment.BottomCenter:
                                Alignment = ContentAlignment.MiddleCenter;
                                break;
                            case ContentAlignment.TopRight:
                            case ContentAlignment.BottomRight:
                                Alignment = ContentAlignment.MiddleRight;
                                break;
                        }
                        return true;
                    case "clvertalb":
                        switch (Alignment)
                        {
                            case ContentAlignment.TopLeft:
                            case ContentAlignment.MiddleLeft:
                                Alignment = ContentAlignment.BottomLeft;
                                break;
                            case ContentAlignment.TopCenter:
                            case ContentAlignment.MiddleCenter:
                                Alignment = ContentAlignment.BottomCenter;
                                break;
                            case ContentAlignment.TopRight:
                            case ContentAlignment.MiddleRight:
                                Alignment = ContentAlignment.BottomRight;
                                break;
                        }
                        return true;
                    case "cltxlrtb":
                        this.TextFlow = RtfTextFlow.LeftToRight;
                        return true;
                    case "cltxbtlr":
                        this.TextFlow = RtfTextFlow.BottomToTop;
                        return true;
                    case "cltxtbrl":
                        this.TextFlow = RtfTextFlow.TopToBottom;
                        return true;
                    case "clshdrawnil":
                        return true;
                }
            return false;
        }

        internal override void ReadRtf(RtfReader reader)
        {
            do
            {
                switch (reader.CurrentElementType)
                {
                    case RtfTokenKind.ControlWord:
                        switch (reader.CurrentControlWord)
                        {
                            case "brdrnone":
                                continue;
                            case "clmgf":
                                continue;
                            case "clmrg":
                                continue;
                            case "clvmgf":
                                continue;
                            case "clvmrg":
                                continue;
                            case "clbrdrt":
                            case "clbrdrl":
                            case "clbrdrr":
                            case "clbrdrb":
                                ReadBorderSide(reader, reader.CurrentControlWord);
                                continue;
                            case "nestrow":
                            case "row":
                                return;
                        }

                        if (!this.TryReadCellProperty(reader))
                            RtfDocumentSection.SkipUnknown(reader);

                        continue;
                    case RtfTokenKind.ValuedControlWord:
                        switch (reader.CurrentControlWord)
                        {
                            default:
                                if (!this.TryReadCellProperty(reader))
                                    RtfDocumentSection.SkipUnknown(reader);
                                break;
                            case "cellx":
                                {
                                    ValuedControlWordToken parseCellx = (ValuedControlWordToken)(reader.CurrentElement);
                                    this.RightEdge = parseCellx.Value / 20f;
                                    return;
                                }
                        }
                        break;
                    case RtfTokenKind.NewLine:
                    case RtfTokenKind.Group:
                    case RtfTokenKind.IgnorableGroup:
                    case RtfTokenKind.Text:
                        break;
                    default:
                        RtfDocumentSection.SkipUnknown(reader);
                        break;
                }
            }
            while (reader.ReadNextElement(false, false));
        }

        internal override void WriteRtf(RtfWriter writer)
        {
            RtfDiagonalObject parent, diagonal;
            Color color;
            RtfBorderStyle borderStyle = RtfBorderStyle.None;
            float borderWidth = 0;

            int rindex = Row.Index;
            int cindex = Index;
            int trm = Table.Rows.Count - 1;
            int crm = Row.Cells.Count - 1;

            switch (Merge)
            {
                case RtfMergeCellType.HorizontalFirst:
                    writer.WriteControlWord("clmgf");
                    break;
                case RtfMergeCellType.VerticalFirst:
                case RtfMergeCellType.BothFirst:
                    writer.WriteControlWord("clvmgf");
                    break;
                case RtfMergeCellType.HorizontalPrevious:
                    writer.WriteControlWord("clmrg");
                    break;
                case RtfMergeCellType.VerticalPrevious:
                case RtfMergeCellType.BothPrevious:
                    writer.WriteControlWord("clvmrg");
                    break;
            }

            switch (Alignment)
            {
                case ContentAlignment.TopLeft:
                case ContentAlignment.TopCenter:
                case ContentAlignment.TopRight:
                    writer.WriteControlWord("clvertalt");
                    break;
                case ContentAlignment.MiddleLeft:
                case ContentAlignment.MiddleCenter:
                case ContentAlignment.MiddleRight:
                    writer.WriteControlWord("clvertalc");
                    break;
                case ContentAlignment.BottomLeft:
                case ContentAlignment.BottomCenter:
                case ContentAlignment.BottomRight:
                    writer.WriteControlWord("clvertalb");
                    break;
            }

            RtfDiagonalObject defaultStyle = Table.Style != null ? Table.Style.Cell : null;
            if (defaultStyle != null && !defaultStyle.HasAnyBorder)
                defaultStyle = Table.Style.Table;

            if (TopBorderWidth < 0)
            {
                writer.WriteControlWord("clbrdrt");
                writer.WriteControlWord("brdrnone");
            }
            else
            {
                if (HasTopBorder)
                    parent = this;
                else if (rindex == 0)
                {
                    if (Table.HasTopBorder)
                        parent = Table;
                    else
                        parent = Row.HasTopBorder ? Row : defaultStyle;
                }
                else
                    parent = null;

                diagonal = parent;
                if (diagonal != null && diagonal.TopBorderWidth > 0 && diagonal.TopBorderStyle != RtfBorderStyle.None)
                {
                    color = diagonal.TopBorderColor;
                    borderStyle = diagonal.TopBorderStyle;
                    borderWidth = diagonal.TopBorderWidth;
                    writer.WriteControlWord("clbrdrt");
                    WriteBorder(writer, borderWidth, color, borderStyle);
                }
            }

            if (LeftBorderWidth < 0){
                writer.WriteControlWord("clbrdrl");
                writer.WriteControlWord("brdrnone");
            }
            else
            {
                if (HasLeftBorder)
                    parent = this;
                else if (cindex == 0)
                    parent = Table.HasLeftBorder ? Table : defaultStyle;
                else
                    parent = null;
                
                diagonal = parent;
                if (diagonal != null && diagonal.LeftBorderWidth > 0 && diagonal.LeftBorderStyle != RtfBorderStyle.None)
                {
                    color = diagonal.LeftBorderColor;
                    borderStyle = diagonal.LeftBorderStyle;
                    borderWidth = diagonal.LeftBorderWidth;
                    writer.WriteControlWord("clbrdrl");
                    WriteBorder(writer, borderWidth, color, borderStyle);
                }
            }

            if (RightBorderWidth < 0)
            {
                writer.WriteControlWord("clbrdrr");
                writer.WriteControlWord("brdrnone");
            }
            else
            {
                if (base.HasRightBorder)
                    parent = this;
                else if (cindex == crm)
                    parent = Table.HasRightBorder ? Table : defaultStyle;
                else
                    parent = null;
                
                diagonal = parent;
                if (diagonal != null && diagonal.RightBorderWidth > 0 && diagonal.RightBorderStyle != RtfBorderStyle.None)
                {
                    color = diagonal.RightBorderColor;
                    borderStyle = diagonal.RightBorderStyle;
                    borderWidth = diagonal.RightBorderWidth;
                    writer.WriteControlWord("clbrdrr");
                    WriteBorder(writer, borderWidth, color, borderStyle);
                }
            }

            if (BottomBorderWidth < 0)
            {
                writer.WriteControlWord("clbrdrb");
                writer.WriteControlWord("brdrnone");
            }
            else
            {
                if (HasBottomBorder)
                    parent = this;
                else if (rindex == trm)
                {
                    if (Table.HasBottomBorder)
                        parent = Table;
                    else
                        parent = Row.HasBottomBorder ? Row : defaultStyle;
                }
                else
                    parent = null;

                diagonal = parent;
                if (diagonal != null && diagonal.BottomBorderWidth > 0 && diagonal.BottomBorderStyle != RtfBorderStyle.None)
                {
                    color = diagonal.BottomBorderColor;
                    borderStyle = diagonal.BottomBorderStyle;
                    borderWidth = diagonal.BottomBorderWidth;
                    writer.WriteControlWord("clbrdrb");
                    WriteBorder(writer, borderWidth, color, borderStyle);
                }
            }

            if (HasHorizontalGrid)
                parent = this;
            else
            {
                if (Row.HasHorizontalGrid)
                    parent = Row;
                else
                    parent = Table.HasHorizontalGrid ? Table : defaultStyle;
            }
            diagonal = parent;
            if (rindex != trm && diagonal != null && diagonal.HorizontalGridWidth > 0)
            {
                color = diagonal.HorizontalGridColor;
                borderStyle = diagonal.HorizontalGridStyle;
                borderWidth = diagonal.HorizontalGridWidth;
                writer.WriteControlWord("clbrdrh");
                WriteBorder(writer, borderWidth, color, borderStyle);
            }

            if (HasVerticalGrid)
                parent = this;
            else
            {
                if (Row.HasVerticalGrid)
                    parent = Row;
                else
                    parent = Table.HasVerticalGrid ? Table : defaultStyle;
            }
            diagonal = parent;
            if (cindex != crm && diagonal != null && diagonal.VerticalGridWidth > 0 && diagonal.VerticalGridStyle != RtfBorderStyle.None)
            {
                color = diagonal.VerticalGridColor;
                borderStyle = diagonal.VerticalGridStyle;
                borderWidth = diagonal.VerticalGridWidth;
                writer.WriteControlWord("clbrdrv");
                WriteBorder(writer, borderWidth, color, borderStyle);
            }

            if (HasForwardDiagonal)
                parent = this;
            else
            {
                if (Row.HasForwardDiagonal)
                    parent = Row;
                else
                    parent = Table.HasForwardDiagonal ? Table : defaultStyle;
            }
            diagonal = parent;
            if (diagonal != null && diagonal.ForwardDiagonalWidth > 0 && diagonal.ForwardDiagonalStyle != RtfBorderStyle.None)
            {
                color = diagonal.ForwardDiagonalColor;
                borderStyle = diagonal.ForwardDiagonalStyle;
                borderWidth = diagonal.ForwardDiagonalWidth;
                writer.WriteControlWord("cldglu");
                WriteBorder(writer, borderWidth, color, borderStyle);
            }

            if (HasBackwardDiagonal)
                parent = this;
            else
            {
                if (Row.HasBackwardDiagonal)
                    parent = Row;
                else
                    parent = Table.HasBackwardDiagonal ? Table : defaultStyle;
            }
            diagonal = parent;
            if (diagonal != null && diagonal.BackwardDiagonalWidth > 0 && diagonal.BackwardDiagonalStyle != RtfBorderStyle.None)
            {
                color = diagonal.BackwardDiagonalColor;
                borderStyle = diagonal.BackwardDiagonalStyle;
                borderWidth = diagonal.BackwardDiagonalWidth;
                writer.WriteControlWord("cldgll");
                WriteBorder(writer, borderWidth, color, borderStyle);
            }

            if (BackFilling.A > 0)
                parent = this;
            else
            {
                if (Row.BackFilling.A > 0)
                    parent = Row;
                else
                    parent = Table.BackFilling.A > 0 ? Table : defaultStyle;
            }
            diagonal = parent;
            if (diagonal != null)
            {
                diagonal.WriteFilling(writer, "cl");
                diagonal.WritePattern(writer, "cl");
            }

            switch (TextFlow)
            {
                case RtfTextFlow.LeftToRight:
                    writer.WriteControlWord("cltxlrtb");
                    break;
                case RtfTextFlow.BottomToTop:
                    writer.WriteControlWord("cltxbtlr");
                    break;
                case RtfTextFlow.TopToBottom:
                    writer.WriteControlWord("cltxtbrl");
                    break;
            }

            writer.WriteControlWordValue("clftsWidth", 3);
            writer.WriteControlWordValue("clwWidth", _width >= 0 ? Width : -1f);

            if (_leftPadding > 0 || _topPadding > 0 || _rightPadding > 0 || _bottomPadding > 0)
            {
                writer.WriteControlWordValue("clpadl", _leftPadding);
                writer.WriteControlWordValue("clpadt", _topPadding);
                writer.WriteControlWordValue("clpadr", _rightPadding);
                writer.WriteControlWordValue("clpadb", _bottomPadding);
                writer.WriteControlWordValue("clpadfl", 3);
                writer.WriteControlWordValue("clpadft", 3);
                writer.WriteControlWordValue("clpadfr", 3);
                writer.WriteControlWordValue("clpadfb", 3);
            }

            writer.WriteControlWordValue("cellx", _right);
            writer.WriteEmptyText();
        }

        private RtfDiagonalObject GetParentForPattern(bool row)
        {
            var table = Table;
            if (row || table == null)
            {
                return this;
            }
            return table;
        }

        internal override void ReadXml(XmlReader r)
        {
        }

        internal override void WriteXml(System.Xml.XmlWriter w)
        {
        }

        internal override void ReadText(TextReader r)
        {
        }

        internal override void WriteText(TextWriter writer)
        {
            if (_rtfContent != null && _mergedCell == null)
                _rtfContent.WriteText(writer);
        }

        private static readonly Color Transparent = Color.FromArgb(0, 255, 255, 255);

        /// <summary>
        /// Gets or sets a Color structure that represents the color of foreground.
        /// </summary>
        public override Color ForeFilling
        {
            get
            {
                if (!RtfColor.IsTransparent(base.ForeFilling))
                    return base.ForeFilling;
                else if (!RtfColor.IsTransparent(Row.ForeFilling))
                    return Row.ForeFilling;
                else if (!RtfColor.IsTransparent(Table.ForeFilling))
                    return Table.ForeFilling;
                return Transparent;
            }
            set { base.ForeFilling = value; }
        }
        /// <summary>
        /// Gets or sets a Color structure that represent the color of background.
        /// </summary>
        public override Color BackFilling
        {
            get
            {
                if (!RtfColor.IsTransparent(base.BackFilling))
                    return base.BackFilling;
                else if (!RtfColor.IsTransparent(Row.BackFilling))
                    return Row.BackFilling;
                else if (!RtfColor.IsTransparent(Table.BackFilling))
                    return Table.BackFilling;
                return Transparent;
            }
            set { base.BackFilling = value; }
        }
        /// <summary>
        /// Gets or sets a PatternType value that represents the pattern.
        /// </summary>
        public override RtfPatternType Pattern
        {
            get
            {
                if (base.Pattern != RtfPatternType.Automatic)
                    return base.Pattern;
                else if (Row.Pattern != RtfPatternType.Automatic)
                    return Row.Pattern;
                else if (Table.Pattern != RtfPatternType.Automatic)
                    return Table.Pattern;
                return RtfPatternType.Automatic;
            }
            set { base.Pattern = value; }
        }

        internal override void Reset()
        {
            base.Reset();
            Initialize();
        }

        internal override void RegisterColors(C1WordDocument doc)
        {
            if (IsMerged)
            {
                int ri = Row.Index;
                int ci = Index;
                for (int row = 0; row < _rows; row++)
                    for (int col = 0; col < _columns; col++)
                        if (row != 0 || col != 0)
                        {
                            RtfCell cell = Table[ri + row, ci + col];
                            cell.LeftBorderColor = LeftBorderColor;
                            cell.LeftBorderStyle = LeftBorderStyle;
                            cell.LeftBorderWidth = LeftBorderWidth;
                            cell.TopBorderColor = TopBorderColor;
                            cell.TopBorderStyle = TopBorderStyle;
                            cell.TopBorderWidth = TopBorderWidth;
                            cell.RightBorderColor = RightBorderColor;
                            cell.RightBorderStyle = RightBorderStyle;
                            cell.RightBorderWidth = RightBorderWidth;
                            cell.BottomBorderColor = BottomBorderColor;
                            cell.BottomBorderStyle = BottomBorderStyle;
                            cell.BottomBorderWidth = BottomBorderWidth;
                            cell.ForeFilling = ForeFilling;
                            cell.BackFilling = BackFilling;
                            cell.Pattern = Pattern;
                        }
            }

            if (_rtfContent != null)
                _rtfContent.RegisterColors(doc);

            base.RegisterColors(doc);
        }

        #endregion
        #region Enums

        [Flags]
        private enum CellFlags : byte
        {
            WidthSet = 1
        }

        #endregion

    }
}
