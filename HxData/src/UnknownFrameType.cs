/*
 * Always-valid placeholder frame type that hashes to -1, shows a StringTable text, and equals any
 * instance or a boxed int -1.
 */
using IxdeTec;

internal sealed class UnknownFrameType : FrameType, IValidatable
{
	public bool IsValid => true;

	public UnknownFrameType()
	{
	}

	public override int GetHashCode()
	{
		return -1;
	}

	public override bool Equals(object obj)
	{
		return obj is UnknownFrameType || object.Equals(obj, -1);
	}

	public override string ToString()
	{
		return StringTable.tne(12361);
	}
}
