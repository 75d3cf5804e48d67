/*
 * Lays out a grid of rows and cells, and a panel that docks its children to its edges. For the
 * grid, Draw runs PerformLayout whenever the layout is dirty. Columns are measured and fitted to
 * the width, rows are measured at those column widths, offsets are assigned and the grid's size is
 * set, then each cell gets its arrange rectangle and covered cells are hidden. Columns live in
 * their own list; rows are the container's Items, and each row's Items are its cells, indexed by
 * column. DrawIn then draws only the rows that meet the clip rectangle, starting from a row found
 * by a binary search over row offsets. The dock panel keeps a map from child to edge, measures its
 * children to size itself, carves edge strips from its content rectangle and gives what is left to
 * the fill children.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using C1.Util;

// Element that display child elements in a grid.
// Rows and columns sizes will adjust to match parent width and children sizes.
internal class RowList : BoxContainer
{
    /// <summary>
    /// Column definitions, kept apart from the rows, which are the container's Items; a row's cell
    /// at index ci belongs to _cols[ci].
    /// </summary>
    private List<ColumnDef> _cols;
    private float _gap;
    /// <summary>
    /// How many rows GetFirstVisibleRow steps back after its search. PerformLayout sets it to the
    /// largest row span seen, at least 1, so a tall merged cell that starts above the clip top is
    /// still drawn.
    /// </summary>
    private int _rowSearchStep;
    // true if grid has items spanning multiple rows or columns
    private bool _hasSpans;
    /// <summary>
    /// These two flags choose even splitting over proportional fitting once measuring is done.
    /// </summary>
    private bool _equalRowHeights;
    private bool _equalColumnWidths;

    /// <summary>
    /// Creates the given number of empty rows and columns. The parent is the context when it is an
    /// Entry; otherwise the as cast leaves it null.
    /// </summary>
    public RowList(GridContext context, int rows = 0, int cols = 0)
        : base(context.Style)
    {
        Parent = (object)context as Entry;
        _cols = new List<ColumnDef>();
        for (int i = 0; i < rows; i++)
        {
            Add(new TableRowBase(this));
        }
        for (int j = 0; j < cols; j++)
        {
            _cols.Add(new ColumnDef(this));
        }
    }

    /// <summary>
    /// Returns a cell handle, first adding empty rows and columns when the indexes are past the
    /// end, so reading a cell can grow the grid. Example: on a 2x2 grid, this[3,0] adds rows 2 and
    /// 3.
    /// </summary>
    public PanelCell this[int row, int col]
    {
        get
        {
            while (row >= Items.Count)
            {
                Add(new TableRowBase(this));
            }
            while (col >= Columns.Count)
            {
                _cols.Add(new ColumnDef(this));
            }
            return new PanelCell(this, row, col);
        }
    }

    public List<ColumnDef> Columns
    {
        get { return _cols; }
    }

    // constant spaces between rows and columns
    public float Spacing
    {
        get { return _gap; }
        // The setters only invalidate on a real change, so setting the same value does not force a
        // new layout.
        set
        {
            if (value != _gap)
            {
                _gap = value;
                InvalidateMeasure();
            }
        }
    }

    public bool EqualColumnWidths
    {
        get { return _equalColumnWidths; }
        set
        {
            if (_equalColumnWidths != value)
            {
                _equalColumnWidths = value;
                InvalidateMeasure();
            }
        }
    }

    public bool EqualRowHeights
    {
        get { return _equalRowHeights; }
        set
        {
            if (_equalRowHeights != value)
            {
                _equalRowHeights = value;
                InvalidateMeasure();
            }
        }
    }

    /// <summary>
    /// Only computes the layout, and only when it is dirty, then clears the flag; output is
    /// produced by DrawIn.
    /// </summary>
    public override void Draw()
    {
        if (IsLayoutDirty)
        {
            PerformLayout();
        }
        SetLayoutDirty(false);
    }

    // measure columns and rows, position them and place the cells
    private void PerformLayout()
    {
        // Columns must be measured before rows, because auto-height rows are measured at the
        // column widths, and UpdateOffsets needs both sizes.
        bool rightToLeft = RightToLeft;
        MeasureColumns();
        MeasureRows();
        UpdateOffsets();
        // The grid's size runs from the content origin to the bottom and right of the last row,
        // plus one trailing gap. Example: content Y 10 and spacing 4 put rows 20 and 30 high at Y
        // 14 and 38, so the last bottom is 68 and the height is 68 - 10 + 4 = 62.
        RectangleF bounds = ContentRect;
        bounds.Size = SizeF.Empty;
        if (Items.Count > 0)
        {
            bounds.Height = Items[Items.Count - 1].LayoutRect.Bottom - bounds.Y + Spacing;
        }
        // The width needs at least one row, since the rows carry the computed width that
        // UpdateOffsets gives them.
        if (Columns.Count > 0 && Items.Count > 0)
        {
            bounds.Width = Items[Items.Count - 1].LayoutRect.Right - bounds.X;
        }
        // ApplyOuterRect grows the content size into the outer size before SetSize.
        bounds = Style.ApplyOuterRect(bounds);
        SetSize(bounds.Size);
        // Span tracking is rebuilt on every layout.
        _hasSpans = false;
        _rowSearchStep = 1;
        for (int ri = 0; ri < Items.Count; ri++)
        {
            TableRowBase row = (TableRowBase)Items[ri];
            // -1 means no merged cell starts in this row; otherwise it ends as the tallest merged
            // height starting here.
            row.SpanHeight = -1f;
            if (!row.IsVisible)
            {
                continue;
            }
            for (int ci = 0; ci < row.Items.Count; ci++)
            {
                Entry cell = row.Items[ci];
                ColumnDef col = Columns[ci];
                // Null cells are empty positions, and hidden columns get no rectangle.
                if (cell == null || !col.IsVisible)
                {
                    continue;
                }
                cell.LayoutOffset = new PointF(col.OffsetX, 0f);
                // Rectangles are in row coordinates: X is the column offset, Y is 0 and the height
                // is the row's height.
                RectangleF cellRect = new RectangleF(col.OffsetX, 0f, col.Width, row.LayoutHeight);
                int rowSpan = row.GetSpan(ci, true);
                if (rowSpan > 1)
                {
                    // The merge ends at the last visible row in range, clamped to the grid. Row ri
                    // is visible, so the walk back stops there at worst. The height runs from this
                    // row's top to that row's bottom, so it includes the gaps in between.
                    int last = Math.Min(ri + rowSpan - 1, Items.Count - 1);
                    while (!Items[last].IsVisible)
                    {
                        last--;
                    }
                    cellRect.Height = Items[last].LayoutRect.Bottom - row.OffsetY;
                    _hasSpans = true;
                    _rowSearchStep = Math.Max(_rowSearchStep, rowSpan);
                    row.SpanHeight = Math.Max(row.SpanHeight, cellRect.Height);
                }
                int colSpan = row.GetSpan(ci, false);
                if (colSpan > 1)
                {
                    // Same rule for columns; column ci is visible, so the walk stops there at
                    // worst.
                    int last = Math.Min(ci + colSpan - 1, Columns.Count - 1);
                    while (!Columns[last].IsVisible)
                    {
                        last--;
                    }
                    if (!rightToLeft)
                    {
                        cellRect.Width = Columns[last].LayoutRect.Right - col.OffsetX;
                    }
                    else
                    {
                        // Right to left, later columns lie further left, so the rectangle keeps
                        // its right edge and extends left to the last spanned column. Example: a
                        // column at X 100, 50 wide, with a last column whose left edge is 20 gives
                        // X 20 and width 130.
                        float newLeft = Columns[last].LayoutRect.Left;
                        cellRect.Width = cellRect.Right - newLeft;
                        cellRect.X = newLeft;
                    }
                    _hasSpans = true;
                }
                cell.SetArrangeRect(cellRect);
            }
            // The row is marked laid out only after all its cells have rectangles.
            row.SetLayoutDirty(false);
        }
        // Must run after the loop above, since it returns early when no spans were found.
        UpdateCellVisibility();
    }

    /// <summary>
    /// Draws the rows that meet the clip rectangle at the given position. Layout runs first when
    /// dirty, so the row rectangles are current.
    /// </summary>
    public override void DrawIn(RectangleF rect)
    {
        if (rect.Width <= 0f ||
            rect.Height <= 0f ||
            !IsVisible ||
            !Renderer.ClipRect.IntersectsWith(rect))
        {
            return;
        }
        if (IsLayoutDirty)
        {
            Draw();
        }
        // The draw rectangle is recorded before the checks below, so it is kept even when nothing
        // is drawn.
        SetDrawRect(rect);
        if (!IsArrangeValid)
        {
            return;
        }
        // Row rectangles are relative to the grid, so each is moved by rect's location and cut to
        // the inner rectangle before drawing.
        RectangleF clipRect = Renderer.ClipRect;
        RectangleF innerRect = Style.ApplyInnerRect(rect);
        if (!clipRect.IntersectsWith(innerRect))
        {
            return;
        }
        // The search starts from the clip top in grid coordinates. Rows are in rising Y order, so
        // the loop stops at the first row that starts below the clip bottom.
        for (int i = GetFirstVisibleRow(clipRect.Top - rect.Y); i < Items.Count; i++)
        {
            TableRowBase row = (TableRowBase)Items[i];
            if (!row.IsVisible)
            {
                continue;
            }
            RectangleF rowRect = row.LayoutRect;
            rowRect.Offset(rect.Location);
            rowRect.Intersect(innerRect);
            if (rowRect.Top > clipRect.Bottom)
            {
                break;
            }
            row.DrawIn(rowRect);
        }
    }

    /// <summary>
    /// Create copy of the grid and all child elements and their properties.
    /// </summary>
    /// <returns>new independent grid with same layout and child properties as this grid.</returns>
    public override Entry Clone()
    {
        // MemberwiseClone shares the item and column lists with the original, so both are replaced
        // with new lists of cloned rows and columns. Parent is cleared so the copy stands alone.
        RowList copy = (RowList)MemberwiseClone();
        copy.Parent = null;
        copy.ResetItems();
        foreach (TableRowBase row in Items.Cast<TableRowBase>())
        {
            copy.Add(row.Clone());
        }
        copy._cols = new List<ColumnDef>();
        foreach (ColumnDef col in Columns)
        {
            copy._cols.Add((ColumnDef)col.Clone());
        }
        return copy;
    }

    // hide cells covered by cells spanning multiple rows or columns
    private void UpdateCellVisibility()
    {
        // Every cell is shown first, so cells covered in an earlier layout reappear when a span no
        // longer reaches them.
        for (int ri = 0; ri < Items.Count; ri++)
        {
            foreach (Entry cell in ((TableRowBase)Items[ri]).Items)
            {
                if (cell != null)
                {
                    cell.IsVisible = true;
                }
            }
        }
        // Without merged cells, nothing is hidden here.
        if (!_hasSpans)
        {
            return;
        }
        for (int ri = 0; ri < Items.Count; ri++)
        {
            TableRowBase row = (TableRowBase)Items[ri];
            if (!row.HasSpans)
            {
                continue;
            }
            for (int ci = 0; ci < Columns.Count; ci++)
            {
                int rowSpan = row.GetSpan(ci, true);
                int colSpan = row.GetSpan(ci, false);
                if (rowSpan > 1 || colSpan > 1)
                {
                    int lastRow = Math.Min(ri + rowSpan - 1, Items.Count - 1);
                    int lastCol = Math.Min(ci + colSpan - 1, Columns.Count - 1);
                    // Every cell in the merged block except the top-left one is hidden; the j
                    // bound guards rows that hold fewer cells than there are columns. Example: a
                    // 2x2 span at (1,1) hides (1,2), (2,1) and (2,2).
                    if (lastRow > ri || lastCol > ci)
                    {
                        for (int i = ri; i <= lastRow; i++)
                        {
                            List<Entry> cells = ((TableRowBase)Items[i]).Items;
                            for (int j = ci; j <= lastCol && j < cells.Count; j++)
                            {
                                if (i != ri || j != ci)
                                {
                                    Entry covered = cells[j];
                                    if (covered != null)
                                    {
                                        covered.IsVisible = false;
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }

    #region private code

    // measure auto width columns from their cells
    private void MeasureColumns()
    {
        // Visible auto-size rows get width -1 before the columns are measured; UpdateOffsets later
        // gives every row the computed width.
        foreach (TableRowBase row in Items)
        {
            if (row.IsVisible && row.IsAutoSize)
            {
                row.LayoutWidth = -1f;
            }
        }
        bool measured = false;
        // spanShares[ci]: the widest share a cell starting in an earlier column gives column ci
        float[] spanShares = new float[Columns.Count];
        for (int ci = 0; ci < Columns.Count; ci++)
        {
            ColumnDef col = Columns[ci];
            if (!col.IsVisible || !col.IsAutoWidth)
            {
                continue;
            }
            // A column's width is the largest visible cell's width divided by its column span, in
            // each column the cell spans. Example: a cell 120 wide spanning 3 columns contributes
            // 40 to each.
            float width = spanShares[ci];
            float textWidth = -1f;
            for (int ri = 0; ri < Items.Count; ri++)
            {
                PanelCell panelCell = this[ri, ci];
                Entry cell = panelCell.Cell;
                if (cell != null && cell.IsVisible)
                {
                    if (cell.IsAutoWidth)
                    {
                        // Auto-width cells are laid out first, so their LayoutWidth is current.
                        cell.Draw();
                    }
                    width = Math.Max(width, cell.LayoutWidth / panelCell.HSpan);
                    for (int j = ci + 1; j < ci + panelCell.HSpan && j < spanShares.Length; j++)
                    {
                        spanShares[j] = Math.Max(spanShares[j], cell.LayoutWidth / panelCell.HSpan);
                    }
                    TextLayoutBase text = cell as TextLayoutBase;
                    if (text != null)
                    {
                        textWidth = Math.Max(textWidth, text.MeasuredWidth);
                    }
                }
            }
            col.SetWidth(width);
            // textWidth stays -1 when the column has no text cells, so MinWidth becomes negative;
            // fixed-width fitting skips negative minimums. Math.Min only ever lowers MinWidth.
            col.MinWidth = Math.Min(textWidth, col.MinWidth);
            measured = true;
        }
        // Fitting runs only when at least one auto-width column was measured.
        if (measured)
        {
            if (EqualColumnWidths)
            {
                ApplyEqualColumnWidths();
                return;
            }
            DistributeColumnWidths();
        }
    }

    // all auto width columns get the same width
    private void ApplyEqualColumnWidths()
    {
        // In an auto-width grid, every visible auto column takes the width of the widest one.
        if (IsAutoWidth)
        {
            float maxw = 0f;
            foreach (ColumnDef col in Columns)
            {
                if (col.IsVisible && col.IsAutoWidth && col.Width > maxw)
                {
                    maxw = col.Width;
                }
            }
            // assign max width to all columns
            foreach (ColumnDef col in Columns)
            {
                if (col.IsVisible && col.IsAutoWidth)
                {
                    col.Width = maxw;
                }
            }
        }
        else
        {
            // In a fixed-width grid, the content width minus the gaps and the fixed columns is
            // split evenly among the visible auto columns. Example: width 500, spacing 10 and four
            // visible columns, one fixed at 100, give (500 - 50 - 100) / 3, about 116.7 each.
            int visibleCount = 0;
            foreach (ColumnDef col in Columns)
            {
                if (col.IsVisible)
                {
                    visibleCount++;
                }
            }
            float autoCount = visibleCount;
            float autoWidth = ContentRect.Width;
            // subtract white space
            autoWidth -= (visibleCount + 1) * Spacing;
            // subtract fixed width columns
            foreach (ColumnDef col in Columns)
            {
                if (col.IsVisible && !col.IsAutoWidth)
                {
                    autoWidth -= col.Width;
                    autoCount--;
                }
            }
            // There is no division when every visible column has a fixed width.
            if (autoCount > 0f)
            {
                autoWidth /= autoCount;
                foreach (ColumnDef col in Columns)
                {
                    if (col.IsVisible && col.IsAutoWidth)
                    {
                        col.Width = autoWidth;
                    }
                }
            }
        }
    }

    // fit auto width columns into the available width
    private void DistributeColumnWidths()
    {
        int visibleCount = 0;
        foreach (ColumnDef col in Columns)
        {
            if (col.IsVisible)
            {
                visibleCount++;
            }
        }
        // In an auto-width grid, columns may only shrink to fit the parent's content width, and
        // only when some ancestor has a fixed width.
        if (IsAutoWidth)
        {
            Entry fixedParent = Parent;
            while (fixedParent != null && fixedParent.IsAutoWidth)
            {
                fixedParent = fixedParent.Parent;
            }
            // Without such an ancestor, available is -1 and the check below leaves all columns as
            // measured.
            float available = fixedParent == null ? -1f : Parent.ContentRect.Width;
            float padding = Style.Padding.Horizontal;
            // Each of the n + 1 gaps counts as the larger of half the horizontal padding and the
            // spacing.
            available -= (visibleCount + 1) * Math.Max(padding / 2f, Spacing);
            float shrinkableWidth = 0f;
            float fixedWidth = 0f;
            foreach (ColumnDef col in Columns)
            {
                if (col.IsVisible)
                {
                    // Columns already at or below their MinWidth are counted with the fixed ones
                    // and are not shrunk.
                    if (col.IsAutoWidth && col.Width > col.MinWidth)
                    {
                        shrinkableWidth += col.Width;
                    }
                    else
                    {
                        fixedWidth += col.Width;
                    }
                }
            }
            if (available > 0f && shrinkableWidth > 0f)
            {
                float ratio = (available - fixedWidth) / shrinkableWidth;
                // Only ratios below 1 are applied, and widths are rounded to whole units. Example:
                // 300 available, 100 fixed and 400 shrinkable give 0.5, so a 240 column becomes
                // 120.
                if (ratio < 1f)
                {
                    foreach (ColumnDef col in Columns)
                    {
                        if (col.IsVisible && col.IsAutoWidth && col.Width > col.MinWidth)
                        {
                            col.SetWidth((int)Math.Round(col.Width * ratio));
                        }
                    }
                }
            }
        }
        else
        {
            // In a fixed-width grid, auto columns are scaled up or down so that they, the fixed
            // columns and the gaps fill the content width.
            float available = ContentRect.Width;
            available -= (visibleCount + 1) * Spacing;
            float autoWidth = 0f;
            float fixedWidth = 0f;
            foreach (ColumnDef col in Columns)
            {
                if (col.IsVisible)
                {
                    if (col.IsAutoWidth)
                    {
                        autoWidth += col.Width;
                    }
                    else
                    {
                        fixedWidth += col.Width;
                    }
                }
            }
            if (available > 0f && autoWidth > 0f)
            {
                // calculate size available for auto width columns
                float ratio = (available - fixedWidth) / autoWidth;
                foreach (ColumnDef col in Columns)
                {
                    if (col.IsVisible && col.IsAutoWidth)
                    {
                        // A column whose scaled width falls under a non-negative MinWidth gets its
                        // MinWidth. The ratio for the columns after it is then recomputed, taking
                        // out the extra width that column claimed.
                        float newWidth = col.Width * ratio;
                        if (col.MinWidth >= 0f && col.MinWidth > newWidth)
                        {
                            ratio = (available - col.MinWidth + newWidth - fixedWidth) / autoWidth;
                            newWidth = col.MinWidth;
                        }
                        col.SetWidth(newWidth);
                    }
                }
            }
        }
    }

    // measure auto height rows from their cells at the column widths
    private void MeasureRows()
    {
        // One height slot per row, so a merged cell can raise rows below it before those rows are
        // reached.
        bool measured = false;
        float gap = Spacing;
        float[] heights = new float[Items.Count];
        for (int ri = 0; ri < Items.Count; ri++)
        {
            TableRowBase row = (TableRowBase)Items[ri];
            if (!row.IsVisible || !row.IsAutoHeight)
            {
                continue;
            }
            for (int ci = 0; ci < Columns.Count; ci++)
            {
                PanelCell panelCell = this[ri, ci];
                Entry cell = panelCell.Cell;
                if (cell == null || !cell.IsVisible || !Columns[ci].IsVisible)
                {
                    continue;
                }
                // An auto-height cell is laid out at the combined width of its column, the visible
                // columns it spans and the gaps between them. Example: columns 50 and 70 with
                // spacing 5 give 125.
                float width = Columns[ci].Width;
                if (cell.IsAutoHeight && width > 0f)
                {
                    for (int j = ci + 1; j < ci + panelCell.HSpan && j < Columns.Count; j++)
                    {
                        if (Columns[j].IsVisible)
                        {
                            width += gap;
                            width += Columns[j].Width;
                        }
                    }
                    bool autoWidth = cell.IsAutoWidth;
                    // The width is set only for this measuring pass. The old width and the
                    // AutoWidth flag are put back afterwards, so the cell keeps its own sizing
                    // mode.
                    float oldWidth = cell.LayoutWidth;
                    cell.LayoutWidth = width;
                    cell.Draw();
                    cell.LayoutWidth = oldWidth;
                    cell.SetFlag(Entry.ClipMode.AutoWidth, autoWidth);
                }
                // A merged cell's height is shared evenly among its rows. Example: a cell 90 high
                // spanning 3 rows raises each of the three slots to at least 30.
                for (int k = 0; k < panelCell.VSpan && ri + k < heights.Length; k++)
                {
                    heights[ri + k] = Math.Max(heights[ri + k], cell.LayoutHeight / panelCell.VSpan);
                }
            }
            // Only auto-height rows are sized here; fixed rows keep their height.
            row.SetHeight(heights[ri]);
            measured = true;
        }
        if (measured)
        {
            if (EqualRowHeights)
            {
                ApplyEqualRowHeights();
                return;
            }
            DistributeRowHeights();
        }
    }

    // all auto height rows get the same height
    private void ApplyEqualRowHeights()
    {
        // In an auto-height grid, every auto row takes the tallest auto row's height. Otherwise
        // the content height minus the gaps and the fixed rows is split evenly among the visible
        // auto rows.
        if (IsAutoHeight)
        {
            float maxh = 0f;
            foreach (TableRowBase row in Items.Cast<TableRowBase>())
            {
                if (row.IsVisible && row.IsAutoHeight && row.LayoutHeight > maxh)
                {
                    maxh = row.LayoutHeight;
                }
            }
            foreach (TableRowBase row in Items.Cast<TableRowBase>())
            {
                if (row.IsVisible && row.IsAutoHeight)
                {
                    row.LayoutHeight = maxh;
                }
            }
        }
        else
        {
            int visibleCount = 0;
            foreach (TableRowBase row in Items.Cast<TableRowBase>())
            {
                if (row.IsVisible)
                {
                    visibleCount++;
                }
            }
            float autoCount = visibleCount;
            float autoHeight = ContentRect.Height;
            // subtract white space
            autoHeight -= (visibleCount + 1) * Spacing;
            // subtract fixed height rows
            foreach (TableRowBase row in Items.Cast<TableRowBase>())
            {
                if (row.IsVisible && !row.IsAutoHeight)
                {
                    autoHeight -= row.LayoutHeight;
                    autoCount--;
                }
            }
            if (autoCount > 0f)
            {
                autoHeight /= autoCount;
                foreach (TableRowBase row in Items.Cast<TableRowBase>())
                {
                    if (row.IsVisible && row.IsAutoHeight)
                    {
                        row.LayoutHeight = autoHeight;
                    }
                }
            }
        }
    }

    // stretch auto height rows over the available height
    private void DistributeRowHeights()
    {
        // Auto-height grids keep their rows as measured.
        if (IsAutoHeight)
        {
            return;
        }
        float available = ContentRect.Height;
        float gap = Spacing;
        // A gap is first counted for every row, and each hidden row gives its gap back below.
        available -= (Items.Count + 1) * gap;
        float autoHeight = 0f;
        float fixedHeight = 0f;
        foreach (TableRowBase row in Items.Cast<TableRowBase>())
        {
            if (row.IsVisible)
            {
                if (row.IsAutoHeight)
                {
                    autoHeight += row.LayoutHeight;
                }
                else
                {
                    fixedHeight += row.LayoutHeight;
                }
            }
            else
            {
                available += gap;
            }
        }
        // Auto rows are scaled up or down by one ratio and rounded. Example: 250 available, 50
        // fixed and two auto rows of 50 give a ratio of 2, so each becomes 100.
        if (available > 0f && autoHeight > 0f)
        {
            float ratio = (available - fixedHeight) / autoHeight;
            foreach (TableRowBase row in Items.Cast<TableRowBase>())
            {
                if (row.IsVisible && row.IsAutoHeight)
                {
                    row.SetHeight((int)Math.Round(row.LayoutHeight * ratio));
                }
            }
        }
    }

    /// <summary>
    /// Each visible column gets an X offset after a leading gap, and hidden columns still take
    /// their gap. The total width, including the trailing gap, becomes every row's width. Example:
    /// spacing 5 and widths 40 and 60 give offsets 5 and 50 and a width of 115.
    /// </summary>
    private void UpdateOffsets()
    {
        float gap = Spacing;
        PointF offset = PointF.Empty;
        float computedWidth;
        if (!RightToLeft)
        {
            foreach (ColumnDef col in Columns)
            {
                offset.X += gap;
                if (col.IsVisible)
                {
                    col.LayoutOffset = offset;
                    offset.X += col.Width;
                }
            }
            computedWidth = offset.X + gap;
        }
        else
        {
            // Right to left, columns are laid leftward from a large start value, then shifted so
            // the leftmost edge sits at 0. Example: the same widths give X 70 for the first column
            // and 5 for the second, with width 115.
            float rightRoot = 1000000; // artificial right layout restriction
            offset.X = rightRoot;
            foreach (ColumnDef col in Columns)
            {
                offset.X -= gap;
                if (col.IsVisible)
                {
                    offset.X -= col.Width;
                    col.LayoutOffset = offset;
                }
            }
            offset.X -= gap;
            computedWidth = rightRoot - offset.X;
            // adjust offsets relative to (0,0)
            foreach (ColumnDef col in Columns)
            {
                if (col.IsVisible)
                {
                    col.OffsetX -= offset.X;
                }
            }
        }
        // Column offsets are relative to the grid, while row offsets start at the content
        // location. Hidden rows take no gap and add no height.
        offset = ContentRect.Location;
        foreach (TableRowBase row in Items.Cast<TableRowBase>())
        {
            if (row.IsVisible)
            {
                offset.Y += gap;
            }
            row.LayoutOffset = offset;
            row.SetWidth(computedWidth);
            if (row.IsVisible)
            {
                offset.Y += row.LayoutHeight;
            }
        }
    }

    // Find first row that may hold the element using binary search
    private int GetFirstVisibleRow(float contentRectY)
    {
        // The binary search keeps mid0 at a row whose OffsetY is below the target, so the result
        // is a row at or before the first row that can reach the clip top. Example: rows at Y 4,
        // 28, 52 and 76 with target 60 return row 2.
        if (Items.Count == 0)
        {
            return 0;
        }
        int mid0 = 0;
        int mid = Items.Count - 1;
        do
        {
            int i = (mid0 + mid) / 2;
            if (Items[i].OffsetY < contentRectY)
            {
                mid0 = i;
            }
            else
            {
                mid = i;
            }
        } while (mid - mid0 > 1);
        // Steps back by the largest row span, clamped at 0, so a merged cell starting above the
        // result is drawn too.
        if (_rowSearchStep > 1)
        {
            mid0 -= _rowSearchStep;
            if (mid0 < 0)
            {
                mid0 = 0;
            }
        }
        return mid0;
    }
    #endregion
}

/// <summary>
/// DockPanel that arranges its children in four directions and the remaining space.
/// </summary>
internal class DockPanel : BoxContainer
{
    /// <summary>
    /// Holds only edge docks; a child missing from the map fills the remaining space.
    /// </summary>
    private Dictionary<Entry, DockStyle> _attachments = new Dictionary<Entry, DockStyle>();

    public DockPanel(TextStyle2 style)
        : base(style)
    {
    }

    /// <summary>
    /// Add element to the dock panel and assign it with attach.
    /// </summary>
    /// <param name="element"></param>
    /// <param name="attach"></param>
    public void AddDocked(Entry element, DockStyle attach)
    {
        // The child must be added first, because SetDock requires a direct child.
        Add(element);
        SetDock(element, attach);
    }

    /// <summary>
    /// Set position of child contained in this DockPanel.
    /// </summary>
    /// <param name="child">Child to set position of.</param>
    /// <param name="attach">Position to put child to.</param>
    /// <exception cref="ArgumentException">
    /// This method can be applied to immediate child of DockPanel only.
    /// </exception>
    public void SetDock(Entry child, DockStyle attach)
    {
        if ((object)child.Parent != this)
        {
            throw new ArgumentException("Element is not a child of this DockPanel.");
        }
        // Fill is stored by removing the entry, so the map only ever holds edge docks.
        if (attach == DockStyle.Fill)
        {
            if (_attachments.ContainsKey(child))
            {
                _attachments.Remove(child);
            }
        }
        else
        {
            _attachments[child] = attach;
        }
        InvalidateMeasure();
    }

    /// <summary>
    /// Gets the position of a child; children without one fill the remaining space.
    /// </summary>
    /// <param name="child"></param>
    /// <returns>DockStyle child is positioned at.</returns>
    public DockStyle GetDock(Entry child)
    {
        DockStyle attach;
        return _attachments.TryGetValue(child, out attach) ? attach : DockStyle.Fill;
    }

    /// <summary>
    /// Creates a copy of DockPanel and all child element
    /// and attach styles they were added with.
    /// </summary>
    /// <returns></returns>
    public override Entry Clone()
    {
        // The copy gets its own map. Each original child's dock is applied to the child at the
        // same index in the copy, and SetDock throws if that child's Parent is not the copy.
        DockPanel copy = (DockPanel)base.Clone();
        copy._attachments = new Dictionary<Entry, DockStyle>();
        for (int i = 0; i < Items.Count; i++)
        {
            DockStyle attach = GetDock(Items[i]);
            copy.SetDock(copy.Items[i], attach);
        }
        return copy;
    }

    /// <summary>
    /// Takes the parent's size in auto-sized directions, then lays out the children; no separate
    /// measuring pass runs, unlike the base pipeline.
    /// </summary>
    public override void Draw()
    {
        if (IsLayoutDirty)
        {
            FitToParent();
            LayoutChildren();
            SetLayoutDirty(false);
        }
    }

    // measure child elements taking into account docking,
    // then use remaining space to position fill elements
    protected override void LayoutChildren()
    {
        // Children are measured from last to first. Top and bottom heights add up while the width
        // takes the maximum, left and right widths add up while the height takes the maximum, and
        // fill children only raise the maximums. Example: a 50-wide, 80-high left child after a
        // 100-wide, 30-high top child gives 100 by 110.
        SizeF childSize = SizeF.Empty;
        for (int i = Items.Count - 1; i >= 0; i--)
        {
            Entry child = Items[i];
            if (!child.IsVisible) continue;
            // Auto-size children are invalidated so that they are measured again.
            if (child.IsAutoSize)
            {
                child.InvalidateMeasure();
            }
            if (child.IsLayoutDirty)
            {
                child.Draw();
            }
            DockStyle attach = GetDock(child);
            switch (attach)
            {
                case DockStyle.Top:
                case DockStyle.Bottom:
                    childSize.Height += child.LayoutHeight;
                    childSize.Width = Math.Max(childSize.Width, child.LayoutWidth);
                    break;
                case DockStyle.Left:
                case DockStyle.Right:
                    childSize.Width += child.LayoutWidth;
                    childSize.Height = Math.Max(childSize.Height, child.LayoutHeight);
                    break;
                case DockStyle.Fill:
                    childSize.Width = Math.Max(childSize.Width, child.LayoutWidth);
                    childSize.Height = Math.Max(childSize.Height, child.LayoutHeight);
                    break;
            }
        }
        ApplySize(false, childSize);

        // Edge children, in list order, each take a strip from the remaining rectangle, clamped to
        // its size. Example: with content 200 by 100 at the origin, a 30-high top child gets
        // (0,0,200,30) and leaves (0,30,200,70); a 50-wide left child then gets (0,30,50,70) and
        // leaves (50,30,150,70).
        RectangleF dockRect = ContentRect;
        foreach (Entry child in Items)
        {
            if (!child.IsVisible) continue;
            RectangleF r = dockRect;
            float h = Math.Min(child.LayoutHeight, dockRect.Height);
            float w = Math.Min(child.LayoutWidth, dockRect.Width);
            DockStyle attach = GetDock(child);
            // Right to left swaps the left and right docks.
            if (RightToLeft)
            {
                if (attach == DockStyle.Left)
                {
                    attach = DockStyle.Right;
                }
                else if (attach == DockStyle.Right)
                {
                    attach = DockStyle.Left;
                }
            }
            switch (attach)
            {
                case DockStyle.Fill:
                    continue;
                case DockStyle.Top:
                    r.Height = h;
                    dockRect.Y += h;
                    dockRect.Height -= h;
                    break;
                case DockStyle.Bottom:
                    r.Y = dockRect.Bottom - h;
                    r.Height = h;
                    dockRect.Height -= h;
                    break;
                case DockStyle.Left:
                    r.Width = w;
                    dockRect.X += w;
                    dockRect.Width -= w;
                    break;
                case DockStyle.Right:
                    r.X = dockRect.Right - w;
                    r.Width = w;
                    dockRect.Width -= w;
                    break;
            }
            child.SetArrangeRect(r);
        }
        // Every fill child gets the whole rectangle left after all the edges, so several fill
        // children overlap.
        foreach (Entry child in Items)
        {
            if (child.IsVisible && GetDock(child) == DockStyle.Fill)
            {
                child.SetArrangeRect(dockRect);
            }
        }
    }
}
