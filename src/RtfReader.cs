using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using C1.Word;

internal class RtfReader : RtfConverterBase
{
	private bool _ignoreReadKeywordWithValue;
	private Dictionary<int, object[]> _AmlSaveProperty;
	private BinaryReader _reader;
	private C1.Util.Font _currentFont;
	private bool _forceUnicode;
	private System.Drawing.Color _currentColor;
	private RtfToken _destination;

	public RtfReader(C1WordDocument document, Stream stream)
		: base(document)
	{
		_reader = new BinaryReader(stream, Encoding.ASCII);
		_AmlSaveProperty = new Dictionary<int, object[]>();
		SaveState();
	}

	public override void Dispose()
	{
		if (_reader != null)
		{
			_reader.Close();
			_reader = null;
		}
	}

	public bool IsFormatting
	{
		get
		{
			RtfTokenKind specialValue = CurrentElementType;
			switch (specialValue)
			{
				case RtfTokenKind.Text:
					if (this.CurrentText != "")
					{
						return true;
					}
					break;
				case RtfTokenKind.ControlWord:
					switch (this.CurrentControlWord)
					{
						case "strike":
						case "ulnone":
						case "chbrdr":
						case "ul":
						case "ulw":
						case "uld":
						case "sub":
						case "uldb":
						case "outl":
						case "super":
						case "b":
						case "i":
						case "v":
							return true;
					}
					break;
				case RtfTokenKind.ValuedControlWord:
					switch (this.CurrentControlWord)
					{
						case "strike":
						case "chbrdr":
						case "fs":
						case "up":
						case "dn":
						case "cf":
						case "lang":
						case "highlight":
						case "expnd":
						case "expndtw":
						case "b":
						case "f":
						case "i":
							return true;
					}
					break;
			}
			return false;
		}
	}

	public bool IsBlankText
	{
		get
		{
			if (CurrentElementType == RtfTokenKind.Text && this.CurrentText == "")
			{
				return true;
			}

			if (CurrentElementType == RtfTokenKind.NewLine)
			{
				return true;
			}

			return false;
		}
	}

	public bool IsContent
	{
		get
		{
			if (CurrentElementType == RtfTokenKind.Group || CurrentElementType == RtfTokenKind.IgnorableGroup)
			{
				return true;
			}

			return IsBlankText;
		}
	}

	public bool IsClosingGroup
	{
		get
		{
			if (CurrentElementType == RtfTokenKind.Group || CurrentElementType == RtfTokenKind.IgnorableGroup)
			{
				if (((GroupToken)CurrentElement).Closed) return true;
			}
			return false;
		}
	}

	internal int Position
	{
		get
		{
			return (int)_reader.BaseStream.Position;
		}
	}

	internal bool IsEndOfStream
	{
		get
		{
			return _reader.BaseStream.Position == _reader.BaseStream.Length;
		}
	}

	// True when the current control word is the first word of an ignorable group: it names its destination.
	internal bool IsDestination
	{
		get { return _destination != null && _destination == CurrentElement; }
	}

	internal System.Drawing.Color CurrentColor
	{
		get { return _currentColor; }
		set { _currentColor = value; }
	}

	internal C1.Util.Font CurrentFont
	{
		get { return (_currentFont != null) ? _currentFont : document.CurrentFont; }
		set { _currentFont = value; }
	}

	internal void ReadElementAt(int p)
	{
		_reader.BaseStream.Position = p;
		_ignoreReadKeywordWithValue = false;
		ReadNextElement(false, false);
	}

	internal void SaveState()
	{
		SaveStateAt(Depth);
	}

	internal void SaveStateAt(int depth)
	{
		if (!_AmlSaveProperty.ContainsKey(depth))
		{
			_AmlSaveProperty.Add(depth, new object[2]);
		}

		foreach (int key in _AmlSaveProperty.Keys)
		{
			if (key >= depth)
			{
				object[] rtfProperty = _AmlSaveProperty[key];
				rtfProperty[0] = document.CurrentCulture;
				rtfProperty[1] = document.CurrentFont;
			}
		}
	}

	internal void RestoreState(bool emptyApply = false)
	{
		RestoreStateAt(Depth, emptyApply);
	}

	internal void RestoreStateAt(int depth, bool emptyApply = false)
	{
		while (!_AmlSaveProperty.ContainsKey(depth))
		{
			depth--;
		}

		if (emptyApply == false)
		{
			object[] rtfProperty = _AmlSaveProperty[depth];
			document.CurrentCulture = (System.Globalization.CultureInfo)rtfProperty[0];
			document.SetFont((C1.Util.Font)rtfProperty[1], false);
		}

		SaveStateAt(depth + 1);
	}

	internal System.Globalization.CultureInfo GetCultureAt(int depth)
	{
		while (!_AmlSaveProperty.ContainsKey(depth))
		{
			depth--;
		}

		object[] rtfProperty = _AmlSaveProperty[depth];
		System.Globalization.CultureInfo culture = (System.Globalization.CultureInfo)rtfProperty[0];
		return culture;
	}

	internal C1.Util.Font GetFontAt(int depth)
	{
		while (!_AmlSaveProperty.ContainsKey(depth))
		{
			depth--;
		}

		object[] rtfProperty = _AmlSaveProperty[depth];
		C1.Util.Font saveTextFont = (C1.Util.Font)rtfProperty[1];
		return saveTextFont;
	}

	internal void SetFontUpTo(C1.Util.Font font, int depth)
	{
		foreach (int key in _AmlSaveProperty.Keys)
		{
			if (key <= depth)
			{
				_AmlSaveProperty[key][1] = font;
			}
		}
		_currentFont = font;
	}

	public void RepeatNextElement()
	{
		_ignoreReadKeywordWithValue = true;
	}

	public bool ReadNextElement(bool emptyApply = false, bool trimStartBreaks = false)
	{
		RtfToken element;

		do
		{
			element = ReadKeyword(emptyApply, trimStartBreaks);
			if (element == null) return false;
		}
		while (element.Kind == RtfTokenKind.NewLine);

		return true;
	}

	private char ReadNextChar()
	{
		long position = _reader.BaseStream.Position;
		C1WordDocument.Assert(_reader.BaseStream.Position < _reader.BaseStream.Length);
		char _char = _reader.ReadChar();
		_reader.BaseStream.Position = position;
		return _char;
	}

	internal char ReadChar()
	{
		C1WordDocument.Assert(_reader.BaseStream.Position < _reader.BaseStream.Length);
		return _reader.ReadChar();
	}

	internal byte[] ReadBytes(int size)
	{
		C1WordDocument.Assert(_reader.BaseStream.Position < _reader.BaseStream.Length);
		return _reader.ReadBytes(size);
	}

	private bool ReadNumber(int radix, out int value)
	{
		value = -1;
		long position = _reader.BaseStream.Position; // save position

		// number
		System.Text.StringBuilder sb = new System.Text.StringBuilder();
		while (true)
		{
			char c = ReadChar();
			if (c != '-' && !char.IsDigit(c))
			{
				if (radix > 0 && sb.Length < radix)
				{
					sb.Append(c);
					if (radix != sb.Length)
					{
						continue;
					}
					break;
				}

				if (sb.Length > 0)
				{
					_reader.BaseStream.Position--;
					break;
				}
				else
				{
					_reader.BaseStream.Position = position; // restore position
					return false;
				}
			}
			else if (c == '-' && sb.Length > 0)
			{
				_reader.BaseStream.Position--;
				break;
			}
			else
			{
				sb.Append(c);
				if (radix > 0 && radix == sb.Length) break;
			}
		}
		value = System.Convert.ToInt32(sb.ToString(), radix > 0 ? 16 : 10);
		return true;
	}

	private bool ReadKeywordText(string text)
	{
		long bytePosition = _reader.BaseStream.Position; // save position

		for (int i = 0; i < text.Length; i++)
		{
			if (ReadChar() != text[i])
			{
				_reader.BaseStream.Position = bytePosition; // restore position
				return false;
			}
		}
		return true;
	}

	private bool ReadBackslash(System.Text.StringBuilder sb)
	{
		bool highSurrogate = false;
		bool lowSurrogate = false;
		if (sb.Length > 0)
		{
			highSurrogate = char.IsHighSurrogate(sb[sb.Length - 1]);
			lowSurrogate = char.IsLowSurrogate(sb[sb.Length - 1]);
		}

		char _char = ReadChar();
		switch (_char)
		{
			// standard backslash char
			case '\\':
			case '{':
			case '}':
				sb.Append(_char);
				return true;
		}

		if (ReadKeywordText("tab"))
		{
			sb.Append('\t');
			return true;
		}
		if (ReadKeywordText("emdash"))
		{
			sb.Append('\u0097');
			return true;
		}
		if (ReadKeywordText("endash"))
		{
			sb.Append('\u0096');
			return true;
		}
		if (ReadKeywordText("bullet"))
		{
			sb.Append('\u0095');
			return true;
		}
		if (ReadKeywordText("lquote"))
		{
			sb.Append('\u0091');
			return true;
		}
		if (ReadKeywordText("rquote"))
		{
			sb.Append('\u0092');
			return true;
		}
		if (ReadKeywordText("ldblquote"))
		{
			sb.Append('\u0093');
			return true;
		}
		if (ReadKeywordText("rdblquote"))
		{
			sb.Append('\u0094');
			return true;
		}
		if (_char == '~')
		{
			while (true)
			{
				if (!ReadKeywordText(" "))
				{
					sb.Append('\u00A0');
					break;
				}
				else
				{
					sb.Append(' ');
				}
			}
			return true;
		}
		if (_char == '\'')
		{
			// hex
			System.Collections.Generic.List<byte> hex = new System.Collections.Generic.List<byte>();
			do
			{
				int value;
				if (!ReadNumber(2, out value))
				{
					return false;
				}
				hex.Add((byte)value);
			}
			while (ReadKeywordText("\\'"));

			if (_forceUnicode)
			{
				sb.Append(Encoding.Unicode.GetChars(hex.ToArray()));
			}
			else
			{
				char[] chars = GetEncoding().GetChars(hex.ToArray());
				if (!(highSurrogate || lowSurrogate))
				{
					sb.Append(chars);
				}
			}

			return true;
		}
		if (_char == 'u')
		{
			System.Text.StringBuilder szDecValue = new System.Text.StringBuilder();
			while (_reader.BaseStream.Position < _reader.BaseStream.Length)
			{
				_char = ReadChar();
				if (_char != '-' && !char.IsDigit(_char))
				{
					if (szDecValue.Length > 0)
						break;
					return false;
				}
				else
				{
					szDecValue.Append(_char);
				}
			}
			char value = (char)System.Convert.ToInt32(szDecValue.ToString(), 10);
			sb.Append(value);
			if (_char != ' ') _reader.BaseStream.Position--; // a space delimits '\uN', the fallback follows
			int fallback;
			if (!ReadKeywordText("?") && ReadKeywordText("\\'")) ReadNumber(2, out fallback);
			return true;
		}
		return false;
	}

	private RtfToken ReadKeyword(bool emptyApply = false, bool trimStartBreaks = false)
	{
		if (_ignoreReadKeywordWithValue)
		{
			_ignoreReadKeywordWithValue = false;
			return CurrentElement;
		}
		long nextKeyPosition = 0, start = _reader.BaseStream.Position;
		RtfToken elementPrevious = null;
		char keyLastChar;
		char keyChar = '\0';
		bool keyBackslash = false;
		StringBuilder valueText = new StringBuilder();
		StringBuilder valueKeyword = new StringBuilder();
		StringBuilder valueValue = new StringBuilder();
		bool valueKeywordTrim = false;
		RtfTokenKind specialValue = RtfTokenKind.None;

		_forceUnicode = false;
		while (_reader.BaseStream.Position < _reader.BaseStream.Length)
		{
			nextKeyPosition = _reader.BaseStream.Position;
			keyLastChar = keyChar;
			keyChar = ReadChar();
			if (keyChar == 0) return null;
			if (keyChar == '\n' || keyChar == '\r')
			{
				valueKeywordTrim = false;
				if (specialValue == RtfTokenKind.Text)
					continue;
				if (specialValue != RtfTokenKind.None)
					break;
				specialValue = RtfTokenKind.NewLine;
				if ((_reader.BaseStream.Position < _reader.BaseStream.Length) &&
					(ReadChar() == '\n')) ++nextKeyPosition;
				++nextKeyPosition;
				break;
			}

			C1WordDocument.Assert(keyChar >= ' ' || keyChar == '\t');
			if (keyChar == '\\')
			{
				long position = _reader.BaseStream.Position;
				if (specialValue == RtfTokenKind.None && ReadNextChar() == 'u' && ReadBackslash(valueText))
				{ // '\uN' and its fallback begin a text
					specialValue = RtfTokenKind.Text;
					continue;
				}
				_reader.BaseStream.Position = position;
				if (specialValue != RtfTokenKind.Text || !ReadBackslash(valueText))
				{
					valueKeywordTrim = false;
					if (specialValue != RtfTokenKind.None || keyBackslash)
						break;
					keyBackslash = true;
				}
			}
			else
			{
				if (keyChar == '{')
				{ // '{'
					valueKeywordTrim = false;
					if (specialValue != RtfTokenKind.None)
						break;
					while (Depth >= fontStack.Count)
					{
						colorStack.Push(CurrentColor);
						fontStack.Push(CurrentFont);
					}
					specialValue = RtfTokenKind.Group;
					char optionalChar = ReadChar();
					if (optionalChar == '\\')
					{
						if (ReadChar() == '*')
						{
							specialValue = RtfTokenKind.IgnorableGroup;
							nextKeyPosition += 2;
						}
					}
					++nextKeyPosition;
					break;
				}

				if (keyChar == '}')
				{ // '}'
					valueKeywordTrim = false;
					if (specialValue != RtfTokenKind.None)
						break;
					while (fontStack.Count > 0 &&
						Depth <= fontStack.Count)
					{
						CurrentColor = colorStack.Pop();
						CurrentFont = fontStack.Pop();
					}

					C1WordDocument.Assert(CurrentElement != null);
					RtfToken element = elementStack.Peek();
					if (!(element is GroupToken))
					{
						element = elementStack.Pop();
						if (elementStack.Count > 0)
							element = elementStack.Peek();
					}
					GroupToken container = element as GroupToken;
					if (container != null)
					{
						if (container.Closed)
						{
							elementStack.Pop();
							if (elementStack.Count > 0)
								element = elementStack.Peek();
						}
						GroupToken groupElement = element as GroupToken;
						if (groupElement != null)
						{
							groupElement.Closed = true;
						}
						return element;
					}
					C1WordDocument.Assert(Depth == 0);
				}

				if (keyChar == ' ')
				{ // ' '
					if (valueKeywordTrim)
					{
						valueKeywordTrim = false;
					}
					else if (specialValue == RtfTokenKind.Text)
					{
						valueText.Append(keyChar);
					}
					else
					{
						if (specialValue != RtfTokenKind.None)
						{ // a control word's delimiter space is its own
							++nextKeyPosition;
							break;
						}
						specialValue = RtfTokenKind.Text;
						if (trimStartBreaks)
							valueText.Append(keyChar);
					}
				}
				else if (keyChar == ';' && valueText.Length == 0)
				{
					if (specialValue != RtfTokenKind.None)
						break;
					specialValue = RtfTokenKind.Semicolon;
					++nextKeyPosition;
					break;
				}
				else if (keyChar == '~' & keyBackslash && keyLastChar == '\\')
				{ // '~'
					specialValue = RtfTokenKind.Text;
					valueText.Append('\u00A0');
				}
				else if (keyChar == '\'' & keyBackslash && keyLastChar == '\\')
				{ // '\'' (hex)
					specialValue = RtfTokenKind.Text;
					_reader.BaseStream.Position -= 2;
				}
				else if (char.IsDigit(keyChar) && valueKeyword.Length > 0 &&
					specialValue != RtfTokenKind.Text)
				{
					if (specialValue == RtfTokenKind.UnicodeSkipCount)
					{
						if (keyChar == '2') // '\uc2' have two chars '\u'
						{
							specialValue = RtfTokenKind.Text;
							_forceUnicode = true;
							continue;
						}
						specialValue = RtfTokenKind.ValuedControlWord;
					}
					else if (specialValue == RtfTokenKind.ControlWord)
					{
						specialValue = RtfTokenKind.ValuedControlWord;
					}
					if (valueKeyword[valueKeyword.Length - 1] == '-')
					{
						valueKeyword.Remove(valueKeyword.Length - 1, 1);
						valueValue.Append('-');
					}
					valueValue.Append(keyChar);
				}
				else
				{
					if (valueValue.Length != 0)
					{
						break;
					}

					if (specialValue == RtfTokenKind.None)
					{
						if (keyBackslash)
						{
							specialValue = RtfTokenKind.ControlWord;
						}
						else
						{
							specialValue = RtfTokenKind.Text;
						}
					}

					if (specialValue == RtfTokenKind.ControlWord)
					{
						valueKeyword.Append(keyChar);
						if (Char.IsLetter(ReadNextChar()) == false)
						{
							switch (valueKeyword.ToString())
							{
								case "uc":
									specialValue = RtfTokenKind.UnicodeSkipCount;
									break;
								case "tab":
									valueText.Append('\t');
									break;
								case "emdash":
									valueText.Append('\u0097');
									break;
								case "endash":
									valueText.Append('\u0096');
									break;
								case "bullet":
									valueText.Append('\u0095');
									break;
								case "lquote":
									valueText.Append('\u0091');
									break;
								case "rquote":
									valueText.Append('\u0092');
									break;
								case "ldblquote":
									valueText.Append('\u0093');
									break;
								case "rdblquote":
									valueText.Append('\u0094');
									break;
							}
							if (valueText.Length > 0)
							{
								specialValue = RtfTokenKind.Text;
								valueKeywordTrim = true;
							}
						}
					}
					else
					{
						valueText.Append(keyChar);
					}
				}
			}
		}

		if (elementStack.Count > 0)
		{
			RtfToken element = elementStack.Peek();
			GroupToken container = element as GroupToken;
			if (container != null && container.Closed)
			{
				elementStack.Pop();
				RestoreState(emptyApply);
			}
			else if (!(element is GroupToken))
			{
				elementStack.Pop();
			}
		}

		switch (specialValue)
		{
			case RtfTokenKind.NewLine:
				elementPrevious = new NewLineToken();
				break;
			case RtfTokenKind.Semicolon:
				elementPrevious = new SemicolonToken();
				break;
			case RtfTokenKind.Group:
				elementPrevious = new GroupToken(nextKeyPosition);
				break;
			case RtfTokenKind.IgnorableGroup:
				elementPrevious = new IgnorableGroupToken(nextKeyPosition);
				break;
			case RtfTokenKind.ControlWord:
				elementPrevious = new ControlWordToken(valueKeyword.ToString());
				break;
			case RtfTokenKind.ValuedControlWord:
				elementPrevious = new ValuedControlWordToken(valueKeyword.ToString(), System.Convert.ToInt32(valueValue.ToString(), 10));
				break;
			case RtfTokenKind.Text:
				elementPrevious = new TextToken(valueText.ToString());
				break;
			case RtfTokenKind.None:
			default:
				return null;
		}

		if (_reader.BaseStream.Position < _reader.BaseStream.Length)
		{
			_reader.BaseStream.Position = nextKeyPosition; // restore position
		}

		IgnorableGroupToken group = elementStack.Count > 0 ? elementStack.Peek() as IgnorableGroupToken : null;
		_destination = group != null && !group.Closed && group.Offset == start ? elementPrevious : null;
		elementPrevious.Position = elementStack.Count;
		elementStack.Push(elementPrevious);
		return elementPrevious;
	}
}
