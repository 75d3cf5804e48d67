/*
 * Models a drop-down or list box. Parse turns option tags into OptionElement children, and each
 * child takes the first text that follows it. ApplyAttributes reads multiple, size and name. Draw
 * sizes the control, and OptionOffset is shared with the options so that list box rows line up.
 */
#pragma warning disable 109

using System;
using System.Collections;
using System.Drawing;
using System.Linq;

internal class SelectElement : BlockContainer {
    private bool multiple;
    private int size;
    private string name;
    private float optionOffset;

    internal SelectElement(TextStyle2 style)
      : base(style) {
        this.TagName = "select";
    }

    /// <summary>
    /// Draws every visible option without pushing a clip or testing it against the clip rectangle.
    /// </summary>
    public override void DrawChildren(RectangleF bounds) {
        if (!this.HasChildren)
            return;
        for (int index = 0; index < ((BoxContainer)this).Items.Count; ++index) {
            Entry child = ((BoxContainer)this).Items[index];
            if (child.IsVisible) {
                RectangleF childBounds = child.LayoutRect;
                childBounds.Offset(bounds.Location);
                child.DrawIn(childBounds);
            }
        }
    }

    /// <summary>
    /// For a multiple-select with Size greater than 0, the height is Size times the line height,
    /// rounded. Width is the longest option text by character count, starting from ten 'X'
    /// characters, plus 12. Options such as "Red" and "Green" therefore give the width of ten X
    /// plus 12. The cast requires every item to be an OptionElement.
    /// </summary>
    public override void Draw() {
        base.Draw();
        if (this.Multiple && this.Size > 0)
            this.SetHeight((int)Math.Round((double)((float)this.Size * this.RootBox.MeasureHeight())));
        if (this.Multiple && this.Size > 0)
            this.SetHeight((int)Math.Round((double)((float)this.Size * this.RootBox.MeasureHeight())));
        string widest = new string('X', 10);
        foreach (OptionElement option in Enumerable.Cast<OptionElement>((IEnumerable)((BoxContainer)this).Items)) {
            if (((StyleBox)option).Text.Length > widest.Length)
                widest = ((StyleBox)option).Text;
        }
        this.SetWidth(this.MeasureText(this.RootBox, widest).Width + 12f);
        this.UpdateBounds(false);
    }

    protected override void ApplyAttributes(RenderContext context) {
        // This bool property records whether the multiple attribute is present.
        this.Multiple = context.Attributes.ContainsKey("multiple");
        string sizeText = context.GetAttribute("size");
        int parsedSize;
        if (sizeText != null && int.TryParse(sizeText, out parsedSize))
            this.Size = parsedSize;
        this.Name = context.GetAttribute("name");
        this.RootBox = new TextStyle2(this, null) {
            Font = FormElement.FitToParent(),
            Padding = new BoxSpacing(0.5f)
        };
        base.ApplyAttributes(context);
    }

    /// <summary>
    /// A text token sets the text of the most recent option only while that text is still empty.
    /// "/option" is consumed along with the whitespace after it. Any other end tag ends the loop,
    /// and it is consumed only when it matches "select". Other tags are skipped.
    /// </summary>
    public override void Parse(RenderContext context) {
        context.OnStartTag("select");
        this.ApplyAttributes(context);
        context.ConsumeHeadElements();
        OptionElement option = (OptionElement)null;
        while (!context.Advance()) {
            if (context.TagName == string.Empty) {
                string text = context.ReadContent(false);
                if (option != (OptionElement)null && ((StyleBox)option).Text.Length == 0)
                    ((StyleBox)option).Text = text;
                context.ConsumeHeadElements();
            }
            else if (context.TagName == "/option") {
                context.ConsumeHeadElements();
                context.SkipWhitespace();
            }
            else {
                if (context.TagName == "option") {
                    option = new OptionElement(null);
                    option.ParseOption(context);
                    this.Add((Entry)option);
                }
                if (context.IsInlineEndTag) {
                    if (string.Compare(context.TagName, 1, this.TagName, 0, this.TagName.Length, true) == 0)
                        context.ConsumeHeadElements();
                    break;
                }
                else
                    context.ConsumeHeadElements();
            }
        }
        context.OnEndTag("select");
    }

    public bool Multiple {
        get {
            return this.multiple;
        }
        set {
            this.multiple = value;
        }
    }

    public int Size {
        get {
            return this.size;
        }
        set {
            this.size = value;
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

    /// <summary>
    /// Written by the first option when it is drawn and read by the later options, so all rows
    /// start at the same x.
    /// </summary>
    internal float OptionOffset {
        get {
            return this.optionOffset;
        }
        set {
            this.optionOffset = value;
        }
    }
}
