namespace C1.Pdf
{
    /// <summary>
    /// Represents the flags of interactive form field dictionary. 
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.Flags]
    public enum PdfAcrofieldFlags
    {
        /// <summary>Field is not interactive field.</summary>
        ReadOnly = 1,
        
        /// <summary>Field is required when a form is submitted.</summary>
        Required = 2,
        
        /// <summary>Field must not be exported when a form is submitted.</summary>
        NoExport = 4,
        
        /// <summary>Field is multiline text field.</summary>
        Multiline = 1 << 12,
        
        /// <summary>Text typed into field is not echoed but masked.</summary>
        Password  = 1 << 13,
        
        /// <summary>No item in group of radio buttons is turned off when another button is chosen.</summary>
        NoToggleToOff = 1 << 14,
        
        /// <summary>Field is a set of radio buttons.</summary>
        Radio = 1 << 15,
        
        /// <summary>Field is push button.</summary>
        PushButton = 1 << 16,
        
        /// <summary>Field is combo box.</summary>
        Combo = 1 << 17,
        
        /// <summary>Field is editable text field.</summary>
        Edit = 1 << 18,
        
        /// <summary>Field's options are alphabetically ordered.</summary>
        Sort = 1 << 19,
        
        /// <summary>Field allows file selection.</summary>
        FileSelect = 1 << 20,
        
        /// <summary>Field allows selection of multiple items.</summary>
        Multiselect = 1 << 21,
        
        /// <summary>Text field text must not be spell checked.</summary>
        DoNotSpellCheck = 1 << 22,
        
        /// <summary>Text field text will not scroll.</summary>
        DoNotScroll = 1 << 23,
        
        /// <summary>Text field is divided into equal brackets where each alph has its own bracket.</summary>
        Comb = 1 << 24,
        
        /// <summary>Radio buttons in group with the same value are turned on and off in unison.</summary>
        RadioSinUnison = 1 << 25,
        
        /// <summary>Value of list field should be committed immediately when item selected.</summary>
        CommitOnSelChange = 1 << 26,
        
        /// <summary>Field's text store in rich text format in dictionary's RV entry.</summary>
        RichText = 1 << 25,
    }
}
