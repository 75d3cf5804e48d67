/*
 * Reads one listoverride entry of the RTF list override table. It stores the id of the list
 * template it refers to, its ls number, the two override counts and whether the start value is
 * overridden. ReadRtf maps each control word onto a property and returns when the entry's group
 * closes, with unknown words passed to SkipUnknown. WriteRtf emits nothing for this type, and its
 * XML output is an empty annotation element.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;

namespace C1.Word.Objects
{
    /// <summary>
    /// Represents a list override object that is used in <see cref="RtfListTable"/>.
    /// </summary>
    /// <seealso cref="RtfListTable"/>
    public class RtfListOverride : RtfObject
    {
        /// <summary>
        /// Raw counts as read; the getters clamp them to the range 0 to 9.
        /// </summary>
        private int _levelCount;
        private int _formatLevelCount;
        private int _id;
        private int _order;
        /// <summary>
        /// Set only by the listoverridestartat word and never cleared while reading.
        /// </summary>
        private bool _isStartAt;

        internal RtfListOverride(RtfListTable owner)
            : base(owner)
        {
            Init();
        }

        private void Init()
        {

        }

        /// <summary>
        /// Specifies ID of associated <see cref="RtfListTemplate"/>.
        /// </summary>
        public int Id
        {
            get { return _id; }
            internal set { _id = value; }
        }

        /// <summary>
        /// Gets or sets the number of <see cref="RtfListLevel"/> override counts.
        /// </summary>
        /// <value>The number of <see cref="RtfListLevel"/> override counts.</value>
        /// <seealso cref="RtfListLevel"/>
        public int LevelCount
        {
            get 
            {
                // Clamped when read, not when set: a stored 12 reads as 9, and -3 reads as 0.
                return Math.Max(0, Math.Min(_levelCount, 9));
            }
            set { _levelCount = value; }
        }

        /// <summary>
        /// Gets or sets the number of <see cref="RtfListLevel"/> have a format level.
        /// </summary>
        /// <value>The number of <see cref="RtfListLevel"/> have a format level.</value>
        /// <seealso cref="RtfListLevel"/>
        public int FormatLevelCount
        {
            get 
            {
                // Same clamp as LevelCount.
                return Math.Max(0, Math.Min(_formatLevelCount, 9));
            } 
            set { _formatLevelCount = value; }
        }

        /// <summary>
        /// Specifies order of the associated <see cref="RtfListTemplate"/>.
        /// </summary>
        public int ListOrder
        {
            get { return _order; }
            set { _order = value; }
        }

        /// <summary>
        /// Specifies whether to override starting level 0 value.
        /// </summary>
        public bool IsOverrideStartAt
        {
            get { return _isStartAt; }
            set { _isStartAt = value; }
        }

        /// <summary>
        /// Stops when a closed group token appears below the depth on entry; a word seen twice
        /// leaves its last value.
        /// </summary>
        internal override void ReadRtf(RtfReader parser)
        {
            int level = parser.Depth;
            while (parser.ReadNextElement(false, false))
            {
                switch (parser.CurrentElementType)
                {
                    case RtfTokenKind.ControlWord:

                        // This word carries no value, so it is matched among plain control words.
                        if (parser.CurrentControlWord == "listoverridestartat")
                        {
                            IsOverrideStartAt = true;
                        }
                        else
                        {
                            RtfDocumentSection.SkipUnknown(parser);
                        }
                        break;

                    case RtfTokenKind.ValuedControlWord:

                        ValuedControlWordToken cw = (ValuedControlWordToken) parser.CurrentElement;
                        switch (parser.CurrentControlWord)
                        {
                            case "listid":
                                Id = cw.Value;
                                break;

                            case "listoverridecount":
                                LevelCount = cw.Value;
                                break;

                            // Stored as ListOrder; RtfListText writes the same ls word to point a
                            // paragraph at a list.
                            case "ls":
                                ListOrder = cw.Value;
                                break;

                            case "listoverrideformat":
                                FormatLevelCount = cw.Value;
                                break;

                            default:

                                RtfDocumentSection.SkipUnknown(parser);
                                break;
                        }
                        break;

                    case RtfTokenKind.Group:

                        GroupToken newGroupStart = (GroupToken) parser.CurrentElement;
                        // End of the override group: a closed group below the starting depth.
                        if (level > parser.Depth && newGroupStart.Closed)
                        {
                            return;
                        }
                        C1WordDocument.Assert(level <= parser.Depth);
                        break;

                    case RtfTokenKind.IgnorableGroup:

                        GroupToken newGroupEnd = (GroupToken) parser.CurrentElement;
                        if (level > parser.Depth && newGroupEnd.Closed)
                        {
                            return;
                        }
                        C1WordDocument.Assert(level <= parser.Depth);
                        break;

                    case RtfTokenKind.NewLine:
                        break;

                    case RtfTokenKind.Text:
                        break;

                    default:
                        RtfDocumentSection.SkipUnknown(parser);
                        break;
                }
            }
        }

        internal override void WriteRtf(RtfWriter writer)
        {
           
        }

        internal override void ReadXml(XmlReader reader)
        {
            
        }

        internal override void WriteXml(XmlWriter writer)
        {
            const string wordMLNamespace = "http://schemas.microsoft.com/office/word/2003/wordml";
            writer.WriteStartElement("aml", "annotation", wordMLNamespace);
            writer.WriteEndElement();
        }

        internal override void ReadText(TextReader reader)
        {
            
        }

        internal override void WriteText(TextWriter writer)
        {
            
        }

        internal override void Reset()
        {
            // Init sets nothing, so after Reset the values read earlier remain.
            base.Reset();
            Init();
        }
    }
}
