/*
 * Serializes document content as RTF bytes. RtfWriter turns each write call into a token and
 * passes it through WriteElement, which tracks open groups on the element stack it shares with
 * RtfConverterBase. WriteGroupEnd closes the innermost open group by feeding that same token back
 * in, which writes the closing brace. Text goes through _WriteText, which escapes reserved,
 * control and non-ASCII characters. For bytes above 127 it asks the base class for the current
 * character set and maps that set to an Encoding.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using C1.Word;
using System.Collections.Generic;

/// <summary>
/// Shared state for RTF conversion: the element stack whose top is the last token written, a
/// character set override, and the mapping from GDI character sets to .NET encodings.
/// </summary>
internal abstract class RtfConverterBase : IDisposable
{
	protected Stack<C1.Util.Font> fontStack;
	protected Stack<Color> colorStack;
	/// <summary>
	/// Holds the open groups from outermost to innermost and, on top, at most one other token (the
	/// most recent). WriteElement pops that top before pushing unless it is an open group.
	/// </summary>
	protected Stack<RtfToken> elementStack;
	protected C1WordDocument document;
	/// <summary>
	/// Character set override. Zero or negative means none, and GetCharSet then derives a set from
	/// the current font.
	/// </summary>
	protected int charSet;

	public abstract void Dispose();

	public RtfConverterBase(C1WordDocument document)
	{
		this.document = document;
		elementStack = new Stack<RtfToken>();
		colorStack = new Stack<Color>();
		fontStack = new Stack<C1.Util.Font>();
	}

	/// <summary>
	/// Reads any non-positive stored value as 0, which GetCharSet treats as not set.
	/// </summary>
	public int CharSet
	{
		get
		{
			if (charSet <= 0)
			{
				return 0;
			}
			return charSet;
		}
		set
		{
			charSet = value;
		}
	}

	#region Properties

	/// <summary>
	/// Uses the position recorded on the top token. WriteElement sets that position to the stack
	/// count at push time when the token arrives with -1. With an empty stack, or a top token still
	/// at -1, it falls back to the stack count.
	/// </summary>
	public int Depth
	{
		get
		{
			if (CurrentElement != null && CurrentElement.Position != -1)
				return CurrentElement.Position;
			else
				return elementStack.Count;
		}
	}

	public RtfToken CurrentElement
	{
		get
		{
			return elementStack.Count > 0 ? elementStack.Peek() : null;
		}
	}

	public RtfTokenKind CurrentElementType
	{
		get
		{
			return CurrentElement != null ? CurrentElement.Kind : RtfTokenKind.None;
		}
	}

	public string CurrentControlWord
	{
		get
		{
			return (CurrentElement is ControlWordToken) ? ((ControlWordToken)CurrentElement).Value : "";
		}
	}

	/// <summary>
	/// Returns the string of a text token, the number of a valued control word as decimal text, and
	/// an empty string for any other token or an empty stack.
	/// </summary>
	public string CurrentText
	{
		get
		{
			return (CurrentElement is TextToken) ? ((TextToken)CurrentElement).Value :
				(CurrentElement is ValuedControlWordToken) ? ((ValuedControlWordToken)CurrentElement).Value.ToString() : "";
		}
	}

	public C1WordDocument Document
	{
		get
		{
			return document;
		}
	}
	#endregion Properties

	#region Methods

	public bool ShouldSkip(int num)
	{
		return false;
	}

	/// <summary>
	/// Uses the CharSet override when positive; otherwise returns the GdiCharSet of the document's
	/// current font. When this converter is an RtfReader, its own current font is used instead.
	/// That font is also applied to the document and the reader saves its state, so in that case
	/// the call has side effects.
	/// </summary>
	public int GetCharSet()
	{
		int charSet = CharSet;
		if (charSet == 0)
		{
			C1.Util.Font saveTextFont = document.CurrentFont;
			RtfReader rtfReaderThis = this as RtfReader;
			if (rtfReaderThis != null)
			{
				saveTextFont = rtfReaderThis.CurrentFont;
				document.SetFont(saveTextFont, false);
				rtfReaderThis.SaveState();
			}
			charSet = saveTextFont.GdiCharSet;
		}
		return charSet;
	}

	/// <summary>
	/// Get encoding for current page.
	/// </summary>
	public Encoding GetEncoding()
	{
		return GetEncodingForCharSet(GetCharSet(), document.CurrentCulture);
	}

	/// <summary>
	/// Get encoding.
	/// </summary>
	/// <param name="number">Identifier of encoding.</param>
	/// <returns>Encoding.</returns>
	public Encoding GetEncodingFor(int number)
	{
		return GetEncodingForCharSet(number, document.CurrentCulture);
	}

	/// <summary>
	/// Get encoding.
	/// </summary>
	/// <param name="number">Identifier of encoding.</param>
	/// <param name="culture">CultureInfo for calculate encoding.</param>
	/// <returns>Encoding.</returns>
	public static Encoding GetEncodingForCharSet(int number, CultureInfo culture)
	{
		// Maps a GDI character set to its code page.
		try
		{
			// Any number not listed, such as 0, resolves through the ANSI code page of the given
			// culture.
			switch (number)
			{
				// Begin asian.
				case 128:
					return System.Text.Encoding.GetEncoding(932); // JIS.
				case 129:
					return System.Text.Encoding.GetEncoding(949); // Hangul.
				case 130:
					return System.Text.Encoding.GetEncoding(1361); // Johab.
				case 134:
					return System.Text.Encoding.GetEncoding(936); // GB 2312.
				case 136:
					return System.Text.Encoding.GetEncoding(950); // Big5.
				case 161:
					return System.Text.Encoding.GetEncoding(1253); // GREEK.
				case 162:
					return System.Text.Encoding.GetEncoding(1254); // TURKISH.
				case 163:
					return System.Text.Encoding.GetEncoding(1258); // VIETNAMESE.
				case 177:
					return System.Text.Encoding.GetEncoding(1255); // HEBREW.
				case 178:
					return System.Text.Encoding.GetEncoding(1256); // ARABIC.
				case 186:
					return System.Text.Encoding.GetEncoding(1257); // Baltic.
				case 204:
					return System.Text.Encoding.GetEncoding(1251); // russian.
				case 222:
					return System.Text.Encoding.GetEncoding(874); // Thai.
				case 238:
					return System.Text.Encoding.GetEncoding(1250); // Eastern european.
				default:
					return System.Text.Encoding.GetEncoding(culture.TextInfo.ANSICodePage);
			}
		}
		catch // Code page not available.
		{
			// Encoding.GetEncoding throws when a code page can't be provided. The five double-byte
			// Asian sets then fall back to UTF-16 and every other number to UTF-8, so the method
			// returns an encoding rather than throwing.
			switch (number)
			{
				case 128:
				case 129:
				case 130:
				case 134:
				case 136:
					return System.Text.Encoding.GetEncoding("utf-16");
				default:
					return System.Text.Encoding.UTF8;
			}

		}
	}
	#endregion Methods
}

/// <summary>
/// Writes RTF through a BinaryWriter over the caller's stream. Each public Write method wraps its
/// argument in a token and routes it through WriteElement.
/// </summary>
internal class RtfWriter : RtfConverterBase
{
	private BinaryWriter _writer;
	/// <summary>
	/// When true, Dispose closes the writer and with it the stream; when false, the stream stays
	/// open for the caller.
	/// </summary>
	private bool _disposeStream;

	public RtfWriter(C1WordDocument document, Stream stream)
		: this(document, stream, true)
	{
	}

	public RtfWriter(C1WordDocument document, Stream stream, bool disposeStream)
		: base(document)
	{
		// With ASCII encoding each char written is one byte, so WriteElement and _WriteText pass
		// only characters up to 127 and escape the rest.
		_writer = new BinaryWriter(stream, System.Text.Encoding.ASCII);
		_disposeStream = disposeStream;
	}

	/// <summary>
	/// Nulls the writer so repeated calls do nothing; any write after this fails on the null
	/// writer.
	/// </summary>
	public override void Dispose()
	{
		if (_writer != null)
		{
			if (_disposeStream)
			{
				_writer.Close();
			}
			_writer = null;
		}
	}

	public void WriteGroupStart()
	{
		WriteElement(new GroupToken(_writer.BaseStream.Position), true, false);
	}

	public void WriteIgnorableGroupStart()
	{
		WriteElement(new IgnorableGroupToken(_writer.BaseStream.Position), true, false);
	}

	public void WriteGroupEnd()
	{
		// Stack.ToArray lists the top first, so the loop finds the innermost group still open and
		// skips closed groups above it. If no group is open, nothing is written.
		object[] objects = elementStack.ToArray();

		for (int i = 0; i < objects.Length; i++)
		{
			object oArray = objects[i];
			RtfToken element = (RtfToken)oArray;
			if (element is GroupToken && !((GroupToken)element).Closed)
			{
				// Passing the same token back lets WriteElement match it against the stack top,
				// mark it closed and write the brace.
				WriteElement(element, true, false);
				return;
			}
		}
	}

	public void WriteNewLine()
	{
		WriteElement(new NewLineToken(), true, false);
	}

	public void WriteSemicolon()
	{
		WriteElement(new SemicolonToken(), true, false);
	}

	public void WriteControlWord(string text)
	{
		WriteElement(new ControlWordToken(text), true, false);
	}

	public void WriteControlWordValue(string text, byte value)
	{
		WriteElement(new ValuedControlWordToken(text, value), true, false);
	}

	public void WriteControlWordValue(string text, short value)
	{
		WriteElement(new ValuedControlWordToken(text, value), true, false);
	}

	public void WriteControlWordValue(string text, int value)
	{
		WriteElement(new ValuedControlWordToken(text, value), true, false);
	}

	public void WriteControlWordValue(string text, float value)
	{
		// Scales by 20 and rounds, so 12.5 is written as the number 250 after the word.
		WriteElement(new ValuedControlWordToken(text, (int)System.Math.Round((double)(20f * value))), true, false);
	}

	public void WriteControlWordValue(string text, double value)
	{
		WriteElement(new ValuedControlWordToken(text, (int)System.Math.Round((double)(20.0 * value))), true, false);
	}

	public void WriteEmptyText()
	{
		WriteText("", true, false);
	}

	public void WriteText(string text, bool convertUnicode = true, bool trimEmpty = false)
	{
		WriteElement(new TextToken(text), convertUnicode, trimEmpty);
	}

	public void WriteBinary(byte[] data)
	{
		// The empty text token writes no characters but emits the separating space after a
		// preceding control word, so the raw bytes don't run into its name or number.
		WriteText("", true, false);
		// Raw bytes bypass escaping and the element stack, where the empty text token stays on
		// top.
		_writer.Write(data, 0, data.Length);
	}

	/// <summary>
	/// Pushes the token and writes its RTF form. A GroupToken equal to the stack top after the pop
	/// is a group end: it is marked closed and only a closing brace is written. Text goes to
	/// _WriteText; every other kind is written character by character and must be ASCII.
	/// </summary>
	public void WriteElement(RtfToken element, bool convertUnicode = true, bool trimEmpty = false)
	{
		// An empty word would leave a lone backslash that escapes whatever follows it.
		if (element is ControlWordToken && ((ControlWordToken)element).Value.Length == 0)
			return;
		RtfToken previousElement = null;
		if (elementStack.Count > 0)
		{
			previousElement = elementStack.Peek();
			// Only an open group stays beneath the new token; text, control words and closed
			// groups are discarded here.
			if (!(previousElement is GroupToken) || ((GroupToken)previousElement).Closed)
			{
				elementStack.Pop();
			}
			if (elementStack.Count > 0 && element is GroupToken && element.Equals(elementStack.Peek()))
			{
				((GroupToken)element).Closed = true;
				_writer.Write('}');
				return;
			}
		}

		// A token without a position (-1) takes the current depth. One arriving with a position
		// equal to the stack count is rejected.
		if (element.Position == -1)
		{
			element.Position = elementStack.Count;
		}
		else if (element.Position == elementStack.Count)
		{
			throw new System.ArgumentException("Incorrect depth of the RTF Element.");
		}
		elementStack.Push(element);

		StringBuilder sb = new StringBuilder();
		RtfTokenKind specialValue = element.Kind;
		switch (specialValue)
		{
			case RtfTokenKind.NewLine:
				sb.Append(Environment.NewLine);
				break;
			case RtfTokenKind.Semicolon:
				sb.Append(';');
				break;
			case RtfTokenKind.Group:
				sb.Append('{');
				break;
			case RtfTokenKind.IgnorableGroup:
				sb.Append("{\\*");
				break;
			case RtfTokenKind.ControlWord:
				sb.Append('\\').Append(((ControlWordToken)element).Value);
				break;
			case RtfTokenKind.ValuedControlWord:
				sb.Append('\\').Append(((ControlWordToken)element).Value);
				sb.Append(((ValuedControlWordToken)element).Value.ToString());
				break;
			case RtfTokenKind.Text:
				// Text after a control word needs a delimiting space so its first character isn't
				// read as part of the word or its number. After a brace or more text none is
				// needed; an empty stack still gets the space.
				if (!(previousElement is GroupToken || previousElement is TextToken))
				{
					_writer.Write((byte)' ');
				}
				_WriteText(((TextToken)element).Value, convertUnicode, trimEmpty);
				return;
			case RtfTokenKind.None:
			default:
				throw new System.ArgumentException("Unknown RTF element.");
		}
		for (int i = 0; i < sb.Length; i++)
		{
			char c = sb[i];
			// The ASCII encoding would not keep such a character, so a non-ASCII control word is
			// refused.
			if (c > 127)
			{
				throw new System.ArgumentException(string.Format("Bad RTF element: {0}.", sb.ToString()));
			}
			_writer.Write(c);
		}
	}

	/// <summary>
	/// hackCP rewrites tabs and newlines. trimEmpty sends ASCII characters that no earlier branch
	/// handles through the hex escape path, and it enables the private-use mapping below.
	/// </summary>
	private void _WriteText(string text, bool hackCP, bool trimEmpty = false)
	{
		foreach (char value in text.ToCharArray())
		{
			// specific reserved char
			switch (value)
			{
				// The three reserved characters get a backslash prefix. On the plain path the
				// final branch then writes the character itself, giving an escaped brace or
				// backslash.
				case '\\':
				case '{':
				case '}':
					_writer.Write('\\');
					break;
			}
			if (hackCP && value == '\t')
			{
				_writer.Write('\\');
				_writer.Write("tab".ToCharArray());
				_writer.Write(' ');
			}
			else if (hackCP && value == '\n')
			{
				// With hackCP, a newline becomes this fixed hex escape instead of a raw line
				// break.
				_writer.Write('\\');
				_writer.Write("'b6".ToCharArray());
			}
			else if (value < ' ')
			{
				// Other control characters become a two-digit lowercase hex escape, e.g. carriage
				// return (13) becomes \'0d.
				_writer.Write('\\');
				_writer.Write('\'');
				_writer.Write(((int)value).ToString("x2").ToCharArray());
			}
			else if (value == '\u0097')
			{
				// Code points U+0091 to U+0097 become named symbol words, each ended by a space.
				_writer.Write('\\');
				_writer.Write("emdash".ToCharArray());
				_writer.Write(' ');
			}
			else if (value == '\u0096')
			{
				_writer.Write('\\');
				_writer.Write("endash".ToCharArray());
				_writer.Write(' ');
			}
			else if (value == '\u0095')
			{
				_writer.Write('\\');
				_writer.Write("bullet".ToCharArray());
				_writer.Write(' ');
			}
			else if (value == '\u0091')
			{
				_writer.Write('\\');
				_writer.Write("lquote".ToCharArray());
				_writer.Write(' ');
			}
			else if (value == '\u0092')
			{
				_writer.Write('\\');
				_writer.Write("rquote".ToCharArray());
				_writer.Write(' ');
			}
			else if (value == '\u0093')
			{
				_writer.Write('\\');
				_writer.Write("ldblquote".ToCharArray());
				_writer.Write(' ');
			}
			else if (value == '\u0094')
			{
				_writer.Write('\\');
				_writer.Write("rdblquote".ToCharArray());
				_writer.Write(' ');
			}
			else if (trimEmpty || value > 127)
			{
				if (value <= 255)
				{
					// Sets 0 and 1 write the low byte directly, so U+00E9 becomes \'e9. Other sets
					// encode the character with the matching code page and escape each resulting
					// byte, which can be two for a double-byte set.
					int cp = base.GetCharSet();
					if (cp <= 1)
					{
						_writer.Write('\\');
						_writer.Write('\'');
						_writer.Write(((byte)value).ToString("x2").ToCharArray());
					}
					else
					{
						byte[] d = GetEncodingFor(cp).GetBytes(new char[] { value });
						for (int i = 0; i < d.Length; i++)
						{
							_writer.Write('\\');
							_writer.Write('\'');
							_writer.Write(d[i].ToString("x2").ToCharArray());
						}
					}
				}
				else
				{
					// Under trimEmpty, U+F001 to U+F0EF are written as their offset from U+F000,
					// so U+F041 becomes \'41.
					if (trimEmpty && value > 0xF000 && (value - 0xF000) < 240)
					{
						_writer.Write('\\');
						_writer.Write('\'');
						_writer.Write(((byte)(value - 0xF000)).ToString("x2").ToCharArray());
					}
					else
					{
						_writer.Write('\\');
						_writer.Write('u');
						_writer.Write(((short)value).ToString().ToCharArray());
						_writer.Write(' ');
						_writer.Write('?');
					}
				}
			}
			else
			{
				// Only ASCII reaches this point, written as one byte.
				_writer.Write(value);
			}
		}
	}
}
