/*
 * Frame whose settings split on SketchBase.Mode. Imperial mode sets clearance, guide gap and a
 * single bolt, then returns. Other modes get a full millimetre set with a 430 mm inward link and a
 * 3145 mm span. Width and height equal SpecimenFrameF's. Its longer length, deeper support, wider
 * flange and the link set it apart.
 */
using System.Runtime.CompilerServices;

internal sealed class SpecimenFrameH : FrameConfigLeaf
{
	public SpecimenFrameH()
	{
		if (SketchBase.Mode == ComponentMode.Imperial)
		{
			base.ClearanceOffset = new Dimension(5.25f, DimensionUnit.IN);
			base.GuideGap = new Dimension(2f, DimensionUnit.IN);
			base.FrameType = BoltCount.One;
			// Returning here leaves the metric-only values, LinkSettings included, in their
			// inherited state.
			return;
		}
		base.SupportDepth = new Dimension(190f, DimensionUnit.MM);
		base.SecondarySupport = new Dimension(78f, DimensionUnit.MM);
		// As in SpecimenFrameF, the default offset (255.5 mm) exceeds the bolt offset (164.5 mm),
		// the reverse of the order in SpecimenFrameA to SpecimenFrameE.
		base.DefaultOffset = new Dimension(255.5f, DimensionUnit.MM);
		base.BoltOffset = new Dimension(164.5f, DimensionUnit.MM);
		base.LeftOffset = new Dimension(-10f, DimensionUnit.MM);
		base.LabelSize = new Dimension(270f, DimensionUnit.MM);
		base.RightOffset = new Dimension(198f, DimensionUnit.MM);
		base.PlateMode = Anchor3.Upper;
		base.FlangeWidth = new Dimension(220f, DimensionUnit.MM);
		base.ShelfWidth = new Dimension(90f, DimensionUnit.MM);
		base.ClearanceOffset = new Dimension(82f, DimensionUnit.MM);
		base.LinkSettings = new AnchoredShape(Anchor.In, 430f, DimensionUnit.MM);
		base.SpanLength = new Dimension(3145f, DimensionUnit.MM);
	}

	internal override Dimension Width
	{
		get
		{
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
				return new Dimension(90.5625f, DimensionUnit.IN);
			}
			return new Dimension(2297f, DimensionUnit.MM);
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
