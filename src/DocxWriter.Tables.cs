/*
 * Turns the document model's tables, rows, cells and sections into WordprocessingML elements on an
 * XmlWriter, all in the main w: namespace. WriteTable writes table properties, then builds one
 * sorted list of cumulative column edge positions and writes tblGrid from the gaps between them.
 * That list goes to WriteRow and then WriteCell, which uses it to size each cell's gridSpan and
 * returns the right edge that becomes the next cell's left edge. WriteSection groups inline
 * content into paragraphs, writes sectPr through WriteSectionProperties, and then recurses into
 * the document section's subsections. Each element has to be closed on the writer in the same
 * order it was opened.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Xml;
using C1.Util;
using C1.Word;
using C1.Word.Objects;
using ContentAlignment = C1.Util.ContentAlignment;

internal partial class DocxWriter
{

  #region Content writing methods

  /// <summary>
  /// Recursive method for content output.
  /// </summary>
  /// <param name="xw">Instance of <see cref="XmlWriter"/> for output.</param>
  /// <param name="c">Object containing RTF content.</param>
  /// <param name="addPar">Add &lt;w:p&gt;.</param>
  private void WriteContent(XmlWriter xw, IRtfContent c, bool addPar)
  {
    // Paragraphs and hyperlinks are handed off whole and return before addPar is checked, so
    // addPar only wraps the other content kinds.
    if (c is RtfParagraph)
    {
      WriteParagraph(xw, c as RtfParagraph);
      return;
    }
    if (c is RtfHyperlink)
    {
      WriteHyperlink(xw, c as RtfHyperlink);
      return;
    }

    // When addPar is true, every enumerated object goes into one w:p; when false, they are written
    // directly into whatever element is currently open.
    if (addPar)
      xw.WriteStartElement("p", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");

    foreach (RtfObject ro in c)
      WriteObject(xw, ro);

    if (addPar)
      xw.WriteEndElement();  // "p"
  }

  /// <summary>
  /// Writes a complete w:tbl with its properties, a column grid derived from edge positions, and
  /// every row. The edge list built here is the only grid information that WriteRow and WriteCell
  /// receive.
  /// </summary>
  private void WriteTable(XmlWriter xw, RtfTable tbl)
  {
    xw.WriteStartElement("tbl", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
    xw.WriteStartElement("tblPr", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");

    // The style is referenced only when the document section's style collection contains it; any
    // other style is left out, so no tblStyle points at an unregistered name.
    if (tbl.Style != null && document.DocumentSection.Styles.Contains(tbl.Style))
    {
      xw.WriteStartElement("tblStyle", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
      xw.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", tbl.Style.Name);
      xw.WriteEndElement(); // tblStyle
    }

    // write width of the table
    if (tbl.TableWidth >= 0)
    {
      // A negative TableWidth writes no tblW at all. Zero writes w=0 with type auto. A positive
      // width is converted by ToTwips and written with no type attribute.
      xw.WriteStartElement("tblW", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
      xw.WriteAttributeString("w", "w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ToTwips(tbl.TableWidth));
      if (tbl.TableWidth == 0)
        xw.WriteAttributeString("w", "type", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "auto");
      xw.WriteEndElement(); // tblW
    }

    // Only the center and right alignment families produce jc; left or other alignments leave
    // align empty, and nothing is written.
    string align = string.Empty;
    switch (tbl.Alignment)
    {
      case ContentAlignment.TopCenter:
      case ContentAlignment.MiddleCenter:
      case ContentAlignment.BottomCenter:
        align = "center";
        break;
      case ContentAlignment.TopRight:
      case ContentAlignment.MiddleRight:
      case ContentAlignment.BottomRight:
        align = "right";
        break;
    }
    if (!string.IsNullOrEmpty(align))
    {
      xw.WriteStartElement("jc", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
      xw.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", align);
      xw.WriteEndElement(); // jc
    }

    // write indent
    xw.WriteStartElement("tblInd", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
    // The indent is the same 78 dxa for every table, whatever the model holds. A dxa is a
    // twentieth of a point.
    xw.WriteAttributeString("w", "w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "78");
    xw.WriteAttributeString("w", "type", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "dxa");
    xw.WriteEndElement(); // tblInd

    // write table borders
    if (tbl.HasAnyBorder)
      WriteTableBorders(xw, "tblBorders", tbl, true);

    // write table layout
    xw.WriteStartElement("tblLayout", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
    // Fixed layout makes the consumer use the grid and cell widths written below instead of
    // re-fitting columns to their content.
    xw.WriteAttributeString("w", "type", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "fixed");
    xw.WriteEndElement(); // tblLayout

    xw.WriteEndElement(); // tblPr

    //Analyze and prepare columns widths
    List<float> ColumnWidths = new List<float>();
    // ColumnWidths holds cumulative edge positions, not widths, and always starts with a 0 left
    // edge. With ColumnEdges {100, 50, 80} the loop below gives [0, 100, 150, 230].
    ColumnWidths.Add(0);
    if (tbl.ColumnEdges.Count > 0)
    {
      float Summa = 0f;
      for (int ii = 0; ii < tbl.ColumnEdges.Count; ii++)
      {
        Summa += tbl.ColumnEdges[ii];
        ColumnWidths.Add(Summa);
      }
    }
    else
    {
      //Grid need to fit all cells
      for (int jj = 0; jj < tbl.Rows.Count; jj++)
      {
        // For each row, Summa is the running right edge of that row's cells. Any edge not already
        // within 2 units of a stored edge is added, so the edges of all rows merge into one grid.
        // Example: row 1 has widths 100,100 and row 2 has 150,50. Before sorting the list is
        // [0,100,200,150].
        float Summa = 0f;
        for (int ii = 0; ii < tbl.ColumnCount; ii++)
        {
          // exclude horizontal merged cells in case when we have Cell[r,c] & Cell[r,c+1]
          // c - must be excluded
          RtfCell cell = tbl[jj, ii];
          // Null and invisible cells, which are covered by a merge, add no width. The merge
          // origin's own width then carries the span.
          if (cell == null || !cell.IsVisible)
            continue;

          float CellWidth = cell.Width;
          // A cell with zero or negative width adds no edge and does not move Summa forward.
          if (CellWidth <= 0)
          {
            continue;
          }

          int CoordGrossIndex = -1;
          Summa += CellWidth;
          for (int kk = 0; kk < ColumnWidths.Count; kk++)
          {
            // A 2-unit tolerance stops rounding differences between rows from creating very thin
            // extra grid columns.
            if (Math.Abs(ColumnWidths[kk] - Summa) < 2f)
            {
              CoordGrossIndex = kk;
              break;
            }
          }
          if (CoordGrossIndex < 0)
          {
            ColumnWidths.Add(Summa);
          }
        }
      }
      // Edges arrive row by row out of order, so they are sorted before differences are taken. The
      // example becomes [0,100,150,200].
      ColumnWidths.Sort();
    }

    // write grid, i.e. calculate column widths
    xw.WriteStartElement("tblGrid", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
    // Each gridCol is the gap between neighbouring edges. [0,100,150,200] gives columns of 100, 50
    // and 50, each converted with ToTwips.
    float LastWidthCoord = ColumnWidths[0];
    for (int i = 1; i < ColumnWidths.Count; i++)
    {
      float col = ColumnWidths[i] - LastWidthCoord;
      xw.WriteStartElement("gridCol", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
      xw.WriteAttributeString("w", "w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ToTwips(col));
      xw.WriteEndElement(); // gridCol
      LastWidthCoord = ColumnWidths[i];
    }
    xw.WriteEndElement(); // tblGrid

    // Every row receives the same edge list, so all rows share one grid.
    for (int j = 0; j < tbl.Rows.Count; j++)
      WriteRow(xw, tbl.Rows[j], ColumnWidths);

    xw.WriteEndElement(); // tbl
  }

  /// <summary>
  /// Writes one w:tr: per-row table property exceptions, optional height and trailing blank space,
  /// and then the cells. The cells walk left to right, with each cell's returned right edge passed
  /// to the next.
  /// </summary>
  private void WriteRow(XmlWriter xw, RtfRow row, List<float> ColumnWidths)
  {
    xw.WriteStartElement("tr", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
    // The revision ids are fixed constants and do not depend on the row.
    xw.WriteAttributeString("w", "rsidR", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "00000000");
    xw.WriteAttributeString("w", "rsidRPr", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "00C871B3");

    // write style
    xw.WriteStartElement("tblPrEx", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
    // tblPrEx repeats the table style on every row, but only when that style is registered, the
    // same check WriteTable uses.
    if (row.OwnerTable.Style != null && document.DocumentSection.Styles.Contains(row.OwnerTable.Style))
    {
      xw.WriteStartElement("tblStyle", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
      xw.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", row.OwnerTable.Style.Name);
      xw.WriteEndElement(); // tblStyle
    }

    xw.WriteStartElement("tblCellMar", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
    xw.WriteStartElement("top", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
    // The top and bottom spacing values are written as invariant-culture numbers without ToTwips,
    // so the model's values must already be in dxa.
    xw.WriteAttributeString("w", "w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", row.TopCellSpacing.ToString(CultureInfo.InvariantCulture));
    xw.WriteAttributeString("w", "type", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "dxa");
    xw.WriteEndElement(); // top
    xw.WriteStartElement("bottom", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
    xw.WriteAttributeString("w", "w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", row.BottomCellSpacing.ToString(CultureInfo.InvariantCulture));
    xw.WriteAttributeString("w", "type", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "dxa");
    xw.WriteEndElement(); // bottom
    xw.WriteEndElement(); // tblCellMar
    xw.WriteEndElement(); // tblPrEx

    //Calculate the Right White Space
    float WhiteSpace = ColumnWidths[ColumnWidths.Count - 1];

    // write row properties
    if (row.Height != 0 || row.WidthPercent != 100)
    {
      // trPr is written only when the row has a nonzero height or a width percent other than 100.
      xw.WriteStartElement("trPr", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
      if (row.Height != 0)
      {
        xw.WriteStartElement("trHeight", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
        // The height is raised to at least 1 point before conversion, so a negative height becomes
        // 1 point.
        xw.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ToTwips(Math.Max(1.0f, row.Height)));
        xw.WriteEndElement(); // trHeight
      }
      if (row.WidthPercent != 100)
      {
        // volume of the right blank space
        float Bl = WhiteSpace * (1f - row.WidthPercent / 100f);
        // WhiteSpace starts as the full grid width, the last edge. With a total of 400 and 75
        // percent, Bl is 100 and WhiteSpace becomes 300. gridAfter 1 with wAfter 100 then leaves
        // that space blank after the row's cells.
        WhiteSpace -= Bl;
        xw.WriteStartElement("gridAfter", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
        xw.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "1");
        xw.WriteEndElement();
        xw.WriteStartElement("wAfter", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
        xw.WriteAttributeString("w", "w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ToTwips(Bl));
        xw.WriteAttributeString("w", "type", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "dxa");
        xw.WriteEndElement();
      }
      xw.WriteEndElement(); // trPr
    }

    string align = string.Empty;

    // Row alignment uses the same mapping as the table: the center family gives center, the right
    // family gives right, and anything else writes no jc.
    switch (row.Alignment)
    {
      case ContentAlignment.TopCenter:
      case ContentAlignment.MiddleCenter:
      case ContentAlignment.BottomCenter:
        align = "center";
        break;
      case ContentAlignment.TopRight:
      case ContentAlignment.MiddleRight:
      case ContentAlignment.BottomRight:
        align = "right";
        break;
    }
    if (!string.IsNullOrEmpty(align))
    {
      xw.WriteStartElement("jc", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
      xw.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", align);
      xw.WriteEndElement(); // jc
    }

    float LastColumnWidthCoord = 0f;
    // At most 63 cells are written per row. The index moves forward by the merged column count of
    // the cell, or of its merge origin if the cell is hidden, so covered cells are not written
    // again. Example: cell 0 is HorizontalFirst with MergedColumns 3, so j goes from 0 to 3. A
    // count of 0 still moves forward by 1.
    for (int j = 0; j < Math.Min(63, row.Cells.Count); )
    {
      RtfCell cell = row.Cells[j];
      LastColumnWidthCoord = WriteCell(xw, cell, LastColumnWidthCoord, WhiteSpace, ColumnWidths);
      if (!cell.IsVisible)
        cell = cell.MergedCell;
      j += Math.Max(cell.MergedColumns, 1);
    }
    xw.WriteEndElement(); // tr
  }

  /// <summary>
  /// Writes one w:tc and returns the right edge of the cell on the shared grid, which the caller
  /// passes back as the next cell's LastColumnWidthCoord.
  /// </summary>
  private float WriteCell(XmlWriter xw, RtfCell cell, float LastColumnWidthCoord, float WhiteSpace, List<float> ColumnWidths)
  {
    xw.WriteStartElement("tc", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");

    // write cell properties
    xw.WriteStartElement("tcPr", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");

    // write width
    float Width = cell.Width;
    // tcW holds the cell's own width. For span counting, Width is then replaced by the merge
    // origin's width when the cell belongs to a merge.
    xw.WriteStartElement("tcW", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
    xw.WriteAttributeString("w", "w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ToTwips(Width));
    xw.WriteAttributeString("w", "type", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "dxa");
    xw.WriteEndElement(); // tcW
    if (cell.MergedCell != null)
      Width = cell.MergedCell.Width;

    // ColSpan counts the grid edges, from index cell.Index onward, that lie more than 2 units
    // right of the left edge, stopping at the first one that reaches left + Width within 2 units.
    // Example: edges [0,100,150,200], left 0, Width 150, Index 0. Edge 0 is skipped, edge 100
    // gives 1, and edge 150 gives 2 and stops.
    int ColSpan = 0;
    int ii = cell.Index;
    for (int jj = ii; jj < ColumnWidths.Count; jj++)
    {
      if (!(LastColumnWidthCoord >= ColumnWidths[jj] - 2f))
      {
        ColSpan++;
        if (LastColumnWidthCoord + Width <= ColumnWidths[jj] + 2f)
          break;
      }
    }

    // An explicit horizontal merge origin uses its merged column count, whatever was measured
    // above.
    if (cell.Merge == RtfMergeCellType.BothFirst || cell.Merge == RtfMergeCellType.HorizontalFirst)
      ColSpan = cell.MergedColumns;

    if (ColSpan > 1)
    {
      xw.WriteStartElement("gridSpan", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
      xw.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ColSpan.ToString());
      xw.WriteEndElement(); // gridSpan
    }

    // write vertical merge attributes
    if (cell.Merge == RtfMergeCellType.VerticalFirst || cell.Merge == RtfMergeCellType.BothFirst ||
        cell.Merge == RtfMergeCellType.VerticalPrevious || cell.Merge == RtfMergeCellType.BothPrevious)
    {
      // A first cell of a vertical merge writes val="restart". A continuing cell writes a bare
      // vMerge, which continues the merge above it.
      xw.WriteStartElement("vMerge", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
      if (cell.Merge == RtfMergeCellType.VerticalFirst || cell.Merge == RtfMergeCellType.BothFirst)
        xw.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "restart");
      xw.WriteEndElement(); // vMerge
    }

    // Borders and padding are skipped only when the table has a style and the cell reports
    // HasNoBoxBorder. In that case the style's borders apply.
    if (cell.Table.Style == null || !cell.HasNoBoxBorder)
    {
      WriteTableBorders(xw, "tcBorders", cell, true);
      WriteCellMargins(xw, "tcMar", cell);
    }
    // The shading source falls back in order: the cell, then its row, then the table. The first
    // one that is not transparent is used. If all three are transparent, no shd is written.
    RtfFilledObject rfo;
    if (!RtfColor.IsTransparent(cell.BackFilling))
    {
      rfo = cell;
    }
    else if (!RtfColor.IsTransparent(cell.Row.BackFilling))
    {
      rfo = cell.Row;
    }
    else
    {
      rfo = cell.Table;
    }
    if (!RtfColor.IsTransparent(rfo.BackFilling))
    {
      // write shading
      xw.WriteStartElement("shd", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
      xw.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ToPatternName(rfo.Pattern));
      // Both colors go through ToColorValue with a fully transparent white as the second argument.
      xw.WriteAttributeString("w", "color", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ToColorValue(rfo.ForeFilling, Color.FromArgb(0, 255, 255, 255)));
      xw.WriteAttributeString("w", "fill", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ToColorValue(rfo.BackFilling, Color.FromArgb(0, 255, 255, 255)));
      xw.WriteEndElement(); // shd
    }

    string align = string.Empty;

    // This is vertical alignment, unlike the horizontal mappings above: Middle* gives center,
    // Bottom* gives bottom, and Top* writes nothing.
    switch (cell.Alignment)
    {
      case ContentAlignment.MiddleLeft:
      case ContentAlignment.MiddleCenter:
      case ContentAlignment.MiddleRight:
        align = "center";
        break;
      case ContentAlignment.BottomLeft:
      case ContentAlignment.BottomCenter:
      case ContentAlignment.BottomRight:
        align = "bottom";
        break;
    }
    if (!string.IsNullOrEmpty(align))
    {
      xw.WriteStartElement("vAlign", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
      xw.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", align);
      xw.WriteEndElement(); // vAlign
    }
    // Any flow other than LeftToRight writes textDirection: TopToBottom gives tbRl, and every
    // other value gives btLr.
    if (cell.TextFlow != RtfTextFlow.LeftToRight)
    {
      xw.WriteStartElement("textDirection", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
      xw.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main",
        cell.TextFlow == RtfTextFlow.TopToBottom ? "tbRl" : "btLr");
      xw.WriteEndElement(); // textDirection
    }

    xw.WriteEndElement(); // tcPr

    //must be paragraph in
    if (cell.Content.Count > 0)
    {
      // hasPar is overwritten for each object, so it ends up describing only the last object
      // written. If the cell's content ends with a non-paragraph such as a table, an empty
      // paragraph is added after the loop.
      bool hasPar = false;
      foreach (RtfObject c in cell.Content)
      {
        // Each bare string gets its own w:p with fixed properties: widow control and auto spacing
        // turned off, single automatic line spacing (240) and no space after. It also gets a
        // horizontal jc taken from the cell's alignment.
        if (c is RtfString)
        {
          // if cell doesn't have any paragraphs add separate one
          xw.WriteStartElement("p", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");

          // write paragraph properties
          xw.WriteStartElement("pPr", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");

          xw.WriteStartElement("widowControl", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
          xw.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "0");
          xw.WriteEndElement(); // widowControl

          xw.WriteStartElement("autoSpaceDN", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
          xw.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "0");
          xw.WriteEndElement(); // autoSpaceDN

          xw.WriteStartElement("adjustRightInd", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
          xw.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "0");
          xw.WriteEndElement(); // adjustRightInd

          xw.WriteStartElement("spacing", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
          xw.WriteAttributeString("w", "lineRule", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "auto");
          xw.WriteAttributeString("w", "line", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "240");
          xw.WriteAttributeString("w", "after", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "0");
          xw.WriteEndElement(); // spacing

          align = string.Empty;

          switch (cell.Alignment)
          {
            case ContentAlignment.TopCenter:
            case ContentAlignment.MiddleCenter:
            case ContentAlignment.BottomCenter:
              align = "center";
              break;
            case ContentAlignment.TopRight:
            case ContentAlignment.MiddleRight:
            case ContentAlignment.BottomRight:
              align = "right";
              break;
          }
          if (!string.IsNullOrEmpty(align))
          {
            xw.WriteStartElement("jc", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
            xw.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", align);
            xw.WriteEndElement(); // jc
          }

          xw.WriteEndElement(); // pPr

          WriteObject(xw, c);

          xw.WriteEndElement(); // p
          hasPar = true;
        }
        else
        {
          hasPar = c is RtfParagraph;
          WriteObject(xw, c);
        }
      }
      if (!hasPar)
      {
        // "p" must be after "tbl" here
        xw.WriteStartElement("p", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
        xw.WriteEndElement();
      }
    }
    else
    {
      // A cell with no content still gets a synthesized paragraph, using the document's current
      // font and the cell's fore color, so the tc is never empty.
      RtfParagraph par = new RtfParagraph(cell);
      par.Font = document.CurrentFont;
      par.ForeFilling = cell.ForeFilling;
      WriteObject(xw, par);
    }
    xw.WriteEndElement(); // tc

    // The next cell starts at the edge cell.Index + span. In the example above, Index 0 with span
    // 2 returns ColumnWidths[2] = 150. Past the end of the list, it returns left + Width instead.
    ii += Math.Max(1, ColSpan);
    if (ii >= ColumnWidths.Count)
      return (LastColumnWidthCoord + Width);

    return ColumnWidths[ii];
  }

  /// <summary>
  /// Writes w:sectPr for one section: break type, header and footer references, page size and
  /// margins, page borders, text columns and the document grid. last selects the rsidR value only.
  /// </summary>
  private void WriteSectionProperties(XmlWriter xw, RtfSection section, bool last)
  {
    xw.WriteStartElement("sectPr", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
    xw.WriteAttributeString("w", "rsidR", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", last ? "003E491C" : "00000000");

    // The default break value writes no type element. Even, None and Odd map to evenPage,
    // continuous and oddPage.
    if (section.SectionBreak != default(RtfSectionBreak))
    {
      xw.WriteStartElement("type", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
      switch (section.SectionBreak)
      {
        case RtfSectionBreak.Even:
          xw.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "evenPage"); break;
        case RtfSectionBreak.None:
          xw.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "continuous"); break;
        case RtfSectionBreak.Odd:
          xw.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "oddPage"); break;
      }
      xw.WriteEndElement(); // type
    }

    // write header, footer
    if (section.Header.Content.Count > 0)
    {
      // WriteHeaderFooterPart returns a part name. Its position in the current part's relationship
      // target list, plus one, becomes the rId number, so ids follow list order starting at rId1.
      // A name that is not in the list gives rId0.
      string header = WriteHeaderFooterPart(section.Header);
      int headerId = RelationshipTargets[currentPartName].IndexOf(header) + 1;
      xw.WriteStartElement("headerReference", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
      xw.WriteAttributeString("w", "type", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "default");
      xw.WriteAttributeString("r", "id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", string.Format("rId{0}", headerId));
      xw.WriteEndElement(); // headerReference
    }
    if (section.Footer.Content.Count > 0)
    {
      string footer = WriteHeaderFooterPart(section.Footer);
      int footerId = RelationshipTargets[currentPartName].IndexOf(footer) + 1;
      xw.WriteStartElement("footerReference", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
      xw.WriteAttributeString("w", "type", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "default");
      xw.WriteAttributeString("r", "id", "http://schemas.openxmlformats.org/officeDocument/2006/relationships", string.Format("rId{0}", footerId));
      xw.WriteEndElement(); // footerReference
    }

    SizeF pgSz = section.PageSize;
    // Points are multiplied by 20 to get twips, rounded, and capped at 32767. A 612 x 792 point
    // page gives 12240 x 15840.
    int width = Math.Min((int)Math.Round(pgSz.Width * 20f), 32767);
    int height = Math.Min((int)Math.Round(pgSz.Height * 20f), 32767);

    xw.WriteStartElement("pgSz", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
    xw.WriteAttributeString("w", "w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", width.ToString());
    xw.WriteAttributeString("w", "h", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", height.ToString());
    // The orientation flag is added only when the page is wider than tall. The width and height
    // themselves are written as given, not swapped.
    if (pgSz.Width > pgSz.Height)
    {
      xw.WriteAttributeString("w", "orient", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "landscape");
    }

    xw.WriteEndElement(); // pgSz

    xw.WriteStartElement("pgMar", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
    xw.WriteAttributeString("w", "top", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ToTwips(section.TopMargin));
    xw.WriteAttributeString("w", "right", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ToTwips(section.RightMargin));
    xw.WriteAttributeString("w", "bottom", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ToTwips(section.BottomMargin));
    xw.WriteAttributeString("w", "left", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ToTwips(section.LeftMargin));
    xw.WriteAttributeString("w", "header", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ToTwips(section.HeaderY));
    xw.WriteAttributeString("w", "footer", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ToTwips(section.FooterY));
    //Word will enlarge it left margin on gutter width...
    xw.WriteAttributeString("w", "gutter", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "0");
    xw.WriteEndElement(); // pgMar

    //write border
    if (section.TopBorderWidth > 0 || section.BottomBorderWidth > 0 ||
      section.LeftBorderWidth > 0 || section.RightBorderWidth > 0)
      WriteBorders(xw, "pgBorders", section);

    // num is written only when columns exist, but space is always written, even for a
    // single-column section.
    xw.WriteStartElement("cols", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");

    int cols = section.Columns.Count;
    bool hasWidth = false;

    if (cols > 0)
      xw.WriteAttributeString("w", "num", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", section.Columns.Count.ToString());
    xw.WriteAttributeString("w", "space", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ToTwips(section.ColumnSpacing));

    // A Width of -1 means unspecified. Individual col elements are written only if at least one
    // column has an explicit width, and the last column gets no space attribute.
    for (int i = 0; i < cols; i++)
    {
      if (section.Columns[i].Width != -1)
      {
        hasWidth = true;
        break;
      }
    }

    if (hasWidth)
    {
      for (int i = 0; i < cols; i++)
      {
        RtfColumn col = section.Columns[i];

        xw.WriteStartElement("col", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
        if (col.Width != -1)
          xw.WriteAttributeString("w", "w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ToTwips(col.Width));
        if (i < cols - 1)
          xw.WriteAttributeString("w", "space", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ToTwips(col.RightSpacing));
        xw.WriteEndElement(); // col
      }
    }
    xw.WriteEndElement(); // cols

    xw.WriteStartElement("docGrid", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
    // The line pitch is a fixed 360 for every section.
    xw.WriteAttributeString("w", "linePitch", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "360");
    xw.WriteEndElement(); // docGrid

    xw.WriteEndElement(); // sectPr
  }

  /// <summary>
  /// Writes a section's body content and then its sectPr. A non-last section's sectPr goes inside a
  /// paragraph's pPr; the last one stays bare.
  /// </summary>
  private void WriteSection(XmlWriter xw, RtfSection section, bool last = true)
  {
    RtfParagraph par = null;
    List<RtfSection> subSections = new List<RtfSection>();
    RtfTocField toc = section.TocField;

    foreach (RtfObject obj in section.Content)
    {
      // header & footer are written separately
      if (obj is RtfHeaderFooter)
        continue;

      if (obj is RtfSection)
      {
        subSections.Add((RtfSection)obj);
      }
      else if (!obj.IsEmpty)
      {
        // Consecutive inline objects are collected into one new paragraph. Each picture sets that
        // paragraph's alignment, so the last picture wins.
        if (obj.IsParContent)
        {
          // collect paragraph content into a single paragraph
          if (par == null)
            par = new RtfParagraph(section);
          if (obj is RtfPicture)
            par.Alignment = ((RtfPicture)obj).Alignment;
          par.Add(obj);
        }
        else
        {
          // A block object first writes the pending paragraph. A line break that comes right after
          // doing so is dropped, because the paragraph end already breaks the line. A line break
          // with no pending paragraph is written normally.
          if (par != null)
          {
            WriteObject(xw, par);
            par = null;
            if (obj is RtfLineBreak)
              continue;
          }
          WriteObject(xw, obj);
        }
      }
    }
    if (par != null)
      WriteObject(xw, par);

    if (toc != null)
    {
      xw.WriteStartElement("p", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
      // The End part of the section's TOC field goes in its own paragraph, after all other
      // content.
      WriteFieldRun(xw, toc, FieldPart.End);
      xw.WriteEndElement(); // p
    }

    // A section counts as last only if the caller says so and it has no subsections. Otherwise its
    // sectPr is placed inside a paragraph's pPr, after a pBdr built from the section borders.
    last &= subSections.Count == 0;
    if (!last)
    {
      xw.WriteStartElement("p", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
      xw.WriteStartElement("pPr", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
      WriteBorders(xw, "pBdr", section);
    }
    WriteSectionProperties(xw, section, last);
    if (!last)
    {
      xw.WriteEndElement(); // pPr
      xw.WriteEndElement(); // p
    }

    if (section is RtfDocumentSection)
    {
      // Subsections are written only when this is the document section, and only the final
      // subsection is marked last.
      for (int i = 0; i < subSections.Count; i++)
        WriteSection(xw, subSections[i], i == subSections.Count - 1);
    }
  }

  /// <summary>
  /// The margin element is written only when at least one padding is positive. All four sides are
  /// then written, including any zeros.
  /// </summary>
  private void WriteCellMargins(XmlWriter xw, string name, RtfCell cell)
  {
    if (cell.LeftPadding > 0 || cell.RightPadding > 0 || cell.TopPadding > 0 || cell.BottomPadding > 0)
    {
      xw.WriteStartElement(name, "http://schemas.openxmlformats.org/wordprocessingml/2006/main");

      xw.WriteStartElement("top", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
      xw.WriteAttributeString("w", "w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ToTwips(cell.TopPadding));
      xw.WriteAttributeString("w", "type", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "dxa");
      xw.WriteEndElement(); // top

      xw.WriteStartElement("left", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
      xw.WriteAttributeString("w", "w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ToTwips(cell.LeftPadding));
      xw.WriteAttributeString("w", "type", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "dxa");
      xw.WriteEndElement(); // left

      xw.WriteStartElement("bottom", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
      xw.WriteAttributeString("w", "w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ToTwips(cell.BottomPadding));
      xw.WriteAttributeString("w", "type", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "dxa");
      xw.WriteEndElement(); // bottom

      xw.WriteStartElement("right", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
      xw.WriteAttributeString("w", "w", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ToTwips(cell.RightPadding));
      xw.WriteAttributeString("w", "type", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "dxa");
      xw.WriteEndElement(); // right

      xw.WriteEndElement(); // name
    }
  }

  private void WriteBorders(XmlWriter xw, string name, RtfBorderObject obj)
  {
    // Same border writer as tables and cells, but called with false as the last argument, where
    // the table and cell calls pass true.
    WriteTableBorders(xw, name, obj, false);
  }
  #endregion
}
