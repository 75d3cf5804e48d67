namespace C1.Word
{
	using System.Globalization;
	using System.Resources;

	/// <summary>
	/// This class is reserved for the isolated library resources usage
	/// and is not currently supported for use by third-party code.
	/// </summary>
	public static class Strings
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

		#region Errors

		#region Errors strings
		/// <summary>
		/// This class is reserved for the isolated library resources usage
		/// and is not currently supported for use by third-party code.
		/// </summary>
		public static class Errors
		{
			#region Properties

			/// <summary>
			/// Gets the error string "No selected shape.".
			/// </summary>
			public static string NoSelectedShape
			{
				get { return "No selected shape."; }
			}

			/// <summary>
			/// Gets the error string for an invalid number of Bezier points.
			/// </summary>
			public static string BeziersRequires
			{
				get { return "DrawBeziers requires a vector with 3n+1 points (n>=1)."; }
			}

			/// <summary>
			/// Gets the error string for an incorrect RTF file.
			/// </summary>
			public static string IncorrectRtf
			{
				get { return "Incorrect format of RTF (Word RTF) file (*.rtf)."; }
			}

			/// <summary>
			/// Gets the error string for an incorrect Word XML file.
			/// </summary>
			public static string IncorrectXml
			{
				get { return "Incorrect format of Word XML file (*.xml)."; }
			}

			/// <summary>
			/// Gets the error string for an incorrect Word Open XML file.
			/// </summary>
			public static string IncorrectDocx
			{
				get { return "Incorrect format of Word Open XML file (*.docx)."; }
			}

			/// <summary>
			/// Gets the error string for a missing drawing canvas owner.
			/// </summary>
			public static string RequiredCanvas
			{
				get { return "Required a RTF drawing canvas object for the owner."; }
			}

			/// <summary>
			/// Gets the error string for a missing shape object.
			/// </summary>
			public static string RequiredShape
			{
				get { return "Required a RTF shape object."; }
			}

			/// <summary>
			/// Gets the error string for a shape already in the collection.
			/// </summary>
			public static string ExistShape
			{
				get { return "The drawing shape is already a member of this collection."; }
			}

			/// <summary>
			/// Gets the error string for a file extension or format the document cannot save or load.
			/// </summary>
			public static string UnknownFileFormat
			{
				get { return "Unknown file format of the Word document (it saves *.rtf, *.docx, *.xml and *.txt, and loads *.rtf and *.docx)."; }
			}
			#endregion
		}
		#endregion
		#endregion
	}
}
