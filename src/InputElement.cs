/*
 * Models an input control. ApplyAttributes reads type, size, maxlength, src, checked, value and
 * name from the tag, and maps the type to a Rank kind. Draw then sizes the element for that kind:
 * it builds check box and radio glyphs or button images, or measures text box widths in
 * characters. DrawIn and DrawChildren paint the glyph or image and place any label text beside it.
 * Draw must run before DrawIn, because the glyph and button images are created there.
 */
#pragma warning disable 109

using System;
using System.Drawing;

internal class InputElement : BlockContainer {
    private string inputValue;
    private InputType kind;
    private int size;
    private int maxLength;
    private bool isChecked;
    private string name;
    private string source;
    private GrapeCity.Documents.Drawing.Image image;

    internal InputElement(TextStyle2 style)
      : base(style) {
        this.TagName = "input";
    }

    /// <summary>
    /// Radio and Checkbox draw their glyph at the top left and then their children.
    /// Image and Submit/Reset draw only their image, since button text is already inside the image
    /// built in Draw. Text and Password draw as an ordinary container, and Hidden draws nothing.
    /// </summary>
    public override void DrawIn(RectangleF bounds) {
        switch (this.Kind) {
            case InputType.Radio:
            case InputType.Checkbox:
            this.DrawImage(this.Image, bounds, C1.Util.ImageScaling.Clip, C1.Util.ContentAlignment.TopLeft, false, false, false);
            base.DrawIn(bounds);
            break;
            case InputType.Image:
            this.DrawImage(this.Image, bounds, C1.Util.ImageScaling.Clip, C1.Util.ContentAlignment.TopLeft, false, false, false);
            break;
            case InputType.Submit:
            case InputType.Reset:
            this.DrawImage(this.Image, bounds, C1.Util.ImageScaling.Clip, C1.Util.ContentAlignment.TopLeft, false, false, false);
            break;
            case InputType.Text:
            case InputType.Password:
            base.DrawIn(bounds);
            break;
        }
        if (!((Entry)this).IsLaidOut)
            return;
        this.UpdateBounds(false);
    }

    /// <summary>
    /// For check boxes and radio buttons, text runs shift right by the glyph width plus 2 so they
    /// sit beside it; a 13-wide glyph shifts the label by 15. Children that miss the current clip
    /// rectangle are skipped. A clip is pushed, and popped at the end, only when the computed style
    /// asks for clipping.
    /// </summary>
    public override void DrawChildren(RectangleF bounds) {
        if (!this.HasChildren)
            return;
        if (((Entry)this).Style.Clip)
            this.Renderer.PushClipRect(((Entry)this).Style.ApplyInnerRect(bounds));
        for (int index = 0; index < ((BoxContainer)this).Items.Count; ++index) {
            Entry child = ((BoxContainer)this).Items[index];
            if (child.IsVisible) {
                RectangleF childBounds = child.LayoutRect;
                if (child is TextLayoutBase.WidgetBox && (this.Kind == InputType.Checkbox || this.Kind == InputType.Radio))
                    childBounds.X += (float)this.Image.Width + 2f;
                childBounds.Offset(bounds.Location);
                if (this.Renderer.ClipRect.IntersectsWith(childBounds))
                    child.DrawIn(childBounds);
            }
        }
        if (!((Entry)this).Style.Clip)
            return;
        this.Renderer.PopClip();
    }

    /// <summary>
    /// Check box and radio width is the laid-out width plus the glyph width plus 2, and height is
    /// the larger of glyph and layout height. Hidden inputs become zero-sized, and image inputs
    /// take the image size. Buttons build an image either from the loaded image or from the value
    /// text, and take that image's size.
    /// </summary>
    public override void Draw() {
        base.Draw();
        switch (this.Kind) {
            case InputType.Checkbox:
            this.Image = FormGlyphs.CheckBox(this.IsChecked);
            this.SetSize(this.LayoutWidth + (float)this.Image.Width + 2f, Math.Max((float)this.Image.Height, this.LayoutHeight));
            break;
            case InputType.Radio:
            this.Image = RadioGlyphs.RadioButton(this.IsChecked);
            this.SetSize(this.LayoutWidth + (float)this.Image.Width + 2f, Math.Max((float)this.Image.Height, this.LayoutHeight));
            break;
            case InputType.Hidden:
            this.SetSize(0.0f, 0.0f);
            break;
            case InputType.Image:
            if (this.Image != (GrapeCity.Documents.Drawing.Image)null) {
                this.SetSize(this.Image.Width, this.Image.Height);
                break;
            }
            break;
            case InputType.Submit:
            case InputType.Reset:
            this.Image = this.Image != (GrapeCity.Documents.Drawing.Image)null ? ButtonImages.FromImage(this.Image, false, AlignKind.Left) : ButtonImages.Create(this.MeasureText(this.RootBox, this.Value), this.Value, this.RootBox.Font, false, AlignKind.Left);
            this.SetSize(this.Image.Width, this.Image.Height);
            break;
            case InputType.Text:
            // Text and password boxes with Size 20, or none, get the width of twenty 'X' characters. Height
            // is the line height rounded to whole units.
            case InputType.Password:
            this.SetWidth(this.MeasureText(this.RootBox, new string('X', this.Size > 0 ? this.Size : 20)).Width);
            if (this.RootBox != null && this.RootBox.Font != null)
                this.SetHeight((int)Math.Round((double)this.RootBox.MeasureHeight()));
            break;
        }
        this.UpdateBounds(false);
    }

    /// <summary>
    /// Text boxes show their value, password boxes a '*' for each character of it.
    /// </summary>
    public override void DrawContent(RectangleF bounds) {
        if (this.Kind == InputType.Text || this.Kind == InputType.Password)
            this.DrawText(this.Style, this.Kind == InputType.Text ? this.Value : new string('*', this.Value.Length), bounds);
    }

    /// <summary>
    /// A check box or radio button holds only the text that follows it, as its label; the next
    /// block tag, such as another control, ends it.
    /// </summary>
    public override bool CanContain(string tag) => false;

    /// <summary>
    /// Any other input ends at its tag: the text that follows belongs to the enclosing block.
    /// </summary>
    public override void Parse(RenderContext context) {
        string type = context.GetAttribute("type")?.ToLower();
        if (type == "checkbox" || type == "radio") {
            base.Parse(context);
            return;
        }
        this.ApplyAttributes(context);
        context.ConsumeHeadElements();
    }

    /// <summary>
    /// A missing type, or one not listed, gives Text; the comparison is done in lower case. A size
    /// or maxlength that does not parse leaves the previous value.
    /// </summary>
    protected override void ApplyAttributes(RenderContext context) {
        InputType kind = InputType.Text;
        string type = context.GetAttribute("type");
        if (!string.IsNullOrEmpty(type)) {
            switch (type.ToLower()) {
                case "checkbox":
                kind = InputType.Checkbox;
                break;
                case "hidden":
                kind = InputType.Hidden;
                break;
                case "image":
                kind = InputType.Image;
                break;
                case "password":
                kind = InputType.Password;
                break;
                case "radio":
                kind = InputType.Radio;
                break;
                case "reset":
                kind = InputType.Reset;
                break;
                case "submit":
                kind = InputType.Submit;
                break;
                default:
                kind = InputType.Text;
                break;
            }
        }
        string sizeText = context.GetAttribute("size");
        int parsedSize;
        if (sizeText != null && int.TryParse(sizeText, out parsedSize))
            this.Size = parsedSize;
        string maxLengthText = context.GetAttribute("maxlength");
        int parsedMaxLength;
        if (maxLengthText != null && int.TryParse(maxLengthText, out parsedMaxLength))
            this.MaxLength = parsedMaxLength;
        this.Source = context.GetAttribute("src");
        if (!string.IsNullOrWhiteSpace(this.Source)) {
            // A failed image load is ignored, and Image keeps its previous value.
            try {
                this.Image = ResourceCache.LoadImage(this.Source, true);
            }
            catch (Exception) {
            }
        }
        this.IsChecked = context.Attributes.ContainsKey("checked");
        this.Value = context.GetAttribute("value");
        this.Name = context.GetAttribute("name");
        this.Kind = kind;
        // Inputs draw in the form font; text and password boxes also get a 0.5 border. The markup's
        // styles then apply over it.
        this.RootBox = new TextStyle2(this, null) {
            Font = FormElement.FitToParent()
        };

        if (this.Kind == InputType.Password || this.Kind == InputType.Text)
            this.RootBox.Padding = new BoxSpacing(0.5f);
        base.ApplyAttributes(context);
        // An image input without a loaded image gets a placeholder glyph instead.
        if (kind != InputType.Image || this.Image != (GrapeCity.Documents.Drawing.Image)null)
            return;
        this.Image = FormGlyphs.ImagePlaceholder(this.IsChecked, AlignKind.Left);
    }

    /// <summary>
    /// This string property holds the value text. An empty value reads as "Submit Query" for Submit,
    /// "Reset" for Reset, and empty for every other kind.
    /// </summary>
    public string Value {
        get {
            if (string.IsNullOrEmpty(this.inputValue)) {
                InputType current = this.Kind;
                if (current != InputType.Submit) {
                    if (current == InputType.Reset)
                        return "Reset";
                }
                else
                    return "Submit Query";
                return string.Empty;
            }
            else
                return this.inputValue;
        }
        set {
            this.inputValue = value;
        }
    }

    public InputType Kind {
        get {
            return this.kind;
        }
        set {
            this.kind = value;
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

    public int MaxLength {
        get {
            return this.maxLength;
        }
        set {
            this.maxLength = value;
        }
    }

    public bool IsChecked {
        get {
            return this.isChecked;
        }
        set {
            this.isChecked = value;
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

    public string Source {
        get {
            return this.source;
        }
        set {
            this.source = value;
        }
    }

    public GrapeCity.Documents.Drawing.Image Image {
        get {
            return this.image;
        }
        internal set {
            this.image = value;
        }
    }
}
