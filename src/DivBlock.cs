/*
 * Builds layout nodes from markup tokens supplied by a RenderContext: a div block, a wrapper for
 * an arbitrary object, span-like inline elements and tables with their rows. InlineElement.Parse
 * and TableElement.Parse share the same loop. They call Advance while it returns false and branch
 * on the current tag name. Text goes into the parent store, br and hr become line breaks and rule
 * boxes, and nested elements are created and parse themselves recursively. In a table, td and th
 * tokens become cells placed in a row and column grid. Table attributes are applied before any
 * rows are read, because they set the cell and header style templates that every row derives from.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

#pragma warning disable 1591
/// <summary>
/// Block node whose constructor sets the tag name to "div" and passes null as the third base
/// argument. Its drawing and parsing members have empty bodies.
/// </summary>
internal class DivBlock : ElementBase, IEntryHost, IDrawable {
    private string tagName;

    internal DivBlock(object wrapper, ParentContext dh) : base(wrapper, dh, null) {
        TagName = "div";
    }

    public override void Draw() {
    }

    public override void DrawIn(RectangleF bounds) {
    }

    /// <summary>
    /// Parses DOM node attributes and values.
    /// </summary>
    /// <param name="_info">Information about the rendering.</param>
    public void Parse(RenderContext _info) {
    }

    /// <summary>
    /// Gets or sets the tag name for this node.
    /// </summary>
    public string TagName {
        get { return tagName; }
        set { tagName = value; }
    }
}

/// <summary>
/// Holds an arbitrary content object, which Content() returns. The style root box comes from either
/// a PageView or a ParentContext, depending on which constructor is used.
/// </summary>
internal class ObjectElement : ContentLayoutItem, IStyled2, ILayoutNode, IDrawable, IEntryHost {
    private object content;

    /// <summary>
    /// Set by both constructors, so it holds either the PageView or the ParentContext that created
    /// the element.
    /// </summary>
    private readonly IItemHolder owner;

    private string tagName;

    internal ObjectElement(object obj, PageView oi) : base(oi.RootBox) {
        content = obj;
        owner = oi;
    }

    internal ObjectElement(object obj, ParentContext dh) : base(dh.RootBox) {
        content = obj;
        owner = dh;
    }

    public override object Content() {
        return content;
    }

    /// <summary>
    /// Parses DOM node attributes and values.
    /// </summary>
    /// <param name="_info">Information about the rendering.</param>
    public void Parse(RenderContext _info) {
    }

    /// <summary>
    /// Gets or sets the tag name for this node.
    /// </summary>
    public string TagName {
        get { return tagName; }
        set { tagName = value; }
    }
}

internal class InlineElement : ContentLayoutItem, IBlockContent, ILayoutNode, IDrawable, IEntryOwner, IEntryHost {
    private string tagName;

    /// <summary>
    /// Maps a tag name to the element subclass that handles it. font, sub and sup all share
    /// FontElement. Any tag not listed, such as "b" or "strong", falls back to a plain
    /// InlineElement.
    /// </summary>
    public static InlineElement CreateElement(string za, IEntryStore zo, TextStyle2 wa) {
        switch (za) {
            case "font": case "sub": case "sup":
                return new FontElement(zo, wa);
            case "img":
                return new ContentPlaceholder(zo, wa);
            case "svg":
                return new SvgElement(zo, wa);
            case "a":
                return new AnchorElement(zo, wa);
            case "em":
                return new EmphasisElement(zo, wa);
            default:
                return new InlineElement(zo, wa);
        }
    }

    /// <summary>
    /// The store becomes Parent only through an `as Entry` cast, so a store that is not an Entry
    /// leaves Parent null and Store null. The tag name defaults to "span" whatever tag actually
    /// created the element.
    /// </summary>
    internal InlineElement(IEntryStore c, TextStyle2 p)
        : base(p) {
        base.Parent = c as Entry;
        TagName = "span";
    }

    public override object Content() {
        return null;
    }

    /// <summary>
    /// Parses DOM node attributes and values.
    /// </summary>
    /// <param name="_info">Information about the rendering.</param>
    public virtual void Parse(RenderContext _info) {
        _info.OnStartTag("span");
        // The store's Depth is restored after the loop, so depth changes made by nested content do
        // not outlast this element.
        int savedState = Store.Depth;
        // When the current token is an element start, this element's own style is resolved from it
        // and the start tag is consumed before content is read.
        if (_info.IsBlockElement) {
            ResolveStyle(_info);
            _info.ConsumeHeadElements();
        }

        // Kept in a local because hr handling can swap in a new sibling block, and all later text
        // and rules then go into that block.
        IEntryStore store = Store;
        while (!_info.Advance()) {
            // An empty tag name marks a text token. Whitespace is kept as-is when the store is a
            // TextContainer or its style turns wrapping off. Otherwise it is collapsed.
            if (_info.TagName == string.Empty) {
                bool addSpaces = store is TextContainer || store.RootBox != null && !store.RootBox.Wrap;
                string text = _info.ReadContent(addSpaces);
                if (text.Length > 0) {
                    store.Set(text, RootBox);
                }

                _info.ConsumeHeadElements();
                continue;
            }

            // A br adds a CRLF to the store and skips the whitespace after it, so source line
            // breaks following the br are not added as well.
            if (_info.TagName == "br") {
                store.Set("\r\n", RootBox);
                _info.SkipWhitespace();
                store.IsDirty = true;
                _info.ConsumeHeadElements();
                continue;
            }

            // If the current BlockBox already has entries, a new sibling block with a cloned style
            // is attached to the same parent. It becomes the target, so the rule begins a fresh
            // block instead of joining earlier content.
            if (_info.TagName == "hr") {
                if (store.Entries.Count > 0 && store is BlockBox) {
                    var block = store as BlockBox;
                    Entry parent = ((Entry)block).Parent;
                    var newBlock = new BlockBox(parent.RootBox?.CloneFor(block, false));
                    newBlock.Attach(parent);
                    if (parent is IEntryStore) {
                        (parent as IEntryStore).Add(newBlock);
                    }

                    store = newBlock;
                }

                var rule = new RuleBox(RootBox);
                rule.ApplyAttributes(_info);
                store.Add(rule);
                _info.SkipWhitespace();
                store.IsDirty = true;
                _info.ConsumeHeadElements();
                continue;
            }

            // Nested element: the child gets a style cloned for the store, then parses recursively
            // and consumes its own tokens before this loop resumes.
            if (_info.IsBlockElement) {
                InlineElement span = CreateElement(_info.TagName, store, RootBox.CloneFor(store, true));
                span.Parse(_info);
                continue;
            }

            // A block end tag is consumed and ends this element. Inline start or end tags end the
            // loop without being consumed, so the caller handles them.
            if (_info.IsBlockEndTag) {
                _info.ConsumeHeadElements();
                break;
            }

            if (_info.IsInlineElement || _info.IsInlineEndTag) {
                break;
            }

            // Any other token is skipped. The store becomes dirty only if SkipWhitespace reports
            // that breaking whitespace was passed.
            store.IsDirty |= _info.SkipWhitespace();
            _info.ConsumeHeadElements();
        }

        store.Depth = savedState;
        _info.OnEndTag("span");
    }

    /// <summary>
    /// Overridable hook that replaces RootBox with a style resolved against the parent.
    /// </summary>
    protected virtual void ResolveStyle(RenderContext los) {
        RootBox = los.ResolveBox(RootBox, base.Parent);
    }

    public IEntryStore Store {
        get { return base.Parent as IEntryStore; }
    }

    /// <summary>
    /// Gets or sets the tag name for this node.
    /// </summary>
    public string TagName {
        get { return tagName; }
        set { tagName = value; }
    }

    internal static string[] InlineTagNames = new[] {
        "span", "font", "b", "i", "u", "em", "strong", "sub", "sup", "code", "tt", "small", "big", "s", "strike",
        "img", "svg", "a", "address", "q", "cite", "del", "ins", "dfn", "kbd", "samp", "var", "abbr", "acronym"
    };
}

/// <summary>
/// Table node whose first child item is the RowList that holds rows and cells. The cell and header
/// styles are templates that are cloned or derived for each row.
/// </summary>
internal class TableElement : BlockContainer, ITableBlock, ILayoutNode, IDrawable, IEntryStore, IEntryHost {
    /// <summary>
    /// Starts at 0, so InitStyles gives zero margins. A cellpadding attribute later resets both
    /// template margins.
    /// </summary>
    private float cellPadding;

    private BorderCollapseMode layout;

    private TextStyle2 defaultStyle;

    private TextStyle2 headerStyle;

    private TextStyle2 cellStyle;

    /// <summary>
    /// The RowList must be added first, because Rows reads Items[0].
    /// </summary>
    internal TableElement(TextStyle2 p) : base(p) {
        TagName = "table";
        Add(new RowList(this, 0, 0));
        Rows.Spacing = 2f;

        InitStyles();
    }

    /// <summary>
    /// The default style has a gray border and no padding and is locked. Data cells are vertically
    /// centered and left aligned. Header cells are bold and centered both ways.
    /// </summary>
    private void InitStyles() {
        defaultStyle = BoxFactory.CreateStyle(this);
        defaultStyle.BorderColor = Color.Gray;
        defaultStyle.Padding = BoxSpacing.Empty;
        defaultStyle.Locked = true;

        cellStyle = BoxFactory.CreateStyle(this);
        cellStyle.VerticalPosition = C1.Util.VerticalAlignment.Center;
        cellStyle.HorizontalPosition = C1.Util.HorizontalAlignment.Left;
        cellStyle.Margin = new BoxSpacing(cellPadding);

        Dictionary<BoxFactory.StyleKey, object> attributes = new Dictionary<BoxFactory.StyleKey, object> {
            {BoxFactory.StyleKey.Bold, true}
        };
        headerStyle = BoxFactory.ApplyKeys(null, this, attributes);
        headerStyle.VerticalPosition = C1.Util.VerticalAlignment.Center;
        headerStyle.HorizontalPosition = C1.Util.HorizontalAlignment.Center;
        headerStyle.Margin = new BoxSpacing(cellPadding);
    }

    public RowList Rows {
        get { return ((BoxContainer)this).Items[0] as RowList; }
    }

    /// <summary>
    /// Holds the border-collapse mode. Inherit resolves by asking the nearest ancestor
    /// TableElement, which may resolve recursively in turn. With no such ancestor it resolves to
    /// Separate.
    /// </summary>
    public BorderCollapseMode Alignment {
        get {
            if (layout == BorderCollapseMode.Inherit) {
                var parent = FindAncestor(typeof(TableElement));
                if (parent != null) {
                    return (parent as TableElement).Alignment;
                }

                return BorderCollapseMode.Separate;
            }

            return layout;
        }
        set { layout = value; }
    }

    /// <summary>
    /// Parses DOM node attributes and values.
    /// </summary>
    /// <param name="_info">Information about the rendering.</param>
    public override void Parse(RenderContext _info) {
        _info.OnStartTag("table");
        ApplyAttributes(_info);
        _info.ConsumeHeadElements();
        // Starts at -1 so the first tr moves it to row 0. A cell that comes before any tr forces
        // row 0 instead.
        int row = -1;
        int column = 0;
        TableRowBase currentRow = null;
        var rowCellStyle = cellStyle;
        var rowHeaderStyle = headerStyle;
        while (!_info.Advance()) {
            // A caption is only taken before any row or cell, and only when the grandparent of
            // Rows is a BlockContainer. It is parsed as a centered block and inserted at index
            // Count-1 of that container (2 when it holds 3 items). With align=bottom it is
            // appended instead.
            if (_info.TagName == "caption" && row < 0 && column == 0 && Rows.Parent is TableElement && Rows.Parent.Parent is BlockContainer) {
                bool bottomCaption = false;
                var container = Rows.Parent.Parent as BlockContainer;
                int insertIndex = Math.Max(0, container.Items.Count - 1);

                // Attribute names are matched case-insensitively. Any align value other than
                // "bottom" means top.
                foreach (var prop in _info.Attributes.Keys) {
                    if (prop.ToString().ToLower() == "align") {
                        var val = _info.Attributes[prop].ToString().ToLower();
                        bottomCaption = val.Equals("bottom");
                    }
                }

                var divAsCell = new BlockBox(RootBox) {
                    RootBox = new TextStyle2(this, null) {
                        HorizontalPosition = C1.Util.HorizontalAlignment.Center
                    }
                };

                divAsCell.Parse(_info);

                if (bottomCaption) {
                    ((BlockContainer)Rows.Parent.Parent).Add(divAsCell);
                } else {
                    container.Items.Insert(insertIndex, divAsCell);
                    (divAsCell as Entry).Parent = container;
                }
            } else if (_info.TagName == "tr") {
                // Rows are appended until row index `row` exists, and currentRow becomes the last
                // one added. Styles derived from the tr's attributes then apply to every cell in
                // that row.
                row++;
                column = 0;
                while (Rows.Items.Count <= row) {
                    currentRow = new TableRowBase(Rows);
                    Rows.Add(currentRow);
                }

                rowCellStyle = DeriveStyle(_info, cellStyle);
                rowHeaderStyle = DeriveStyle(_info, headerStyle);
                _info.ConsumeHeadElements();
                _info.SkipWhitespace();
            } else if (_info.TagName == "/tr") {
                _info.ConsumeHeadElements();
                _info.SkipWhitespace();
            } else if (_info.TagName == "td" || _info.TagName == "th") {
                if (row < 0) {
                    row = 0;
                }

                // Moves past columns that are covered by a row or column span from an earlier
                // cell.
                while (IsCellCovered(row, column)) {
                    column++;
                }

                if (currentRow == null) {
                    currentRow = new TableRowBase(Rows);
                    Rows.Add(currentRow);
                }

                BlockContainer cell;
                if (_info.TagName == "td") {
                    // In collapse mode each cell gets its own style clone, because the padding
                    // pass after the loop rewrites padding per cell. Otherwise cells in a row
                    // share one style object.
                    var style = Alignment == BorderCollapseMode.Collapse ? rowCellStyle.CloneFor(this, false) : rowCellStyle;
                    cell = new TableCell(false, currentRow, style);
                } else {
                    var style = Alignment == BorderCollapseMode.Collapse ? rowHeaderStyle.CloneFor(this, false) : rowHeaderStyle;
                    cell = new TableCell(true, currentRow, style);
                }

                if (rowCellStyle != null && rowCellStyle.Vertical) {
                    cell.RightToLeft = rowCellStyle.RightToLeft;
                }

                // When the cell has any attributes, its style is cloned. Wrap is true unless
                // nowrap is present. valign top, middle or baseline, and bottom set the vertical
                // position, and any other value leaves it unchanged.
                if (cell.RootBox != null && _info.Attributes.Count > 0) {
                    var font2 = cell.RootBox.CloneFor(this, false);
                    font2.Wrap = !_info.Attributes.ContainsKey("nowrap");
                    if (_info.Attributes.TryGetValue("valign", out var value)) {
                        switch (value.ToString().ToLower()) {
                            case "top":
                                font2.VerticalPosition = C1.Util.VerticalAlignment.Top;
                                break;
                            case "middle":
                            case "baseline":
                                font2.VerticalPosition = C1.Util.VerticalAlignment.Center;
                                break;
                            case "bottom":
                                font2.VerticalPosition = C1.Util.VerticalAlignment.Bottom;
                                break;
                        }
                    }

                    cell.RootBox = font2;
                }

                Rows[row, column].Cell = cell;
                cell.Parse(_info);
                // After parsing, HSpan of the slot gives the number of columns the cell occupies.
                // A cell at column 1 with span 2 moves the next cell to column 3.
                int e = Rows[row, column].HSpan;
                if (HasChildren) {
                    // Only the starting column's MinWidth can grow, to the widest content the cell
                    // holds.
                    float val = TableElement.ComputeColumnWidth(cell, Rows.Columns[column].MinWidth, e);
                    if (Rows.Columns[column].MinWidth != val) {
                        Rows.Columns[column].MinWidth = val;
                    }
                }

                column += e;
            } else {
                // An end tag always ends parsing. It is consumed only if it names this table
                // (compared from after the '/', ignoring case). Otherwise it is left for the
                // caller. Other unmatched tokens are consumed and ignored.
                if (_info.IsInlineEndTag) {
                    if (string.Compare(_info.TagName, 1, TagName, 0, TagName.Length, true) != 0) {
                        break;
                    }

                    _info.ConsumeHeadElements();
                    break;
                }

                _info.ConsumeHeadElements();
            }
        }

        // Collapse mode removes spacing so adjacent cells do not add both borders. Inner right and
        // bottom padding is dropped. With zero table padding in a 2x2 table, cell (0,0) keeps only
        // left and top, while cell (1,1) keeps all four sides. If Rows has no style, every edge
        // flag stays false.
        if (Alignment == BorderCollapseMode.Collapse) {
            Rows.Spacing = 0f;
            int lastRow = Rows.Items.Count - 1;
            int lastColumn = Rows.Columns.Count - 1;
            bool noLeft = false;
            bool noTop = false;
            bool noRight = false;
            bool noBottom = false;
            if (Rows.RootBox != null) {
                BoxSpacing location = Rows.RootBox.Padding;
                noLeft = location.Left == 0f;
                noTop = location.Top == 0f;
                noRight = location.Right == 0f;
                noBottom = location.Bottom == 0f;
            }

            for (int r = 0; r < Rows.Items.Count; r++) {
                for (int c = 0; c < Rows.Columns.Count; c++) {
                    var font = Rows[r, c].Cell?.RootBox;
                    if (font == null) {
                        continue;
                    }

                    BoxSpacing location2 = font.Padding;
                    float left = (c == 0 && !noLeft) ? 0f : location2.Left;
                    float top = (r == 0 && !noTop) ? 0f : location2.Top;
                    float right = (c == lastColumn && noRight) ? location2.Right : 0f;
                    float bottom = (r == lastRow && noBottom) ? location2.Bottom : 0f;
                    font.Padding = new BoxSpacing(left, top, right, bottom);
                }
            }
        }

        _info.OnEndTag("table");
    }

    /// <summary>
    /// Recursively walks a cell's items. A widget with a positive LayoutWidth contributes that
    /// width. Any other widget contributes its measured text width divided by the span, truncated:
    /// text 150 wide spanning 2 gives 75. The result is the maximum of these and the starting
    /// value.
    /// </summary>
    internal static float ComputeColumnWidth(BoxContainer r, float left, int colNum) {
        foreach (Entry item in r.Items) {
            WidgetBox widget = item as WidgetBox;
            if (widget != null) {
                if (widget.LayoutWidth > 0) {
                    left = Math.Max(left, widget.LayoutWidth);
                } else {
                    var size = widget.MeasureText(((StyleBox)widget).Text);
                    left = Math.Max(left, (int)(size.Width / colNum));
                }
            } else if (item is BoxContainer) {
                left = TableElement.ComputeColumnWidth(item as BoxContainer, left, colNum);
            }
        }

        return left;
    }

    /// <summary>
    /// Returns false for every tag name, caption included.
    /// </summary>
    public override bool CanContain(string tagName) {
        switch (tagName) {
            case "caption":
                return false;
            default:
                return false;
        }
    }

    protected override string[] AllowedAttributes {
        get { return attributeNames; }
    }

    /// <summary>
    /// The nearest ancestor whose alignment is not Left passes that alignment to a clone, so
    /// defaultStyle itself is never changed.
    /// </summary>
    protected override void ApplyAttributes(RenderContext los) {
        var style = defaultStyle;
        var tagName = los.TagName;

        for (var ancestor = ((Entry)this).Parent; ancestor != null; ancestor = ancestor.Parent) {
            if (ancestor.RootBox != null && ancestor.RootBox.HorizontalPosition != C1.Util.HorizontalAlignment.Left) {
                style = style != null ? style.CloneFor(this, false) : BoxFactory.CreateStyle(this);
                style.HorizontalPosition = ancestor.RootBox.HorizontalPosition;
                break;
            }
        }

        style = los.ApplyAttributes(style, this, AllowedAttributes);
        if (style != null) {
            // Horizontal padding on the table style gives both cell templates 0.75 padding and the
            // table's border color.
            if (style.Padding.Horizontal > 0) {
                cellStyle.Padding = new BoxSpacing(0.75f);
                cellStyle.BorderColor = style.BorderColor;

                headerStyle.Padding = new BoxSpacing(0.75f);
                headerStyle.BorderColor = style.BorderColor;
            }
        }

        style = los.ResolveStyles(style, this, tagName, out var attributes);
        ApplyStyles(attributes);
        los.SkipWhitespace();

        // save the specified width and height
        if (style.FixedWidth > 0) {
            LayoutWidth = style.FixedWidth;
        }

        if (style.FixedHeight > 0) {
            LayoutHeight = style.FixedHeight;
        }

        if (style.Vertical) {
            RightToLeft = Rows.RightToLeft = style.RightToLeft;
        }

        // Rows gets a clone of the full table style. The table's own RootBox is replaced by a
        // fresh style that keeps only a non-left alignment.
        Rows.RootBox = style.CloneFor(Rows, false);

        var alignment = style.HorizontalPosition;
        this.RootBox = BoxFactory.CreateStyle(this);

        if (alignment != C1.Util.HorizontalAlignment.Left) {
            this.RootBox.HorizontalPosition = alignment;
        }

        // setting width and height for cells
        if (!IsAutoWidth) {
            Rows.LayoutWidth = LayoutWidth;
            LayoutWidth = -1;
        }

        if (!IsAutoHeight) {
            Rows.LayoutHeight = LayoutHeight;
            LayoutHeight = -1;
        }

        // Taken only when the attribute value is a string. Negative lengths are clamped to 0.
        if (los.Attributes.TryGetValue("cellspacing", out var value) && value is string) {
            Rows.Spacing = Math.Max(0f, BoxFactory.ParseCssLength(value.ToString()));
        }

        if (los.Attributes.TryGetValue("cellpadding", out var value2) && value2 is string) {
            this.cellPadding = Math.Max(0f, BoxFactory.ParseCssLength(value2.ToString()));
            cellStyle.Margin = headerStyle.Margin = new BoxSpacing(cellPadding);
        }

        // A border-collapse style value, when present, overrides the mode.
        var tier = los.GetStyleValue(los.TagName, BoxFactory.StyleKey.BorderCollapse);
        if (tier != null) {
            Alignment = (BorderCollapseMode)tier;
        }
    }

    /// <summary>
    /// Clones the template, then applies the current tag's allowed attributes and resolves the
    /// result against the table. The template itself is never modified.
    /// </summary>
    private TextStyle2 DeriveStyle(RenderContext los, TextStyle2 font) {
        TextStyle2 style = font.CloneFor(this, false);
        style = los.ApplyAttributes(style, this, AllowedAttributes);
        style = los.ResolveBox(style, this);
        return style;
    }

    /// <summary>
    /// Scans only rows and columns up to the requested position, and only rows that have spans. If
    /// a cell at (0,1) has rowspan 2, then (1,1) lies within it and is not its origin, so this
    /// returns true and the cell in row 1 shifts to column 2.
    /// </summary>
    private bool IsCellCovered(int row, int column) {
        for (int i = 0; i < Rows.Items.Count; i++) {
            if (i > row) {
                break;
            }

            TableRowBase tableRow = (TableRowBase)Rows.Items[i];
            if (tableRow.HasSpans) {
                for (int col = 0; col < Rows.Columns.Count; col++) {
                    if (col > column) {
                        break;
                    }

                    int rowSpan = tableRow.GetSpan(col, true);
                    int colSpan = tableRow.GetSpan(col, false);
                    if (rowSpan > 1 || colSpan > 1) {
                        int lastRow = i + rowSpan - 1;
                        int lastColumn = col + colSpan - 1;
                        if (lastRow >= row && lastColumn >= column && (i != row || col != column)) {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    private static readonly string[] attributeNames = new[] {
        "align", "dir", "bgcolor", "border", "bordercolor", "width", "height"
    };
}

/// <summary>
/// Row node built on the given table's row list, with the tag name "tr".
/// </summary>
internal class TableRow : TableRowBase, IRowBlock, ILayoutNode, IDrawable, IEntryHost {
    private string tagName;

    internal TableRow(object dh, TableElement gb) : base(gb.Rows) {
        TagName = "tr";
    }

    /// <summary>
    /// Parses DOM node attributes and values.
    /// </summary>
    /// <param name="_info">Information about the rendering.</param>
    public void Parse(RenderContext _info) {
    }

    /// <summary>
    /// Gets or sets the tag name for this node.
    /// </summary>
    public string TagName {
        get { return tagName; }
        set { tagName = value; }
    }
}
#pragma warning restore 1591
