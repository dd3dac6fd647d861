/*
 * Always-valid placeholder metal material with code and id -1, equal to itself or a boxed int -1.
 */
using HxData.Model;

internal sealed class UnknownMetalMaterial : MetalMatlCode, IValidatable
{
	public bool IsValid => true;

	public UnknownMetalMaterial()
	{
		base.code = -1;
		base.defaultLabel = StringTable.tne(12361);
		base.codeId = -1;
	}

	/// <summary>
	/// The flag is never read; this overload differs only by leaving the label empty.
	/// </summary>
	public UnknownMetalMaterial(bool useNullValues)
	{
		base.code = -1;
		base.defaultLabel = string.Empty;
		base.codeId = -1;
	}

	public override bool Equals(object obj)
	{
		return obj is UnknownMetalMaterial || object.Equals(obj, -1);
	}
}
