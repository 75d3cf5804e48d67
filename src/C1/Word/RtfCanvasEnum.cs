namespace C1.Word
{
	/// <summary>
	/// Specifies what a drawing canvas is positioned relative to (the posrelh and posrelv shape properties).
	/// </summary>
	public enum RtfCanvasRelationEnum
	{
		/// <summary>The page margin.</summary>
		Margin = 1,
		/// <summary>The page.</summary>
		Page = 2,
		/// <summary>The column (text area).</summary>
		Column = 3,
		/// <summary>The paragraph: character horizontally, line vertically.</summary>
		Para = 4
	}

	/// <summary>
	/// Specifies how text flows around a drawing canvas (the shpwr values).
	/// </summary>
	public enum RtfCanvasFlowEnum
	{
		/// <summary>The canvas is in line with the text.</summary>
		InText = 0,
		/// <summary>No wrapping: the canvas floats over the text.</summary>
		Default = 3
	}
}
