using System;
using System.IO;
using System.Xml;

namespace C1.Word.Objects
{
    #region RtfContent
    /// <summary>
    /// Represents special class of content collection for any content impliment IRtfContent interface.
    /// </summary>
    public abstract class RtfContent : RtfCollection, IRtfContent
    {
        internal RtfContent(RtfObject owner) : base(owner) 
        {}
        /// <summary>
        /// Current content object.
        /// </summary>
        public RtfObject Current { get { return lastItem == null ? Owner : lastItem; } }

        #region Parse RTF
        internal override void ReadRtf(RtfReader parser)
        {
        }
        #endregion

        #region RTF
        internal override void WriteRtf(RtfWriter writer)
        {
            RtfParagraph para = null;
            RtfSection sect = Owner as RtfSection;
            foreach (RtfObject obj in this)
            {
                if (!obj.IsEmpty)
                {
                    if (sect != null && obj.IsParContent)
                    {
                        if (para == null)
                            para = new RtfParagraph(sect);
                        para.Add(obj.Clone());
                    }
                    else
                    {
                        if (para != null)
                        {
                            para.WriteRtf(writer);
                            para = null;
                        }
                        obj.WriteRtf(writer);
                    }
                }
            }
            if (para != null)
                para.WriteRtf(writer);
        }
        #endregion

        #region Parse OpenXml
        internal override void ReadXml(XmlReader xr)
        {
        }
        internal override void WriteXml(XmlWriter xw)
        {
            foreach (RtfObject obj in this)
            {
                if (!obj.IsEmpty)
                    obj.WriteXml(xw);
            }
        }
        #endregion

        #region Parse Txt
        internal override void ReadText(TextReader pp)
        {
        }
        internal override void WriteText(TextWriter writer)
        {
            RtfParagraph para = null;
            foreach (RtfObject obj in this)
            {
                if (!obj.IsEmpty)
                {
                    RtfSection sect = Owner as RtfSection;
                    if (sect != null && obj.IsParContent)
                    {
                        if (para == null)
                            para = new RtfParagraph(sect);
                        para.Add(obj.Clone());
                    }
                    else
                    {
                        if (para != null)
                        {
                            para.WriteText(writer);
                            para = null;
                        }
                        obj.WriteText(writer);
                    }
                }
            }
            if (para != null)
                para.WriteText(writer);
        }
        #endregion

        #region Parse content
        internal static bool ReadContent(RtfReader parser, IRtfContent content)
        {
            int count = parser.Depth;
            int cc = content.Count;
            RtfParagraphContent prContent = null;
            IRtfItemList list = content as IRtfItemList;

            while (parser.ReadNextElement(false, prContent != null))
            {
                if (ReadContentItem(parser, content, ref prContent))
                {
                    if (count > parser.Depth)
                        return true;

                    continue;
                }
                switch (parser.CurrentElementType)
                {
                    case RtfTokenKind.ControlWord:
                    case RtfTokenKind.ValuedControlWord:
                        if (list != null && !list.TryAdd(parser))
						{
							RtfDocumentSection.SkipUnknown(parser);
                            break;
                        }
                        if (parser.CurrentControlWord == "sectd") // ignore section descriptor..
                            break;
                        break;
                    case RtfTokenKind.Group:
                    case RtfTokenKind.IgnorableGroup:
                        GroupToken carg = (GroupToken)parser.CurrentElement;
                        if (count > parser.Depth && carg.Closed)
                            return content.Count > cc;
                        C1WordDocument.Assert(count <= parser.Depth);
                        if (content is RtfDocumentSection && parser.CurrentElementType == RtfTokenKind.Group)
                            ((RtfDocumentSection)content).ReadAnonymousGroup(parser);
                        break;
                    case RtfTokenKind.NewLine:
                    case RtfTokenKind.Text:
                        break;
                    default:
						RtfDocumentSection.SkipUnknown(parser);
                        break;
                }
            }
            return parser.IsEndOfStream;
        }

        internal static bool ReadContentItem(RtfReader parser, IRtfContent content, ref RtfParagraphContent prContent)
        {
            RtfObject obj = CreateRtfObject(parser, content, ref prContent);

            if (obj == null)
                return false;

            if (obj is RtfEmpty)
                return true;

            if (obj is RtfListText)
            {
                if (prContent == null)
                {
                    RtfParagraph par = new RtfParagraph(obj.Owner);
                    par.Alignment = ((RtfListText)obj).Alignment;
                    content.Add(par);
                    prContent = par.Content;
                }

                prContent.Add(obj);
                prContent.ParagraphOwner.ReadRtf(parser);
            }
            else if (!(prContent == null) && obj is IParagraphContent)
            {
                prContent.Add(obj);
            }
            else
            {
                if (obj is RtfParagraph)
                    prContent = null;

                content.Add(obj);
                RtfParagraph parCont = obj as RtfParagraph;
                if (parCont != null && parser.CurrentControlWord != "par") // a paragraph read up to its \par is done
                    prContent = parCont.Content;
            }
            return true;
        }
        private static RtfObject CreateRtfObject(RtfReader parser, IRtfContent content, ref RtfParagraphContent prContent)
        {
            RtfObject owner = content as RtfObject;

            if (prContent == null)
            {
                RtfParagraph paraph = content as RtfParagraph;
                if (paraph != null)
                    prContent = paraph.Content;
                else
                {
                    RtfHyperlink link = (content as RtfHyperlink);
                    if (link != null)
                        prContent = link.Content;
                }
            }

            if (parser.IsFormatting)
            {
                if (prContent == null)
                {
                    RtfParagraph par = new RtfParagraph(owner);
                    par.Alignment = owner.Document.CurrentAlignment;
                    prContent = par.Content;
                    content.Add(par);
                }
                prContent.AddTextRun(parser, null);
                return new RtfEmpty();
            }

            if (parser.IsBlankText)
            {
                if (!parser.ReadNextElement(false, false))
                    return null;
                parser.RepeatNextElement();
            }
            
            if (parser.CurrentElementType == RtfTokenKind.ControlWord)
            {
                switch(parser.CurrentControlWord)
                {
                    case "line":
                        return new RtfLineBreak(owner);

                    case "column":
                        return new RtfColumnBreak(owner);

                    case "page":
                        return new RtfPageBreak(owner);

                    case "pict":
                    {
                        RtfPicture pict = new RtfPicture(owner);
                        pict.ReadRtf(parser);
                        return pict;
                    }
                    case "shppict":
                    {
                        RtfPictureShape pict = new RtfPictureShape(owner);
                        pict.ReadRtf(parser);
                        return pict;
                    }

                    case "listtext":
                    {
                        RtfListText lTtxt = new RtfListText(prContent != null ? prContent : owner);
                        lTtxt.ReadRtf(parser);
                        return lTtxt;
                    }

                    case "pard":
                    {
                        if (prContent != null && prContent.GetListTexts(false).Count > 0)
                        {
                            RtfParagraph par = prContent.ParagraphOwner;
                            int pvlevel = par.ListLevel2;
                            int plist = par.ListId2;
                            par.ReadRtf(parser);

                            RtfListText lText = (object)prContent.LastParagraph as RtfListText;
                            if (lText != null)
                            {
                                if (par.ListId2 != -1)
                                {
                                    lText.ListId = par.ListId2;
                                    if (par.ListLevel2 != -1)
                                        lText.ListLevel = par.ListLevel2;
                                    else
                                        lText.ListLevel = 0;
                                }
                                else if (plist != -1)
                                {
                                    lText.ListId = plist;
                                    if (par.ListLevel2 != -1)
                                        lText.ListLevel = par.ListLevel2;
                                    else if (pvlevel != -1)
                                        lText.ListLevel = pvlevel;
                                }
                            }

                            return null;
                        }

                        RtfParagraph parag = new RtfParagraph(owner);
                        parag.Alignment = parser.Document.CurrentAlignment;
                        parser.Document.SetDefaultFormat();
                        parag.ReadRtf(parser);

                        if (parser.CurrentControlWord == "tqr") // TOC Content
                        {
                            RtfSdtContent sdt = new RtfSdtContent(owner);
                            sdt.Alignment = parag.Alignment;
                            sdt.ReadRtf(parser);
                            return sdt;
                        }

                        return parag;
                    }

                    case "par":
                    {
                        if (prContent == null)
                        {
                            RtfParagraph par = new RtfParagraph(owner);
                            prContent = par.Content;
                            content.Add(par);
                        }

                        RtfString str = new RtfString(prContent);
                        prContent.Add(str);
                        prContent = null;
                        return new RtfEmpty();
                    }
                    case "bkmkstart":
                    {
                        RtfBookmarkStart start = new RtfBookmarkStart(owner);
                        start.ReadRtf(parser);
                        owner.Document.DocumentSection.Bookmarks.Add(start);
                        return start;
                    }
                    case "bkmkend":
                    {
                        RtfBookmarkEnd end = new RtfBookmarkEnd(owner);
                        end.ReadRtf(parser);
                        return end;
                    }
                    case "shpgrp":
                    case "shpinst": // the canvas group's name word may be blank: its shape instance starts it
                    {
                        RtfDrawingCanvas canvas = new RtfDrawingCanvas(owner);
                        canvas.ReadRtf(parser);
                        return canvas;
                    }
                    
                    case "field":
                        return RtfField.ReadField(parser, owner);

                    case "trowd":
                    {
                        RtfTable table = new RtfTable(owner);
                        table.ReadRtf(parser);
                        return table;
                    }
                }
            }
            return null;
        }
        
        internal static void SkipGroup(RtfReader parser)
        {
			int count = parser.Depth;
			while (parser.ReadNextElement(false, false))
			{
				if (parser.CurrentElementType == RtfTokenKind.Group || parser.CurrentElementType == RtfTokenKind.IgnorableGroup)
				{
					if (count > parser.Depth && ((GroupToken)parser.CurrentElement).Closed)
						break;
				}
            }
        }
        #endregion
    }
    #endregion

    #region RtfInnerContent
    /// <summary>
    /// Class of simple inner content list.
    /// </summary>
    public class RtfInnerContent : RtfContent
    {
        internal RtfInnerContent(RtfObject owner) : base(owner) {}

        /// <summary>
        /// Test count.
        /// </summary>
        public bool IsParagraph
        {
            get
            {
                bool result = true;
                foreach (RtfObject obj in this)
                {
                    if (!(obj is IParagraphContent) && !(obj is RtfParagraph))
                    { 
                        result = false; 
                        break; 
                    }
                }
                return result;
            }
        }

        internal RtfParagraph LastParagraph
        {
            get
            {
                for (int i = Entries.Count; i > 0; i--)
                {
                    if (Entries[i - 1] is RtfParagraph)
                        return (RtfParagraph)Entries[i - 1];
                }
                return null;
            }
        }

        #region Copy
        /// <summary>
        /// Copying to paragraph content.
        /// </summary>
        /// <param name="paragraph">Another paragraph.</param>
        public void CopyTo(RtfParagraph paragraph)
        {
            foreach (RtfObject obj in this)
            {
                if (obj is IParagraphContent || obj is RtfParagraph)
                    paragraph.Add(obj);
                else
                    throw new FormatException("Not IParagraphContent object.");
            }
        }
        /// <summary>
        /// Copying to another content.
        /// </summary>
        /// <param name="content">Another content.</param>
        public void CopyTo(IRtfContent content)
        {
            foreach (RtfObject obj in this)
                content.Add(obj);
        }
        #endregion

        internal System.Collections.Generic.List<RtfListText> GetListTexts(bool fetchRev)
        {
            return CollectListTexts(null, fetchRev);
        }
        internal System.Collections.Generic.List<RtfListText> CollectListTexts(RtfObject parser, bool fetchRev)
        {
            System.Collections.Generic.List<RtfListText> lst = new System.Collections.Generic.List<RtfListText>();
            foreach (RtfObject obj in this)
            {
                RtfListText txt = obj as RtfListText;
                if (txt != null)
                {
                    if (fetchRev)
                        lst.Insert(0, txt);
                    else
                        lst.Add(txt);
                }
                if (parser != null && parser.Equals(obj))
                    break;
            }
            return lst;
        }

		internal IContent GetNextContent(IContent c)
		{
			int ndx = this.Entries.IndexOf((RtfObject)c);
			if (ndx != -1 && ndx + 1 < this.Entries.Count)
				return (IContent)this.Entries[ndx + 1];
			else
				return null;
        }

        #region Clone, Add
        /// <summary>
        /// Clone content.
        /// </summary>
        /// <param name="owner">RTF owner object. It is must RtfDocumentSection!</param>
        /// <returns></returns>
        public override RtfCollection Clone(RtfObject owner)
        {
            if (!(owner is RtfDocumentSection))
                throw new FormatException("The owner is RTF document main section only.");

            RtfInnerContent coll = new RtfInnerContent(owner);

            for (int i = 0; i < Count; i++)
            {
                RtfObject obj = this[i].Clone();
                coll.Add(obj);
            }
            return coll;
        }
        internal override bool ValidateItem(RtfObject obj)
        {
            if (!(obj is IContent))
                throw new ArgumentException("Collection for only content's objects.");

            return base.ValidateItem(obj);
        }
        #endregion
    }
    #endregion
}
