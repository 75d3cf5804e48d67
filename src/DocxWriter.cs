/*
 * Builds a DOCX package from a C1WordDocument by writing each Open XML part into a MemoryStream
 * and adding it to a C1ZipFile. WriteParts fixes the order: package and document properties first,
 * then styles, settings and web settings, the main document, fonts, optional numbering and theme.
 * Relationship files and the content-types part are written last. That ordering matters because
 * the part writers record relationship targets in RelationshipTargets and register image
 * extensions in contentTypesByExtension, and the final two steps read both collections. The shared
 * state is keyed by currentPartName, which stays "document" throughout the shown code.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.XPath;
using C1.Zip;
using C1.Word;
using System.Globalization;
using GrapeCity.Documents.Drawing;
using C1.Word.Objects;
using GrapeCity.Documents.Common;

/// <summary>
/// Represents the class used to create an Open XML (DOCX) document from 
/// the <see cref="C1WordDocument"/> content.
/// </summary>
internal partial class DocxWriter
{
    #region ** fields

    internal const string WordNamespace = "http://schemas.microsoft.com/office/word";


    internal const string WordprocessingMlNamespace = "http://schemas.openxmlformats.org/wordprocessingml/2006/main";
    internal const string PackageRelationshipsNamespace = "http://schemas.openxmlformats.org/package/2006/relationships";
    internal const string OfficeDocumentRelationshipsNamespace = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
    internal const string PictureNamespace = "http://schemas.openxmlformats.org/drawingml/2006/picture";
    internal const string ContentTypesNamespace = "http://schemas.openxmlformats.org/package/2006/content-types";
    internal const string DrawingMlNamespace = "http://schemas.openxmlformats.org/drawingml/2006/main";
    internal const string SpreadsheetDrawingNamespace = "http://schemas.openxmlformats.org/drawingml/2006/spreadsheetDrawing";
    internal const string WordprocessingCanvasNamespace = "http://schemas.microsoft.com/office/word/2010/wordprocessingCanvas";


    internal const string MarkupCompatibilityNamespace = "http://schemas.openxmlformats.org/markup-compatibility/2006";
    internal const string ExtendedPropertiesNamespace = "http://schemas.openxmlformats.org/officeDocument/2006/extended-properties";

    internal const string DocPropsVTypesNamespace = "http://schemas.openxmlformats.org/officeDocument/2006/docPropsVTypes";
    internal const string CorePropertiesNamespace = "http://schemas.openxmlformats.org/package/2006/metadata/core-properties";
    internal const string SchemaLibraryNamespace = "http://schemas.openxmlformats.org/schemaLibrary/2006/main";

    internal const string DublinCoreElementsNamespace = "http://purl.org/dc/elements/1.1/";
    internal const string DublinCoreTermsNamespace = "http://purl.org/dc/terms/";
    internal const string DublinCoreTypeNamespace = "http://purl.org/dc/dcmitype/";



    internal const string XmlSchemaInstanceNamespace = "http://www.w3.org/2001/XMLSchema-instance";





    internal const string MathNamespace = "http://schemas.openxmlformats.org/officeDocument/2006/math";
    internal const string VmlNamespace = "urn:schemas-microsoft-com:vml";
    internal const string OfficeWordUrnNamespace = "urn:schemas-microsoft-com:office:word";
    internal const string OfficeUrnNamespace = "urn:schemas-microsoft-com:office:office";

    internal const string WordprocessingDrawingNamespace = "http://schemas.openxmlformats.org/drawingml/2006/wordprocessingDrawing";
    internal const string WordprocessingDrawing2010Namespace = "http://schemas.microsoft.com/office/word/2010/wordprocessingDrawing";
    internal const string WordMl2018Namespace = "http://schemas.microsoft.com/office/word/2018/wordml";
    internal const string WordMl2012Namespace = "http://schemas.microsoft.com/office/word/2012/wordml";
    internal const string WordMl2010Namespace = "http://schemas.microsoft.com/office/word/2010/wordml";
    internal const string WordprocessingGroupNamespace = "http://schemas.microsoft.com/office/word/2010/wordprocessingGroup";
    internal const string WordprocessingInkNamespace = "http://schemas.microsoft.com/office/word/2010/wordprocessingInk";
    internal const string WordMl2006Namespace = "http://schemas.microsoft.com/office/word/2006/wordml";
    internal const string WordprocessingShapeNamespace = "http://schemas.microsoft.com/office/word/2010/wordprocessingShape";


    /// <summary>
    /// Maps an image's hash code to the media path already written for it, so an image seen again
    /// reuses its part instead of being stored twice.
    /// </summary>
    private Dictionary<int, string> imageParts;   // pair: image.GetHashCode(), media file name
    /// <summary>
    /// File extension to MIME type; each entry becomes one Default element in [Content_Types].xml,
    /// and EmbedImage adds image extensions as they first appear.
    /// </summary>
    private Dictionary<string, string> contentTypesByExtension;
    /// <summary>
    /// Part name without ".xml" mapped to the ordered list of targets it references; a target's
    /// position in the list decides its rId in WritePartRelationships.
    /// </summary>
    private Dictionary<string, List<string>> RelationshipTargets;
    private List<string> BookmarkNames;
    private C1WordDocument document;
    /// <summary>
    /// The zip being written; set only by WriteParts, so EmbedImage can add entries only after
    /// WriteParts has started.
    /// </summary>
    private C1ZipFile package;
    /// <summary>
    /// Name of the part that newly found relationships are attached to; also the key for the
    /// relationships file name.
    /// </summary>
    private string currentPartName;
    private string CurrentObjectType;
    private bool PendingPageBreak;
    private int imageCounter;
    private int ShapeCounter;
    private Dictionary<Code, int> shapeCounts = new Dictionary<Code, int>();

#endregion //** fields

#region ** constructor
    public DocxWriter(C1WordDocument document)
    {
        RelationshipTargets = new Dictionary<string, List<string>>();
        contentTypesByExtension = new Dictionary<string, string>();
        imageParts = new Dictionary<int, string>();
        BookmarkNames = new List<string>();

        contentTypesByExtension.Add("rels", "application/vnd.openxmlformats-package.relationships+xml");
        contentTypesByExtension.Add("xml", "application/xml");
        this.document = document;
        currentPartName = "document";
        // The document part's list must exist before WriteParts adds targets to it, or the indexer
        // would throw KeyNotFoundException.
        RelationshipTargets.Add(currentPartName, new List<string>());
        ShapeCounter = 1025;
    }
#endregion //** constructor

    #region ** public attributes
    /// <summary>
    /// Saves the document as an Open XML package to the given file.
    /// </summary>
    /// <param name="path"> path of the file to create. </param>
    internal void SaveToFile(string path)
    {
        // Disposing the zip inside using closes the package once every part has been added.
        using (C1ZipFile zipFile = new C1ZipFile(path, true))
        {
            zipFile.CompressionLevel = CompressionLevelEnum.BestCompression;
            WriteParts(zipFile);
        }
    }

#endregion

#region ** private attributes
    /// <summary>
    /// Writes every part in a fixed order; the relationship and content-type parts come last so
    /// they see all targets and extensions gathered by the earlier writers.
    /// </summary>
    internal void WriteParts(C1ZipFile zipFile)
    {
        // Stays empty in the shown code and is passed as an empty array to WriteContentTypes.
        List<string> imgSourceList = new List<string>();
        this.package = zipFile;

        // _rels\.rels
        using (MemoryStream stream = new MemoryStream())
        {
            using (XmlWriter writer = XmlWriter.Create(stream))
            {
                WriteRootRelationships(writer);
                writer.Flush();
                AddZipEntry(zipFile, stream, "_rels/.rels", 3);
            }
        }

        // docProps\app.xml
        using (MemoryStream stream = new MemoryStream())
        {
            using (XmlWriter writer = XmlWriter.Create(stream))
            {
                WriteExtendedProperties(writer);
                writer.Flush();
                AddZipEntry(zipFile, stream, "docProps/app.xml", 3);
            }
        }

        // docProps\core.xml
        using (MemoryStream stream = new MemoryStream())
        {
            using (XmlWriter writer = XmlWriter.Create(stream))
            {
                WriteCoreProperties(writer);
                writer.Flush();
                AddZipEntry(zipFile, stream, "docProps/core.xml", 3);
            }
        }

        // word\styles.xml
        using (MemoryStream stream = new MemoryStream())
        {
            using (XmlWriter writer = XmlWriter.Create(stream))
            {
                WriteStyles(writer);
                writer.Flush();
                // Styles, settings and web settings are added as the first three targets, so
                // WritePartRelationships gives them rId3, rId2 and rId1.
                RelationshipTargets[currentPartName].Add("styles.xml");
                AddZipEntry(zipFile, stream, "word/styles.xml", 3);
            }
        }

        // word\setting.xml
        using (MemoryStream stream = new MemoryStream())
        {
            using (XmlWriter writer = XmlWriter.Create(stream))
            {
                WriteSettings(writer);
                writer.Flush();
                RelationshipTargets[currentPartName].Add("settings.xml");
                AddZipEntry(zipFile, stream, "word/settings.xml", 3);
            }
        }

        // word\webSettings.xml
        using (MemoryStream stream = new MemoryStream())
        {
            using (XmlWriter writer = XmlWriter.Create(stream))
            {
                WriteWebSettings(writer);
                writer.Flush();
                RelationshipTargets[currentPartName].Add("webSettings.xml");
                AddZipEntry(zipFile, stream, "word/webSettings.xml", 3);
            }
        }

        // word\document.xml
        using (MemoryStream stream = new MemoryStream())
        {
            using (XmlWriter writer = XmlWriter.Create(stream))
            {
                // The document part is written after those three targets are recorded, so any
                // target added while it is written lands at index 3 or later and gets rId4 onward.
                WriteDocument(writer);
                writer.Flush();
                AddZipEntry(zipFile, stream, "word/document.xml", 3);
            }
        }

        // word\fontTable.xml
        using (MemoryStream stream = new MemoryStream())
        {
            using (XmlWriter writer = XmlWriter.Create(stream))
            {
                WriteFontTable(writer);
                writer.Flush();
                RelationshipTargets[currentPartName].Add("fontTable.xml");
                AddZipEntry(zipFile, stream, "word/fontTable.xml", 3);
            }
        }

        // word\numbering.xml
        RtfListTable lstTable = this.document.DocumentSection.ListTable;
        // The numbering part and its relationship are written only when the document has a list
        // table.
        if (lstTable != null)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                using (XmlWriter writer = XmlWriter.Create(stream))
                {
                    this.WriteNumbering(writer, lstTable);
                    writer.Flush();
                    RelationshipTargets[currentPartName].Add("numbering.xml");
                    AddZipEntry(zipFile, stream, "word/numbering.xml", 3);
                }
            }
        }

        // word\theme.theme1.xml
        using (MemoryStream stream = new MemoryStream())
        {
            using (XmlWriter writer = XmlWriter.Create(stream))
            {
                WriteTheme(writer);
                writer.Flush();
                RelationshipTargets[currentPartName].Add("theme/theme1.xml");
                AddZipEntry(zipFile, stream, "word/theme/theme1.xml", 3);
            }
        }

        // word\_rels\*.xml.rels
        foreach (var kvp in RelationshipTargets)
        {
            // A part with no targets gets no relationships file.
            if (kvp.Value.Count == 0)
                continue;
            using (MemoryStream stream = new MemoryStream())
            {
                using (XmlWriter writer = XmlWriter.Create(stream))
                {
                    WritePartRelationships(writer, kvp.Key);
                    writer.Flush();
                    // For the "document" key this produces word/_rels/document.xml.rels.
                    AddZipEntry(zipFile, stream, string.Format("word/_rels/{0}.xml.rels", kvp.Key), 3);
                }
            }
        }

        // [Content_Types].xml
        using (MemoryStream stream = new MemoryStream())
        {
            using (XmlWriter writer = XmlWriter.Create(stream))
            {
                // Content types come last because image extensions and part targets may have been
                // added by any earlier step.
                WriteContentTypes(writer, imgSourceList.ToArray());
                writer.Flush();
                AddZipEntry(zipFile, stream, "[Content_Types].xml", 3);
            }
        }
    }

    /// <summary>
    /// Writes the package-level relationships to app.xml, core.xml and document.xml.
    /// </summary>
    private void WriteRootRelationships(XmlWriter writer)
    {
        // Passing true writes standalone="yes" in the XML declaration; the raw newline puts the
        // root element on its own line.
        writer.WriteStartDocument(true);
        writer.WriteRaw(Environment.NewLine);

        writer.WriteStartElement(string.Empty, "Relationships", PackageRelationshipsNamespace);
        writer.WriteAttributeString("xmlns", PackageRelationshipsNamespace);
        string[,] rels = new string[,] {
            {"docProps/app.xml", OfficeDocumentRelationshipsNamespace + "/extended-properties"},
            {"docProps/core.xml", "http://schemas.openxmlformats.org/package/2006/relationships/metadata/core-properties"},
            {"word/document.xml", OfficeDocumentRelationshipsNamespace + "/officeDocument"},
        };
        int len = rels.GetLength(0);
        for (int i = 0; i < len; i++)
        {
            writer.WriteStartElement("Relationship");
            // Ids count down from the row count: app.xml gets rId3, core.xml rId2, document.xml
            // rId1.
            writer.WriteAttributeString("Id", "rId" + (len - i).ToString());    // To mimic Word
            writer.WriteAttributeString("Type", rels[i, 1]);
            writer.WriteAttributeString("Target", rels[i, 0]);
            writer.WriteEndElement();
        }
        writer.WriteEndElement();

        writer.WriteEndDocument();
    }

    /// <summary>
    /// Writes one Relationship per target of the named part, taking the relationship type from
    /// GetPartName of the target.
    /// </summary>
    private void WritePartRelationships(XmlWriter writer, string name)
    {
        writer.WriteStartDocument(true);
        writer.WriteRaw(Environment.NewLine);

        writer.WriteStartElement(string.Empty, "Relationships", PackageRelationshipsNamespace);
        writer.WriteAttributeString("xmlns", PackageRelationshipsNamespace);

        List<string> cr = RelationshipTargets[name];
        for (int i = 0; i < cr.Count; i++)
        {
            // For the document part the first three targets are reversed (indexes 0, 1, 2 become
            // rId3, rId2, rId1) and later ones keep index + 1, so index 3 becomes rId4 and index 4
            // becomes rId5. Other parts simply use index + 1.
            int j = (((i < 3) && name.Equals("document")) ? (3 - i) : (i + 1));
            string r = cr[i].ToString();
            string type = GetPartName(r);

            writer.WriteStartElement("Relationship");
            writer.WriteAttributeString("Id", "rId" + j.ToString());
            // Hyperlink targets point outside the package, so they are marked with TargetMode
            // External; other targets are package-relative paths.
            if (type.Equals("hyperlink"))
            {
                writer.WriteAttributeString("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/" + type);
                writer.WriteAttributeString("Target", r);
                writer.WriteAttributeString("TargetMode", "External");
            }
            else
            {
                writer.WriteAttributeString("Type", "http://schemas.openxmlformats.org/officeDocument/2006/relationships/" + type);
                writer.WriteAttributeString("Target", r);
            }

            writer.WriteEndElement();
        }

        writer.WriteEndElement();

        writer.WriteEndDocument();
    }

    /// <summary>
    /// Writes docProps/app.xml: fixed values plus page, word, character, line and paragraph counts
    /// from GetStatistics, creator, manager, company and a version number derived from the
    /// executing assembly.
    /// </summary>
    private void WriteExtendedProperties(XmlWriter writer)
    {
        writer.WriteStartDocument(true);
        writer.WriteRaw(Environment.NewLine);

        writer.WriteStartElement(string.Empty, "Properties", ExtendedPropertiesNamespace);
        writer.WriteAttributeString("xmlns", ExtendedPropertiesNamespace);
        writer.WriteAttributeString("xmlns", "vt", null, DocPropsVTypesNamespace);

        writer.WriteStartElement("Template");
        writer.WriteValue("Normal");
        writer.WriteEndElement();
        writer.WriteStartElement("TotalTime");
        writer.WriteValue("1");
        writer.WriteEndElement();

        int page, words, chars, chars_incl_spaces, lines, paragraphs;
        this.document.GetStatistics(out page, out words, out chars, out chars_incl_spaces, out lines, out paragraphs);
        writer.WriteStartElement("Pages");
        writer.WriteValue(page.ToString());
        writer.WriteEndElement();
        writer.WriteStartElement("Words");
        writer.WriteValue(words.ToString());
        writer.WriteEndElement();
        writer.WriteStartElement("Characters");
        writer.WriteValue(chars.ToString());
        writer.WriteEndElement();

        writer.WriteStartElement("Application");
        writer.WriteValue(this.document.Creator);
        writer.WriteEndElement();
        writer.WriteStartElement("DocSecurity");
        writer.WriteValue("0");
        writer.WriteEndElement();
        writer.WriteStartElement("Lines");
        writer.WriteValue(lines.ToString());
        writer.WriteEndElement();
        writer.WriteStartElement("Paragraphs");
        writer.WriteValue(paragraphs.ToString());
        writer.WriteEndElement();
        writer.WriteStartElement("ScaleCrop");
        writer.WriteValue("false");
        writer.WriteEndElement();

        string manager = this.document.Info.Manager;
        // Manager is written only when it is set; compared with string.Empty, so a null value
        // would still be written.
        if (manager != string.Empty)
        {
            writer.WriteStartElement("Manager");
            writer.WriteValue(manager);
            writer.WriteEndElement();
        }

        string company = this.document.Info.Company;
        // An empty company falls back to the user's domain name, so Company is always present.
        if (company == string.Empty)
            company = System.Environment.UserDomainName;
        writer.WriteStartElement("Company");
        writer.WriteValue(company);
        writer.WriteEndElement();

        writer.WriteStartElement("LinksUpToDate");
        writer.WriteValue("false");
        writer.WriteEndElement();
        writer.WriteStartElement("CharactersWithSpaces");


        writer.WriteValue(chars_incl_spaces.ToString());


        writer.WriteEndElement();
        writer.WriteStartElement("SharedDoc");
        writer.WriteValue("false");
        writer.WriteEndElement();
        writer.WriteStartElement("HyperlinksChanged");
        writer.WriteValue("false");
        writer.WriteEndElement();
        writer.WriteStartElement("AppVersion");
        // version No. extraction
        string[] strArr = System.Reflection.Assembly.GetExecutingAssembly().FullName.Split(',');
        // Default kept when the name has no version piece or when the decimal conversion fails.
        string fullNo = "2.0000";
        if (strArr.Length > 1)
        {
            strArr = strArr[1].Trim().Split('=');
            if (strArr.Length > 1)
            {
                strArr = strArr[1].Trim().Split('.');
                if (strArr.Length > 1)
                {
                    System.Text.StringBuilder strBldr = new System.Text.StringBuilder();
                    // Keeps the first number, then glues every following part after a single
                    // point; parts 3, 12, 345 and 6 give "3.123456".
                    strBldr.Append(strArr[0]).Append('.');
                    for (int i = 1; i < strArr.Length; i++)
                        strBldr.Append(strArr[i]);
                    try
                    {
                        // Invariant culture keeps the point as the decimal separator; the "0.0000"
                        // format rounds "3.123456" to "3.1235" and pads "3.00" to "3.0000".
                        fullNo = Convert.ToDecimal(strBldr.ToString(), System.Globalization.CultureInfo.InvariantCulture).ToString("0.0000", System.Globalization.CultureInfo.InvariantCulture);
                    }
                    catch { }
                }
            }
        }
        writer.WriteValue(fullNo);
        writer.WriteEndElement();

        writer.WriteEndElement();

        writer.WriteEndDocument();
    }

    /// <summary>
    /// Writes docProps/core.xml with Dublin Core title, subject, creator and description,
    /// core-properties keywords, lastModifiedBy and revision, and W3CDTF created and modified
    /// dates.
    /// </summary>
    private void WriteCoreProperties(XmlWriter writer)
    {
        writer.WriteStartDocument(true);
        writer.WriteRaw(Environment.NewLine);

        // Declaring the cp, dc, dcterms, dcmitype and xsi prefixes on the root lets each child
        // element reuse them by namespace rather than redeclare them.
        writer.WriteStartElement("cp", "coreProperties", CorePropertiesNamespace);
        writer.WriteAttributeString("xmlns", "cp", null, CorePropertiesNamespace);
        writer.WriteAttributeString("xmlns", "dc", null, DublinCoreElementsNamespace);
        writer.WriteAttributeString("xmlns", "dcterms", null, DublinCoreTermsNamespace);
        writer.WriteAttributeString("xmlns", "dcmitype", null, DublinCoreTypeNamespace);
        writer.WriteAttributeString("xmlns", "xsi", null, XmlSchemaInstanceNamespace);

        writer.WriteStartElement("title", DublinCoreElementsNamespace);
        writer.WriteValue(this.document.Info.Title);
        writer.WriteEndElement();

        writer.WriteStartElement("subject", DublinCoreElementsNamespace);
        writer.WriteValue(this.document.Info.Subject);
        writer.WriteEndElement();

        writer.WriteStartElement("creator", DublinCoreElementsNamespace);
        writer.WriteValue(this.document.Info.Author);
        writer.WriteEndElement();

        DateTime dt = DateTime.MinValue;

        // Keywords are joined with commas and written only when at least one exists; an empty
        // array leaves out the element.
        if (this.document.Info.Keywords.Length != 0)
        {
            writer.WriteStartElement("keywords", "http://schemas.openxmlformats.org/package/2006/metadata/core-properties");
            System.Text.StringBuilder strBldr = new System.Text.StringBuilder();
            foreach (string keyword in this.document.Info.Keywords)
            {
                if (strBldr.Length > 0)
                    strBldr.Append(',');
                strBldr.Append(keyword);
            }
            writer.WriteValue(strBldr.ToString());
            writer.WriteEndElement();
        }

        writer.WriteStartElement("description", DublinCoreElementsNamespace);
        writer.WriteValue(this.document.Info.Comment);
        writer.WriteEndElement();

        writer.WriteStartElement("lastModifiedBy", "http://schemas.openxmlformats.org/package/2006/metadata/core-properties");
        writer.WriteValue(this.document.Info.Operator);
        writer.WriteEndElement();

        writer.WriteStartElement("revision", "http://schemas.openxmlformats.org/package/2006/metadata/core-properties");
        writer.WriteValue("2");
        writer.WriteEndElement();

        dt = this.document.Info.CreationTime;
        // An unset creation time (DateTime.MinValue) is replaced with the current local time so
        // the element always has a real date.
        if (dt == DateTime.MinValue)
            dt = DateTime.Now;
        writer.WriteStartElement("created", "http://purl.org/dc/terms/");
        writer.WriteAttributeString("xsi", "type", XmlSchemaInstanceNamespace, "dcterms:W3CDTF");
        writer.WriteValue(ToIsoDateTime(dt));
        writer.WriteEndElement();

        // Modified time follows the same rule; when both are unset the two values come from
        // separate DateTime.Now calls and may differ slightly.
        dt = this.document.Info.RevisionTime;
        if (dt == DateTime.MinValue)
            dt = DateTime.Now;
        writer.WriteStartElement("modified", "http://purl.org/dc/terms/");
        writer.WriteAttributeString("xsi", "type", XmlSchemaInstanceNamespace, "dcterms:W3CDTF");
        writer.WriteValue(ToIsoDateTime(dt));
        writer.WriteEndElement();

        writer.WriteEndElement();

        writer.WriteEndDocument();
    }
    /// <summary>
    /// Write Image to DOCx file Src, returns image file name in DOCx file, which is referenced from document part.
    /// </summary>
    /// <param name="img">Encoded Image.</param>
    /// <param name="encoding"> image format: e.g. gif, jpeg, png, etc.</param>
    /// <returns> image name which is referenced from document.</returns>
    private string EmbedImage(Image img, ImageEncoding encoding)
    {
        string imgExt = ToImageExtension(encoding);
        // Registers the extension for a Default content type the first time this format is seen,
        // so later images of the same format need no entry.
        if (!contentTypesByExtension.ContainsKey(imgExt))
        {
            contentTypesByExtension.Add(imgExt, "image/" + imgExt);
        }
        string result;
        int hc = img.GetHashCode();
        // A repeated image returns its existing path; the relationship is added only if the
        // current part does not list it yet, which avoids duplicate rIds for one target.
        if (imageParts.ContainsKey(hc))
        {
            result = imageParts[hc];

            if (!RelationshipTargets[currentPartName].Contains(result))
            {
                RelationshipTargets[currentPartName].Add(result);
            }
            return result;
        }

        // The counter increments before formatting, so numbering starts at 1 and counts distinct
        // images of all formats together: a png then a jpeg give image1.png and image2.jpeg.
        imageCounter++;
        result = string.Format("media/image{0}.{1}", imageCounter, imgExt);
        RelationshipTargets[currentPartName].Add(result);
        imageParts.Add(hc, result);


        using (MemoryStream stream = new MemoryStream())
        {
            // An image with zero width or height still gets a zip entry, but an empty one.
            if (img.Width > 0 && img.Height > 0)
            {
                C1.Word.Objects.RtfPicture.SaveImage(stream, img, encoding);
            }
            // SaveImage leaves the stream positioned at its end; rewinding ensures the entry is
            // written from the first byte.
            stream.Seek(0, SeekOrigin.Begin);
            AddZipEntry(this.package, stream, "word\\" + result, 0);
        }
        return result;
    }

    /// <summary>
    /// Writes [Content_Types].xml: one Default element per registered extension, Overrides for the
    /// main document and app properties, one Override per package part the document part
    /// references, and finally core properties.
    /// </summary>
    private void WriteContentTypes(XmlWriter writer, string[] srcImgList)
    {
        #region extension - contentTypesByExtension

        writer.WriteStartDocument(true);
        writer.WriteRaw(Environment.NewLine);

        writer.WriteStartElement(string.Empty, "Types", ContentTypesNamespace);
        writer.WriteAttributeString("xmlns", ContentTypesNamespace);

        foreach (string key in contentTypesByExtension.Keys)
        {
            writer.WriteStartElement("Default");
            writer.WriteAttributeString("Extension", key);
            writer.WriteAttributeString("ContentType", contentTypesByExtension[key]);
            writer.WriteEndElement();
        }

        writer.WriteStartElement("Override");
        writer.WriteAttributeString("PartName", "/word/document.xml");
        writer.WriteAttributeString("ContentType", "application/vnd.openxmlformats-officedocument.wordprocessingml.document.main+xml");
        writer.WriteEndElement();

        writer.WriteStartElement("Override");
        writer.WriteAttributeString("PartName", "/docProps/app.xml");
        writer.WriteAttributeString("ContentType", "application/vnd.openxmlformats-officedocument.extended-properties+xml");
        writer.WriteEndElement();
        #endregion

        #region word\*.xml
        // Only targets of the current part are listed here, so a part referenced solely from
        // another part's relationships would get no Override.
        foreach (string f in RelationshipTargets[currentPartName])
        {
            string fileType = GetPartName(f);

            // Hyperlinks are external and images are covered by their extension's Default, so
            // neither needs an Override.
            if (fileType.StartsWith("hyperlink") || fileType.Equals("image"))
                continue;
            writer.WriteStartElement("Override");
            writer.WriteAttributeString("PartName", "/word/" + f);
            // The theme content type sits outside the wordprocessingml family; for instance
            // "theme/theme1.xml" is written with the officedocument theme type, while "styles.xml"
            // gets the wordprocessingml styles type.
            if (fileType == "theme")
            {
                writer.WriteAttributeString("ContentType", "application/vnd.openxmlformats-officedocument." + fileType + "+xml");
            }
            else
            {
                writer.WriteAttributeString("ContentType", "application/vnd.openxmlformats-officedocument.wordprocessingml." + fileType + "+xml");
            }
            writer.WriteEndElement();
        }
        #endregion

        writer.WriteStartElement("Override");
        writer.WriteAttributeString("PartName", "/docProps/core.xml");
        writer.WriteAttributeString("ContentType", "application/vnd.openxmlformats-package.core-properties+xml");
        writer.WriteEndElement();

        writer.WriteEndElement();
        writer.WriteEndDocument();
    }

#endregion
}
