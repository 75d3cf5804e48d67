using System;
using System.Collections;
using System.Collections.Generic;

namespace C1.Word.Objects
{
    /// <summary>
    /// Represents a collection of <see cref="RtfObject"/> .
    /// </summary>
    public abstract class RtfCollection : RtfObject, IEnumerable
    {
        internal RtfObject lastItem;
        private readonly List<RtfObject> _list = new List<RtfObject>();
        public abstract RtfCollection Clone(RtfObject owner);
        internal RtfCollection(RtfObject parent) : base(parent) { }

        #region Properties

        /// <summary>
        /// Gets count of elements in collection.
        /// </summary>
        public int Count { get { return _list.Count; } }
        /// <summary>
        /// Gets or sets element of collection by index.
        /// </summary>
        /// <param name="index">Index of element.</param>
        /// <returns>Element.</returns>
        public virtual RtfObject this[int index]
        {
            get
            {
                RtfObject result = _list[index];
                if (result != null)
                    lastItem = result;
                return result;
            }
            set
            {
                RtfObject saveElem = _list[index];
                if (saveElem != null)
                    lastItem = saveElem;
                if (saveElem != value)
                {
                    if (ValidateItem(value))
                    {
                        _list[index] = value;
                        lastItem = value;
                    }
                }
            }
        }
        
        internal List<RtfObject> Entries
        {
            get { return _list; }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Adds an element to the end of the collection.
        /// </summary>
        /// <param name="obj">Element.</param>
        public void Add(RtfObject obj)
        {
            if (ValidateItem(obj))
            {
                RtfInnerContent list = obj as RtfInnerContent;
                if (list != null)
                    foreach (RtfObject elem in list)
                        AddItem(elem);
                else
                    AddItem(obj);
            }
        }

        private void AddItem(RtfObject elem)
        {
            _list.Add(elem);
            OnItemAdded(elem);
            lastItem = elem;
        }

        /// <summary>
        /// Removes all elements from the collection.
        /// </summary>
        public virtual void Clear()
        {
            _list.Clear();
            lastItem = null;
        }

        /// <summary>
        /// Determins whether an element is in the collection.
        /// </summary>
        /// <param name="obj">Element.</param>
        /// <returns>True if the value is contained in the collection.</returns>
        public bool Contains(RtfObject obj)
        {
            return _list.Contains(obj);
        }

        /// <summary>
        /// Gets first index of element in collection.
        /// </summary>
        /// <param name="obj">Element.</param>
        /// <returns>Index of element.</returns>
        public int IndexOf(RtfObject obj)
        {
            return _list.IndexOf(obj);
        }

        /// <summary>
        /// Insert an element to the collection.
        /// </summary>
        /// <param name="index">Index.</param>
        /// <param name="obj">Element.</param>
        public void Insert(int index, RtfObject obj)
        {
            if (ValidateItem(obj))
            {
                _list.Insert(index, obj);
                OnItemAdded(obj);
                lastItem = obj;
            }
        }

        /// <summary>
        /// Removes an element from the collection.
        /// </summary>
        /// <param name="obj">Element.</param>
        public void Remove(RtfObject obj)
        {
            _list.Remove(obj);
            OnItemRemoved(obj);
        }

        /// <summary>
        /// Removes an element from the collecion by index.
        /// </summary>
        /// <param name="index">Index.</param>
        public void RemoveAt(int index)
        {
            RtfObject elem = this[index];
            _list.RemoveAt(index);
            OnItemRemoved(elem);
        }

        /// <summary>
        /// Iterates through collection.
        /// </summary>
        /// <returns>Enumerator.</returns>
        public IEnumerator GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        #endregion
        #region Internal methods

        /// <summary>
        /// Gets whether is empty.
        /// </summary>
        public override bool IsEmpty
        {
            get { return _list.Count == 0; }
        }

        internal virtual bool ValidateItem(RtfObject item)
        {
            if (item == null)
                throw new ArgumentException("Need real RTF object.");

            if (!(item is RtfSection) && item.Owner != this)
                item.Owner = this;

            return true;
        }

        internal virtual void OnItemAdded(RtfObject item)
        {
        }

        internal virtual void OnItemRemoved(RtfObject item)
        {
        }

        internal override void Reset()
        {
            base.Reset();
            Clear();
        }

        internal override void RegisterColors(C1WordDocument doc)
        {
            foreach (RtfObject obj in _list)
            {
                obj.RegisterColors(doc);
                RtfBookmark bookmark = obj as RtfBookmark;
                if(bookmark != null)
                    doc.DocumentSection.Bookmarks.Add(bookmark);
            }
        }

        #endregion
    }
}
