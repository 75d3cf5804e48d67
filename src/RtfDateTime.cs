using System;
using System.Xml;

using C1.Word;
using C1.Word.Objects;

#region RtfDateTime
/// <summary>
/// Represents date time in RTF.
/// </summary>
internal class RtfDateTime : RtfObject
{
	private DateTime _dt;

	/// <summary>
	/// Creates new instance of RtfDateTime object.
	/// </summary>
	/// <param name="dt">Source DateTime value.</param>
	public RtfDateTime(DateTime dt)
	{
		_dt = dt;
	}
	/// <summary>
	/// Creates new empty instance of RtfDateTime object.
	/// </summary>
	internal RtfDateTime()
	{
	}
	/// <summary>
	/// Object's value.
	/// </summary>
	public DateTime Timestamp	{ get { return _dt; } }
	#region Parse RTF
	internal override void ReadRtf(RtfReader parser)
	{
		int year=-1, month=-1, day=-1, hour=0, minute=0, second=0;

		while (parser.ReadNextElement(false, false))
		{
			switch (parser.CurrentElementType)
			{
				case RtfTokenKind.ValuedControlWord:
				{
					ValuedControlWordToken carg = (ValuedControlWordToken)parser.CurrentElement;
					switch(parser.CurrentControlWord)
					{
						case "yr":
							year = carg.Value;
							break;
						case "mo":
							month = carg.Value;
							break;
						case "dy":
							day = carg.Value;
							break;
						case "hr":
							hour = carg.Value;
							break;
						case "min":
							minute = carg.Value;
							break;
						case "sec":
							second = carg.Value;
							break;
					}
				}
					break;
				case RtfTokenKind.Group:
					C1WordDocument.Assert(((GroupToken)parser.CurrentElement).Closed && year > 0 && month > 0 && day > 0);
					_dt = new DateTime(year, month, day, hour, minute, second);
					return;
				default:
					C1WordDocument.Assert(false);
					break;
			}
		} 
	}
	#endregion

	#region RTF
	internal override void WriteRtf(RtfWriter writer)
	{
	    DateTime dt = Timestamp;
		writer.WriteControlWordValue("yr", dt.Year);
		writer.WriteControlWordValue("mo", dt.Month);
		writer.WriteControlWordValue("dy", dt.Day);
		writer.WriteControlWordValue("hr", dt.Hour);
		writer.WriteControlWordValue("min", dt.Minute);
	}
	#endregion

	#region Parse OpenXml
	internal override void ReadXml(XmlReader xr)
	{
		if (!xr.Read())
			return;

		C1WordDocument.AssertXml(xr.NodeType == XmlNodeType.Text);
		_dt = DateTime.Parse(xr.Value, System.Globalization.CultureInfo.InvariantCulture);
	}

	internal override void WriteXml(XmlWriter xw)
	{
		DateTime dt = Timestamp.ToUniversalTime();
		string str = dt.ToString("u").Replace(' ', 'T');
		xw.WriteString(str);
	}
	#endregion

	#region Parse Txt
	internal override void ReadText(System.IO.TextReader pp)
	{
	}
	internal override void WriteText(System.IO.TextWriter ss)
	{
	}
	#endregion

	#region Operators
	/// <summary>
	/// Converting from RtfDateTime object to System.DateTime object.
	/// </summary>
	/// <param name="dt">Rtf date-time object.</param>
	/// <returns>System DateTime object.</returns>
	public static implicit operator DateTime (RtfDateTime dt)
	{
		return dt.Timestamp;
	}
	#endregion
}
#endregion
