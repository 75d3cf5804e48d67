namespace C1.Word
{
	using System.Globalization;
	using System.Resources;

	/// <summary>
	/// This class is reserved for the isolated library resources usage
	/// and is not currently supported for use by third-party code.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
	public static class DesignStrings
	{
		#region Obtaining Resources

		static ResourceManager s_resources;

		/// <summary>
		/// Gets or sets localized resource strings as ResourceManager.
		/// </summary>
		public static ResourceManager ResourceManager
		{
			get { return s_resources; }
			set { s_resources = value; }
		}

		/// <summary>
		/// Gets localized resource culture as CultureInfo.
		/// </summary>
		public static CultureInfo UICulture
		{
			get { return CultureInfo.CurrentUICulture; }
		}

		#endregion

		#region Designer strings

		#region Word Document design strings

		/// <summary>
		/// Gets the string "About C1WordDocument...".
		/// </summary>
		public static string AboutWordDocument
		{
			get { return "About C1WordDocument..."; }
		}

		#endregion

		#endregion
	}
}
