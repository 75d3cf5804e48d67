/*
 * The markup members of IFlowDocument, written once for every document: each document forwards its
 * DrawStringHtml and MeasureStringHtml here in one line. A document keeps one ParentContext for
 * DrawStringHtml, so paging through one markup string lays it out only once.
 */
using System.Drawing;

internal static class HtmlFlow {
    /// <summary>
    /// Draws the markup slice that starts at offset into rc and returns the offset to continue
    /// from, or float.MaxValue when the markup is finished.
    /// </summary>
    internal static float DrawStringHtml(C1.Util.IFlowDocument doc, ref ParentContext context, string text, C1.Util.Font font, Color color, RectangleF rc, float offset) {
        context ??= new ParentContext(string.Empty, doc);
        context.Layout(text, font, color, rc.Width);
        return context.RenderPage(rc, offset);
    }

    /// <summary>
    /// Lays the markup out at the given width and returns the size it takes.
    /// </summary>
    internal static SizeF MeasureStringHtml(C1.Util.IFlowDocument doc, string text, C1.Util.Font font, float width) {
        ParentContext context = new ParentContext(string.Empty, doc);
        context.Layout(text, font, Color.Black, width);
        return new SizeF(context.Width, context.Height);
    }
}
