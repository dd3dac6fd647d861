/*
 * Frame with no constructor settings. In Imperial mode, each frame change copies the owner frame's
 * height into SpanLength before the base handler runs. Its width, length and height return inch or
 * millimetre constants depending on the mode.
 */
using System.Runtime.CompilerServices;

internal sealed class SpecimenFrameJ : FrameConfigLeaf
{
	protected override void OnFrameChanged()
	{
		if (SketchBase.Mode == ComponentMode.Imperial)
		{
			base.SpanLength = base.OwnerFrame.Height.Copy();
		}
		base.OnFrameChanged();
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
				return new Dimension(59.1875f, DimensionUnit.IN);
			}
			return new Dimension(1503f, DimensionUnit.MM);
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
			return new Dimension(369.5f, DimensionUnit.MM);
		}
	}
}
