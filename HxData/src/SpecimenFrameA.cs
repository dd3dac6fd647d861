/*
 * Fixed metric frame with two bolts, a bolted mount and a shown label. Its panel width, height and
 * depth ignore the sketch mode. The only rule applied on change moves the frame style for pressure
 * class U.
 */
using System.Runtime.CompilerServices;

internal sealed class SpecimenFrameA : FrameConfigBase
{
	public SpecimenFrameA()
	{
		base.FrameType = BoltCount.Two;
		base.LeftOffset = new Dimension(23f, DimensionUnit.MM);
		base.LabelSize = new Dimension(13f, DimensionUnit.MM);
		base.MountType = ClampKind.Bolted;
		base.RightOffset = new Dimension(46f, DimensionUnit.MM);
		base.LabelOffset = new Dimension(13f, DimensionUnit.MM);
		base.ShowLabel = true;
		base.FrameStyle = AlignKind.Center;
		base.Alignment = ArrowKind.Open;
		base.ArcCenter = new Dimension(25f, DimensionUnit.MM);
		base.ArcRadius = new Dimension(130f, DimensionUnit.MM);
		base.DefaultOffset = new Dimension(44f, DimensionUnit.MM);
		base.BoltOffset = new Dimension(54f, DimensionUnit.MM);
		base.IsSimple = false;
		base.ShelfWidth = new Dimension(0f, DimensionUnit.MM);
	}

	protected override void OnFrameChanged()
	{
		// Only class U changes the style, and a later change to another class does not bring back
		// the constructor's Center, so Far stays. The style is set before the base call, so the
		// base back-post rule on Alignment still runs afterwards.
		HxData.Model.PressureClassCodes pressureClass = base.OwnerFrame.PressureClass;
		if (pressureClass == HxData.Model.PressureClassCodes.U)
		{
			base.FrameStyle = AlignKind.Far;
		}
		base.OnFrameChanged();
	}

	internal override Dimension BasePanelWidth
	{
		get
		{
			return new Dimension(60f, DimensionUnit.MM);
		}
	}

	internal override Dimension BasePanelHeight
	{
		get
		{
			return new Dimension(640f, DimensionUnit.MM);
		}
	}

	internal override Dimension BasePanelDepth
	{
		get
		{
			return new Dimension(72f, DimensionUnit.MM);
		}
	}
}
