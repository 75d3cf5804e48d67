/*
 * Holds the formatting state for one flow item (colors, font, box spacing, alignment, image
 * settings and per-state variants) and turns it into layout numbers such as the inner or outer
 * size of a box. Most setters write the new value and then call ThrowIfLocked, but only when the
 * value actually differs, so assigning an unchanged value to a locked style never throws. Several
 * properties (Wrap, Clip, Trimming, Direction, HorizontalPosition, VerticalPosition) are stored in
 * the shared StringFormat rather than in fields. The first style created with a resolvable owner
 * becomes the static Default, is given a base font and color, and is then locked. CloneFor copies
 * a style for another drawable, giving the copy its own StringFormat and optionally clearing the
 * values that children should not inherit.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Runtime.CompilerServices;
using C1.Util;
using TextDecorations = GrapeCity.Documents.Text.TextDecorations;

internal class TextStyle2
{
    /// <summary>
    /// Set once in the constructor, either passed in or found from the source; Document and
    /// MeasureHeight dereference it, so a style without an owner cannot measure text.
    /// </summary>
    private readonly FlowContext owner;
    private string name;
    /// <summary>
    /// When true, ThrowIfLocked rejects changes made through the lock-checked setters; the Locked
    /// setter also pushes the flag to the four state styles.
    /// </summary>
    private bool locked;

    private Color foreColor;
    private Color backColor;

    private BoxSpacing border;
    private BoxSpacing padding;
    private BoxSpacing margin;

    private Font font;
    private float lineHeight;
    private bool hidden;

    private HorizontalAlignment horizontalPosition;
    private VerticalAlignment verticalPosition;
    /// <summary>
    /// Backs both ContentPlacement and ContentAnchor, so setting either one changes the other.
    /// </summary>
    private ContentAlignment contentPlacement;
    private ImageScaling imageFit;
    private string text;
    private GrapeCity.Documents.Drawing.Image picture;
    private ContentAlignment imagePlacement;
    private ImageScaling imageScale;
    private SizeF size;
    private float lineSpacing;
    private float fixedWidth;
    private float fixedHeight;
    private CssLength indent;
    private TextSize direction;
    /// <summary>
    /// Carries wrap, clip, trimming, direction and alignment settings; CloneFor gives each copy its
    /// own instance so flag changes on a copy leave the original alone.
    /// </summary>
    private StringFormat format;
    private TextDecorations decorations;
    /// <summary>
    /// Backs the PageBreaks property.
    /// </summary>
    private PageBreakFlags highlight;

    private bool rightToLeft;

    private bool vertical;
    private IDrawable source;
    private bool flowing;
    private BoxSpacing spacing;
    private bool interactive;

    private TextStyle2 hoverStyle;
    private TextStyle2 activeStyle;
    private TextStyle2 focusStyle;
    private TextStyle2 disabledStyle;

    /// <summary>
    /// Static and shared by every instance; the constructor fills it from the first style that has
    /// an owner.
    /// </summary>
    private static TextStyle2 defaultStyle;

    public const float DefaultBorderWidth = 3;

    private Step top;
    private Step right;
    private Step bottom;
    private Step left;

    private Color topBorderColor;
    private Color rightBorderColor;
    private Color bottomBorderColor;
    private Color leftBorderColor;

    private bool isModified;

    /// <summary>
    /// Resolves the owner from the argument first, then from a source that is itself a FlowContext,
    /// and finally from an Entry's Flow; otherwise owner stays null.
    /// </summary>
    internal TextStyle2(IDrawable source, FlowContext owner = null)
    {
        FixedWidth = FixedHeight = -1;
        this.source = source;

        if (owner != null)
            this.owner = owner;
        else if (source is FlowContext context)
            this.owner = context;
        else if (source is Entry entry)
            this.owner = entry.Flow;

        // Only the first style with an owner becomes Default and the owner's RootBox; the font and
        // color are assigned before Locked is set, because those setters would throw on a locked
        // style.
        if (Default == null && Owner != null)
        {
            Default = Owner.RootBox = this;
            Default.Font = Font.Create("Arial", 12, FontStyle.Regular);
            Default.ForeColor = Color.Black;
            Default.Locked = true;
        }

        // FormatFlags are cleared of NoClip and LineLimit, so Clip reads true and lines are not
        // limited unless changed later.
        format = StringFormat.GenericDefault;
        format.FormatFlags &= ~StringFormatFlags.NoClip;
        format.FormatFlags &= ~StringFormatFlags.LineLimit;
        imageScale = ImageScaling.TileStretch;
        text = string.Empty;

        // Box defaults are applied only when the style does not describe the owner context itself;
        // the ImageScale, FixedWidth, FixedHeight and Clip assignments repeat values already in
        // place, so they change nothing and do not check the lock.
        if (source != this.owner)
        {
            BorderColor = Color.Black;
            Edges = Step.Step9;
            ImageScale = ImageScaling.TileStretch;
            FixedWidth = FixedHeight = -1;
            Clip = true;

            Indent = CssLength.Empty;
            Border = Padding = Margin = BoxSpacing.Empty;
        }
    }

    public FlowContext Owner
    {
        get
        {
            return owner;
        }
    }

    public IFlowDocument Document
    {
        get
        {
            return owner.Renderer;
        }
    }

    public string Name
    {
        get
        {
            return name;
        }

        set
        {
            name = value;
        }
    }

    public IDrawable Source
    {
        get
        {
            return source;
        }
    }

    public bool Locked
    {
        get
        {
            return locked;
        }
        set
        {
            locked = value;
            // Locking cascades to each non-null state style, so a locked base style also blocks
            // changes to its hover, active, disabled and focus variants.
            if (hoverStyle != null)
                hoverStyle.Locked = value;
            if (activeStyle != null)
                activeStyle.Locked = value;
            if (disabledStyle != null)
                disabledStyle.Locked = value;
            if (focusStyle != null)
                focusStyle.Locked = value;
        }
    }

    public bool RightToLeft
    {
        get
        {
            return rightToLeft;
        }
        set
        {
            if (rightToLeft != value)
            {
                rightToLeft = value;
                // The new value is stored before the lock check runs.
                ThrowIfLocked();
            }
        }
    }

    /// <summary>
    /// Gets or sets the text decoration.
    /// </summary>
    public TextDecorations Decorations
    {
        get
        {
            return decorations;
        }
        set
        {
            if (decorations != value)
            {
                decorations = value;
                ThrowIfLocked();
            }
        }
    }

    /// <summary>
    /// Gets or sets the foreground text color.
    /// </summary>
    public Color ForeColor
    {
        get
        {
            return foreColor;
        }
        set
        {
            if (foreColor != value)
            {
                foreColor = value;
                ThrowIfLocked();
            }
        }
    }

    public Color BackColor
    {
        get
        {
            return backColor;
        }
        set
        {
            if (backColor != value)
            {
                backColor = value;
                ThrowIfLocked();
            }
        }
    }

    public GrapeCity.Documents.Drawing.Image Picture
    {
        get
        {
            return picture;
        }
        set
        {
            if (!ReferenceEquals(picture, value))
            {
                picture = value;
                ThrowIfLocked();
            }
        }
    }

    public ContentAlignment ImagePlacement
    {
        get
        {
            return imagePlacement;
        }
        set
        {
            if (imagePlacement != value)
            {
                imagePlacement = value;
                ThrowIfLocked();
            }
        }
    }

    public ImageScaling ImageScale
    {
        get
        {
            return imageScale;
        }
        set
        {
            if (imageScale != value)
            {
                imageScale = value;
                ThrowIfLocked();
            }
        }
    }

    public BoxSpacing Spacing
    {
        get
        {
            return spacing;
        }
        set
        {
            if (spacing != value)
            {
                spacing = value;
                ThrowIfLocked();
            }
        }
    }

    /// <summary>
    /// When rightToLeft is set, returns the mirrored spacing so callers can lay out without knowing
    /// the text direction.
    /// </summary>
    public BoxSpacing ResolvedSpacing
    {
        get
        {
            if (rightToLeft)
                return spacing.Mirror();
            else
                return spacing;
        }
    }

    /// <summary>
    /// Returns a value only in case when all cells having the same margin size.
    /// </summary>
    public Step Edges
    {
        get
        {
            // Returns the shared value only when all four sides match; any mismatch yields
            // Step.Step6 as the mixed result.
            if (Top == Bottom && Right == Left && Top == Right)
                return Top;
            else
                return Step.Step6;
        }
        set
        {
            // Assigns the same step to all four sides; these side setters do not check the lock.
            Top = Bottom = Right = Left = value;
        }
    }

    public Step Top
    {
        get
        {
            return top;
        }
        set
        {
            top = value;
        }
    }

    public Step Right
    {
        get
        {
            return right;
        }
        set
        {
            right = value;
        }
    }

    public Step Bottom
    {
        get
        {
            return bottom;
        }
        set
        {
            bottom = value;
        }
    }

    public Step Left
    {
        get
        {
            return left;
        }
        set
        {
            left = value;
        }
    }

    public Color BorderColor
    {
        get
        {
            // Mirrors Edges: one color when all four sides agree, Color.Transparent when they
            // differ.
            if (TopBorderColor == BottomBorderColor && RightBorderColor == LeftBorderColor && TopBorderColor == RightBorderColor)
                return TopBorderColor;
            else
                return Color.Transparent;
        }
        set
        {
            LeftBorderColor = RightBorderColor = BottomBorderColor = TopBorderColor = value;
        }
    }

    public Color TopBorderColor
    {
        get
        {
            return topBorderColor;
        }
        set
        {
            topBorderColor = value;
        }
    }

    public Color RightBorderColor
    {
        get
        {
            return rightBorderColor;
        }
        set
        {
            rightBorderColor = value;
        }
    }

    public Color BottomBorderColor
    {
        get
        {
            return bottomBorderColor;
        }
        set
        {
            bottomBorderColor = value;
        }
    }

    public Color LeftBorderColor
    {
        get
        {
            return leftBorderColor;
        }
        set
        {
            leftBorderColor = value;
        }
    }

    /// <summary>
    /// Gets or sets whether value of this instance is specified.
    /// </summary>
    public bool IsModified
    {
        get
        {
            return isModified;
        }
        set
        {
            isModified = value;
        }
    }

    /// <summary>
    /// Gets or sets the font for an item.
    /// </summary>
    public Font Font
    {
        get
        {
            return font;
        }
        set
        {
            if (!ReferenceEquals(font, value))
            {
                font = value;
                // lineHeight is reset first, so it stays 0 when the font is null or has no subset.
                lineHeight = 0;

                if (value != null)
                {
                    var fontSubSet = value.GetSubSet();
                    if (fontSubSet != null)
                    {
                        // Example: Height 1200, ExternalLeading 0, InternalLeading 200, XHeight
                        // 500; since 200 is not above 500, v is 1200, minus Ascent 900 gives 300,
                        // and a size-12 font yields 12 * 300 / 1000 = 3.6.
                        var v = (fontSubSet.ExternalLeading + fontSubSet.Height);
                        // With no external leading and an internal leading larger than XHeight,
                        // the internal leading is subtracted from Height instead of adding
                        // external leading.
                        if (fontSubSet.ExternalLeading == 0 && fontSubSet.InternalLeading > fontSubSet.XHeight)
                            v = fontSubSet.Height - fontSubSet.InternalLeading;
                        v -= fontSubSet.Ascent;

                        float fontHeight = value.Size * v / 1000;
                        lineHeight = fontHeight;
                    }
                }

                ThrowIfLocked();
            }
        }
    }

    public float LineHeight
    {
        get
        {
            return lineHeight;
        }
    }

    public PageBreakFlags PageBreaks
    {
        get
        {
            return highlight;
        }
        set
        {
            highlight = value;
        }
    }

    public BoxSpacing Margin
    {
        get
        {
            return margin;
        }
        set
        {
            // Unlike most setters, Margin and Padding do not call ThrowIfLocked, so they can
            // change on a locked style.
            if (margin != value)
            {
                margin = value;
            }
        }
    }

    public BoxSpacing ResolvedMargin
    {
        get
        {
            // Swaps sides for right-to-left styles; Margin itself keeps the values as set.
            return rightToLeft ? margin.Mirror() : margin;
        }
    }

    public BoxSpacing Padding
    {
        get
        {
            return padding;
        }
        set
        {
            if (padding != value)
            {
                padding = value;
            }
        }
    }

    public BoxSpacing ResolvedPadding
    {
        get
        {
            return rightToLeft ? padding.Mirror() : padding;
        }
    }

    public CssLength Indent
    {
        get
        {
            return indent;
        }
        set
        {
            if (indent != value)
            {
                indent = value;
                ThrowIfLocked();
            }
        }
    }

    public BoxSpacing Border
    {
        get
        {
            return border;
        }
        set
        {
            if (border != value)
            {
                border = value;
                ThrowIfLocked();
            }
        }
    }

    public BoxSpacing ResolvedBorder
    {
        get
        {
            return rightToLeft ? border.Mirror() : border;
        }
    }

    public bool Vertical
    {
        get
        {
            return vertical;
        }
        set
        {
            vertical = value;
        }
    }

    public TextSize Direction
    {
        get
        {
            return direction;
        }
        set
        {
            if (value != direction)
            {
                direction = value;
                var v = StringFormatFlags.DirectionRightToLeft | StringFormatFlags.DirectionVertical;
                // Direction 0 clears both DirectionRightToLeft and DirectionVertical; any other
                // value sets both together.
                format.FormatFlags = direction == 0 ? format.FormatFlags & ~v : format.FormatFlags | v;
                ThrowIfLocked();
            }
        }
    }

    /// <summary>
    /// Gets a StringFormat object representing the format of the items.
    /// </summary>
    public StringFormat Format
    {
        get
        {
            return format;
        }
    }

    /// <summary>
    /// Gets or sets whether the formatter breaks a word within a line rather than place the whole word onto another line.
    /// </summary>
    public bool Wrap { get { return (format.FormatFlags & StringFormatFlags.NoWrap) == 0; } set { if (Wrap != value) { format.FormatFlags = value ? format.FormatFlags & ~StringFormatFlags.NoWrap : format.FormatFlags | StringFormatFlags.NoWrap; ThrowIfLocked(); } } }

    /// <summary>
    /// Gets or sets the style of text truncation when the text does not fit on the output area.
    /// </summary>
    public StringTrimming Trimming
    {
        get
        {
            return format.Trimming;
        }
        set
        {
            // Trimming lives only in the StringFormat, so a clone's trimming is separate from the
            // original's.
            if (format.Trimming != value)
            {
                format.Trimming = value;
                ThrowIfLocked();
            }
        }
    }

    /// <summary>
    /// Gets or sets the formatting for an item.
    /// </summary>
    public string Text
    {
        get
        {
            return text;
        }
        set
        {
            // Null is stored as an empty string, which FormatValue relies on when it reads
            // Text.Length.
            if (value == null)
                value = string.Empty;
            if (text != value)
            {
                text = value;
                ThrowIfLocked();
            }
        }
    }

    public float LineSpacing
    {
        get
        {
            return lineSpacing;
        }
        set
        {
            if (lineSpacing != value)
            {
                lineSpacing = value;
                ThrowIfLocked();
            }
        }
    }

    public SizeF Size
    {
        get
        {
            return size;
        }
        set
        {
            if (size != value)
            {
                size = value;
                ThrowIfLocked();
            }
        }
    }

    public float FixedWidth
    {
        get
        {
            return fixedWidth;
        }
        set
        {
            if (fixedWidth != value)
            {
                fixedWidth = value;
                ThrowIfLocked();
            }
        }
    }

    public float FixedHeight
    {
        get
        {
            return fixedHeight;
        }
        set
        {
            if (fixedHeight != value)
            {
                fixedHeight = value;
                ThrowIfLocked();
            }
        }
    }

    /// <summary>
    /// Gets or sets whether parts of an item that extend outside of the output area are displayed.
    /// </summary>
    public bool Clip { get { return (format.FormatFlags & StringFormatFlags.NoClip) == 0; } set { if (Clip != value) { format.FormatFlags = value ? format.FormatFlags & ~StringFormatFlags.NoClip : format.FormatFlags | StringFormatFlags.NoClip; ThrowIfLocked(); } } }


    public bool Hidden
    {
        get
        {
            return hidden;
        }
        set
        {
            if (hidden != value)
            {
                hidden = value;
                ThrowIfLocked();
            }
        }
    }

    /// <summary>
    /// Gets or sets the horizontal alignment of an item.
    /// </summary>
    public HorizontalAlignment HorizontalPosition
    {
        get
        {
            return horizontalPosition;
        }
        set
        {
            if (horizontalPosition != value)
            {
                horizontalPosition = value;

                // Left and Right are swapped when rightToLeft is true at the time of setting; for
                // example Left on a right-to-left style stores Right in format.Alignment. Changing
                // RightToLeft later does not redo this mapping.
                switch (value)
                {
                    case HorizontalAlignment.Left:
                        format.Alignment = rightToLeft ? HorizontalAlignment.Right : HorizontalAlignment.Left;
                        break;
                    case HorizontalAlignment.Right:
                        format.Alignment = rightToLeft ? HorizontalAlignment.Left : HorizontalAlignment.Right;
                        break;
                    default:
                        format.Alignment = value;
                        break;
                }

                ThrowIfLocked();
            }
        }
    }

    /// <summary>
    /// Gets or sets the vertical alignment of an item.
    /// </summary>
    public VerticalAlignment VerticalPosition { get { return verticalPosition; } set { if (verticalPosition != value) { format.LineAlignment = verticalPosition = value; ThrowIfLocked(); } } }

    /// <summary>
    /// Gets or sets the alignment of the image.
    /// </summary>
    public ContentAlignment ContentPlacement { get { return contentPlacement; } set { if (contentPlacement != value) { contentPlacement = value; ThrowIfLocked(); } } }

    public bool Interactive
    {
        get
        {
            return interactive;
        }
        set
        {
            if (interactive != value)
            {
                interactive = value;
                ThrowIfLocked();
            }
        }
    }

    /// <summary>
    /// Shares its field with ContentPlacement; the two properties read and write the same value.
    /// </summary>
    public ContentAlignment ContentAnchor { get { return contentPlacement; } set { if (contentPlacement != value) { contentPlacement = value; ThrowIfLocked(); } } }

    /// <summary>
    /// Gets or sets the scaling of the image or the widget.
    /// </summary>
    public ImageScaling ImageFit { get { return imageFit; } set { if (imageFit != value) { imageFit = value; ThrowIfLocked(); } } }

    public bool Flowing
    {
        get
        {
            return flowing;
        }
        set
        {
            if (flowing != value)
            {
                flowing = value;
                ThrowIfLocked();
            }
        }
    }

    /// <summary>
    /// The setter is internal; the constructor assigns it once, when Default is still null.
    /// </summary>
    public static TextStyle2 Default
    {
        get { return defaultStyle; }
        internal set { defaultStyle = value; }
    }

    public TextStyle2 HoverStyle
    {
        get
        {
            return hoverStyle;
        }
        set
        {
            if (hoverStyle != value)
            {
                hoverStyle = value;
                ThrowIfLocked();
            }
        }
    }

    public TextStyle2 ActiveStyle
    {
        get
        {
            return activeStyle;
        }
        set
        {
            if (activeStyle != value)
            {
                activeStyle = value;
                ThrowIfLocked();
            }
        }
    }

    public TextStyle2 FocusStyle
    {
        get
        {
            return focusStyle;
        }
        set
        {
            if (focusStyle != value)
            {
                focusStyle = value;
                ThrowIfLocked();
            }
        }
    }

    public TextStyle2 DisabledStyle
    {
        get
        {
            return disabledStyle;
        }
        set
        {
            if (disabledStyle != value)
            {
                disabledStyle = value;
                ThrowIfLocked();
            }
        }
    }

    /// <summary>
    /// Gets the text height calculated using the given font or, if null, the current font.
    /// </summary>
    /// <param name="font">The font used to measure the text, or null for the current font.</param>
    public float MeasureHeight(Font font = null)
    {
        // Measures the string "X" through the owner's renderer with the given font or this style's
        // font; Height is taken as the text height.
        return Document.MeasureString("X", font ?? Font).Height;
    }

    /// <summary>
    /// Gives to the equivalent rectangle to inside area.
    /// </summary>
    /// <param name="rect"></param>
    public RectangleF ApplyOuterRect(RectangleF rect)
    {
        // Inflates by margin, then padding, then border, each honouring right-to-left;
        // ApplyInnerRect deflates in the same order.
        rect = margin.Inflate(rect, rightToLeft);
        rect = padding.Inflate(rect, rightToLeft);
        rect = border.Inflate(rect, rightToLeft);
        return rect;
    }

    /// <summary>
    /// Gives a size including external area.
    /// </summary>
    /// <param name="size"></param>
    public SizeF ExpandSize(SizeF size)
    {
        return ExpandDimensions(size.Width, size.Height);
    }

    /// <summary>
    /// Gives a size including external area.
    /// </summary>
    /// <param name="width"></param>
    /// <param name="height"></param>
    public SizeF ExpandDimensions(float width, float height)
    {
        // Adds margin, border and padding on each axis; for example width 100 with horizontal
        // margin 10, border 2 and padding 8 becomes 120.
        width += margin.Horizontal + border.Horizontal + padding.Horizontal;
        height += margin.Vertical + border.Vertical + padding.Vertical;
        return new SizeF(width, height);
    }

    /// <summary>
    /// Gives a width including external area.
    /// </summary>
    /// <param name="width"></param>
    public float ExpandWidth(float width)
    {
        return width + margin.Horizontal + border.Horizontal + padding.Horizontal;
    }

    /// <summary>
    /// Gives a height including external area.
    /// </summary>
    /// <param name="height"></param>
    public float ExpandHeight(float height)
    {
        return height + margin.Vertical + border.Vertical + padding.Vertical;
    }

    /// <summary>
    /// Gives to the equivalent rectangle to outside area.
    /// </summary>
    /// <param name="rect"></param>
    public RectangleF ApplyInnerRect(RectangleF rect)
    {
        rect = margin.Deflate(rect, rightToLeft);
        rect = padding.Deflate(rect, rightToLeft);
        rect = border.Deflate(rect, rightToLeft);
        return rect;
    }

    /// <summary>
    /// Gives the size inside area.
    /// </summary>
    /// <param name="size"></param>
    public SizeF ShrinkSize(SizeF size)
    {
        return ShrinkDimensions(size.Width, size.Height);
    }

    /// <summary>
    /// Gives the size inside area.
    /// </summary>
    /// <param name="width"></param>
    /// <param name="height"></param>
    public SizeF ShrinkDimensions(float width, float height)
    {
        // Subtracts the same three spacings and clamps at zero; width 100 with 10, 2 and 8 gives
        // 80, while width 15 gives 0 rather than -5.
        width -= margin.Horizontal + border.Horizontal + padding.Horizontal;
        height -= margin.Vertical + border.Vertical + padding.Vertical;
        return new SizeF(Math.Max(width, 0), Math.Max(height, 0));
    }

    /// <summary>
    /// Gives the width inside area.
    /// </summary>
    /// <param name="width"></param>
    public float ShrinkWidth(float width)
    {
        width -= margin.Horizontal + border.Horizontal + padding.Horizontal;
        return Math.Max(width, 0);
    }

    /// <summary>
    /// Gives the height inside area.
    /// </summary>
    /// <param name="height"></param>
    public float ShrinkHeight(float height)
    {
        height -= margin.Vertical + border.Vertical + padding.Vertical;
        return Math.Max(height, 0);
    }

    /// <summary>
    /// Clones the current style.
    /// </summary>
    public TextStyle2 CloneFor(IDrawable source, bool reset = false)
    {
        // MemberwiseClone copies field values, so the clone shares the font, picture and
        // state-style references with this style until they are replaced below.
        TextStyle2 result = (TextStyle2)MemberwiseClone();
        result.source = source;
        result.format = format.Clone();
        // Unlocking the clone runs the Locked setter, which also unlocks the state styles it still
        // shares with this style.
        result.Locked = false;

        // Сбрасываем наследуемые значения, зависящие от будущего наследования
        if (reset)
        {
            // Runs after unlocking so these lock-checked setters cannot throw; it clears the
            // values that should come from the new parent instead.
            result.BackColor = Color.Transparent;
            result.Padding = default(BoxSpacing);
            result.Border = default(BoxSpacing);
            result.Margin = default(BoxSpacing);
            result.Picture = null;
            result.IsModified = false;
            result.LineSpacing = 0;

            result.Indent = new CssLength(0);
        }

        // Only when copying a style with no source are the state styles cloned recursively for the
        // new source, giving the copy its own variants; otherwise they stay shared.
        if (this.source == null) // Клонирование глобального стиля
        {
            if (result.HoverStyle != null)
                result.HoverStyle = result.HoverStyle.CloneFor(source, false);
            if (result.ActiveStyle != null)
                result.ActiveStyle = result.ActiveStyle.CloneFor(source, false);
            if (result.FocusStyle != null)
                result.FocusStyle = result.FocusStyle.CloneFor(source, false);
            if (result.DisabledStyle != null)
                result.DisabledStyle = result.DisabledStyle.CloneFor(source, false);
        }

        return result;
    }

    /// <summary>
    /// Gets the content of an item.
    /// </summary>
    public string FormatValue(object value)
    {
        // Strings pass through unchanged, even when Text holds a format string.
        if (value is string)
            return (string)value;

        var v = value as IFormattable;
        // Non-empty Text is used as the format string; for example the double 3.5 with Text "0.00"
        // gives "3.50" in the current culture.
        if (v != null && Text.Length > 0)
            return v.ToString(Text, CultureInfo.CurrentCulture);

        // Null values become an empty string; any other value uses its own ToString.
        if (value == null)
            return string.Empty;

        return value.ToString();
    }

    internal void ThrowIfLocked()
    {
        // Called by setters after they compare and store the new value.
        if (locked)
            throw new Exception("Cannot change locked style.");
    }

    [Browsable(false)]
    public bool IsDefault()
    {
        // Returns true when this style or any non-null state style has IsModified set.
        return IsModified || (HoverStyle != null && HoverStyle.IsModified) || (ActiveStyle != null && ActiveStyle.IsModified) || (FocusStyle != null && FocusStyle.IsModified) || (DisabledStyle != null && DisabledStyle.IsModified);
    }
}
