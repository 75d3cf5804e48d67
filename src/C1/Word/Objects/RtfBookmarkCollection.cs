using System;
using System.IO;
using System.Collections.Generic;
using C1.Word;

namespace C1.Word.Objects
{
	#region Aml RtfElements

	#region RtfBookmarkCollection

	/// <summary>
	/// Specifies <see cref="RtfObject"/> bookmarks collection.
	/// </summary>
	public class RtfBookmarkCollection : System.Collections.IEnumerable
	{
		#region System.Collections.IEnumerable interface

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return _list.GetEnumerator();
		}
		#endregion System.Collections.IEnumerable interface

		#region Constructors

		internal RtfBookmarkCollection()
		{
			_list = new List<RtfBookmark>();
			_names = new Dictionary<string, int>();
		}

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Gets a number of elements in the collection.
		/// </summary>
		public int Count
		{
			get
			{
				return _list.Count;
			}
		}

		/// <summary>
		/// Gets <see cref="RtfBookmark"/> object at the specified index.
		/// </summary>
		public virtual RtfBookmark this[int index]
		{
			get
			{
				return _list[index];
			}
			set
			{
				if (_list[index] != value && _TryAdd(value))
				{ // Mark for new.
					_names.Remove(_list[index].Name);
					_names[value.Name] = index;
					_list[index] = value;
				}
			}
		}

		/// <summary>
		/// Gets <see cref="RtfBookmark"/> object by bookmark name. <b>Null</b> if bookmark not exist in collection.
		/// </summary>
		public virtual RtfBookmark this[string name]
		{
			get
			{
				if (_names.ContainsKey(name))
				{
					return _list[_names[name]];
				}
				return null;
			}
		}

		/// <summary>
		/// Gets the names of the bookmarks in the collection.
		/// </summary>
		public ICollection<string> Names
		{
			get
			{
				return _names.Keys;
			}
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Adds an <see cref="RtfBookmark"/> object to the end of the collection.
		/// </summary>
		/// <param name="obj"><see cref="RtfBookmark"/> to be added and the collection.</param>
		/// <returns>The position of the added item.</returns>
		public int Add(RtfBookmark obj)
		{
			if (!_TryAdd(obj))
			{
				return _names[obj.Name]; // Add normal if is bookmarkEnd and exist.
			}

			// Get index for add.
			int index = _list.Count;

			_list.Add(obj);
			_names[obj.Name] = index;

			return index;
		}

		/// <summary>
		/// Removes all elements from the collection.
		/// </summary>
		public void Clear()
		{
			_list.Clear();
			_names.Clear();
		}

		/// <summary>
		/// Checks whether the collection contains the specified <see cref="RtfBookmark"/>.
		/// </summary>
		/// <param name="obj">The <see cref="RtfBookmark"/> to check.</param>
		/// <returns>Value indicating whether the bookmark exists in the collection.</returns>
		public bool Contains(RtfBookmark obj)
		{
			return _list.Contains(obj);
		}

		/// <summary>
		/// Checks whether the collection contains bookmark with the specified name.
		/// </summary>
		/// <param name="name">The bookmark name to check.</param>
		/// <returns>Value indicating whether bookmark with the specified name exists in the collection.</returns>
		public bool Contains(string name)
		{
			return _names.ContainsKey(name);
		}

		/// <summary>
		/// Returns the index in the collection of the specified <see cref="RtfBookmark"/> object.
		/// </summary>
		/// <param name="obj">The <see cref="RtfBookmark"/> to locate in the collection.</param>
		/// <returns>The index of the specified <see cref="RtfBookmark"/> in the collection.</returns>
		public int IndexOf(RtfBookmark obj)
		{
			return _list.IndexOf(obj);
		}

		/// <summary>
		/// Returns the index in the collection of bookmark with the specified name.
		/// </summary>
		/// <param name="name">Name of the bookmark to locate in the collection.</param>
		/// <returns>The index of bookmark with the specified name in the collection or "-1" if bookmark not exist.</returns>
		public int IndexOf(string name)
		{
			if (_names.ContainsKey(name))
			{
				return _names[name];
			}
			return -1;
		}

		/// <summary>
		/// Inserts an element at a specified position.
		/// </summary>
		/// <param name="index">Position to insert <see cref="RtfBookmark"/>.</param>
		/// <param name="obj"><see cref="RtfBookmark"/> to be added in the collection.</param>
        public void Insert(int index, RtfBookmark obj)
        {
            if (_TryAdd(obj))
            {
                _list.Insert(index, obj);
                _Reindex();
            }
        }

        /// <summary>
		/// Removes the first occurrence of an element from the collection.
		/// </summary>
		/// <param name="obj"><see cref="RtfBookmark"/> object to remove from the collection.</param>
		public void Remove(RtfBookmark obj)
		{
			_names.Remove(obj.Name);
			_list.Remove(obj);
			_Reindex();
		}

		/// <summary>
		/// Removes element from the specified position.
		/// </summary>
		/// <param name="index">Index of the object to be removed.</param>
		public void RemoveAt(int index)
		{
			_names.Remove(_list[index].Name);
			_list.RemoveAt(index);
			_Reindex();
		}

		private void _Reindex()
		{
			_names.Clear();
			for (int i = 0; i < _list.Count; i++)
			{
				_names[_list[i].Name] = i;
			}
		}

		private bool _TryAdd(RtfBookmark bookmark)
		{
			if (bookmark is RtfBookmarkStart && _names.ContainsKey(bookmark.Name))
			{
				return false;
			}

			if (bookmark is RtfBookmarkEnd)
			{
				if (!_names.ContainsKey(bookmark.Name))
				{
					throw new FormatException("Try add end bookmark without start bookmark.");
				}
				else
				{
					int index = _names[bookmark.Name];
					RtfBookmarkStart bookmarkStartNull = (RtfBookmarkStart)_list[index];
					if (bookmarkStartNull.Pair != bookmark || bookmark.Pair != bookmarkStartNull)
					{ // Link the end to its start bookmark.
						if (bookmarkStartNull.Pair != null && bookmark.Pair != null)
						{
							throw new FormatException("Try add end bookmark some once.");
						}
						bookmarkStartNull.Pair = bookmark;
						bookmark.Pair = bookmarkStartNull;
					}
					return false;
				}
			}

			return true;
		}

		#endregion Methods

		#region Fields

		List<RtfBookmark> _list;
		Dictionary<string, int> _names;

		#endregion Fields
	}
	#endregion RtfBookmarkCollection


	#region RtfBookmark

	#region RtfBookmarkStart

	/// <summary>
	/// Specifies the start part of a bookmark.
	/// </summary>
	/// <seealso cref="RtfBookmark"/>
	public class RtfBookmarkStart : RtfBookmark
	{
		#region Constructors

		/// <summary>
		/// Makes a new instance of the RtfBookmarkStart class with a Name.
		/// </summary>
		public RtfBookmarkStart(string name) : base(name)
		{
		}

		internal RtfBookmarkStart(RtfObject own)
			: base(own)
		{ }

		#endregion Constructors

		#region Methods

		internal override void WriteRtf(RtfWriter w)
		{
			w.WriteIgnorableGroupStart();
			w.WriteControlWord("bkmkstart");
			w.WriteText(Name, true, false);
			w.WriteGroupEnd();
		}

		internal override void ReadXml(System.Xml.XmlReader x)
		{
		}

		internal override void WriteXml(System.Xml.XmlWriter x)
		{
			string wordMlUri = "http://schemas.microsoft.com/office/word/2003/wordml";
			int realNumer = 1 + Document.DocumentSection.Bookmarks.IndexOf(Name);

			x.WriteStartElement("aml", "annotation", "http://schemas.microsoft.com/aml/2001/core");
			x.WriteAttributeString("aml", "id", "http://schemas.microsoft.com/aml/2001/core", realNumer.ToString());
			x.WriteAttributeString("w", "type", wordMlUri, "Word.Bookmark.Start");
			x.WriteAttributeString("w", "name", wordMlUri, Name);
			x.WriteEndElement();

		}

		internal override void ReadText(TextReader w)
		{
		}

		internal override void WriteText(TextWriter w)
		{
		}

		#endregion Methods
	}

	#endregion RtfBookmarkStart

	#region RtfBookmarkEnd

	/// <summary>
	/// Specifies the end part of a bookmark.
	/// </summary>
	/// <seealso cref="RtfBookmark"/>
	public class RtfBookmarkEnd : RtfBookmark
	{
		#region Constructors

		/// <summary>
		/// Makes a new instance of the RtfBookmarkEnd class with a Name.
		/// </summary>
		public RtfBookmarkEnd(string name) : base(name)
		{
		}

		internal RtfBookmarkEnd(RtfObject own)
			: base(own)
		{ }

		#endregion Constructors

		#region Methods

		internal override void WriteRtf(RtfWriter w)
		{
			w.WriteIgnorableGroupStart();
			w.WriteControlWord("bkmkend");
			w.WriteText(Name, true, false);
			w.WriteGroupEnd();
		}

		internal override void ReadXml(System.Xml.XmlReader x)
		{
		}

		internal override void WriteXml(System.Xml.XmlWriter x)
		{
			string wordMlUri = "http://schemas.microsoft.com/office/word/2003/wordml";
			int realNumer = 1 + Document.DocumentSection.Bookmarks.IndexOf(Name);

			x.WriteStartElement("aml", "annotation", "http://schemas.microsoft.com/aml/2001/core");
			x.WriteAttributeString("aml", "id", "http://schemas.microsoft.com/aml/2001/core", realNumer.ToString());
			x.WriteAttributeString("w", "type", wordMlUri, "Word.Bookmark.End");
			x.WriteEndElement();

		}

		internal override void ReadText(TextReader w)
		{
		}

		internal override void WriteText(TextWriter w)
		{
		}


		#endregion Methods
	}

	#endregion RtfBookmarkEnd

	#endregion RtfBookmark
	#region RtfBreak

	/// <summary>
	/// Base class for break objects.
	/// </summary>
	public abstract class RtfBreak : RtfObject, IDocumentContent, IContent
	{
		#region Constructors

		internal RtfBreak()
		{
		}

		internal RtfBreak(RtfObject own) : base(own)
		{ }
		#endregion Constructors

	}
	#endregion RtfBreak
	#endregion Aml RtfElements
}
