/*
 * Event arguments carrying one string, Value, which is empty rather than null by default.
 */
using System;

public class TextEventArgs : EventArgs
{
	public string Value = string.Empty;

	public TextEventArgs()
	{
	}

	public TextEventArgs(string value)
	{
		this.Value = value;
	}

	static TextEventArgs()
	{
		CachedAssemblyResolver.RegisterResolver();
	}
}
