/*
 * Writes the fixed-layout XML parts of a WordprocessingML package: settings, web settings, font
 * table, numbering, header and footer parts, and the main document body. Each writer follows the
 * same pattern: it opens an XML document, writes the root element with a namespace set from
 * WriteNamespaceDeclarations, emits children, and closes the document. Most of the settings and
 * font-signature content is constant. Font, list and header/footer content comes from the shared
 * document object. WriteHeaderFooterPart temporarily changes the shared currentPartName and
 * RelationshipTargets state, so relationship bookkeeping done while writing header or footer
 * content is keyed to the new part rather than to its caller.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using C1.Util;
using System.Globalization;
using System;
using C1.Word.Objects;
using System.Linq;
using System.Drawing;
using C1.Zip;
using C1.Word;


internal partial class DocxWriter
{
	/// <summary>
	/// Emits the settings part almost entirely from constants. Only the compatibility branch, which
	/// depends on document.ShapesWord2007Compatible, and themeFontLang, which depends on the
	/// current UI culture, vary between runs. The element order here follows the schema sequence
	/// for settings, so new elements must be inserted at their schema position, not appended.
	/// </summary>
	private void WriteSettings(XmlWriter w)
	{
		w.WriteStartDocument(true);
		w.WriteRaw(Environment.NewLine);
		w.WriteStartElement("w", "settings", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		// Settings use a different namespace flag set from the web settings, font table and
		// numbering parts. Each part declares the prefixes its own content needs.
		WriteNamespaceDeclarations(w, NamespaceFlags.CombinedB);

		w.WriteStartElement("zoom", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		w.WriteAttributeString("w", "percent", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "100");
		w.WriteEndElement();

		w.WriteStartElement("bordersDoNotSurroundHeader", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		w.WriteEndElement();

		w.WriteStartElement("bordersDoNotSurroundFooter", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		w.WriteEndElement();

		// Tab stops are measured in twentieths of a point, so 720 gives a default tab every half
		// inch.
		w.WriteStartElement("defaultTabStop", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		w.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "720");
		w.WriteEndElement();

		w.WriteStartElement("characterSpacingControl", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		w.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "doNotCompress");
		w.WriteEndElement();


		// The compat element stays open until every flag below, and the conditional branch, have
		// been written inside it.
		w.WriteStartElement("compat", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");

		w.WriteStartElement("spaceForUL", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		w.WriteEndElement();

		w.WriteStartElement("balanceSingleByteDoubleByteWidth", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		w.WriteEndElement();

		w.WriteStartElement("doNotLeaveBackslashAlone", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		w.WriteEndElement();

		w.WriteStartElement("ulTrailSpace", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		w.WriteEndElement();

		w.WriteStartElement("doNotExpandShiftReturn", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		w.WriteEndElement();

		w.WriteStartElement("adjustLineHeightInTable", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		w.WriteEndElement();

		w.WriteStartElement("doNotUseHTMLParagraphAutoSpacing", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		w.WriteEndElement();

		w.WriteStartElement("splitPgBreakAndParaMark", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		w.WriteEndElement();

		// When ShapesWord2007Compatible is true, a single legacy line-break flag is written.
		// Otherwise, two compatSetting entries are written. Each carries the name, URI and value
		// shown, and these values are copied as they stand.
		if (document.ShapesWord2007Compatible)
		{
			w.WriteStartElement("useWord97LineBreakRules", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			w.WriteEndElement();
		}
		else
		{
			w.WriteStartElement("compatSetting", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			w.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "15");
			w.WriteAttributeString("w", "uri", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "http://schemas.microsoft.com/office/word");
			w.WriteAttributeString("w", "name", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "compatibilityMode");
			w.WriteEndElement();

			w.WriteStartElement("compatSetting", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			w.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "1");
			w.WriteAttributeString("w", "uri", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "http://schemas.microsoft.com/office/word");
			w.WriteAttributeString("w", "name", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "enableOpenTypeFeatures");
			w.WriteEndElement();
		}

		// Closes compat; the rsids, mathPr and later siblings must come after it.
		w.WriteEndElement();

		// The revision-id list is a fixed set of three values, not derived from the document. The
		// rsidRoot value is also one of the listed entries.
		var rsids = new List<string>();
		rsids.Add("00000000");
		rsids.Add("0001323F");
		rsids.Add("00C96063");
		w.WriteStartElement("rsids", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		w.WriteStartElement("rsidRoot", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		w.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "0001323F");
		w.WriteEndElement();
		for (int i = 0; i < rsids.Count; i++)
		{
			w.WriteStartElement("rsid", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			w.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", rsids[i].ToString());
			w.WriteEndElement();
		}
		w.WriteEndElement();

		// Math properties are constant defaults written for every document, whether or not it
		// contains equations.
		w.WriteStartElement("mathPr", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");

		w.WriteStartElement("mathFont", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		w.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "Cambria Math");
		w.WriteEndElement();

		w.WriteStartElement("brkBin", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		w.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "before");
		w.WriteEndElement();

		w.WriteStartElement("brkBinSub", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		w.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "--");
		w.WriteEndElement();

		w.WriteStartElement("smallFrac", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		w.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "off");
		w.WriteEndElement();

		w.WriteStartElement("dispDef", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		w.WriteEndElement();

		w.WriteStartElement("lMargin", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		w.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "0");
		w.WriteEndElement();

		w.WriteStartElement("rMargin", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		w.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "0");
		w.WriteEndElement();

		w.WriteStartElement("defJc", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		w.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "centerGroup");
		w.WriteEndElement();

		w.WriteStartElement("wrapIndent", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		w.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "1440");
		w.WriteEndElement();

		w.WriteStartElement("intLim", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		w.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "subSup");
		w.WriteEndElement();

		w.WriteStartElement("naryLim", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		w.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "undOvr");
		w.WriteEndElement();

		w.WriteEndElement();

		// Uses the UI culture of the process running the writer, so the same document saved on
		// differently configured machines produces different theme font languages.
		w.WriteStartElement("themeFontLang", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		w.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", CultureInfo.CurrentUICulture.Name);
		w.WriteEndElement();

		// Maps each theme colour slot to its standard counterpart one-to-one, so no theme colour
		// is remapped.
		w.WriteStartElement("clrSchemeMapping", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		w.WriteAttributeString("w", "bg1", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "light1");
		w.WriteAttributeString("w", "t1", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "dark1");
		w.WriteAttributeString("w", "bg2", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "light2");
		w.WriteAttributeString("w", "t2", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "dark2");
		w.WriteAttributeString("w", "accent1", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "accent1");
		w.WriteAttributeString("w", "accent2", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "accent2");
		w.WriteAttributeString("w", "accent3", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "accent3");
		w.WriteAttributeString("w", "accent4", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "accent4");
		w.WriteAttributeString("w", "accent5", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "accent5");
		w.WriteAttributeString("w", "accent6", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "accent6");
		w.WriteAttributeString("w", "hyperlink", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "hyperlink");
		w.WriteAttributeString("w", "followedHyperlink", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "followedHyperlink");
		w.WriteEndElement();

		// The inner shape defaults live in the VML-related office namespace rather than the main
		// namespace. Plain attribute names such as spidmax and data are written without a
		// namespace.
		w.WriteStartElement("shapeDefaults", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");

		w.WriteStartElement("shapedefaults", "urn:schemas-microsoft-com:office:office");
		w.WriteAttributeString("v", "ext", "urn:schemas-microsoft-com:vml", "edit");
		w.WriteAttributeString("spidmax", "2050");
		w.WriteEndElement();

		w.WriteStartElement("shapelayout", "urn:schemas-microsoft-com:office:office");
		w.WriteAttributeString("v", "ext", "urn:schemas-microsoft-com:vml", "edit");
		w.WriteStartElement("idmap", "urn:schemas-microsoft-com:office:office");
		w.WriteAttributeString("v", "ext", "urn:schemas-microsoft-com:vml", "edit");
		w.WriteAttributeString("data", "1");
		w.WriteEndElement();
		w.WriteEndElement();

		w.WriteEndElement();

		// Closes the settings root; WriteEndDocument then finishes the XML declaration started at
		// the top.
		w.WriteEndElement();
		w.WriteEndDocument();
	}

	/// <summary>
	/// Writes a minimal web settings part with two empty flag elements and no document-dependent
	/// content.
	/// </summary>
	private void WriteWebSettings(XmlWriter w)
	{
		w.WriteStartDocument(true);
		w.WriteRaw(Environment.NewLine);
		w.WriteStartElement("w", "webSettings", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		WriteNamespaceDeclarations(w, NamespaceFlags.CombinedA);
		w.WriteStartElement("optimizeForBrowser", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		w.WriteEndElement();
		w.WriteStartElement("allowPNG", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		w.WriteEndElement();
		w.WriteEndElement();
		w.WriteEndDocument();
	}

	/// <summary>
	/// Writes one font element per entry in document.Fonts.Entries, in collection order, followed
	/// by a trailing allowPNG flag. An empty font collection still yields a valid fonts root
	/// containing only allowPNG.
	/// </summary>
	private void WriteFontTable(XmlWriter w)
	{
		w.WriteStartDocument(true);
		w.WriteRaw(Environment.NewLine);
		w.WriteStartElement("w", "fonts", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		WriteNamespaceDeclarations(w, NamespaceFlags.CombinedA);
		foreach (RtfFont fontNative in document.Fonts.Entries)
		{
			C1.Util.Font font = fontNative.UnderlyingFont;
			// The element name comes from StoredFontName, but the signature below is looked up by
			// the underlying font's Name. If the two differ, the name and signature can refer to
			// different faces.
			string fontName = fontNative.StoredFontName;
			w.WriteStartElement("font", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			w.WriteAttributeString("w", "name", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", fontName);

			w.WriteStartElement("panose1", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			w.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", fontNative.PanoseHex);
			w.WriteEndElement();

			w.WriteStartElement("charset", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			// Character set as two uppercase hex digits; for example, 0 becomes "00" and 204
			// becomes "CC".
			w.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", fontNative.CharSet.ToString("X2"));
			w.WriteEndElement();

			w.WriteStartElement("family", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			string valFamily = fontNative.FontFamily;
			// The family value "nil" is translated to "auto"; every other family string is copied
			// through unchanged.
			w.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", valFamily.Equals("nil") ? "auto" : valFamily);
			w.WriteEndElement();

			w.WriteStartElement("pitch", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			w.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", fontNative.IsFixedPitch ? "fixed" : "variable");
			w.WriteEndElement();

			// GetFontSignature always returns six values, which map in order to usb0 through usb3
			// and then csb0 and csb1, each written as eight uppercase hex digits.
			uint[] usbCsb = GetFontSignature(font);
			w.WriteStartElement("sig", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			w.WriteAttributeString("w", "usb0", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", usbCsb[0].ToString("X8"));
			w.WriteAttributeString("w", "usb1", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", usbCsb[1].ToString("X8"));
			w.WriteAttributeString("w", "usb2", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", usbCsb[2].ToString("X8"));
			w.WriteAttributeString("w", "usb3", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", usbCsb[3].ToString("X8"));
			w.WriteAttributeString("w", "csb0", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", usbCsb[4].ToString("X8"));
			w.WriteAttributeString("w", "csb1", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", usbCsb[5].ToString("X8"));
			w.WriteEndElement();

			w.WriteEndElement();
		}

		w.WriteStartElement("allowPNG", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		w.WriteEndElement();

		w.WriteEndElement();
		w.WriteEndDocument();
	}

	/// <summary>
	/// Returns a six-element signature array chosen from a fixed table keyed by font name. Elements
	/// not set by a case stay zero. Element 3 is zero for every name, and element 5 is set only by
	/// the default case.
	/// </summary>
	private static uint[] GetFontSignature(C1.Util.Font font)
	{
		var usbCsb = new uint[6];
		// C# string switches compare exactly and case-sensitively, so a name differing only in
		// case or spacing falls to the default case.
		switch (font.Name)
		{
			case "Arial":
				usbCsb[0] = 0x20002A87;
				usbCsb[1] = 0x80000000;
				usbCsb[2] = 0x00000008;
				usbCsb[4] = 0x000001FF;
				break;

			// Every name in this group of cases receives the same two values.
			case "Arial Black":
			case "Arial Narrow":
			case "Book Antiqua":
			case "Trebuchet MS":
			case "Bookman Old Style":
			case "Century":
			case "Georgia":
			case "Mistral":
			case "Century Gothic":
			case "Century Schoolbook":
			case "Comic Sans MS":
			case "Franklin Gothic Book":
			case "Franklin Gothic Demi":
			case "Franklin Gothic Demi Cond":
			case "Franklin Gothic Heavy":
			case "Franklin Gothic Medium":
			case "Franklin Gothic Medium Cond":
			case "Garamond":
			case "Haettenschweiler":
			case "Monotype Corsiva":
			case "Impact":
			case "Nina":
				usbCsb[0] = 0x00000287;
				usbCsb[4] = 0x0000009F;
				break;

			case "Arial Unicode MS":
				usbCsb[0] = 0xF7FFAFFF;
				usbCsb[1] = 0xE9DFFFFF;
				usbCsb[2] = 0x00000008;
				usbCsb[4] = 0x003F01FF;
				break;

			case "Batang":
				usbCsb[0] = 0xB00002AF;
				usbCsb[1] = 0x69D77CFB;
				usbCsb[2] = 0x00000030;
				usbCsb[4] = 0x0008009F;
				break;

			case "Bodoni MT Poster Compressed":
				usbCsb[0] = 0x00000007;
				usbCsb[4] = 0x00000011;
				break;

			case "Bookshelf Symbol 7":
				usbCsb[0] = 0x10000000;
				usbCsb[4] = 0x80000000;
				break;

			case "Calibri":
			case "Candara":
			case "Consolas":
			case "Corbel":
			case "Constantia":
				usbCsb[0] = 0xA00002EF;
				usbCsb[1] = 0x4000204B;
				usbCsb[4] = 0x0008009F;
				break;

			case "Cambria":
				usbCsb[0] = 0xA00002EF;
				usbCsb[1] = 0x4000004B;
				usbCsb[4] = 0x0008009F;
				break;

			case "Cambria Math":
				usbCsb[0] = 0xA00002EF;
				usbCsb[1] = 0x420020EB;
				usbCsb[4] = 0x0008009F;
				break;

			case "Courier New":
				usbCsb[0] = 0x20002A87;
				usbCsb[1] = 0x80000000;
				usbCsb[2] = 0x00000008;
				usbCsb[4] = 0x000001FF;
				break;

			case "Estrangelo Edessa":
				usbCsb[0] = 0x80002043;
				usbCsb[2] = 0x00000080;
				usbCsb[4] = 0x00000001;
				break;

			case "Gautami":
				usbCsb[0] = 0x00200003;
				usbCsb[4] = 0x00000001;
				break;

			case "Gill Sans MT":
			case "Gill Sans Ultra Bold":
			case "Gill Sans MT Condensed":
			case "Rockwell":
			case "Gill Sans MT Ext Condensed Bold":
			case "Gill Sans Ultra Bold Condensed":
			case "Tw Cen MT Condensed Extra Bold":
			case "Tw Cen MT":
			case "Tw Cen MT Condensed":
				usbCsb[0] = 0x00000007;
				usbCsb[4] = 0x00000003;
				break;

			case "Kartika":
				usbCsb[0] = 0x00800003;
				usbCsb[4] = 0x00000001;
				break;

			case "Latha":
				usbCsb[0] = 0x00100003;
				usbCsb[4] = 0x00000001;
				break;

			case "Lucida Console":
				usbCsb[0] = 0x8000028F;
				usbCsb[1] = 0x00001800;
				usbCsb[4] = 0x0000001F;
				break;

			case "Lucida Sans Unicode":
				usbCsb[0] = 0x80000AFF;
				usbCsb[1] = 0x0000396B;
				usbCsb[4] = 0x0000003F;
				break;

			case "Marlett":
				usbCsb[1] = 0x10000000;
				usbCsb[4] = 0x80000000;
				break;

			case "Microsoft Sans Serif":
				usbCsb[0] = 0x61002BDF;
				usbCsb[1] = 0x00000008;
				usbCsb[4] = 0x00000001;
				break;

			case "MS Mincho":
				usbCsb[0] = 0xA00002BF;
				usbCsb[1] = 0x68C7FCFB;
				usbCsb[2] = 0x00000010;
				usbCsb[4] = 0x0002009F;
				break;

			case "MS Reference Specialty":
			case "MT Extra":
			case "Symbol":
			case "MS Outlook":
				usbCsb[1] = 0x10000000;
				usbCsb[4] = 0x80000000;
				break;

			case "MS Reference Sans Serif":
				usbCsb[0] = 0x00000287;
				usbCsb[4] = 0x0000019F;
				break;

			case "MV Boli":
				usbCsb[0] = 0x00000003;
				usbCsb[2] = 0x00000100;
				usbCsb[4] = 0x00000001;
				break;

			case "Palatino Linotype":
				usbCsb[0] = 0xE0000387;
				usbCsb[1] = 0x40000013;
				usbCsb[4] = 0x0000019F;
				break;

			case "Segoe UI":
				usbCsb[0] = 0xE00002FF;
				usbCsb[1] = 0x4000205B;
				usbCsb[2] = 0x00000001;
				usbCsb[4] = 0x0000019F;
				break;

			case "Shruti":
				usbCsb[0] = 0x00040003;
				usbCsb[4] = 0x00000001;
				break;

			case "SimSun":
				usbCsb[0] = 0x00000003;
				usbCsb[1] = 0x080E0000;
				usbCsb[2] = 0x00000010;
				usbCsb[4] = 0x00040001;
				break;

			case "Sylfaen":
				usbCsb[0] = 0x04000687;
				usbCsb[4] = 0x0000009F;
				break;

			case "Tahoma":
				usbCsb[0] = 0x61002A87;
				usbCsb[1] = 0x80000000;
				usbCsb[2] = 0x00000008;
				usbCsb[4] = 0x000101FF;
				break;

			case "Times New Roman":
				usbCsb[0] = 0x20002A87;
				usbCsb[1] = 0x80000000;
				usbCsb[2] = 0x00000008;
				usbCsb[4] = 0x000001FF;
				break;

			case "Tunga":
				usbCsb[0] = 0x00400003;
				usbCsb[4] = 0x00000001;
				break;

			case "Verdana":
				usbCsb[0] = 0x20000287;
				usbCsb[4] = 0x00000001;
				break;

			case "Vrinda":
				usbCsb[0] = 0x00010003;
				usbCsb[4] = 0x0000019F;
				break;

			case "Webdings":
			case "Webdings 2":
			case "Webdings 3":
				usbCsb[1] = 0x10000000;
				usbCsb[4] = 0x80000000;
				break;

			// Any name not listed above gets this fallback pair, which is the only path that sets
			// the last element.
			default:
				usbCsb[0] = 0x00000003;
				usbCsb[5] = 0x00000001;
				break;
		}
		return usbCsb;
	}

	/// <summary>
	/// Upper bound used both to classify a template as single-level and to pad each abstract list
	/// out to a full set of levels.
	/// </summary>
	private const int MaxNestingLevel = 9;
	/// <summary>
	/// Writes the numbering part in two passes. First, one abstractNum per normalized template,
	/// each padded to at least MaxNestingLevel levels. Then, one num per entry in the sorted
	/// instance map. All abstractNum elements must precede all num elements, which is why the two
	/// loops are separate and run in this order.
	/// </summary>
	private void WriteNumbering(XmlWriter w, RtfListTable lt)
	{
		SortedDictionary<int, RtfListTemplate> nums;
		// NormalizeTemplates returns the abstract templates and, through the out parameter, the
		// concrete list instances keyed by an integer. Being a SortedDictionary, the instances are
		// written in ascending key order.
		ICollection<RtfListTemplate> abstractNums = lt.NormalizeTemplates(out nums);

		w.WriteStartDocument(true);
		w.WriteRaw(Environment.NewLine);
		w.WriteStartElement("w", "numbering", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		WriteNamespaceDeclarations(w, NamespaceFlags.CombinedC);

		// Counter starting at 1 for the first template. It feeds only the tmpl value, not the
		// abstractNumId.
		int absId = 0;

		foreach (RtfListTemplate t in abstractNums)
		{
			absId++;
			w.WriteStartElement("abstractNum", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			// The abstract id comes from the template's ListIndex. The num entries below reference
			// the same ListIndex, which keeps the two sections linked.
			w.WriteAttributeString("w", "abstractNumId", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", t.ListIndex.ToString());

			w.WriteStartElement("multiLevelType", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			// A template with 1 to 8 levels is labelled singleLevel. One with 0 levels, or 9 or
			// more, is labelled hybrid or multilevel according to the list table's IsHybrid flag,
			// which is shared by all templates.
			if (t.LevelCount > 0 && t.LevelCount < MaxNestingLevel)
				w.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", "singleLevel");
			else
				w.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", lt.IsHybrid ? "hybridMultilevel" : "multilevel");
			w.WriteEndElement();

			w.WriteStartElement("tmpl", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			// Zero-padded eight-digit decimal, so the third template gets "00000003".
			w.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", absId.ToString("D8"));
			w.WriteEndElement();

			List<RtfListLevel> levels = new List<RtfListLevel>();
			foreach (RtfListLevel level in t)
				levels.Add(level);
			// Pads with default levels built from the template. For example, a 2-level template
			// gets 7 extra levels, while a template with more than 9 levels is written in full
			// with no truncation.
			while (levels.Count < MaxNestingLevel)
				levels.Add(new RtfListLevel(t));

			int index = 0;
			foreach (RtfListLevel level in levels)
			{
				w.WriteStartElement("lvl", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
				// Level numbers are zero-based positions in the padded list, so the 9 padded
				// levels are numbered 0 through 8.
				w.WriteAttributeString("w", "ilvl", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", index.ToString());

				// The start element is written only for a positive StartAt, so a zero or negative
				// value leaves the start number to the consumer's default.
				if (level.StartAt > 0)
				{
					w.WriteStartElement("start", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
					w.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", level.StartAt.ToString());
					w.WriteEndElement();
				}

				w.WriteStartElement("numFmt", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");


				w.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ToListNumberFormat(level.ListType));
				w.WriteEndElement();


				w.WriteStartElement("lvlText", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
				w.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", level.LevelText);
				w.WriteEndElement();

				w.WriteStartElement("lvlJc", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
				w.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", ToJustification(level.Alignment));
				w.WriteEndElement();

				// Level paragraph and run properties are written with a null base, so they are not
				// compared against any parent style.
				WriteParagraphProperties(w, level.LevelParagraph, null, false, true);

				WriteRunProperties(w, level.LevelString, null, false, false, true);

				w.WriteEndElement();
				index++;
			}

			w.WriteEndElement();
		}

		// Each instance links its ListKey, as numId, to its template's ListIndex, as
		// abstractNumId, so several instances can share one abstract definition.
		foreach (KeyValuePair<int, RtfListTemplate> num in nums)
		{
			w.WriteStartElement("num", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			w.WriteAttributeString("w", "numId", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", num.Value.ListKey.ToString());
			w.WriteStartElement("abstractNumId", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
			w.WriteAttributeString("w", "val", "http://schemas.openxmlformats.org/wordprocessingml/2006/main", num.Value.ListIndex.ToString());
			w.WriteEndElement(); // abstractNumId
			w.WriteEndElement(); // num
		}

		// No explicit end is written for the numbering root; WriteEndDocument closes any
		// still-open elements.
		w.WriteEndDocument();
	}

	/// <summary>
	/// Creates the next numbered header or footer part, writes it into the package, records it as a
	/// relationship target of the current part, and returns its file name. For example, if the
	/// current part already targets header1.xml and footer1.xml, a new header becomes header2.xml.
	/// </summary>
	private string WriteHeaderFooterPart(RtfHeaderFooter hf)
	{
		// Counts existing targets of the same kind by file-name prefix; all other targets are
		// ignored.
		int c = 0;
		foreach (string p in RelationshipTargets[currentPartName])
		{
			if (hf is RtfHeader && p.StartsWith("header")) { c++; continue; }
			if (hf is RtfFooter && p.StartsWith("footer")) { c++; continue; }
		}
		string id = (hf is RtfHeader ? "header" : "footer") + (c + 1);

		// Registers the new part as a target of the caller's part, and then creates an empty
		// target list for the new part itself, so content written inside it can record its own
		// relationships.
		RelationshipTargets[currentPartName].Add(id + ".xml");

		// Relationship part
		RelationshipTargets.Add(id, new List<string>());

		//make the new header/footer part the current one
		string prevSection = currentPartName;
		// Switching currentPartName before writing makes any relationship lookups made during
		// WriteHeaderFooterContent use the header or footer's own list.
		currentPartName = id;
		try
		{
			using (MemoryStream ms = new MemoryStream())
			using (System.Xml.XmlWriter xw = System.Xml.XmlWriter.Create(ms))
			{
				WriteHeaderFooterContent(xw, hf);
				// Flush pushes the writer's buffered output into the memory stream before the
				// stream is handed to AddZipEntry; without it, the entry could be truncated.
				xw.Flush();
				AddZipEntry(package, ms, "word\\" + id + ".xml", 3);
			}
		}
		finally
		{
			// Restored in finally so that, even if writing throws, later parts are not attributed
			// to the header or footer.
			currentPartName = prevSection;
		}

		return id + ".xml";
	}

	/// <summary>
	/// Writes a hdr or ftr root and its content. Consecutive paragraph-level items are gathered
	/// into one synthetic paragraph, and each block-level item is written on its own. For example,
	/// the sequence text, picture, table, text becomes a paragraph holding the text and picture,
	/// then the table, then a paragraph holding the last text.
	/// </summary>
	private void WriteHeaderFooterContent(XmlWriter w, RtfHeaderFooter rhf)
	{
		w.WriteStartDocument(true);
		w.WriteRaw(Environment.NewLine);
		w.WriteStartElement("w", rhf is RtfHeader ? "hdr" : "ftr", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		WriteNamespaceDeclarations(w, NamespaceFlags.CombinedC);

		RtfParagraph p = null;
		// Empty items are skipped entirely and do not break up a pending paragraph.
		foreach (RtfObject item in rhf.Content)
		{
			if (item.IsEmpty) continue;
			if (item.IsParContent)
			{
				if (p == null) p = new RtfParagraph(rhf);
				// A picture sets the synthetic paragraph's alignment; if several pictures fall in
				// one run of items, the last one wins.
				if (item is RtfPicture) p.Alignment = ((RtfPicture)item).Alignment;
				p.Add(item);
			}
			else
			{
				// A block-level item first flushes any pending paragraph, so output order matches
				// input order.
				if (p != null)
				{
					WriteObject(w, p);
					p = null;
					if (item is RtfLineBreak) continue; //line break moved to the next block
				}
				// A line break with no pending paragraph reaches this call and is written like any
				// other block-level item.
				WriteRtfObject(w, item, true);
			}
		}
		// Flushes the paragraph left over when the content ends with paragraph-level items.
		if (p != null) WriteObject(w, p);

		w.WriteEndElement();
		w.WriteEndDocument();
	}

	/// <summary>
	/// Writes the main document part: a document root holding a body whose content comes entirely
	/// from WriteSection for the main section.
	/// </summary>
	private void WriteDocument(XmlWriter w)
	{
		w.WriteStartDocument(true);
		w.WriteRaw(Environment.NewLine);
		w.WriteStartElement("w", "document", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		WriteNamespaceDeclarations(w, NamespaceFlags.CombinedC);

		w.WriteStartElement("body", "http://schemas.openxmlformats.org/wordprocessingml/2006/main");
		WriteSection(w, document.MainSection, true);

		w.WriteEndElement();
		w.WriteEndElement();
		w.WriteEndDocument();
	}
}
