namespace C1.Pdf
{
    /// <summary>
    /// Represents the type of interactive form field. 
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public enum PdfFieldType
    {
        /// <summary>The field type is none.</summary>
        None = 0,
        /// <summary>The field is push button.</summary>
        PushButton = 1,
        /// <summary>The field is check box.</summary>
        CheckBox = 2,
        /// <summary>The field is radio button.</summary>
        RadioButton = 3,
        /// <summary>The field is text field.</summary>
        Text = 4,
        
        /// <summary>The field is choice field, a list box.</summary>
        List = 5,

        /// <summary>The field is choice field, a combo box.</summary>
        Combo = 6,

        /// <summary>The field is signature.</summary>
        Signature = 7
    }
}
