/*
 * Holds one RTF list definition as an ordered collection of RtfListLevel objects plus its
 * numbering properties. ReadRtf fills it from a \list group inside the list table. RtfListTable
 * then merges override data into it and renumbers ListIndex and ListKey, and WriteRtf writes the
 * \list group back. A negative ListIndex or ListKey means not yet assigned; Init sets both that
 * way, and the list table's normalization replaces them.
 */
#pragma warning disable 1591

using System;
using System.IO;
using System.Xml;

namespace C1.Word.Objects
{
    // Collection of the list levels.
    public class RtfListTemplate : RtfCollection, IRtfList
    {
        #region constructor
        internal RtfListTemplate(RtfListTable ownerCollection)
            : base(ownerCollection)
        {
            this.Init();
        }

        /// <summary>
        /// The -1 values are the unassigned markers that RtfListTable tests for (a negative index,
        /// a key not above zero).
        /// </summary>
        private void Init()
        {
            this.ListIndex = -1;
            this.ListKey = -1;
        }
        #endregion constructor

        #region properties
        /// <summary>
        /// Id is the ListKey, so it changes when an override or normalization renumbers the list.
        /// </summary>
        public int Id
        {
            get { return this.ListKey; }
        }
        public int TemplateId
        {
            get { return this._templateId; }
            internal set { this._templateId = value; }
        }
        /// <summary>
        /// Stored as given but read clamped to 0..9, e.g. 12 reads as 9 and -3 as 0; 0 is what
        /// \listhybrid sets.
        /// </summary>
        public int LevelCount
        {
            get { return Math.Max(0, Math.Min(this._levelCount, 9)); }
            set { this._levelCount = value; }
        }
        internal int ListIndex
        {
            get { return this._listIndex; }
            set { this._listIndex = value; }
        }
        internal int ListKey
        {
            get { return this._listKey; }
            set { this._listKey = value; }
        }
        /// <summary>
        /// Same clamp as LevelCount; the value comes from a matching \listoverride.
        /// </summary>
        internal int FormatLevelCount
        {
            get { return Math.Max(0, Math.Min(this._overrideFormat, 9)); }
            set { this._overrideFormat = value; }
        }
        /// <summary>
        /// Falls back to ListKey when no positive order is stored, and to 0 while the key is still
        /// negative, e.g. order 0 with key 7 reads 7.
        /// </summary>
        public int ListOrder
        {
            get
            {
                if (this._listOrder <= 0)
                    return (this.ListKey < 0) ? 0 : this.ListKey;
                return this._listOrder;
            }
            set { this._listOrder = value; }
        }
        internal bool IsOverrideStartAt
        {
            get { return this._overrideStartAt; }
            set { this._overrideStartAt = value; }
        }
        internal RtfListType ListType
        {
            get { return this._listType; }
            set { this._listType = value; }
        }
        #endregion properties

        #region operation

        /// <summary>
        /// Reads the body of a \list group until the brace closing it. Each \listlevel becomes a
        /// child level in reading order, and the list's name group is skipped.
        /// </summary>
        internal override void ReadRtf(RtfReader rtf)
        {
            int depth = rtf.Depth;
            while (rtf.ReadNextElement(false, false))
            {
                switch (rtf.CurrentElementType)
                {
                    case RtfTokenKind.ControlWord:
                        string name = rtf.CurrentControlWord;
                        if (name == "listlevel")
                        {
                            RtfListLevel listLevel = new RtfListLevel(this);
                            listLevel.ReadRtf(rtf);

                            this.Add(listLevel);
                        }
                        else if (name == "listhybrid")
                        {
                            // Hybrid lists carry no fixed level count; 0 makes WriteRtf emit
                            // \listhybrid again.
                            LevelCount = 0;
                        }
                        else if (name == "listname")
                        {
                            RtfContent.SkipGroup(rtf);
                        }
                        else
                            RtfDocumentSection.SkipUnknown(rtf);
                        break;
                    case RtfTokenKind.ValuedControlWord:
                        int number = ((ValuedControlWordToken)rtf.CurrentElement).Value;
                        switch (rtf.CurrentControlWord)
                        {
                            case "listid":
                                this.ListKey = number;
                                break;
                            case "listtemplateid":
                                this.TemplateId = number;
                                break;
                            case "listsimple":
                                // The raw value is stored; the LevelCount getter clamps it when
                                // read.
                                this.LevelCount = number;
                                break;
                            default:
                                RtfDocumentSection.SkipUnknown(rtf);
                                break;
                        }
                        break;
                    case RtfTokenKind.Group:
                    case RtfTokenKind.IgnorableGroup:
                        GroupToken groupToken = (GroupToken)rtf.CurrentElement;
                        // Depth check as in RtfListTable.ReadRtf: only a closing group below the
                        // entry depth ends this list.
                        if (depth > rtf.Depth && groupToken.Closed)
                            return;
                        C1WordDocument.Assert(depth <= rtf.Depth);
                        break;
                    case RtfTokenKind.NewLine:
                    case RtfTokenKind.Text:
                        break;
                    default:
                        RtfDocumentSection.SkipUnknown(rtf);
                        break;
                }
            }
        }

        /// <summary>
        /// Emits the \list group with its template ID, level count word, levels and \listid.
        /// \listsimple is written only for a level count of 1 to 8, while 0 and 9 both give
        /// \listhybrid. The \listid follows the levels and is left out when Id is 0; normalization
        /// assigns keys from 1, so a normalized list has one.
        /// </summary>
        internal override void WriteRtf(RtfWriter rtf)
        {
            rtf.WriteGroupStart();
            rtf.WriteControlWord("list");
            rtf.WriteControlWordValue("listtemplateid", this.TemplateId);

            if (this.LevelCount > 0 && this.LevelCount < 9)
                rtf.WriteControlWordValue("listsimple", this.LevelCount);
            else
                rtf.WriteControlWord("listhybrid");
            foreach (RtfListLevel level in this)
                level.WriteRtf(rtf);

            if (this.Id != 0)
                rtf.WriteControlWordValue("listid", this.Id);

            rtf.WriteGroupEnd();
        }

        internal override void ReadXml(XmlReader reader)
        {
        }

        internal override void WriteXml(XmlWriter writer)
        {
        }

        internal override void ReadText(TextReader reader)
        {
        }

        internal override void WriteText(TextWriter writer)
        {
        }
        #endregion operation

        #region new Collection
        public RtfListLevel this[int index]
        {
            get { return (RtfListLevel)base[index]; }
            set { base[index] = value; }
        }

        /// <summary>
        /// Makes a copy owned by another list table and throws FormatException for any other owner.
        /// Key, template ID and the raw level count and order are copied, and each level is cloned.
        /// ListIndex stays -1 from the constructor, and the override flags, format count and list
        /// type keep their defaults.
        /// </summary>
        public override RtfCollection Clone(RtfObject owner)
        {
            if (!(owner is RtfListTable))
                throw new FormatException("The owner is Word/RTF list table only.");

            RtfListTemplate list = new RtfListTemplate((RtfListTable)owner);
            list.ListKey = this.ListKey;
            list.TemplateId = this.TemplateId;
            list._levelCount = this._levelCount;
            list._listOrder = this._listOrder;

            for (int i = 0; i < this.Count; i++)
            {
                RtfListLevel level = (RtfListLevel)this[i].Clone();
                list.Add(level);
            }
            return list;
        }
        #endregion new Collection

        #region object override
        /// <summary>
        /// Only RtfListLevel items are accepted and anything else throws ArgumentException, which
        /// keeps the indexer's cast valid.
        /// </summary>
        internal override bool ValidateItem(RtfObject obj)
        {
            if (!(obj is RtfListLevel))
                throw new ArgumentException("Collection for only RtfFont objects.");

            return base.ValidateItem(obj);
        }

        /// <summary>
        /// After the base reset, Init puts ListIndex and ListKey back to the unassigned -1.
        /// </summary>
        internal override void Reset()
        {
            base.Reset();
            Init();
        }
        #endregion

        #region field
        /// <summary>
        /// Raw values; LevelCount and FormatLevelCount clamp this field and _overrideFormat to 0..9
        /// on read.
        /// </summary>
        private int _levelCount;

        private int _overrideFormat;

        private int _listOrder;

        private int _templateId;

        private int _listIndex;

        private int _listKey;

        private bool _overrideStartAt;

        private RtfListType _listType;
        #endregion field
    }
}
