using System.Drawing;
using C1.Util;

namespace C1.Word
{
	public partial class C1WordDocument : IFlowDocument
	{
		// Kept between DrawStringHtml calls, so paging through one markup string lays it out once.
		private ParentContext _htmlContext;

		/// <summary>
		/// Draws markup (HTML) into a rectangle, starting at <paramref name="offset"/>, and returns the offset to continue from on the next page, or float.MaxValue when all of it is drawn.
		/// </summary>
		public float DrawStringHtml(string text, Font font, Color clr, RectangleF rc, float offset)
		{
			return HtmlFlow.DrawStringHtml(this, ref _htmlContext, text, font, clr, rc, offset);
		}

		/// <summary>
		/// Measures markup (HTML) laid out at the given width.
		/// </summary>
		public SizeF MeasureStringHtml(string text, Font font, float width)
		{
			return HtmlFlow.MeasureStringHtml(this, text, font, width);
		}
	}
}
