using System;
using C1.Util;
using C1.Word;

namespace C1.Word.Objects
{
	/// <summary>
	/// Base class for the start and end parts of a bookmark.
	/// </summary>
	public abstract class RtfBookmark : RtfObject, IDocumentContent, IContent, IParagraphContent
	{
		#region Constructors

		internal RtfBookmark(string name)
		{
			_name = name;
		}

		internal RtfBookmark(RtfObject own)
			: base(own)
		{ }

		#endregion Constructors

		#region Properties

		/// <summary>
		/// Gets or sets the name of the bookmark.
		/// </summary>
		public string Name
		{
			get
			{
				return _name == null ? string.Empty : _name;
			}
			internal set
			{
				_name = value;
			}
		}

		/// <summary>
		/// Gets the reference to pair: <see cref="RtfBookmarkStart"/> for <see cref="RtfBookmarkEnd"/> and vice versa.
		/// </summary>
		public RtfBookmark Pair
		{
			get
			{
				return _pair;
			}
			internal set
			{
				_pair = value;
			}
		}

		/// <summary>
		/// Gets or sets depth in Object tree.
		/// </summary>
		internal int Depth
		{
			get { return _depth; }
			set { _depth = value; }
		}

		/// <summary>
		/// Gets value indicated all properties of object are the same default.
		/// </summary>
		public override bool IsEmpty
		{
			get
			{
				return (Name.Length == 0);
			}
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Read RTF element from reader.
		/// </summary>
		/// <param name="r">RTF reader.</param>
		internal override void ReadRtf(RtfReader r)
		{
			int currentDepth = r.Depth;
			while (r.ReadNextElement(false, false))
			{
				switch (r.CurrentElementType)
				{
					case RtfTokenKind.Text: /* text or escape char */
						if (r.CurrentText != "")
						{
							_name = r.CurrentText;
						}
						break;
					case RtfTokenKind.ControlWord: /* text keyword */
						RtfDocumentSection.SkipUnknown(r);
						break;
					case RtfTokenKind.ValuedControlWord: /* value keyword */
						RtfDocumentSection.SkipUnknown(r);
						break;
					case RtfTokenKind.Group: /* start {} group char */
					case RtfTokenKind.IgnorableGroup: /* start {}* group char */
						GroupToken groupBeginGroup = (GroupToken)r.CurrentElement;
						if (currentDepth > r.Depth && groupBeginGroup.Closed)
							return;
						break;
					case RtfTokenKind.NewLine:
					case RtfTokenKind.Semicolon:
						break;
					default:
						RtfDocumentSection.SkipUnknown(r);
						break;
				}
			}
		}

		#endregion Methods

		#region Fields

		string _name;
		RtfBookmark _pair;
		int _depth;

		#endregion Fields
	}
}
