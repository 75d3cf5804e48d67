using System.Collections.Generic;
using C1.Util;
using Image = GrapeCity.Documents.Drawing.Image;

namespace C1.Pdf
{
    /// <summary>
    /// The base class of the form (AcroForm) fields of a PDF document.
    /// </summary>
    public abstract class PdfFieldBase
    {
        /// <summary>
        /// Gets or sets the text of the field: its value, or the caption of a button.
        /// </summary>
        public virtual string Text { get; set; }

        /// <summary>
        /// Gets or sets the name of the field (Field{n} or Signature{n} when not set); the radio buttons of a group share one.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Gets or sets the font of the field text (Helvetica 12, bold on buttons, when not set).
        /// </summary>
        public Font Font { get; set; }

        /// <summary>
        /// Gets or sets whether the field is shown and printed.
        /// </summary>
        public FieldVisibility Visibility { get; set; }

        /// <summary>
        /// Gets or sets data of the caller (the document uses it on radio buttons while it saves).
        /// </summary>
        public object Tag { get; set; }

        internal abstract PdfFieldType FieldType { get; }
    }

    /// <summary>
    /// The base class of the fields that show a text.
    /// </summary>
    public abstract class PdfTextFieldBase : PdfFieldBase
    {
    }

    /// <summary>
    /// A text box field.
    /// </summary>
    public class PdfTextBox : PdfTextFieldBase
    {
        /// <summary>
        /// Gets or sets whether the text is masked with asterisks.
        /// </summary>
        public bool Password { get; set; }

        internal override PdfFieldType FieldType => PdfFieldType.Text;
    }

    /// <summary>
    /// A push button field, showing its text over its image.
    /// </summary>
    public class PdfPushButton : PdfFieldBase
    {
        internal PdfImage PdfImage;
        internal int ImageResName;

        /// <summary>
        /// Gets or sets the image of the button, stretched to its rectangle.
        /// </summary>
        public Image Image { get; set; }

        internal override PdfFieldType FieldType => PdfFieldType.PushButton;
    }

    /// <summary>
    /// A radio button; the radio buttons with the same name make a group, of which one is on.
    /// </summary>
    public class PdfRadioButton : PdfFieldBase
    {
        /// <summary>
        /// Gets or sets whether the button is on.
        /// </summary>
        public bool Checked { get; set; }

        internal override PdfFieldType FieldType => PdfFieldType.RadioButton;
    }

    /// <summary>
    /// The base class of the fields that offer a list of items; the text is the chosen item.
    /// </summary>
    public abstract class PdfComboListBase : PdfTextFieldBase
    {
        /// <summary>
        /// Gets the items of the field.
        /// </summary>
        public List<string> Items { get; } = new List<string>();
    }

    /// <summary>
    /// A combo box field.
    /// </summary>
    public class PdfComboBox : PdfComboListBase
    {
        internal override PdfFieldType FieldType => PdfFieldType.Combo;
    }

    /// <summary>
    /// A list box field.
    /// </summary>
    public class PdfListBox : PdfComboListBase
    {
        internal override PdfFieldType FieldType => PdfFieldType.List;
    }
}
