/*
 * Inch-based frame with a bolted mount and plates on both sides. Its constructor sets fixed
 * offsets and clearances, and its width, length and height are constants that ignore
 * SketchBase.Mode, so the same inch values apply in every mode.
 */
using System.Runtime.CompilerServices;

internal sealed class SpecimenFrameD : FrameConfigLeaf
{
	public SpecimenFrameD()
	{
		base.MountType = ClampKind.Bolted;
		base.LabelSize = new Dimension(2.5f, DimensionUnit.IN);
		base.LabelOffset = new Dimension(1.5f, DimensionUnit.IN);
		base.LeftOffset = new Dimension(4.168f, DimensionUnit.IN);
		base.RightOffset = new Dimension(8f, DimensionUnit.IN);
		base.PlateMode = Anchor3.Both;
		base.DefaultOffset = new Dimension(3.7f, DimensionUnit.IN);
		base.BoltOffset = new Dimension(6.8f, DimensionUnit.IN);
		base.TopClearance = new Dimension(8f, DimensionUnit.IN);
		base.IsSimple = false;
	}

	internal override Dimension Width
	{
		get
		{
			return new Dimension(9.84375f, DimensionUnit.IN);
		}
	}

	internal override Dimension Length
	{
		get
		{
			return new Dimension(39.375f, DimensionUnit.IN);
		}
	}

	internal override Dimension Height
	{
		get
		{
			return new Dimension(9.875f, DimensionUnit.IN);
		}
	}
}
