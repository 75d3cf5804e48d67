namespace C1.Word
{
	/// <summary>
	/// Enumeration to specify table and paragraph border styles.
	/// </summary>
	public enum RtfBorderStyle
	{
		/// <summary>
		/// Empty enum value.
		/// </summary>
		Undefined = 0,

		/// <summary>
		/// A single-thickness border.
		/// </summary>
		Single = 1,

		/// <summary>
		/// A double-thickness border.
		/// </summary>
		DoubleThick = 2,

		/// <summary>
		/// A shadowed border.
		/// </summary>
		Shadowed = 3,

		/// <summary>
		/// A dotted border.
		/// </summary>
		Dotted = 4,

		/// <summary>
		/// A dashed border.
		/// </summary>
		Dashed = 5,

		/// <summary>
		/// A dashed border with small dash size.
		/// </summary>
		DashSmall = 6,

		/// <summary>
		/// A hairline border.
		/// </summary>
		Hairline = 7,

		/// <summary>
		/// A double-line border.
		/// </summary>
		Double = 8,

		/// <summary>
		/// A dot-dash border.
		/// </summary>
		DotDash = 9,

		/// <summary>
		/// A dot-dot-dash border.
		/// </summary>
		DotDotDash = 10,

		/// <summary>
		/// A triple outline border.
		/// </summary>
		Triple = 11,

		/// <summary>
		/// A thick-thin border.
		/// </summary>
		ThickThin = 12,

		/// <summary>
		/// A thin-thick border.
		/// </summary>
		ThinThick = 13,

		/// <summary>
		/// A thin-thick-thin border.
		/// </summary>
		ThinThickThin = 14,

		/// <summary>
		/// A thick-thin-medium border.
		/// </summary>
		ThickThinMedium = 15,

		/// <summary>
		/// A thin-thick-medium border.
		/// </summary>
		ThinThickMedium = 16,

		/// <summary>
		/// A thin-thick-thin-medium border.
		/// </summary>
		ThinThickThinMedium = 17,

		/// <summary>
		/// A thick-thin-large border.
		/// </summary>
		ThickThinLarge = 18,

		/// <summary>
		/// A thin-thick-large border.
		/// </summary>
		ThinThickLarge = 19,

		/// <summary>
		/// A thin-thick-thin-large border.
		/// </summary>
		ThinThickThinLarge = 20,

		/// <summary>
		/// A wavy border.
		/// </summary>
		Wavy = 21,

		/// <summary>
		/// A double-wavy border.
		/// </summary>
		DoubleWavy = 22,

		/// <summary>
		/// A striped border.
		/// </summary>
		DashDotStroked = 23,

		/// <summary>
		/// An emboss border.
		/// </summary>
		Emboss = 24,

		/// <summary>
		/// A engrave border.
		/// </summary>
		Engrave = 25,

		/// <summary>
		/// A none border.
		/// </summary>
		None = -1
	}
}
