/*
 * A form field placed on a page. PrepareObject writes the field's appearance form XObjects, then
 * its field and widget dictionary as one object; the radio buttons of a group are widgets only,
 * under a parent field that lists them as kids. A signature field writes its signature dictionary
 * first and gives it as its value.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Text;
using C1.Pdf;
using C1.Util;

internal class AcroFormField
{
    internal PdfFieldBase BaseField;
    internal PdfPage Page;
    internal int PageIdx;
    // The rectangle of the field, in PDF space.
    internal RectangleF Bounds;
    internal int RealObjNum;
    internal int ParentID = -1;
    internal AppearanceStream _appearance;

    // The name of the field, never null.
    internal string Name
    {
        get { return BaseField.Name ?? string.Empty; }
    }

    // Writes the field. The buttons of a radio group (group, of more than one button, their Tags
    // holding their AcroFormFields) share a parent field: the first reserves its number, the last
    // writes it.
    internal void PrepareObject(C1PdfDocumentBase d, PdfRadioButton[] group)
    {
        PdfFieldBase f = BaseField;
        PdfSignature signature = f as PdfSignature;
        PdfRadioButton radio = f as PdfRadioButton;
        string text = f.Text ?? string.Empty, state = radio != null ? OnState(radio, group) : null, ap;
        int sig = signature != null && signature.Certificate != null ? signature.WriteSignature(d) : 0;
        ParentID = group == null ? -1 : group[0] == f ? ++d._xref.NextObjectId : ((AcroFormField)group[0].Tag).ParentID;
        string form = "/Type /XObject /Subtype /Form /BBox [0 0 " + d.FmtDouble(Bounds.Width) + " " + d.FmtDouble(Bounds.Height) + "] /Resources " + d.FmtReference(d._resources);
        if (radio != null)
        {
            int on = d.WriteStreamObject(form, Encoding.Latin1.GetBytes(Radio(d, true)), d.IsCompressed);
            int off = d.WriteStreamObject(form, Encoding.Latin1.GetBytes(Radio(d, false)), d.IsCompressed);
            ap = "<< /N << " + C1PdfDocumentBase.PdfName(state) + " " + d.FmtReference(on) + " /Off " + d.FmtReference(off) + " >> >>";
        }
        else
        {
            ap = "<< /N " + d.FmtReference(d.WriteStreamObject(form, Encoding.Latin1.GetBytes(Appearance(d, text)), d.IsCompressed)) + " >>";
        }
        RealObjNum = d.BeginObj("Field");
        d.BeginDict();
        d.AddDictEntry("Type", "/Annot");
        d.AddDictEntry("Subtype", "/Widget");
        d.AddDictEntry("Rect", d.FmtRect(Bounds));
        if (PageIdx >= 0)
        {
            d.AddDictEntry("P", d.FmtReference(Page.ObjID));
        }
        // Visible prints, hidden doesn't, and the other two as their names say.
        d.AddDictEntry("F", new[] { 4, 2, 0, 6 }[(int)f.Visibility]);
        d.AddDictEntry("AP", ap);
        if (radio != null)
        {
            d.AddDictEntry("AS", radio.Checked ? C1PdfDocumentBase.PdfName(state) : "/Off");
        }
        if (group != null)
        {
            d.AddDictEntry("Parent", d.FmtReference(ParentID));
        }
        else
        {
            WriteField(d, text, sig, radio != null && radio.Checked ? state : null);
        }
        d.EndDict();
        d.EndObj();
        if (group != null && group[group.Length - 1] == f)
        {
            PdfRadioButton on = group.FirstOrDefault(b => b.Checked);
            d.BeginObj(ParentID);
            d.BeginDict();
            WriteField(d, text, 0, on != null ? OnState(on, group) : null);
            d.AddDictEntry("Kids", "[" + string.Join(" ", group.Select(b => d.FmtReference(((AcroFormField)b.Tag).RealObjNum))) + "]");
            d.EndDict();
            d.EndObj();
        }
    }

    // The name of a radio button's on state: its text, or its place in the group.
    private static string OnState(PdfRadioButton radio, PdfRadioButton[] group)
    {
        return string.IsNullOrEmpty(radio.Text) ? "Option" + (group == null ? 1 : Array.IndexOf(group, radio) + 1) : radio.Text;
    }

    // The field entries: type, name, flags, value (the on state of a radio button or group, when
    // one is on), items and the default appearance naming the font of its surface.
    private void WriteField(C1PdfDocumentBase d, string text, int sig, string on)
    {
        PdfFieldType type = BaseField.FieldType;
        int flags = type == PdfFieldType.PushButton ? (int)PdfAcrofieldFlags.PushButton
            : type == PdfFieldType.RadioButton ? (int)(PdfAcrofieldFlags.Radio | PdfAcrofieldFlags.NoToggleToOff)
            : type == PdfFieldType.Combo ? (int)PdfAcrofieldFlags.Combo
            : BaseField is PdfTextBox && ((PdfTextBox)BaseField).Password ? (int)PdfAcrofieldFlags.Password : 0;
        d.AddDictEntry("FT", new[] { "/Btn", "/Btn", "/Btn", "/Btn", "/Tx", "/Ch", "/Ch", "/Sig" }[(int)type]);
        d.AddTextEntry("T", Name, true);
        if (flags != 0)
        {
            d.AddDictEntry("Ff", flags);
        }
        if (type == PdfFieldType.RadioButton)
        {
            d.AddDictEntry("V", on != null ? C1PdfDocumentBase.PdfName(on) : "/Off");
        }
        else if (sig > 0)
        {
            d.AddDictEntry("V", d.FmtReference(sig));
        }
        else if (BaseField is PdfTextFieldBase)
        {
            d.AddTextEntry("V", text, true);
        }
        if (BaseField is PdfComboListBase)
        {
            d.AddDictEntry("Opt", "[" + string.Join(" ", ((PdfComboListBase)BaseField).Items.Select(d.FmtText)) + "]");
        }
        if (_appearance != null)
        {
            d.SetFont(_appearance.font);
            d.AddTextEntry("DA", d.currentFontName.TrimEnd() + " 0 g", true);
        }
    }

    // The look of a field other than a radio button: its background and border, its image, then
    // its text (a line, centred on buttons and signatures, or a list box's items).
    private string Appearance(C1PdfDocumentBase d, string text)
    {
        float w = Bounds.Width, h = Bounds.Height;
        StringBuilder c = _appearance != null ? _appearance.content : new StringBuilder();
        if (_appearance != null && _appearance._formBg)
        {
            c.Append((BaseField is PdfPushButton ? "0.85" : "1") + " g\r\n0 0 " + d.FmtDouble(w) + " " + d.FmtDouble(h) + " re f\r\n0 G\r\n0.5 0.5 " + d.FmtDouble(w - 1) + " " + d.FmtDouble(h - 1) + " re S\r\n");
        }
        PdfPushButton button = BaseField as PdfPushButton;
        PdfSignature sig = BaseField as PdfSignature;
        int image = button != null && button.PdfImage != null ? button.ImageResName : sig != null && sig.appearance != null ? sig.appearanceId : -1;
        if (image >= 0)
        {
            c.Append("q " + d.FmtDouble(w) + " 0 0 " + d.FmtDouble(h) + " 0 0 cm /I" + image + " Do Q\r\n");
        }
        Font font = _appearance != null ? _appearance.font : null;
        if (font != null)
        {
            AppearanceStream entry = d.FontEntry(font);
            float size = font.Size, lh = size * (entry.ascender + entry.descender) / 1000;
            string[] lines = BaseField is PdfListBox ? ((PdfListBox)BaseField).Items.ToArray()
                : new[] { BaseField is PdfTextBox && ((PdfTextBox)BaseField).Password ? new string('*', text.Length) : text };
            d.SetFont(font);
            c.Append("/Tx BMC\r\nq\r\n1 1 " + d.FmtDouble(w - 2) + " " + d.FmtDouble(h - 2) + " re W n\r\nBT\r\n" + d.currentFontName + "0 g\r\n");
            for (int i = 0; i < lines.Length; i++)
            {
                string line = C1PdfDocument.GetCorrected(lines[i]);
                float width = C1PdfDocumentBase.Advances(entry, line).Sum() * size / 1000;
                float x = button != null || sig != null ? (w - width) / 2 : 2;
                float y = lines.Length > 1 ? h - 2 - size * entry.ascender / 1000 - i * lh : (h - lh) / 2 + size * entry.descender / 1000;
                c.Append("1 0 0 1 " + d.FmtDouble(x) + " " + d.FmtDouble(y) + " Tm\r\n<" + Convert.ToHexString(d.GetCorrectedUTF(line, false)) + "> Tj\r\n");
            }
            c.Append("ET\r\nQ\r\nEMC\r\n");
        }
        return c.ToString();
    }

    // A radio button's look: a circle, with a dot when it is on.
    private string Radio(C1PdfDocumentBase d, bool on)
    {
        float r = Math.Min(Bounds.Width, Bounds.Height) / 2;
        return "1 g\r\n0 G\r\n" + Circle(d, r - 0.5f) + "B\r\n" + (on ? "0 g\r\n" + Circle(d, r / 2) + "f\r\n" : "");
    }

    // A circle of radius r in the middle of the field, in four Bezier curves.
    private string Circle(C1PdfDocumentBase d, float r)
    {
        float x = Bounds.Width / 2, y = Bounds.Height / 2, k = r * 0.5523f;
        float[] p = { x + r, y, x + r, y + k, x + k, y + r, x, y + r, x - k, y + r, x - r, y + k, x - r, y, x - r, y - k, x - k, y - r, x, y - r, x + k, y - r, x + r, y - k, x + r, y };
        return d.FmtDouble(p[0]) + " " + d.FmtDouble(p[1]) + " m\r\n"
            + string.Concat(Enumerable.Range(0, 4).Select(i => string.Join(" ", p.Skip(2 + 6 * i).Take(6).Select(v => d.FmtDouble(v))) + " c\r\n")) + "h\r\n";
    }
}
