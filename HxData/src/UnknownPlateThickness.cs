/*
 * Always-valid placeholder plate thickness with id -1 and thickness -1.0, shown as StringTable
 * text, equal to any instance or a boxed int -1.
 */
using HxData.Model;

internal sealed class UnknownPlateThickness : PlateThickness, IValidatable
{
	public bool IsValid => true;

	public UnknownPlateThickness()
	{
		base.plateThicknessId = -1;
		base.thickness = -1.0;
	}

	public override bool Equals(object obj)
	{
		return obj is UnknownPlateThickness || object.Equals(obj, -1);
	}

	public override string ToString()
	{
		return StringTable.tne(12361);
	}
}
