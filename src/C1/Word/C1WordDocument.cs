namespace C1.Word
{
	/// <summary>
	/// Represents the method that handles page addition for an ImagesSection.
	/// </summary>
	/// <remarks>
	/// For more information about the methods related to managing pages see 
	/// <see cref="P:C1.Word.ImagesSection.PageCount"/>, <see cref="P:C1.Word.ImagesSection.CurrentPageIndex"/>, 
	/// <see cref="P:C1.Word.ImagesSection.Paginate"/>, <see cref="M:C1.Word.ImagesSection.GetPageCount"/>, 
	/// contained in the <see cref="ImagesSection"/> class.
	/// </remarks>
	public delegate void RtfPageAddedHandler(object sender, RtfPageAddedArgs e);
}
