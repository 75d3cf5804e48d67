using System;
using System.Collections.Generic;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Xml;
using GrapeCity.Documents.Common;

namespace C1.Word.Objects
{
    public class RtfSection : RtfBorderObject, IRtfItemList, IRtfContent, IEnumerable, IDocumentContent, IContent, IRtfLayoutTarget
    {
        private SizeF m_PageSize;
        private float m_LeftMargin;
        private float m_RightMargin;
        private float m_TopMargin;
        private float m_BottomMargin;
        private float m_HeaderY;
        private float m_FooterY;
        private float m_BreakWidthPerSect;    //分栏中间空白

        private RtfHeader m_Header;
        private RtfFooter m_Footer;
        private int m_ViewScale;
        private int m_SectRsid;
        private RtfSectionBreak m_SectionBreak;
        private bool m_AutoNewPage;
        private RtfInnerContent m_InnerContent;
        private RtfColumnCollection _m_Columns;
        private RtfTocField _tocField;

        public RtfSection()
            : this(PaperKind.A4)
        {
        }

        public RtfSection(PaperKind paperKind)
        {
            this.InitializeSize(C1WordDocument.toSize(paperKind), true);
        }

        public RtfSection(RtfObject owner)
            : base(owner)
        {
            this.InitializeSize(owner.Document.MainSection.PageSize, true);
        }

        private void InitializeSize(SizeF size, bool initializeChilds)
        {
            if (initializeChilds)
            {
                this.m_Header = new RtfHeader(this);
                this.m_Footer = new RtfFooter(this);
                this._m_Columns = new RtfColumnCollection(this);
                this.m_InnerContent = new RtfInnerContent(this);
            }
            else
            {
                this.m_Header.Content.Clear();
                this.m_Footer.Content.Clear();
                this._m_Columns.Clear();
                this.m_InnerContent.Clear();
            }
            this.m_PageSize = size;
            this.m_LeftMargin = 85.05f;
            this.m_RightMargin = 42.55f;
            this.m_TopMargin = 56.7f;
            this.m_BottomMargin = 56.7f;
            this.m_FooterY = 35.45f;
            this.m_HeaderY = 35.45f;
            this.m_BreakWidthPerSect = 35.4f;
            this.m_ViewScale = 100;
        }

        public RtfObject Current
        {
            get
            {
                return this.m_InnerContent.Current;
            }
        }

        public int Count
        {
            get
            {
                return this.m_InnerContent.Count;
            }
        }

        public RtfColumnCollection Columns
        {
            get
            {
                return this._m_Columns;
            }
        }

        public RectangleF ClientRectangle
        {
            get
            {
                float innnerWidth = this.m_PageSize.Width - this.m_LeftMargin - this.m_RightMargin;
                float innnerHeight = this.m_PageSize.Height - this.m_TopMargin - this.m_BottomMargin;
                return new RectangleF(this.m_LeftMargin, this.m_TopMargin, innnerWidth, innnerHeight);
            }
        }

        public SizeF PageSize
        {
            get
            {
                if (this.m_PageSize.IsEmpty)
                {
                    return RtfPageSize.A4;
                }
                return this.m_PageSize;
            }
            set
            {
                this.m_PageSize = value;
            }
        }

        public float LeftMargin
        {
            get
            {
                return this.m_LeftMargin;
            }
            set
            {
                this.m_LeftMargin = value;
            }
        }

        public float RightMargin
        {
            get
            {
                return this.m_RightMargin;
            }
            set
            {
                this.m_RightMargin = value;
            }
        }

        public float TopMargin
        {
            get
            {
                return this.m_TopMargin;
            }
            set
            {
                this.m_TopMargin = value;
            }
        }

        public float BottomMargin
        {
            get
            {
                return this.m_BottomMargin;
            }
            set
            {
                this.m_BottomMargin = value;
            }
        }

        public bool AutoNewPage
        {
            get
            {
                return this.m_AutoNewPage;
            }
            set
            {
                this.m_AutoNewPage = value;
            }
        }

        public RtfSectionBreak SectionBreak
        {
            get
            {
                return this.m_SectionBreak;
            }
            set
            {
                this.m_SectionBreak = value;
            }
        }

        public RtfInnerContent Content
        {
            get
            {
                return this.m_InnerContent;
            }
        }

        public RtfTocField TocField
        {
            get
            {
                return this._tocField;
            }
            set
            {
                this._tocField = value;
            }
        }

        public RtfHeader Header
        {
            get
            {
                return this.m_Header;
            }
        }

        public RtfFooter Footer
        {
            get
            {
                return this.m_Footer;
            }
        }

        public float HeaderY
        {
            get
            {
                return this.m_HeaderY;
            }
            set
            {
                this.m_HeaderY = value;
            }
        }

        public float FooterY
        {
            get
            {
                return this.m_FooterY;
            }
            set
            {
                this.m_FooterY = value;
            }
        }

        internal float ColumnSpacing
        {
            get
            {
                return this.m_BreakWidthPerSect;
            }
            set
            {
                this.m_BreakWidthPerSect = value;
            }
        }

        internal RtfDocumentSection DocumentPart
        {
            get
            {
                RtfDocumentSection doc = this as RtfDocumentSection;
                if (doc == null)
                {
                    doc = base.Owner as RtfDocumentSection;
                }
                return doc;
            }
        }

        #region ** methods

        public virtual void Clear()
        {
            this.m_InnerContent.Clear();
        }

        public virtual void Add(RtfObject obj)
        {
            C1WordDocument doc = base.Document;

            if ((base.Owner != null) && doc.m_AutoPageBreak)
            {
                this.m_InnerContent.Add(new RtfPageBreak());
                doc.OnPageAdded(new RtfPageAddedArgs(this.m_InnerContent));
                if (this.m_InnerContent.Count > 0)
                {
                    if ((obj is RtfTable) || (obj is RtfDrawingCanvas))
                    {
                        this.m_InnerContent.Add(new RtfParagraph());
                    }
                }
                doc.m_AutoPageBreak = false;
            }

            if (doc.m_ColumnBreak)
            {
                this.m_InnerContent.Add(new RtfColumnBreak(this));
                doc.m_ColumnBreak = false;
            }

            //MUST: Line Break
            if (doc.m_LineBreak)
            {
                this.m_InnerContent.Add(new RtfLineBreak(this));
                doc.m_LineBreak = false;
            }

            // 普通 Objec 添加
            this.m_InnerContent.Add(obj);
        }

        public bool Contains(RtfObject obj)
        {
            if (this.m_Header.Content.Contains(obj))
                return true;
            if (this.m_Footer.Content.Contains(obj))
                return true;
            return this.m_InnerContent.Contains(obj);
        }

        public IEnumerator GetEnumerator()
        {
            return this.m_InnerContent.GetEnumerator();
        }

        #endregion

        #region ** common functions for stream reading & writing.

        internal int[] GetListIndexes(RtfListText rtfListText)
        {
            List<int> formats = new List<int>();
            return formats.ToArray();
        }

        internal List<RtfListText> FindListTextsByLevel(int level)
        {
            List<RtfListText> list = new List<RtfListText>();
            foreach (object o in this.Content)
            {
                if (o is RtfParagraph)
                {
                    RtfParagraph rtfp = o as RtfParagraph;
                    foreach (object rtfo in rtfp.Content)
                    {
                        if (rtfo is RtfListText && (rtfo as RtfListText).ListLevel == level)
                        {
                            list.Add(rtfo as RtfListText);
                        }
                    }
                }
            }
            return list;
        }

        bool IRtfItemList.TryAdd(RtfReader a)
        {
            return this.ApplyControlWord(a);
        }

        internal virtual bool ApplyControlWord(RtfReader a)
        {
            switch (a.CurrentElementType)
            {
                case RtfTokenKind.ControlWord:
                    switch (a.CurrentControlWord)
                    {
                        case "pgbrdrt":
                        case "pgbrdrl":
                        case "pgbrdrb":
                        case "pgbrdrr":
                            this.ReadBorderSide(a, a.CurrentControlWord);
                            break;
                        case "sect":
                            RtfSection sect = new RtfSection(this);
                            sect.ReadRtf(a);
                            this.Add(sect);
                            break;
                        case "header":
                            RtfHeader hd = new RtfHeader(this);
                            hd.ReadRtf(a);
                            m_Header = hd;
                            break;
                        case "footer":
                            RtfFooter ft = new RtfFooter(this);
                            ft.ReadRtf(a);
                            m_Footer = ft;
                            break;
                        case "sbkodd":
                            m_SectionBreak = RtfSectionBreak.Odd;
                            break;
                        case "sbkeven":
                            m_SectionBreak = RtfSectionBreak.Even;
                            break;
                        case "sbknone":
                            m_SectionBreak = RtfSectionBreak.None;
                            break;
                        case "ftnsepc":
                        case "aftnsep":
                        case "ftnsep":
                        case "aftnsepc":
                        case "xmlnstbl":
                        case "datastore":
                        case "themedata":
                        case "wgrffmtfilter":
                        case "colorschememapping":
                        case "latentstyles":
                            RtfContent.SkipGroup(a);
                            break;
                        default:
                            return false;
                    }
                    break;
                case RtfTokenKind.ValuedControlWord:
                    {
                        ValuedControlWordToken s = (ValuedControlWordToken)a.CurrentElement;
                        switch (a.CurrentControlWord)
                        {
                            case "viewzk":
                            case "linex":
                            case "stshfbi":
                            case "dghshow":
                            case "dgvshow":
                            case "stshfdbch":
                            case "stshfloch":
                            case "stshfhich":
                            case "dghorigin":
                            case "dgvorigin":
                            case "dghspace":
                            case "dgvspace":
                            case "hyphcaps":
                            case "viewkind":
                            case "viewnobound":
                            case "fet":
                            case "psz":
                            case "sectlinegrid":
                                break;
                            case "paperw":
                                m_PageSize.Width = (float)s.Value / 20f;
                                break;
                            case "paperh":
                                m_PageSize.Height = (float)s.Value / 20f;
                                break;
                            case "margl": m_LeftMargin = s.Value / 20f;
                                break;
                            case "margr": m_RightMargin = s.Value / 20f;
                                break;

                            case "margt": m_TopMargin = s.Value / 20f;
                                break;
                            case "margb": m_BottomMargin = s.Value / 20f;
                                break;
                            case "headery": m_HeaderY = s.Value / 20f;
                                break;
                            case "footery": m_FooterY = s.Value / 20f;
                                break;
                            case "colsx": this.ColumnSpacing = s.Value / 20f;
                                break;

                            case "viewscale": m_ViewScale = s.Value;
                                break;
                            case "sectrsid": m_SectRsid = s.Value;
                                break;
                            case "pnseclvl":
                                RtfContent.SkipGroup(a);
                                break;
                            case "cols":
                                this._m_Columns.ReadRtf(a);
                                break;
                            default:
                                return false;
                        }
                        break;
                    }
            }

            return true;
        }

        internal override void ReadRtf(RtfReader a)
        {
            if (!RtfContent.ReadContent(a, this))
            {
                RtfDocumentSection.SkipUnknown(a);
            }
        }

        internal override void WriteRtf(RtfWriter a)
        {
            bool isMaster = this is RtfDocumentSection;

            if (isMaster)
            {
                a.WriteControlWordValue("fet", 0);
            }
            else
            {
                a.WriteControlWord("sect");
                a.WriteEmptyText();
            }

            a.WriteControlWord("sectd");
            a.WriteEmptyText();

            if (this.m_SectionBreak != default(RtfSectionBreak))
            {
                switch (this.m_SectionBreak)
                {
                    case RtfSectionBreak.Odd:
                        a.WriteControlWord("sbkodd");
                        break;
                    case RtfSectionBreak.Even:
                        a.WriteControlWord("sbkeven");
                        break;
                    case RtfSectionBreak.None:
                        a.WriteControlWord("sbknone");
                        break;
                }
            }

            if (!isMaster)
            {
                a.WriteControlWordValue("pgwsxn", this.PageSize.Width);
                a.WriteControlWordValue("pghsxn", this.PageSize.Height);
                a.WriteControlWordValue("", this.LeftMargin);
                a.WriteControlWordValue("", this.RightMargin);
                a.WriteControlWordValue("", this.TopMargin);
                a.WriteControlWordValue("", this.BottomMargin);
            }

            this.WriteBorderSide(a, "pgbrdrt");
            this.WriteBorderSide(a, "pgbrdrl");
            this.WriteBorderSide(a, "pgbrdrb");
            this.WriteBorderSide(a, "pgbrdrr");

            bool landscapeMode = this.PageSize.Width > this.PageSize.Height;
            bool hasHeaderFooter = this.m_Header.Content.Count > 0 || this.m_Footer.Content.Count > 0;
            if (!isMaster || this._m_Columns.Count > 0 || landscapeMode || hasHeaderFooter)
            {
                if (landscapeMode) a.WriteControlWord("");
                a.WriteControlWordValue("linex", 0);                // turn off line number.

                if (this._m_Columns.Count > 0)
                {
                    this._m_Columns.WriteRtf(a);
                }
                else
                {
                    if (hasHeaderFooter)
                    {
                        a.WriteControlWordValue("headery", this.HeaderY);
                        a.WriteControlWordValue("footery", this.FooterY);
                        a.WriteControlWordValue("colsx", this.ColumnSpacing);
                    }
                    a.WriteControlWord("endnhere");
                    a.WriteControlWordValue("sectlinegrid", 360);
                }

                a.WriteControlWord("sectdefaultcl");
                a.WriteControlWordValue("sectrsid", m_SectRsid);
                a.WriteControlWord("");
            }

            //// 页眉/页脚写入（如需要）

            if (isMaster && hasHeaderFooter)
            {
                if (this.m_Header.Content.Count > 0)
                {
                    this.m_Header.WriteRtf(a);
                }
                if (this.m_Footer.Content.Count > 0)
                {
                    this.m_Footer.WriteRtf(a);
                }
            }

            this.m_InnerContent.WriteRtf(a);
        }

        #region ** v2003 formats for reading & writing

        internal override void ReadXml(System.Xml.XmlReader a)
        {
        }

        internal override void WriteXml(System.Xml.XmlWriter a)
        {
            string uri = "http://schemas.microsoft.com/office/word/2003/auxHint";

            a.WriteStartElement("wx", "sect", uri);
            this.m_InnerContent.WriteXml(a);
            a.WriteEndElement();
        }

        #endregion

        #region ** v2007 formats for reading & writing

        internal override void ReadText(TextReader a)
        {

        }

        internal override void WriteText(TextWriter a)
        {
            this.m_InnerContent.WriteText(a);
        }
        #endregion

        #endregion

        #region IRtfObject 成员

        public override bool IsEmpty
        {
            get
            {
                return this.m_InnerContent.IsEmpty;
            }
        }

        #endregion

        internal override void Reset()
        {
            base.Reset();
            this.InitializeSize(this.m_PageSize, false);
        }

        internal override void RegisterColors(C1WordDocument doc)
        {
            base.RegisterColors(doc);
            if (m_Header != null)
            {
                m_Header.RegisterColors(doc);
            }
            this.m_InnerContent.RegisterColors(doc);
            if (m_Footer != null)
            {
                m_Footer.RegisterColors(doc);
            }
            _m_Columns.RegisterColors(doc);
        }
    }
}
