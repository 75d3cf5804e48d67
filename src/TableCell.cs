/*
 * A td or th cell of a table. It parses like any block container, and on reading its attributes
 * it records its colspan and rowspan on its row, at the column where the table placed it, so the
 * table can read the span right after parsing.
 */
internal class TableCell : BlockContainer {
    private readonly TableRowBase row;

    internal TableCell(bool header, TableRowBase row, TextStyle2 style)
      : base(style) {
        this.row = row;
        this.TagName = header ? "th" : "td";
    }

    protected override string[] AllowedAttributes {
        get {
            return TableCell.attributeNames;
        }
    }

    /// <summary>
    /// A colspan or rowspan that is missing, not a number or below 2 counts as 1.
    /// </summary>
    protected override void ApplyAttributes(RenderContext context) {
        this.row.SetSpan(this.row.Items.IndexOf(this), TableCell.ReadSpan(context, "colspan"), TableCell.ReadSpan(context, "rowspan"));
        base.ApplyAttributes(context);
    }

    private static int ReadSpan(RenderContext context, string name) {
        int span;
        return int.TryParse(context.GetAttribute(name), out span) && span > 1 ? span : 1;
    }

    private static readonly string[] attributeNames = new string[] {
        "colspan", "rowspan", "width", "height", "bgcolor", "align", "background"
    };
}
