/*
 * Holds the document's list templates. ReadRtf fills it from both the \listtable and the
 * \listoverridetable destinations, merging each override into the template whose key matches it.
 * WriteRtf emits both destinations again. Before writing, NormalizeTemplates drops empty templates
 * and textual duplicates and gives each kept template a unique override key, list index and list
 * key, so the \listid in each \listoverride points at a \list written just before it.
 * FindTemplateById resolves a list reference by ListKey after reading.
 */
#pragma warning disable 1591

using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace C1.Word.Objects
{
    // Collection of the list content.
    public class RtfListTable : RtfCollection
    {
        #region constructor
        internal RtfListTable(RtfDocumentSection section)
            : base(section)
        {
            this.IsHybrid = true;
        }
        #endregion constructor

        #region properties
        public bool IsHybrid
        {
            get { return _isHybrid; }
            set { _isHybrid = value; }
        }
        #endregion properties

        #region operation

        /// <summary>
        /// Called right after a \listtable or \listoverridetable word and consumes tokens until the
        /// group holding it closes. The same loop handles both tables, so a \listoverride only
        /// updates templates that were read before it.
        /// </summary>
        internal override void ReadRtf(RtfReader rtf)
        {
            // Depth at entry; a closing group that takes the reader below it ends the table.
            int depth = rtf.Depth;
            while (rtf.ReadNextElement(true, false))
            {
                switch (rtf.CurrentElementType)
                {
                    case RtfTokenKind.ControlWord:
                        string name = rtf.CurrentControlWord;
                        if (name == "list")
                        {
                            RtfListTemplate list = new RtfListTemplate(this);
                            list.ReadRtf(rtf);
                            // A template with no index yet takes its number of levels as its
                            // index; NormalizeTemplates later moves it on if that index is already
                            // taken.
                            if (list.ListIndex < 0)
                                list.ListIndex = list.Count;
                            this.Add(list);
                        }
                        else if (name == "listoverride")
                        {
                            RtfListOverride listOverride = new RtfListOverride(this);
                            listOverride.ReadRtf(rtf);
                            // The override goes to the first template whose Id (its ListKey)
                            // equals the override's Id, and an override with no match is dropped.
                            // The template's ListKey is then replaced by the override's ListOrder,
                            // so later FindTemplateById lookups use that value.
                            foreach (RtfListTemplate list in this)
                            {
                                if (list.Id == listOverride.Id)
                                {
                                    list.IsOverrideStartAt = listOverride.IsOverrideStartAt;
                                    list.FormatLevelCount = listOverride.FormatLevelCount;
                                    list.ListKey = listOverride.ListOrder;
                                    break;
                                }
                            }
                        }
                        else if (name == "ftnsep")
                        {
                            RtfContent.SkipGroup(rtf);
                        }
                        else
                            RtfDocumentSection.SkipUnknown(rtf);
                        break;
                    case RtfTokenKind.ValuedControlWord:
                        RtfDocumentSection.SkipUnknown(rtf);
                        break;
                    case RtfTokenKind.Group:
                    case RtfTokenKind.IgnorableGroup:
                        GroupToken groupToken = (GroupToken)rtf.CurrentElement;
                        // A closing group below the entry depth is the brace ending this table;
                        // groups opened and closed by the inner readers stay at or above it, which
                        // the assert checks.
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
        /// Linear search by ListKey, the value copied from a matching \listoverride; returns null
        /// when nothing matches.
        /// </summary>
        internal RtfListTemplate FindTemplateById(int id)
        {
            foreach (RtfListTemplate list in this)
            {
                if (list.ListKey == id)
                    return list;
            }
            return null;
        }

        /// <summary>
        /// Returns the distinct non-empty templates in collection order and, through use, the same
        /// templates keyed by a unique override key in ascending order. A key starts at ListOrder
        /// and steps up past taken keys, e.g. two templates both with ListOrder 5 get 5 and 6.
        /// Preset indexes are bumped past clashes the same way; templates whose ListIndex is
        /// negative then get the smallest free index from 0, and those whose ListKey is not
        /// positive the smallest free key from 1.
        /// </summary>
        internal ICollection<RtfListTemplate> NormalizeTemplates(out SortedDictionary<int, RtfListTemplate> use)
        {
            Dictionary<string, int> map = new Dictionary<string, int>();
            List<RtfListTemplate> all = new List<RtfListTemplate>();
            Dictionary<int, int> idMap = new Dictionary<int, int>();
            Dictionary<int, int> tidMap = new Dictionary<int, int>();

            use = new SortedDictionary<int, RtfListTemplate>();

            foreach (RtfListTemplate l in this)
            {
                if (l.Entries.Count == 0)
                    continue;

                // Templates with equal string forms count as duplicates; only the first is kept,
                // and later ones are left out of both results.
                string lS = l.ToString();
                if (!map.ContainsKey(lS))
                {
                    map.Add(lS, use.Count);

                    int listId = l.ListOrder;
                    while (use.ContainsKey(listId))
                        listId++;

                    use.Add(listId, l);
                    if (l.ListIndex >= 0)
                    {
                        while (idMap.ContainsKey(l.ListIndex))
                            l.ListIndex++;
                        idMap.Add(l.ListIndex, listId);
                    }
                    // A positive key is reserved here so the second pass never hands it out again.
                    if (l.ListKey > 0)
                    {
                        if (!tidMap.ContainsKey(l.ListKey))
                            tidMap.Add(l.ListKey, listId);
                    }
                    all.Add(l);
                }
            }

            // Runs after every template has been seen, so free numbers are chosen only once all
            // preset ones are reserved; the sorted dictionary yields ascending key order.
            foreach (KeyValuePair<int, RtfListTemplate> kv in use)
            {
                int listId = kv.Value.ListIndex;
                if (listId < 0)
                {
                    listId = 0;
                    while (idMap.ContainsKey(listId))
                        listId++;
                    idMap.Add(listId, kv.Key);
                    kv.Value.ListIndex = listId;
                }
                int tlistId = kv.Value.ListKey;
                if (tlistId <= 0)
                {
                    tlistId = 1;
                    while (tidMap.ContainsKey(tlistId))
                        tlistId++;
                    tidMap.Add(tlistId, kv.Key);
                    kv.Value.ListKey = tlistId;
                }
            }
            return all;
        }

        /// <summary>
        /// Writes \listtable with each distinct template, then \listoverridetable with one
        /// \listoverride per template, in ascending override key order and numbered by \ls from 1.
        /// For example, with override keys 5 and 6, the template under 5 gets \ls1 and the one
        /// under 6 gets \ls2.
        /// </summary>
        internal override void WriteRtf(RtfWriter rtf)
        {
            int lc = 0;

            SortedDictionary<int, RtfListTemplate> use;
            // NormalizeTemplates renumbers ListIndex and ListKey on the templates themselves, so
            // writing changes their values.
            ICollection<RtfListTemplate> all = NormalizeTemplates(out use);
            
            rtf.WriteIgnorableGroupStart();
            rtf.WriteControlWord("listtable");

            foreach (RtfListTemplate l in all)
            {
                l.WriteRtf(rtf);
            }
            rtf.WriteGroupEnd();

            rtf.WriteIgnorableGroupStart();
            rtf.WriteControlWord("listoverridetable");

            // This runs in override key order, which can differ from the order of all, so the n-th
            // \ls is not always tied to the n-th \list.
            foreach (KeyValuePair<int, RtfListTemplate> kv in use)
            {
                RtfListTemplate l = kv.Value;

                rtf.WriteGroupStart();
                rtf.WriteControlWord("listoverride");
                // Id is the template's ListKey, the same value written as \listid inside its \list
                // group.
                rtf.WriteControlWordValue("listid", l.Id);
                rtf.WriteControlWordValue("listoverridecount", l.LevelCount);
                // The format count is written only when it is above zero; FormatLevelCount is
                // already clamped to 0..9.
                if (l.FormatLevelCount > 0)
                    rtf.WriteControlWordValue("listoverrideformat", l.FormatLevelCount);

                lc++;
                rtf.WriteControlWordValue("ls", lc);
                rtf.WriteGroupEnd();
            }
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

        /// <summary>
        /// Items are typed as IRtfList; assigning a value that is not an RtfObject throws
        /// InvalidCastException.
        /// </summary>
        public IRtfList this[int index]
        {
            get { return (IRtfList)base[index]; }
            set { base[index] = (RtfObject)value; }
        }

        public override RtfCollection Clone(RtfObject owner)
        {
            return null;
        }
        #endregion new Collection

        #region object override
        /// <summary>
        /// Rejects anything that is not an IRtfList with ArgumentException before the base checks
        /// run, which keeps the indexer's cast valid.
        /// </summary>
        internal override bool ValidateItem(RtfObject obj)
        {
            if (!(obj is IRtfList))
                throw new ArgumentException("Collection for only RTF list objects.");

            return base.ValidateItem(obj);
        }
        #endregion

        #region field
        private bool _isHybrid = false;
        #endregion field
    }
}
