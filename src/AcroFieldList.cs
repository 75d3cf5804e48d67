using System;
using System.Collections;
using System.Collections.Generic;

using System.Text;
using C1.Pdf;
using C1.Util;
using System.Runtime.CompilerServices;
using System.Linq;

/// <summary>
/// Provides access to fields of a pdf document.
/// </summary>
internal class AcroFieldList : List<AcroFormField>
{
	#region ** fields

	internal C1PdfDocumentBase Document;
	internal int FieldTally;
	internal int AcroFormObjectId;
	#endregion

	#region object model

	/// <summary>
	/// Initialize a new <see cref="AcroFieldList"/> instance.
	/// </summary>
	/// <param name="document">A document to use AcroFields in.</param>
	internal AcroFieldList(C1PdfDocumentBase document)
	{
		Document = document;
	}

	/// <summary>
	/// Gets an AcroField by it's name.
	/// </summary>
	/// <param name="name"></param>
	/// <returns></returns>
	[IndexerName("Item")]
	public AcroFormField this[string name]
	{
		get
		{
			foreach (AcroFormField f in this)
			{
				if (f.Name.Equals(name))
					return f;
			}
			return null;
		}
	}

	/// <summary>
	/// Searches for an AcroField with the specified field and returns the index of the AcroField if found.
	/// </summary>
	/// <param name="field"></param>
	/// <returns></returns>
	public int IndexOfField(PdfFieldBase field)
	{
		if (field != null)
		{
			for (int i = 0; i < this.Count; i++)
			{
				PdfFieldBase f = this[i].BaseField;
				if (f != null)
				{
					if (f.Equals(field))
						return i;
				}
			}
		}

		return -1;
	}

	/// <summary>
	/// Searches for an AcroField with the specified name and returns the index of the AcroField if found.
	/// </summary>
	/// <param name="name"></param>
	/// <returns></returns>
	public int IndexOfName(string name)
	{
		for (int i = 0; i < this.Count; i++)
		{
			string s = this[i].Name;
			if (s != null)
			{
				if (s.Equals(name))
					return i;
			}
		}

		return -1;
	}
	#endregion


	#region *** Internal methods

	internal void WriteAcroForm()
	{
		if (this.Count == 0)
			return;

		// find radio groups
		SortedList<string, List<AcroFormField>> radios = new SortedList<string, List<AcroFormField>>();
		foreach (AcroFormField f in this)
		{
			if (f.BaseField is PdfRadioButton)
			{
				List<AcroFormField> rating;
				if (radios.ContainsKey(f.Name))
				{
					rating = radios[f.Name];
				}
				else
				{
					rating = new List<AcroFormField>();
					radios.Add(f.Name, rating); // start a new group
				}
				rating.Add(f);
			}
			else
				f.PrepareObject(Document, null);
		}

		// radio group, parent, child
		foreach (string key in radios.Keys)
		{
			List<AcroFormField> widgets = radios[key];
			PdfRadioButton[] buttons = new PdfRadioButton[widgets.Count];
			for (int i = 0; i < widgets.Count; i++)
			{
				buttons[i] = widgets[i].BaseField as PdfRadioButton;
				buttons[i].Tag = widgets[i];
			}

			for (int i = 0; i < widgets.Count; i++)
			{
				widgets[i].PrepareObject(Document, widgets.Count > 1 ? buttons : null);
			}
		}

		// begin AcroForm object creation
		AcroFormObjectId = Document.BeginObj("Acroform");
		Document.BeginDict();

		bool hasSigField = false;
		List<int> refs = new List<int>();
		StringBuilder sb = new StringBuilder();
		foreach (AcroFormField f in this)
		{
			if (f.BaseField is PdfSignature && ((PdfSignature)f.BaseField).Certificate != null)
				hasSigField = true;

			int reference = f.RealObjNum;
			if (f.ParentID != -1) {
				// store only one reference for radio buttons group
				if (refs.Contains(f.ParentID)) continue;
				refs.Add(f.ParentID);
				reference = f.ParentID;
			}

			if (sb.Length > 0) sb.Append(" ");
			sb.AppendFormat(Document.FmtReference(reference));
		}
		Document.AddDictEntry("Fields", "[" + sb.ToString() + "]");
		// the fonts the fields' /DA name
		if (Document._fontResources.Count > 0)
			Document.AddDictEntry("DR", "<< /Font <<" + string.Concat(Document._fontResources.Select(r => " /F" + Document.xObjects.IndexOf(r) + " " + Document.FmtReference(r.reference))) + " >> >>");
		if (hasSigField)
			Document.AddDictEntry("SigFlags", "3");
		Document.EndDict();
		Document.EndObj();
	}

	internal void PrepareFields()
	{
		int btnIdx = 0;
		int sigIdx = 0;

		foreach (AppearanceStream obj in Document._objects)
		{
			obj.IsSurfaceCompleted = true;
		}
		// fix pages. just update indexes
		foreach (AcroFormField af in this)
		{
			if (Document.Pages.Contains(af.Page))
				af.PageIdx = Document.Pages.IndexOf(af.Page);
			else
				af.PageIdx = -1;

			// create font resources
			Font font = null;
			if (af.BaseField is PdfTextFieldBase)
			{
				font = af.BaseField.Font;
				if (font == null) font = af.BaseField.Font = new Font("Helvetica", 12);
			}
			else if (af.BaseField is PdfPushButton)
			{
				PdfPushButton pb = (PdfPushButton)af.BaseField;
				font = af.BaseField.Font;
				if (font == null) font = af.BaseField.Font = new Font("Helvetica", 12, FontStyle.Bold);

				if (pb.Image != null && pb.PdfImage == null)
				{
					PdfImage img = new PdfImage(pb.Image);
					pb.ImageResName = Document.AddImage(img);
					pb.PdfImage = img;
				}
			}
			else if (af.BaseField is PdfSignature)
			{
				PdfSignature sf = (PdfSignature)af.BaseField;
				font = af.BaseField.Font;
				if (font == null && !string.IsNullOrEmpty(af.BaseField.Text)) font = af.BaseField.Font = new Font("Helvetica", 12, FontStyle.Regular);

				if (sf.Image != null)
				{
					if (sf.appearance == null || Document._images.IndexOf(sf.appearance) == -1)
					{
						PdfImage img = new PdfImage(sf.Image);
						sf.appearanceId = Document.AddImage(img);
						sf.appearance = img;
					}
				}
			}

			// create xobject with form appearance
			if (font != null)
			{
				StringBuilder text = new StringBuilder(af.BaseField.Text);
				if (af.BaseField is PdfTextBox) text.Append('*');
				if (af.BaseField is PdfComboListBase)
				{
					foreach (string item in ((PdfComboListBase)af.BaseField).Items)
					{
						text.Append(item);
					}
				}
				string s = text.ToString();

				// prepare font resources

				Document.StoreTextResources(font, s);

				// create xobject
				af._appearance = Document._objects[Document._currObj];

				if (af._appearance._graphics != null && !string.IsNullOrEmpty(s))
				{
					af._appearance.AddFormText(s, Document._fontResources, false);
					af._appearance.HasValidBackground = true;
				}

				af._appearance._formBg = true;
			}

			// no TU or TI name, so generate one
			if (af.Name == string.Empty)
			{
				if (af.BaseField is PdfSignature)
					af.BaseField.Name = string.Format("Signature{0}", 1 + sigIdx);
				else
					af.BaseField.Name = string.Format("Field{0}", 1 + btnIdx);
			}

			// move index of button or signature
			if (af.BaseField is PdfSignature)
				sigIdx++;
			else
				btnIdx++;
		}
	}
	#endregion

}
