/*
 * Frame whose constructor and dimensions branch on SketchBase.Mode. In Imperial mode it sets only
 * clearance, label size and right offset, then returns, leaving everything else at inherited
 * defaults. In other modes it sets a full millimetre set ending with a 2495 mm span.
 */
using System.Runtime.CompilerServices;

internal sealed class SpecimenFrameF : FrameConfigLeaf
{
	public SpecimenFrameF()
	{
		if (SketchBase.Mode == ComponentMode.Imperial)
		{
			base.ClearanceOffset = new Dimension(5.25f, DimensionUnit.IN);
			base.LabelSize = new Dimension(8f, DimensionUnit.IN);
			base.RightOffset = new Dimension(7.57f, DimensionUnit.IN);
			// Returning here keeps the millimetre assignments below from running in Imperial mode.
			return;
		}
		base.SupportDepth = new Dimension(120f, DimensionUnit.MM);
		base.SecondarySupport = new Dimension(100f, DimensionUnit.MM);
		base.DefaultOffset = new Dimension(185.5f, DimensionUnit.MM);
		base.BoltOffset = new Dimension(164.5f, DimensionUnit.MM);
		// The negative left offset of -10 mm is deliberate and also appears in SpecimenFrameH.
		base.LeftOffset = new Dimension(-10f, DimensionUnit.MM);
		base.RightOffset = new Dimension(198f, DimensionUnit.MM);
		base.PlateMode = Anchor3.Upper;
		base.FlangeWidth = new Dimension(150f, DimensionUnit.MM);
		base.ShelfWidth = new Dimension(90f, DimensionUnit.MM);
		base.ClearanceOffset = new Dimension(82f, DimensionUnit.MM);
		base.SpanLength = new Dimension(2495f, DimensionUnit.MM);
	}

	internal override Dimension Width
	{
		get
		{
			// Width and height match SpecimenFrameH in both modes; only the length differs.
			if (SketchBase.Mode == ComponentMode.Imperial)
			{
				return new Dimension(20.6875f, DimensionUnit.IN);
			}
			return new Dimension(526f, DimensionUnit.MM);
		}
	}

	internal override Dimension Length
	{
		get
		{
			if (SketchBase.Mode == ComponentMode.Imperial)
			{
				return new Dimension(67.625f, DimensionUnit.IN);
			}
			return new Dimension(1717f, DimensionUnit.MM);
		}
	}

	internal override Dimension Height
	{
		get
		{
			if (SketchBase.Mode == ComponentMode.Imperial)
			{
				return new Dimension(14f, DimensionUnit.IN);
			}
			return new Dimension(363f, DimensionUnit.MM);
		}
	}
}
