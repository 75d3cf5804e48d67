using System.Drawing;
using GrapeCity.Documents.Common;

namespace C1.Word.Objects
{
	/// <summary>
	/// Specifies how a section starts.
	/// </summary>
	public enum RtfSectionBreak
	{
		/// <summary>The section starts on a new page.</summary>
		NewPage = 0,
		/// <summary>The section starts on the same page (continuous).</summary>
		None,
		/// <summary>The section starts on the next even page.</summary>
		Even,
		/// <summary>The section starts on the next odd page.</summary>
		Odd
	}

	/// <summary>
	/// Provides standard page sizes, in points.
	/// </summary>
	public static class RtfPageSize
	{
		/// <summary>Gets the size of an A4 page (595.3 x 841.9 points).</summary>
		public static SizeF A4
		{
			get { return C1WordDocument.toSize(PaperKind.A4); }
		}
	}
}
