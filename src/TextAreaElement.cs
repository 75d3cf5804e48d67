/*
 * Models a text area sized from its rows and cols attributes. ApplyAttributes reads these together
 * with name, and Draw sets the height to rows times the line height and the width to cols 'X'
 * characters.
 */
#pragma warning disable 109

using System;

internal class TextAreaElement : BlockContainer {
    private int rows;
    private int columns;
    private string name;

    internal TextAreaElement(TextStyle2 style)
      : base(style) {
        this.TagName = "textarea";
    }

    /// <summary>
    /// Four rows with a line height of 15.2 give 60.8, which rounds to 61. A zero or negative count
    /// leaves that dimension as laid out.
    /// </summary>
    public override void Draw() {
        base.Draw();
        if (this.Rows > 0)
            this.SetHeight((int)Math.Round((double)((float)this.Rows * this.RootBox.MeasureHeight())));
        if (this.Columns > 0)
            this.SetWidth(this.MeasureText(this.RootBox, new string('X', this.Columns)).Width);
        this.UpdateBounds(false);
    }

    protected override void ApplyAttributes(RenderContext context) {
        string rowsText = context.GetAttribute("rows");
        int parsedRows;
        if (rowsText != null && int.TryParse(rowsText, out parsedRows))
            this.Rows = parsedRows;
        string columnsText = context.GetAttribute("cols");
        int parsedColumns;
        if (columnsText != null && int.TryParse(columnsText, out parsedColumns))
            this.Columns = parsedColumns;
        this.Name = context.GetAttribute("name");
        this.RootBox = new TextStyle2(this, null) {
            Font = FormElement.FitToParent(),
            Padding = new BoxSpacing(0.5f)
        };
        base.ApplyAttributes(context);
    }

    /// <summary>
    /// This int property holds the row count.
    /// </summary>
    public int Rows {
        get {
            return this.rows;
        }
        set {
            this.rows = value;
        }
    }

    public int Columns {
        get {
            return this.columns;
        }
        set {
            this.columns = value;
        }
    }

    public string Name {
        get {
            return this.name;
        }
        set {
            this.name = value;
        }
    }
}
