/*
 * Frame whose geometry depends on SketchBase.Mode. The constructor picks either a millimetre or an
 * inch set of values. OnFrameChanged then refines them from the owner frame: in Imperial mode the
 * guide gap follows the owner's clearance gap. In Metric mode, pressure classes U and P get a
 * larger layout whose details depend on whether DiagramPainter is locked. The panel properties use
 * the same mode test. Values that OnFrameChanged does not touch keep whatever the constructor
 * chose.
 */
using System;
using System.Runtime.CompilerServices;

internal sealed class SpecimenFrameC : FrameConfigBase
{
	public SpecimenFrameC()
	{
		// Every non-Imperial mode takes this millimetre set.
		if (SketchBase.Mode != ComponentMode.Imperial)
		{
			base.Direction = Emphasis.Strong;
			base.ExtraOffset = new Dimension(40f, DimensionUnit.MM);
			base.LeftOffset = new Dimension(16f, DimensionUnit.MM);
			base.RightOffset = new Dimension(99f, DimensionUnit.MM);
			base.LabelSize = new Dimension(50f, DimensionUnit.MM);
			base.LabelOffset = new Dimension(50f, DimensionUnit.MM);
			base.TopGap = new Dimension(42f, DimensionUnit.MM);
			base.TopClearance = new Dimension(65f, DimensionUnit.MM);
			base.LayoutMode = BoltPattern.Standard;
			base.FrameStyle = AlignKind.Center;
			base.Alignment = ArrowKind.Dot;
			base.IsAutoLayout = false;
			base.DefaultOffset = new Dimension(58f, DimensionUnit.MM);
			base.BoltOffset = new Dimension(74f, DimensionUnit.MM);
			base.ShelfWidth = new Dimension(26f, DimensionUnit.MM);
			base.RightEndType = BoltMode.Single;
			base.SecondarySupport = new Dimension(80f, DimensionUnit.MM);
		}
		else
		{
			// Imperial repeats the base defaults for label size, extra and label offsets, and
			// frame type. It then adds a lower plate, a double left end and inch clearances.
			base.Alignment = ArrowKind.Filled;
			base.FrameStyle = AlignKind.Far;
			base.FrameType = BoltCount.None;
			base.PlateMode = Anchor3.Lower;
			base.RightOffset = new Dimension(7.5878f, DimensionUnit.IN);
			base.LabelSize = new Dimension(5f, DimensionUnit.IN);
			base.ExtraOffset = new Dimension(2f, DimensionUnit.IN);
			base.LabelOffset = new Dimension(2f, DimensionUnit.IN);
			base.ClearanceOffset = new Dimension(4.625f, DimensionUnit.IN);
			base.LeftEndType = BoltMode.Double;
			base.ShelfWidth = new Dimension(2.2874f, DimensionUnit.IN);
			base.TopClearance = new Dimension(6f, DimensionUnit.IN);
			base.GuideGap = new Dimension(1.25f, DimensionUnit.IN);
			base.InnerMargin = new Dimension(0.25f, DimensionUnit.IN);
		}
		// Runs after either branch, so the frame is simple in every mode.
		base.IsSimple = true;
	}

	protected override void OnFrameChanged()
	{
		// On every change this copies the owner's clearance gap into GuideGap, replacing the 1.25
		// in set by the constructor.
		if (SketchBase.Mode == ComponentMode.Imperial)
		{
			base.GuideGap = base.OwnerFrame.ClearanceGap;
		}
		else if (SketchBase.Mode == ComponentMode.Metric)
		{
			// Only Metric mode reaches here. Any other non-Imperial mode changes nothing before
			// the base call.
			HxData.Model.PressureClassCodes pressureClass = base.OwnerFrame.PressureClass;
			if (pressureClass == HxData.Model.PressureClassCodes.U || pressureClass == HxData.Model.PressureClassCodes.P)
			{
				// Locked diagrams get double ends, no arrow and default and bolt offsets of 116
				// and 110 mm. Unlocked ones get single ends, an 80 mm support depth and offsets
				// chosen by class.
				if (DiagramPainter.IsLocked)
				{
					base.ClearanceOffset = new Dimension(33f, DimensionUnit.MM);
					base.ShelfWidth = new Dimension(73f, DimensionUnit.MM);
					base.FlangeWidth = new Dimension(80f, DimensionUnit.MM);
					base.LeftEndType = BoltMode.Double;
					base.RightEndType = BoltMode.Double;
					base.Alignment = ArrowKind.None;
					base.LeftOffset = new Dimension(4f, DimensionUnit.MM);
					base.RightOffset = new Dimension(160f, DimensionUnit.MM);
					base.LabelSize = new Dimension(120f, DimensionUnit.MM);
					base.LabelOffset = new Dimension(50f, DimensionUnit.MM);
					base.TopGap = new Dimension(45f, DimensionUnit.MM);
					base.TopClearance = new Dimension(80f, DimensionUnit.MM);
					base.FrameStyle = AlignKind.Far;
					base.DefaultOffset = new Dimension(116f, DimensionUnit.MM);
					base.BoltOffset = new Dimension(110f, DimensionUnit.MM);
					if (base.OwnerFrame.PressureClass == HxData.Model.PressureClassCodes.S)
					{
						base.LinkSettings = new AnchoredShape(Anchor.In, 250f, DimensionUnit.MM);
					}
				}
				else
				{
					base.ClearanceOffset = new Dimension(60f, DimensionUnit.MM);
					base.ShelfWidth = new Dimension(73.5f, DimensionUnit.MM);
					base.LeftEndType = BoltMode.Single;
					base.RightEndType = BoltMode.Single;
					base.LeftOffset = new Dimension(4f, DimensionUnit.MM);
					base.RightOffset = new Dimension(160f, DimensionUnit.MM);
					base.LabelSize = new Dimension(120f, DimensionUnit.MM);
					base.LabelOffset = new Dimension(50f, DimensionUnit.MM);
					base.TopGap = new Dimension(25f, DimensionUnit.MM);
					base.TopClearance = new Dimension(80f, DimensionUnit.MM);
					// Example: class U gives 333 and 366 mm; class P gives 106 and 120 mm.
					if (base.OwnerFrame.PressureClass != HxData.Model.PressureClassCodes.P)
					{
						base.DefaultOffset = new Dimension(333f, DimensionUnit.MM);
						base.BoltOffset = new Dimension(366f, DimensionUnit.MM);
					}
					else
					{
						base.DefaultOffset = new Dimension(106f, DimensionUnit.MM);
						base.BoltOffset = new Dimension(120f, DimensionUnit.MM);
					}
					base.FrameStyle = AlignKind.Far;
					base.SupportDepth = new Dimension(80f, DimensionUnit.MM);
				}
			}
		}
		// Runs after the adjustments above. With a back post in Imperial mode the base sets
		// Alignment to Filled. In the locked Metric branch the None set above survives, because
		// the base skips locked diagrams.
		base.OnFrameChanged();
	}

	internal override Dimension BasePanelWidth
	{
		get
		{
			if (SketchBase.Mode == ComponentMode.Imperial)
			{
				return new Dimension(9f, DimensionUnit.IN);
			}
			// In Metric mode, class S alone gets the wider 237 mm panel.
			if (base.OwnerFrame.PressureClass == HxData.Model.PressureClassCodes.S)
			{
				return new Dimension(237f, DimensionUnit.MM);
			}
			return new Dimension(226f, DimensionUnit.MM);
		}
	}

	internal override Dimension BasePanelHeight
	{
		get
		{
			if (SketchBase.Mode == ComponentMode.Imperial)
			{
				return new Dimension(30.6875f, DimensionUnit.IN);
			}
			return new Dimension(779f, DimensionUnit.MM);
		}
	}

	internal override Dimension BasePanelDepth
	{
		get
		{
			if (SketchBase.Mode == ComponentMode.Imperial)
			{
				return new Dimension(9.8125f, DimensionUnit.IN);
			}
			HxData.Model.PressureClassCodes pressureClass = base.OwnerFrame.PressureClass;
			// In Metric mode the depth is 220 mm only for classes N, P and S. Every other class
			// gets a depth of zero.
			if (pressureClass != HxData.Model.PressureClassCodes.N && pressureClass != HxData.Model.PressureClassCodes.P && pressureClass != HxData.Model.PressureClassCodes.S)
			{
				return new Dimension(0f, DimensionUnit.IN);
			}
			return new Dimension(220f, DimensionUnit.MM);
		}
	}
}
