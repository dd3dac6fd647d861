/*
 * Abstract base for frame configurations: its constructor seeds inch defaults that derived
 * constructors overwrite, since they run afterwards, and OnFrameChanged adjusts Alignment for
 * back-post frames before handing on to FrameModel.
 */
using System.Runtime.CompilerServices;

public abstract class FrameConfigBase : FrameModel
{
	public FrameConfigBase()
	{
		base.Alignment = ArrowKind.Tick;
		base.FrameStyle = AlignKind.Near;
		base.FrameType = BoltCount.None;
		base.LeftOffset = new Dimension(0.25f, DimensionUnit.IN);
		base.RightOffset = new Dimension(6.75f, DimensionUnit.IN);
		base.LabelSize = new Dimension(5f, DimensionUnit.IN);
		base.ExtraOffset = new Dimension(2f, DimensionUnit.IN);
		base.LabelOffset = new Dimension(2f, DimensionUnit.IN);
	}

	static FrameConfigBase()
	{
		// Runs once, before the type is first used.
		Bootstrapper.Initialize();
	}

	protected override void OnFrameChanged()
	{
		if (base.OwnerFrame.DrawBackPost)
		{
			if (SketchBase.Mode == ComponentMode.Imperial)
			{
				base.Alignment = ArrowKind.Filled;
			}
			else if (!DiagramPainter.IsLocked)
			{
				base.Alignment = ArrowKind.Dot;
			}
		}
		base.OnFrameChanged();
	}
}
