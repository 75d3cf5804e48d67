/*
 * Tokens model pieces of an RTF stream: each subclass reports its kind and writes itself back as
 * RTF text through ToString. Position stays -1 until a caller sets it. A group token writes an
 * opening or a closing brace depending on Closed. A valued control word writes its name followed
 * by its integer parameter.
 */
using System;

internal abstract class RtfToken
{
	private int _position;

	public abstract RtfTokenKind Kind { get; }

	public RtfToken()
	{
		// Stays -1 until a caller assigns Position.
		_position = -1;
	}

	internal int Position
	{
		get { return _position; }
		set { _position = value; }
	}
}

internal class NewLineToken : RtfToken
{
	public NewLineToken()
		: base()
	{ }
	public override RtfTokenKind Kind
	{
		get { return RtfTokenKind.NewLine; }
	}

	public override string ToString()
	{
		return Environment.NewLine;
	}
}

internal class SemicolonToken : RtfToken
{
	public SemicolonToken()
		: base()
	{ }
	public override RtfTokenKind Kind
	{
		get { return RtfTokenKind.Semicolon; }
	}

	public override string ToString()
	{
		return ";";
	}
}

internal class GroupToken : RtfToken
{
	private long _level;
	private bool _closed;

	public GroupToken(long level)
	{
		_level = level;
		_closed = false;
	}

	/// <summary>
	/// Returns the level passed to the constructor unchanged.
	/// </summary>
	internal long Offset
	{
		get { return _level; }
	}

	internal bool Closed
	{
		get { return _closed; }
		set { _closed = value; }
	}

	public override RtfTokenKind Kind
	{
		get { return RtfTokenKind.Group; }
	}

	public override string ToString()
	{
		// One instance writes "{" until Closed is set to true, then writes "}".
		if (!_closed)
		{
			return "{";
		}
		return "}";
	}
}

internal class IgnorableGroupToken : GroupToken
{
	public IgnorableGroupToken(long group)
		: base(group)
	{ }

	public override RtfTokenKind Kind
	{
		get { return RtfTokenKind.IgnorableGroup; }
	}

	public override string ToString()
	{
		if (!Closed)
		{
			// The opening form is the brace, the \* marker and a trailing backslash.
			return "{\\*\\";
		}
		else
		{
			return "}";
		}
	}
}

internal abstract class ValueToken : RtfToken
{
	public ValueToken()
		: base()
	{ }

	public object Value
	{
		get
		{
			// Reached only through a ValueToken reference. It returns the boxed int for a valued
			// control word, the text for a TextToken and null for anything else, including a plain
			// ControlWordToken. The derived types hide it with their own typed Value.
			ValuedControlWordToken p = this as ValuedControlWordToken;
			if (p != null)
			{
				return p.Value;
			}
			else
			{
				TextToken t = this as TextToken;
				if (t != null)
					return t.Value;
			}
			return null;
		}
	}
}

internal class TextToken : ValueToken
{
	private string _text;

	public TextToken(string text)
	{
		_text = text;
	}

	public new string Value
	{
		get { return _text; }
	}

	public override RtfTokenKind Kind
	{
		get { return RtfTokenKind.Text; }
	}

	public override string ToString()
	{
		return _text;
	}
}

internal class ControlWordToken : ValueToken
{
	private string _val;

	public ControlWordToken(string name)
	{
		_val = name;
	}

	public new string Value
	{
		get { return _val; }
	}

	public override RtfTokenKind Kind
	{
		get { return RtfTokenKind.ControlWord; }
	}

	public override string ToString()
	{
		return _val;
	}
}

internal class ValuedControlWordToken : ControlWordToken
{
	private int _parameter;

	public ValuedControlWordToken(string name, int parameter)
		: base(name)
	{
		_parameter = parameter;
	}

	public new int Value
	{
		get { return _parameter; }
	}

	public override RtfTokenKind Kind
	{
		get { return RtfTokenKind.ValuedControlWord; }
	}

	public override string ToString()
	{
		// Name "fs" with parameter 24 gives "fs24". No backslash is added.
		return base.Value.ToString() + _parameter.ToString();
	}
}
