/*
 * Frame that sets a single value at construction: a 5 in clearance offset in Imperial mode, or a
 * 3211.5 mm span otherwise. Everything else comes from inherited defaults. Its width, length and
 * height return inch or millimetre constants using the same mode test.
 */
using System.Runtime.CompilerServices;

internal sealed class SpecimenFrameG : FrameConfigLeaf
{
	public SpecimenFrameG()
	{
		if (SketchBase.Mode == ComponentMode.Imperial)
		{
			base.ClearanceOffset = new Dimension(5f, DimensionUnit.IN);
			return;
		}
		base.SpanLength = new Dimension(3211.5f, DimensionUnit.MM);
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
				return new Dimension(97.375f, DimensionUnit.IN);
			}
			return new Dimension(2473f, DimensionUnit.MM);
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
			return new Dimension(368.5f, DimensionUnit.MM);
		}
	}
}
