namespace C1.Word
{
	/// <summary>
	/// Specifies the types of the alignment of paragraphs and of the content of cells in a C1Word document.
	/// </summary>
	public enum RtfHorizontalAlignment
	{
		/// <summary>
		/// Indicates that paragraphs or cell content are aligned to the left.
		/// </summary>
		Left = 0,

		/// <summary>
		/// Indicates that paragraphs or cell content are aligned to the right.
		/// </summary>
		Right = 1,

		/// <summary>
		/// Indicates that paragraphs or cell content are aligned to the center.
		/// </summary>
		Center = 2,

		/// <summary>
		/// Indicates that paragraphs or cell content are aligned to left and right margins.
		/// </summary>
		Justify = 3,

		/// <summary>
		/// Empty enum value.
		/// </summary>
		Undefined = -1
	}

	/// <summary>
	/// Specifies types of list levels. Indicates which type your list should be shown.
	/// </summary>
	public enum RtfListType
	{
		/// <summary>
		/// Digital following by '.'. Like 1., 2., 3., 4., ...
		/// </summary>
		ArabicNumeral = 0,

		/// <summary>
		/// Upper case roman-number following by '.'. Like IV., V., VI., VII., ...
		/// </summary>
		UpperRomanNumeral,

		/// <summary>
		/// Lower case roman-number following by '.'. Like iv., v., vi., vii., ...
		/// </summary>
		LowerRomanNumeral,

		/// <summary>
		/// Upper case letter numeral following by '.'. Like A., B., C., D., ...
		/// </summary>
		UpperLetter,

		/// <summary>
		/// Lower case letter numeral following by '.'. Like a., b., c., d., e., ...
		/// </summary>
		LowerLetter,

		OrdinalNumber,

		CardinalTextNumber,

		OrdinalTextNumber,

		/// <summary>
		/// Defines the enclosed circle symbol.
		/// </summary>
		EnclosedCircle = 18,

		/// <summary>
		/// Defines the full with bullet symbol.
		/// </summary>
		FullWidthBullet = 20,

		/// <summary>
		/// Defines the zero-padded special decimal number. Like ..., 08, 09, 10, 11, ...
		/// </summary>
		ZeroArabicNumeral = 22,

		/// <summary>
		/// Defines the bullet symbol.
		/// </summary>
		Bullet = 23,

		Zero2ArabicNumeral = 62,

		Zero3ArabicNumeral = 63,

		Zero4ArabicNumeral = 64,

		/// <summary>
		/// Indicates that the list will not have formatting.
		/// </summary>
		None = 255
	}

	/// <summary>
	/// Specifies the symbol type of list level.
	/// </summary>
	public enum RtfListLevelChar
	{

		/// <summary>
		/// Indicates the TAB symbol.
		/// </summary>
		Tab = 0,

		/// <summary>
		/// Indicates the SPACE symbol.
		/// </summary>
		Space = 1,

		/// <summary>
		/// Indicates that no symbol displayed.
		/// </summary>
		Nothing = 2
	}

	/// <summary>
	/// Specifies the merge cell type.
	/// </summary>
	public enum RtfMergeCellType
	{
		/// <summary>
		/// Indicates that cell is not merged with adjacent cell.
		/// </summary>
		None = 0,

		/// <summary>
		/// Indicates that the horizontally merged cell is the first cell in the group.
		/// </summary>
		HorizontalFirst,

		/// <summary>
		/// Indicates that cell is the first cell in the group, the cell and the cell above it are vertically merged.
		/// </summary>
		VerticalFirst,

		/// <summary>
		/// Indicates that cell is the first cell in the group, the cell and the cell above it both are horizontally and vertically merged.
		/// </summary>
		BothFirst,

		/// <summary>
		/// Indicates that the horizontally merged cell is not the first cell in the group.
		/// </summary>
		HorizontalPrevious,

		/// <summary>
		/// Indicates that the cell is not the first cell in the group, the cell is vertically merged with the cell above.
		/// </summary>
		VerticalPrevious,

		/// <summary>
		/// Indicates that the cell is not the first cell in the group, the cell is both horizontally and vertically  merged with the cell above.
		/// </summary>
		BothPrevious
	}

	/// <summary>
	/// Specifies pattern kind.
	/// </summary>
	public enum RtfPatternType
	{
		Automatic = 0,

		Solid = 1,

		Percent5,

		Percent10,

		Percent20,

		Percent25,

		Percent30,

		Percent40,

		Percent50,

		Percent60,

		Percent70,

		Percent75,

		Percent80,

		Percent90,

		DarkHorizontal,

		DarkVertical,

		DarkForwardDiagonal,

		DarkBackwardDiagonal,

		DarkCross,

		DarkDiagonalCross,

		Horizontal,

		Vertical,

		ForwardDiagonal,

		BackwardDiagonal,

		Cross,

		DiagonalCross,

		Percent2_5 = 35,
		Percent7_5,
		Percent12_5,
		Percent15,
		Percent17_5,
		Percent22_5,
		Percent27_5,
		Percent32_5,
		Percent35,
		Percent37_5,
		Percent42_5,
		Percent45,
		Percent47_5,
		Percent52_5,
		Percent55,
		Percent57_5,
		Percent62_5,
		Percent65,
		Percent67_5,
		Percent72_5,
		Percent77_5,
		Percent82_5,
		Percent85,
		Percent87_5,
		Percent92_5,
		Percent95,
		Percent97_5
	}

	/// <summary>
	/// Specifies the direction and flow of text in a section or a cell.
	/// </summary>
	public enum RtfTextFlow
	{
		/// <summary>
		/// Indicates that the text first proceeds from left to right and then to the next line below in order. For example, in English.
		/// </summary>
		LeftToRight = 0,

		/// <summary>
		/// Indicates that the text first proceeds from top to bottom and then to the next vertical line to the left in order. For example, in Japanese.
		/// </summary>
		TopToBottom,

		/// <summary>
		/// Indicates that the text first proceeds from bottom to top and then to the next vertical line to the left in order.
		/// </summary>
		BottomToTop
	}

	/// <summary>
	/// Specifies the underline style of text.
	/// </summary>
	public enum RtfUnderlineStyle : byte
	{
		/// <summary>
		/// No underline.
		/// </summary>
		None = 0,

		/// <summary>
		/// A single underline.
		/// </summary>
		Single = 1,

		/// <summary>
		/// Underline of words only.
		/// </summary>
		ByWord = 2,

		/// <summary>
		/// A double underline.
		/// </summary>
		Double = 3,

		/// <summary>
		/// A dotted underline.
		/// </summary>
		Dotted = 4,

		/// <summary>
		/// A heavy dotted underline.
		/// </summary>
		DottedHeavy = 41,

		/// <summary>
		/// A hidden underline.
		/// </summary>
		Hidden = 5,

		/// <summary>
		/// A thick underline.
		/// </summary>
		Thick = 6,

		/// <summary>
		/// A dashed underline.
		/// </summary>
		Dash = 7,

		/// <summary>
		/// A heavy dashed underline.
		/// </summary>
		DashedHeavy = 71,

		/// <summary>
		/// A dot underline.
		/// </summary>
		Dot = 8,

		/// <summary>
		/// A dot-dash underline.
		/// </summary>
		DotDash = 9,

		/// <summary>
		/// A heavy dot-dash underline.
		/// </summary>
		DotDashHeavy = 91,

		/// <summary>
		/// A dot-dot-dash underline.
		/// </summary>
		DotDotDash = 10,

		/// <summary>
		/// A heavy dot-dot-dash underline.
		/// </summary>
		DotDotDashHeavy = 101,

		/// <summary>
		/// A wavy underline.
		/// </summary>
		Wave = 11,

		/// <summary>
		/// A heavy wavy underline.
		/// </summary>
		WavyHeavy = 111,

		/// <summary>
		/// A double wavy underline.
		/// </summary>
		WavyDouble = 112,

		/// <summary>
		/// A long-dash underline.
		/// </summary>
		DashLong = 12,

		/// <summary>
		/// A heavy long-dash underline.
		/// </summary>
		DashLongHeavy = 121
	}
}
