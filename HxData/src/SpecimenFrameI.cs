/*
 * Frame that sets a single value at construction: a 4.875 in clearance offset in Imperial mode, or
 * a 1790 mm span otherwise. It reports the same 15 in or 380 mm width as SpecimenFrameG and
 * SpecimenFrameJ, with its own length and height.
 */
using System.Runtime.CompilerServices;

internal sealed class SpecimenFrameI : FrameConfigLeaf
{
	public SpecimenFrameI()
	{
		if (SketchBase.Mode == ComponentMode.Imperial)
		{
			base.ClearanceOffset = new Dimension(4.875f, DimensionUnit.IN);
			return;
		}
		base.SpanLength = new Dimension(1790f, DimensionUnit.MM);
	}

	internal override Dimension Width
	{
		get
		{
			if (SketchBase.Mode == ComponentMode.Imperial)
			{
				return new Dimension(15f, DimensionUnit.IN);
			}
			return new Dimension(380f, DimensionUnit.MM);
		}
	}

	internal override Dimension Length
	{
		get
		{
			if (SketchBase.Mode == ComponentMode.Imperial)
			{
				return new Dimension(41.4375f, DimensionUnit.IN);
			}
			return new Dimension(1053f, DimensionUnit.MM);
		}
	}

	internal override Dimension Height
	{
		get
		{
			if (SketchBase.Mode == ComponentMode.Imperial)
			{
				return new Dimension(13.3125f, DimensionUnit.IN);
			}
			return new Dimension(367f, DimensionUnit.MM);
		}
	}
}
