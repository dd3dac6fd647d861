/*
 * Always-valid placeholder nominal size with id -1 and StringTable text, equal to any instance or
 * a boxed int -1.
 */
using HxData.Model;

internal sealed class UnknownNominalSize : NominalSize, IValidatable
{
	public bool IsValid => true;

	public UnknownNominalSize()
	{
		base.nominalSize = StringTable.tne(12361);
		base.nominalSizeId = -1;
	}

	public override bool Equals(object obj)
	{
		return obj is UnknownNominalSize || object.Equals(obj, -1);
	}
}
