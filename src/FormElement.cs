/*
 * A block container for form tags, plus the fixed 13-point Courier New font used by the fallback
 * styles of inputs, selects, text areas and selected options.
 */
#pragma warning disable 109

internal class FormElement : BlockContainer {
    internal FormElement(TextStyle2 style)
      : base(style) {
        this.TagName = "form";
    }

    public static C1.Util.Font FitToParent() {
        return new C1.Util.Font("Courier New", 13f);
    }
}
