using System;
using System.Collections.Generic;
using System.Drawing;

#pragma warning disable 1591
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
    public void Render(RenderContext _info) {
    }

    /// <summary>
    /// Gets or sets the tag name for this node.
    /// </summary>
    public string TagName {
        get { return tagName; }
        set { tagName = value; }
    }
}

internal class ObjectElement : ContentLayoutItem, IStyled2, ILayoutNode, IDrawable, IEntryHost {
    private object content;

    private readonly IItemHolder owner;

    private string tagName;

    internal ObjectElement(object obj, PageView oi) : base(oi.aj) {
        content = obj;
        owner = oi;
    }

    internal ObjectElement(object obj, ParentContext dh) : base(dh.aj) {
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
    public void Render(RenderContext _info) {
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

    internal InlineElement(IEntryStore c, TextStyle2 p)
        : base(p) {
        base.a = c as Entry;
        TagName = "span";
    }

    public override object Content() {
        return null;
    }

    /// <summary>
    /// Parses DOM node attributes and values.
    /// </summary>
    /// <param name="_info">Information about the rendering.</param>
    public virtual void Render(RenderContext _info) {
        _info.o("span");
        int savedState = Store.aa;
        if (_info.i) {
            ResolveStyle(_info);
            _info.h();
        }

        IEntryStore store = Store;
        while (!_info.k()) {
            if (_info.m == string.Empty) {
                bool addSpaces = store is TextContainer || store.aj != null && !store.aj.Wrap;
                string text = _info.j(addSpaces);
                if (text.Length > 0) {
                    store.Set(text, aj);
                }

                _info.h();
                continue;
            }

            if (_info.m == "br") {
                store.Set("\r\n", aj);
                _info.n();
                store.IsDirty = true;
                _info.h();
                continue;
            }

            if (_info.m == "hr") {
                if (store.Entries.Count > 0 && store is BlockBox) {
                    var block = store as BlockBox;
                    Entry parent = ((Entry)block).a;
                    var newBlock = new BlockBox(parent.aj?.CloneFor(block, false));
                    newBlock.ay(parent);
                    if (parent is IEntryStore) {
                        (parent as IEntryStore).Add(newBlock);
                    }

                    store = newBlock;
                }

                var rule = new RuleBox(aj);
                rule.b(_info);
                store.Add(rule);
                _info.n();
                store.IsDirty = true;
                _info.h();
                continue;
            }

            if (_info.i) {
                InlineElement span = CreateElement(_info.m, store, aj.CloneFor(store, true));
                span.Render(_info);
                continue;
            }

            if (_info.k) {
                _info.h();
                break;
            }

            if (_info.j || _info.l) {
                break;
            }

            store.IsDirty |= _info.n();
            _info.h();
        }

        store.aa = savedState;
        _info.p("span");
    }

    protected virtual void ResolveStyle(RenderContext los) {
        aj = los.b(aj, base.a);
    }

    public IEntryStore Store {
        get { return base.a as IEntryStore; }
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

internal class TableElement : BlockContainer, ITableBlock, ILayoutNode, IDrawable, IEntryStore, IEntryHost {
    private float cellPadding;

    private Tier layout;

    private TextStyle2 defaultStyle;

    private TextStyle2 headerStyle;

    private TextStyle2 cellStyle;

    internal TableElement(TextStyle2 p) : base(p) {
        z = "table";
        h(new RowList(this, 0, 0));
        Rows.c = 2f;

        InitStyles();
    }

    private void InitStyles() {
        defaultStyle = BoxFactory.c(this);
        defaultStyle.BorderColor = Color.Gray;
        defaultStyle.Padding = BoxSpacing.f;
        defaultStyle.Locked = true;

        cellStyle = BoxFactory.c(this);
        cellStyle.VerticalPosition = C1.Util.VerticalAlignment.Center;
        cellStyle.HorizontalPosition = C1.Util.HorizontalAlignment.Left;
        cellStyle.Margin = new BoxSpacing(cellPadding);

        Dictionary<BoxFactory.StyleKey, object> attributes = new Dictionary<BoxFactory.StyleKey, object> {
            {BoxFactory.StyleKey.d, true}
        };
        headerStyle = BoxFactory.d(null, this, attributes);
        headerStyle.VerticalPosition = C1.Util.VerticalAlignment.Center;
        headerStyle.HorizontalPosition = C1.Util.HorizontalAlignment.Center;
        headerStyle.Margin = new BoxSpacing(cellPadding);
    }

    public RowList Rows {
        get { return ((BoxContainer)this).q[0] as RowList; }
    }

    public Tier Alignment {
        get {
            if (layout == Tier.Tier2) {
                var parent = i(typeof(TableElement));
                if (parent != null) {
                    return (parent as TableElement).Alignment;
                }

                return Tier.Tier0;
            }

            return layout;
        }
        set { layout = value; }
    }

    /// <summary>
    /// Parses DOM node attributes and values.
    /// </summary>
    /// <param name="_info">Information about the rendering.</param>
    public override void Render(RenderContext _info) {
        _info.o("table");
        ReadAttributes(_info);
        _info.h();
        int row = -1;
        int column = 0;
        TableRowBase currentRow = null;
        var rowCellStyle = cellStyle;
        var rowHeaderStyle = headerStyle;
        while (!_info.k()) {
            if (_info.m == "caption" && row < 0 && column == 0 && Rows.a is TableElement && Rows.a.a is BlockContainer) {
                bool bottomCaption = false;
                var container = Rows.a.a as BlockContainer;
                int insertIndex = Math.Max(0, container.q.Count - 1);

                foreach (var prop in _info.n.Keys) {
                    if (prop.ToString().ToLower() == "align") {
                        var val = _info.n[prop].ToString().ToLower();
                        bottomCaption = val.Equals("bottom");
                    }
                }

                var divAsCell = new BlockBox(aj) {
                    aj = new TextStyle2(this, null) {
                        HorizontalPosition = C1.Util.HorizontalAlignment.Center
                    }
                };

                divAsCell.Render(_info);

                if (bottomCaption) {
                    ((BlockContainer)Rows.a.a).h(divAsCell);
                } else {
                    container.q.Insert(insertIndex, divAsCell);
                    (divAsCell as Entry).a = container;
                }
            } else if (_info.m == "tr") {
                row++;
                column = 0;
                while (Rows.q.Count <= row) {
                    currentRow = new TableRowBase(Rows);
                    Rows.h(currentRow);
                }

                rowCellStyle = DeriveStyle(_info, cellStyle);
                rowHeaderStyle = DeriveStyle(_info, headerStyle);
                _info.h();
                _info.n();
            } else if (_info.m == "/tr") {
                _info.h();
                _info.n();
            } else if (_info.m == "td" || _info.m == "th") {
                if (row < 0) {
                    row = 0;
                }

                while (IsCellCovered(row, column)) {
                    column++;
                }

                BlockContainer cell;
                if (_info.m == "td") {
                    var style = Alignment == Tier.Tier1 ? rowCellStyle.CloneFor(this, false) : rowCellStyle;
                    cell = new TableCell(false, currentRow, style);
                } else {
                    if (currentRow == null) {
                        currentRow = new TableRowBase(Rows);
                        Rows.h(currentRow);
                    }

                    var style = Alignment == Tier.Tier1 ? rowHeaderStyle.CloneFor(this, false) : rowHeaderStyle;
                    cell = new TableCell(true, currentRow, style);
                }

                if (rowCellStyle != null && rowCellStyle.Vertical) {
                    cell.j = rowCellStyle.RightToLeft;
                }

                if (cell.aj != null && _info.n.Count > 0) {
                    var font2 = cell.aj.CloneFor(this, false);
                    font2.Wrap = !_info.n.ContainsKey("nowrap");
                    if (_info.n.TryGetValue("valign", out var value)) {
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

                    cell.aj = font2;
                }

                Rows[row, column].c = cell;
                cell.Render(_info);
                int e = Rows[row, column].e;
                if (ae) {
                    float val = TableElement.ComputeColumnWidth(cell, Rows.b[column].a, e);
                    if (Rows.b[column].a != val) {
                        Rows.b[column].b = val;
                    }
                }

                column += e;
            } else {
                if (_info.l) {
                    if (string.Compare(_info.m, 1, z, 0, z.Length, true) != 0) {
                        break;
                    }

                    _info.h();
                    break;
                }

                _info.h();
            }
        }

        if (Alignment == Tier.Tier1) {
            Rows.c = 0f;
            int lastRow = Rows.q.Count - 1;
            int lastColumn = Rows.b.Count - 1;
            bool noLeft = false;
            bool noTop = false;
            bool noRight = false;
            bool noBottom = false;
            if (Rows.aj != null) {
                BoxSpacing location = Rows.aj.Padding;
                noLeft = location.g == 0f;
                noTop = location.h == 0f;
                noRight = location.i == 0f;
                noBottom = location.j == 0f;
            }

            for (int r = 0; r < Rows.q.Count; r++) {
                for (int c = 0; c < Rows.b.Count; c++) {
                    var font = Rows[r, c].c.aj;
                    BoxSpacing location2 = font.Padding;
                    float left = (c == 0 && !noLeft) ? 0f : location2.g;
                    float top = (r == 0 && !noTop) ? 0f : location2.h;
                    float right = (c == lastColumn && noRight) ? location2.i : 0f;
                    float bottom = (r == lastRow && noBottom) ? location2.j : 0f;
                    font.Padding = new BoxSpacing(left, top, right, bottom);
                }
            }
        }

        _info.p("table");
    }

    internal static float ComputeColumnWidth(BoxContainer r, float left, int colNum) {
        foreach (Entry item in r.q) {
            WidgetBox widget = item as WidgetBox;
            if (widget != null) {
                if (widget.x > 0) {
                    left = Math.Max(left, widget.x);
                } else {
                    var size = widget.m(((StyleBox)widget).a);
                    left = Math.Max(left, (int)(size.Width / colNum));
                }
            } else if (item is BoxContainer) {
                left = TableElement.ComputeColumnWidth(item as BoxContainer, left, colNum);
            }
        }

        return left;
    }

    public override bool AcceptsAttribute(string tagName) {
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

    protected override void ReadAttributes(RenderContext los) {
        var style = defaultStyle;
        var tagName = los.m;

        for (var ancestor = ((Entry)this).a; ancestor != null; ancestor = ancestor.a) {
            if (ancestor.aj != null && ancestor.aj.HorizontalPosition != C1.Util.HorizontalAlignment.Left) {
                style = style != null ? style.CloneFor(this, false) : BoxFactory.c(this);
                style.HorizontalPosition = ancestor.aj.HorizontalPosition;
                break;
            }
        }

        style = los.a(style, this, AllowedAttributes);
        if (style != null) {
            if (style.Padding.m > 0) {
                cellStyle.Padding = new BoxSpacing(0.75f);
                cellStyle.BorderColor = style.BorderColor;

                headerStyle.Padding = new BoxSpacing(0.75f);
                headerStyle.BorderColor = style.BorderColor;
            }
        }

        style = los.d(style, this, tagName, out var attributes);
        d(attributes);
        los.n();

        // save the specified width and height
        if (style.FixedWidth > 0) {
            x = style.FixedWidth;
        }

        if (style.FixedHeight > 0) {
            y = style.FixedHeight;
        }

        if (style.Vertical) {
            j = Rows.j = aj.RightToLeft;
        }

        Rows.aj = style.CloneFor(Rows, false);

        var alignment = style.HorizontalPosition;
        this.aj = BoxFactory.c(this);

        if (alignment != C1.Util.HorizontalAlignment.Left) {
            this.aj.HorizontalPosition = alignment;
        }

        // setting width and height for cells
        if (!ag) {
            Rows.x = x;
            x = -1;
        }

        if (!ah) {
            Rows.y = y;
            y = -1;
        }

        if (los.n.TryGetValue("cellspacing", out var value) && value is string) {
            Rows.c = Math.Max(0f, BoxFactory.aj(value.ToString()));
        }

        if (los.n.TryGetValue("cellpadding", out var value2) && value2 is string) {
            this.cellPadding = Math.Max(0f, BoxFactory.aj(value2.ToString()));
        }

        var tier = los.g(los.m, BoxFactory.StyleKey.ab);
        if (tier != null) {
            Alignment = (Tier)tier;
        }
    }

    private TextStyle2 DeriveStyle(RenderContext los, TextStyle2 font) {
        TextStyle2 style = font.CloneFor(this, false);
        style = los.a(style, this, AllowedAttributes);
        style = los.b(style, this);
        return style;
    }

    private bool IsCellCovered(int row, int column) {
        for (int i = 0; i < Rows.q.Count; i++) {
            if (i > row) {
                break;
            }

            TableRowBase tableRow = (TableRowBase)Rows.q[i];
            if (tableRow.h) {
                for (int col = 0; col < Rows.b.Count; col++) {
                    if (col > column) {
                        break;
                    }

                    int rowSpan = tableRow.a(col, true);
                    int colSpan = tableRow.a(col, false);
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

internal class TableRow : TableRowBase, IRowBlock, ILayoutNode, IDrawable, IEntryHost {
    private string tagName;

    internal TableRow(object dh, TableElement gb) : base(gb.Rows) {
        TagName = "tr";
    }

    /// <summary>
    /// Parses DOM node attributes and values.
    /// </summary>
    /// <param name="_info">Information about the rendering.</param>
    public void Render(RenderContext _info) {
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
