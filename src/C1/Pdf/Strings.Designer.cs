namespace C1.Pdf{

	public static class Strings {

		public static class Errors {

			public static string ClosedDocument {
				get {
					return global::ResourceLookup.GetString(global::System.Reflection.MethodBase.GetCurrentMethod(), "Pdf document is closed: call Clear() to start a new one before adding any content.");
				}
			}
			public static string CannotFindAttachment {
				get {
					return global::ResourceLookup.GetString(global::System.Reflection.MethodBase.GetCurrentMethod(), "Cannot find file to include as attachment.");
				}
			}
			public static string ObjectNotAPage {
				get {
					return global::ResourceLookup.GetString(global::System.Reflection.MethodBase.GetCurrentMethod(), "Object is not a PdfPage.");
				}
			}
			public static string DuplicateAcroFieldName {
				get {
					return global::ResourceLookup.GetString(global::System.Reflection.MethodBase.GetCurrentMethod(), "AcroField name must be unique.");
				}
			}
			public static string UnsupportedRotationAngle {
				get {
					return global::ResourceLookup.GetString(global::System.Reflection.MethodBase.GetCurrentMethod(), "This field supports only 0, 90, 180 and 270 degrees rotation.");
				}
			}
		}
	}
}
