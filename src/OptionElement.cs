/*
 * Models one option of a select element. ParseOption records the selected attribute in Selected and
 * gives selected options a light-blue style. DrawContent draws the text when the parent is a list
 * box or the option is selected.
 */
#pragma warning disable 109

using System;
using System.Drawing;

internal class OptionElement : StyleBox {
    private bool selected;

    internal OptionElement(TextStyle2 style)
      : base(style, (string)null) {
    }

    /// <summary>
    /// In list box mode, only the first Size options are drawn. The first one records its x in
    /// OptionOffset, and each option is placed at that x and index times the line height lower, so
    /// index 2 with a line of 15 is 30 lower. In drop-down mode, only a selected option, or the first
    /// when none is, is drawn, at that x, with a transparent background.
    /// </summary>
    public override void DrawContent(RectangleF bounds) {
        TextStyle2 style = this.Style.CloneFor(this, false);
        SelectElement select = ((Entry)this).Parent as SelectElement;
        if (select == null)
            return;
        int index = select.Items.IndexOf((Entry)this);
        if (index == 0)
            select.OptionOffset = bounds.X;
        if (select.Multiple || this.Selected || index == 0 && !select.Items.Exists(option => ((OptionElement)option).Selected)) {
            bounds.X = select.OptionOffset;
            if (select.Multiple) {
                if (index >= select.Size)
                    return;
                float lineHeight = select.RootBox.MeasureHeight();
                bounds.Y += (float)(int)Math.Round((double)((float)index * lineHeight));
            }
            else
                style.BackColor = Color.Transparent;
            this.DrawText(style, base.Text, bounds);
        }
    }

    /// <summary>
    /// A selected option gets a light-blue style of its own; the others keep the select's style.
    /// </summary>
    public void ParseOption(RenderContext context) {
        this.Selected = context.Attributes.ContainsKey("selected");
        if (!this.Selected)
            return;
        this.RootBox = new TextStyle2(this, null) {
            Font = FormElement.FitToParent(),
            BackColor = Color.LightBlue
        };
    }

    public bool Selected {
        get {
            return this.selected;
        }
        set {
            this.selected = value;
        }
    }
}
