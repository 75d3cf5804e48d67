using System;
using C1.Util;
using C1.Word;

internal class RtfException : Exception
{
	public object Payload;

	public RtfException(string message, object payload)
		: base(message)
	{
		this.Payload = payload;
	}
}
