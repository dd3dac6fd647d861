/*
 * Inch-based frame with a bolted mount, plates on both sides and automatic layout turned off.
 * Neither its constructor nor its constant width, length and height read SketchBase.Mode, so the
 * same inch values hold in every mode.
 */
using System.Runtime.CompilerServices;

internal sealed class SpecimenFrameE : FrameConfigLeaf
{
	public SpecimenFrameE()
	{
		base.MountType = ClampKind.Bolted;
		base.LabelSize = new Dimension(4f, DimensionUnit.IN);
		base.LabelOffset = new Dimension(1.5f, DimensionUnit.IN);
		base.LeftOffset = new Dimension(5.5f, DimensionUnit.IN);
		base.RightOffset = new Dimension(11f, DimensionUnit.IN);
		base.PlateMode = Anchor3.Both;
		base.IsAutoLayout = false;
		base.DefaultOffset = new Dimension(5f, DimensionUnit.IN);
		base.BoltOffset = new Dimension(6.7f, DimensionUnit.IN);
		base.TopClearance = new Dimension(6f, DimensionUnit.IN);
		base.IsSimple = false;
	}

	internal override Dimension Width
	{
		get
		{
			return new Dimension(14.1875f, DimensionUnit.IN);
		}
	}

	internal override Dimension Length
	{
		get
		{
			return new Dimension(58.25f, DimensionUnit.IN);
		}
	}

	internal override Dimension Height
	{
		get
		{
			return new Dimension(14.25f, DimensionUnit.IN);
		}
	}
}
