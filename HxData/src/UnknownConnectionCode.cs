/*
 * Always-valid placeholder connection code using -1 for code and id, equal to any instance of
 * itself or a boxed int -1.
 */
using HxData.Model;

internal sealed class UnknownConnectionCode : ConnectionCode, IValidatable
{
	public bool IsValid => true;

	public UnknownConnectionCode()
	{
		base.code = -1;
		base.label = StringTable.tne(12361);
		base.codeId = -1;
	}

	public override bool Equals(object obj)
	{
		return obj is UnknownConnectionCode || object.Equals(obj, -1);
	}
}
