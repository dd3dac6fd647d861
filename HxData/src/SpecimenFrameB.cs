/*
 * Fixed metric frame with two bolts, a single right end, a 166 mm inward link and a 10 mm shelf.
 * It has no change handler of its own, so after construction only the base back-post rule can
 * alter its Alignment, and its panel sizes are constant.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class SpecimenFrameB : FrameConfigBase
{
	public SpecimenFrameB()
	{
		base.FrameStyle = AlignKind.Center;
		base.RightEndType = BoltMode.Single;
		base.FrameType = BoltCount.Two;
		base.LabelSize = new Dimension(20f, DimensionUnit.MM);
		base.LeftOffset = new Dimension(39f, DimensionUnit.MM);
		base.MountType = ClampKind.Bolted;
		base.RightOffset = new Dimension(69f, DimensionUnit.MM);
		base.LabelOffset = new Dimension(20f, DimensionUnit.MM);
		base.ShowLabel = true;
		base.DefaultOffset = new Dimension(41f, DimensionUnit.MM);
		base.BoltOffset = new Dimension(67f, DimensionUnit.MM);
		base.LinkSettings = new AnchoredShape(Anchor.In, 166f, DimensionUnit.MM);
		// When the owner frame draws a back post, the base rule may replace None with Filled or
		// Dot.
		base.Alignment = ArrowKind.None;
		base.SupportDepth = new Dimension(42.5f, DimensionUnit.MM);
		base.ShelfWidth = new Dimension(10f, DimensionUnit.MM);
	}

	internal override Dimension BasePanelWidth
	{
		get
		{
			return new Dimension(100f, DimensionUnit.MM);
		}
	}

	internal override Dimension BasePanelHeight
	{
		get
		{
			return new Dimension(555f, DimensionUnit.MM);
		}
	}

	internal override Dimension BasePanelDepth
	{
		get
		{
			return new Dimension(90f, DimensionUnit.MM);
		}
	}
}
