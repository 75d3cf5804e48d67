/*
 * The parts of a RowList grid. A row's Items are its cells by column index, with null for empty
 * or covered positions, and the row keeps the column and row spans of the cells that start in it.
 * A column holds its width while the grid fits it. A cell handle reads and writes the cell at one
 * row and column.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

/// <summary>
/// Row of a grid: its Items are the cells, indexed by column.
/// </summary>
internal class TableRowBase : BoxContainer
{
    // column index -> span of the cell starting there: Width columns, Height rows
    private Dictionary<int, Size> _spans = new Dictionary<int, Size>();

    public TableRowBase(RowList rows)
        : base(null)
    {
    }

    /// <summary>
    /// Height of the tallest merged cell starting in this row, or -1 when none does; set by the
    /// grid layout.
    /// </summary>
    public float SpanHeight { get; set; } = -1f;

    /// <summary>
    /// True when a cell of this row spans more than one row or column.
    /// </summary>
    public bool HasSpans
    {
        get { return _spans.Count > 0; }
    }

    /// <summary>
    /// Row span (rows true) or column span of the cell at the given column; 1 when it has none.
    /// </summary>
    public int GetSpan(int col, bool rows)
    {
        Size span;
        if (!_spans.TryGetValue(col, out span))
        {
            return 1;
        }
        return rows ? span.Height : span.Width;
    }

    /// <summary>
    /// Records the spans of the cell at the given column; values below 2 mean no span.
    /// </summary>
    internal void SetSpan(int col, int colSpan, int rowSpan)
    {
        if (colSpan > 1 || rowSpan > 1)
        {
            _spans[col] = new Size(Math.Max(colSpan, 1), Math.Max(rowSpan, 1));
        }
        else
        {
            _spans.Remove(col);
        }
    }

    /// <summary>
    /// Draws the visible cells that meet the clip rectangle. The row has no look of its own, and
    /// cell rectangles are in row coordinates, so each is moved by rect's location.
    /// </summary>
    public override void DrawIn(RectangleF rect)
    {
        foreach (Entry cell in Items)
        {
            if (cell == null || !cell.IsVisible)
            {
                continue;
            }
            RectangleF cellRect = cell.LayoutRect;
            cellRect.Offset(rect.Location);
            if (Renderer.ClipRect.IntersectsWith(cellRect))
            {
                cell.DrawIn(cellRect);
            }
        }
    }

    /// <summary>
    /// Copies the row with its spans and copies of its cells; the copy has no parent.
    /// </summary>
    public override Entry Clone()
    {
        TableRowBase copy = (TableRowBase)MemberwiseClone();
        copy.Parent = null;
        copy._spans = new Dictionary<int, Size>(_spans);
        copy.ResetItems();
        foreach (Entry cell in Items)
        {
            copy.Add(cell == null ? null : cell.Clone());
        }
        return copy;
    }
}

/// <summary>
/// Column of a grid.
/// </summary>
internal class ColumnDef : Entry
{
    public ColumnDef(RowList rows)
        : base(null)
    {
    }

    /// <summary>
    /// Width of the column while the grid fits it. Setting it keeps the auto-width flag, so an
    /// auto column stays auto for later passes.
    /// </summary>
    public float Width
    {
        get { return LayoutWidth; }
        set { SetWidth(value); }
    }

    /// <summary>
    /// Narrowest width the column may be shrunk to, or a negative value for no limit.
    /// </summary>
    public float MinWidth { get; set; } = -1f;
}

/// <summary>
/// Handle to the cell at one row and column of a grid.
/// </summary>
internal class PanelCell
{
    private readonly TableRowBase _row;
    private readonly int _col;

    public PanelCell(RowList rows, int row, int col)
    {
        _row = (TableRowBase)rows.Items[row];
        _col = col;
    }

    /// <summary>
    /// The cell, or null for an empty position. Setting it grows the row's cell list with nulls
    /// as needed and attaches the cell to the row.
    /// </summary>
    public Entry Cell
    {
        get { return _col < _row.Items.Count ? _row.Items[_col] : null; }
        set
        {
            while (_row.Items.Count <= _col)
            {
                _row.Items.Add(null);
            }
            _row.Items[_col] = value;
            if (value != null)
            {
                value.Attach(_row);
            }
        }
    }

    /// <summary>
    /// Number of columns the cell spans, at least 1.
    /// </summary>
    public int HSpan
    {
        get { return _row.GetSpan(_col, false); }
    }

    /// <summary>
    /// Number of rows the cell spans, at least 1.
    /// </summary>
    public int VSpan
    {
        get { return _row.GetSpan(_col, true); }
    }
}
