using System;

namespace C1.Pdf
{
    using System.Text;
    using System.Collections.Generic;
    using System.ComponentModel;

    /// <summary>
    /// Provides methods for modifying PDF document viewer preferences.
    /// </summary>
    public class PdfViewerPreferences
    {
        private static readonly Dictionary<string, string> _pdfViewerDefaults = new Dictionary<string, string>
        {
            { "HideToolbar", "false" },
            { "HideMenubar", "false" },
            { "FitWindow", "false" },
            { "CenterWindow", "false" },
            { "HideWindowUI", "false" },
            { "DisplayDocTitle", "false" },
            { "NonFullScreenPageMode", "/UseNone" },
            { "PrintScaling", "/AppDefault" },
            { "Duplex", "" },
            { "PickTrayByPDFSize", "" },
            { "PrintPageRange", "" },
            { "NumCopies", "" }
        };
        private C1PdfDocumentBase _doc;
        private PageLayout _pageLayout;
        private PageMode _pageMode;
        private Dictionary<string, string> _dict = new Dictionary<string, string>();
        private int _viewerPrefRefID = -1;
        private string _version = "1.4";

        /// <summary>
        /// Initializes a new instance of <see cref="PdfViewerPreferences"/> class.
        /// </summary>
        public PdfViewerPreferences()
        {
            _pageLayout = PageLayout.ViewerDefault;
            _pageMode = PageMode.Automatic;
        }

        internal PdfViewerPreferences(C1PdfDocumentBase doc) : this()
        {
            _doc = doc;
        }

        private string GetValue(string propName)
        {
            if (_dict.TryGetValue(propName, out var ret))
                return ret;
            return _pdfViewerDefaults[propName];
        }

        private bool SetValue(string propName, string value)
        {
            if (_pdfViewerDefaults[propName].Equals(value, StringComparison.Ordinal))
            {
                _dict.Remove(propName);
                return false;
            }

            _dict[propName] = value;
            return true;
        }

        private bool? GetBooleanValue(string propName)
        {
            switch (GetValue(propName))
            {
                case "true":
                    return true;
                case "false":
                    return false;
                default:
                    return null;
            }
        }

        private bool GetNotNullBooleanValue(string propName)
        {
            bool? ret = GetBooleanValue(propName);
            return ret.HasValue && ret.Value;
        }

        private bool SetBooleanValue(string propName, bool? value)
        {
            string valStr;
            if (value != null)
            {
                valStr = value.Value ? "true" : "false";
            }
            else
            {
                valStr = string.Empty;
            }
            return SetValue(propName, valStr);
        }

        private string PageModeToStr(PageMode pageMode, bool honorNonFullscreen)
        {
            switch (pageMode)
            {
                case PageMode.Automatic:
                    if (_doc?.Bookmarks.Items?.Count > 0)
                    {
                        return "/UseOutlines";
                    }
                    else
                    {
                        return "/UseNone";
                    }
                case PageMode.UseNone:
                    return "/UseNone";
                case PageMode.UseOutlines:
                    return "/UseOutlines";
                case PageMode.UseThumbs:
                    return "/UseThumbs";
                case PageMode.FullScreen:
                    if (honorNonFullscreen)
                    {
                        throw new Exception("Cannot set FullScreen for NonFullScreenPageMode.");
                    }
                    else
                    {
                        return "/FullScreen";
                    }
                case PageMode.UseOC:
                    AddPdfVersion("1.5");
                    return "/UseOC";
                case PageMode.UseAttachments:
                    if (honorNonFullscreen)
                    {
                        throw new Exception("Cannot set UseAttachments for NonFullScreenPageMode.");
                    }
                    else
                    {
                        AddPdfVersion("1.6");
                        return "/UseAttachments";
                    }
                default:
                    return null;
            }
        }

        private PageMode StrToPageMode(string pageMode, bool honorNonFullscreen)
        {
            switch (pageMode)
            {
                case "/UseNone":
                    return PageMode.UseNone;
                case "/UseOutlines":
                    return PageMode.UseOutlines;
                case "/UseThumbs":
                    return PageMode.UseThumbs;
                case "/FullScreen":
                    if (!honorNonFullscreen)
                        return PageMode.FullScreen;
                    break;
                case "/UseAttachments":
                    if (!honorNonFullscreen)
                        return PageMode.UseAttachments;
                    break;
                case "/UseOC":
                    return PageMode.UseOC;
            }
            return PageMode.UseNone;
        }

        internal C1PdfDocumentBase Document
        {
            set { _doc = value; _doc.AddPdfVersion(_version); }
        }

        // Raises the version these preferences need, on the document too once it is set.
        private void AddPdfVersion(string v)
        {
            _version = string.CompareOrdinal(v, _version) > 0 ? v : _version;
            _doc?.AddPdfVersion(v);
        }

        internal void WriteObject()
        {
            if (_dict.Count == 0)
            {
                _viewerPrefRefID = -1;
                return;
            }

            _viewerPrefRefID = _doc.BeginObj("ViewerPreferences");
            _doc.BeginDict();
            _doc.AddDictEntry("Type", "/ViewerPreferences");
            foreach (var item in _dict)
            {
                _doc.AddDictEntry(item.Key, item.Value);
            }

            _doc.EndDict();
            _doc.EndObj();
        }

        internal void WriteEntries()
        {
            string pageLayout;
            switch (this.PageLayout)
            {
                case PageLayout.ViewerDefault:
                default:
                    pageLayout = string.Empty;
                    break;
                case PageLayout.SinglePage:
                    pageLayout = "/SinglePage";
                    break;
                case PageLayout.OneColumn:
                    pageLayout = "/OneColumn";
                    break;
                case PageLayout.TwoColumnLeft:
                    pageLayout = "/TwoColumnLeft";
                    break;
                case PageLayout.TwoColumnRight:
                    pageLayout = "/TwoColumnRight";
                    break;
                case PageLayout.TwoPageLeft:
                    pageLayout = "/TwoPageLeft";
                    _doc.AddPdfVersion("1.5");
                    break;
                case PageLayout.TwoPageRight:
                    pageLayout = "/TwoPageRight";
                    _doc.AddPdfVersion("1.5");
                    break;
            }

            if (pageLayout.Length > 0)
            {
                _doc.AddDictEntry("PageLayout", pageLayout);
            }

            string pageMode = PageModeToStr(this.PageMode, false);
            if (!string.IsNullOrEmpty(pageMode) && pageMode != "/UseNone")
            {
                _doc.AddDictEntry("PageMode", pageMode);
            }

            if (_viewerPrefRefID > -1)
            {
                _doc.AddDictEntry("ViewerPreferences", _doc.FmtReference(_viewerPrefRefID));
            }
        }

        /// <summary>
        /// Gets or sets how the document should be displayed when opened.
        /// </summary>
        [Description("Gets or sets how the document should be displayed when opened.")]
        [DefaultValue(PageMode.Automatic)]
        public PageMode PageMode
        {
            get { return _pageMode; }
            set { _pageMode = value; }
        }

        /// <summary>
        /// Gets or sets the page layout to be used when the document is opened.
        /// </summary>
        [Description("Gets or sets the page layout to be used when the document is opened.")]
        [DefaultValue(PageLayout.ViewerDefault)]
        public PageLayout PageLayout
        {
            get { return _pageLayout; }
            set { _pageLayout = value; }
        }

        /// <summary>
        /// Gets or sets whether to hide the viewer tool bars when the document is active.
        /// </summary>
        [Description("Gets or sets whether to hide the viewer tool bars when the document is active.")]
        [DefaultValue(false)]
        public bool HideToolBar
        {
            get { return GetNotNullBooleanValue("HideToolbar"); }
            set { SetBooleanValue("HideToolbar", value); }
        }

        /// <summary>
        /// Gets or sets whether to hide the viewer menu bar when the document is active.
        /// </summary>
        [Description("Gets or sets whether to hide the viewer menu bar when the document is active.")]
        [DefaultValue(false)]
        public bool HideMenuBar
        {
            get { return GetNotNullBooleanValue("HideMenubar"); }
            set { SetBooleanValue("HideMenubar", value); }
        }

        /// <summary>
        /// Gets or sets whether to resize the document's window to fit the size of the first displayed page.
        /// </summary>
        [Description("Gets or sets whether to resize the document's window to fit the size of the first displayed page.")]
        [DefaultValue(false)]
        public bool FitWindow
        {
            get { return GetNotNullBooleanValue("FitWindow"); }
            set { SetBooleanValue("FitWindow", value); }
        }

        /// <summary>
        /// Gets or sets whether to position the document's window in the center of the screen.
        /// </summary>
        [Description("Gets or sets whether to position the document's window in the center of the screen.")]
        [DefaultValue(false)]
        public bool CenterWindow
        {
            get { return GetNotNullBooleanValue("CenterWindow"); }
            set { SetBooleanValue("CenterWindow", value); }
        }

        /// <summary>
        /// Gets or sets whether to hide user interface elements in the document's window.
        /// </summary>
        public bool HideWindowUI
        {
            get { return GetNotNullBooleanValue("HideWindowUI"); }
            set { SetBooleanValue("HideWindowUI", value); }
        }

        /// <summary>
        /// Gets or sets whether to hide the document title bar in the document's window title bar.
        /// </summary>
        public bool DisplayDocTitle
        {
            get { return GetNotNullBooleanValue("DisplayDocTitle"); }
            set { SetBooleanValue("DisplayDocTitle", value); AddPdfVersion("1.4"); }
        }

        /// <summary>
        /// Gets or sets the document's page mode, to be used when exiting full-screen mode.
        /// </summary>
        public PageMode NonFullScreenPageMode
        {
            get { return StrToPageMode(GetValue("NonFullScreenPageMode"), true); }
            set { SetValue("NonFullScreenPageMode", PageModeToStr(value, true)); }
        }

        /// <summary>
        /// Gets or sets the document's preferred print page scaling.
        /// </summary>
        public PrintScaling PrintScaling
        {
            get { return GetValue("PrintScaling") == "/None" ? PrintScaling.None : PrintScaling.AppDefault; }
            set { AddPdfVersion("1.6"); SetValue("PrintScaling", value == PrintScaling.None ? "/None" : "/AppDefault"); }
        }

        /// <summary>
        /// Gets or sets the paper handling option to use when printing the file from this application.
        /// </summary>
        public Duplex Duplex
        {
            get
            {
                switch (GetValue("Duplex"))
                {
                    case "/Simplex":
                        return Duplex.Simplex;
                    case "/DuplexFlipShortEdge":
                        return Duplex.DuplexFlipShortEdge;
                    case "/DuplexFlipLongEdge":
                        return Duplex.DuplexFlipLongEdge;
                    default:
                        return Duplex.Simplex;
                }
            }
            set
            {
                AddPdfVersion("1.7");
                string duplexStr;
                switch (value)
                {
                    case Duplex.Simplex:
                        duplexStr = "/Simplex";
                        break;
                    case Duplex.DuplexFlipShortEdge:
                        duplexStr = "/DuplexFlipShortEdge";
                        break;
                    case Duplex.DuplexFlipLongEdge:
                        duplexStr = "/DuplexFlipLongEdge";
                        break;
                    default:
                        duplexStr = string.Empty;
                        break;
                }
                SetValue("Duplex", duplexStr);
            }
        }

        /// <summary>
        /// Gets or sets a flag specifying whether to use PDF page size to select the input paper tray.
        /// </summary>
        public bool? PickTrayByPDFSize
        {
            get { return GetBooleanValue("PickTrayByPDFSize"); }
            set { SetBooleanValue("PickTrayByPDFSize", value);AddPdfVersion("1.7"); }
        }

        /// <summary>
        /// Gets or sets the default number of copies to be printed when the print dialog is opened for this file.
        /// </summary>
        public int NumCopies
        {
            get
            {
                int.TryParse(GetValue("NumCopies"), out var n);
                return n;
            }
            set
            {
                AddPdfVersion("1.7");
                SetValue("NumCopies", value.ToString());
            }
        }

        /// <summary>
        /// Gets or sets the page ranges to be selected by default when the print dialog is opened for this file,
        /// default value for this property is <see cref="String.Empty"/>.
        /// </summary>
        /// <remarks>
        /// <para>
        /// String property value convention from PDF specification as follows:
        /// If property value is <see cref="String.Empty"/>, the print dialog indicates a range that encompasses all pages in the document.
        /// Otherwise if the value can be separated by ','s and spaces any of which may be typed, with the following meanings:
        /// - N indicates individual pages to be printed: for example, 13 specifies page 13;
        /// - N-M indicates ranges of pages: 13-17 specifies pages 13, 14, 15, 16, and 17.
        /// </para>
        /// </remarks>
        public string PrintPageRange
        {
            get
            {
                var str = GetValue("PrintPageRange");
                if (string.IsNullOrEmpty(str))
                {
                    return str;
                }
                var pgs = str.TrimStart('[').TrimEnd(']').Split(' ');
                var convertStr = new StringBuilder();
                for (var i = 0; i < pgs.Length; i += 2)
                {
                    int.TryParse(pgs[i].Trim(), out var start);
                    int.TryParse(pgs[i + 1].Trim(), out var end);
                    start++;
                    end++;
                    if (start == end)
                    {
                        convertStr.AppendFormat("{0}, ", start);
                    }
                    else
                    {
                        convertStr.AppendFormat("{0}-{1}, ", start, end);
                    }
                }

                return convertStr.ToString().TrimEnd(',', ' ');
            }
            set
            {
                var str = value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                if (str == null || str.Length == 0)
                {
                    SetValue("PrintPageRange", string.Empty);
                    return;
                }

                AddPdfVersion("1.7");
                StringBuilder convertStr = new StringBuilder("[");
                for (var i = 0; i < str.Length; ++i)
                {
                    var v = str[i].Trim();
                    var pgs = v.Split(new[] { '-' }, StringSplitOptions.RemoveEmptyEntries);
                    int start, end;
                    if (pgs != null && pgs.Length == 2)
                    {
                        int.TryParse(pgs[0].Trim(), out start);
                        int.TryParse(pgs[1].Trim(), out end);
                    }
                    else
                    {
                        int.TryParse(v, out start);
                        end = start;
                    }
                    end--;
                    start--;

                    convertStr.AppendFormat("{0} {1}", start, end);
                    if (i < str.Length - 1)
                    {
                        convertStr.Append(' ');
                    }
                }
                convertStr.Append("]");

                SetValue("PrintPageRange", convertStr.ToString());
            }
        }
    }
}
