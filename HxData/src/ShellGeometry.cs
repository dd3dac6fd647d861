/*
 * Holds the dimensions, material data and flow settings of one shell geometry, and derives port
 * areas, perimeter, total wall resistance and wetted area from them. Each derived value is
 * computed on its first read and kept in a private field. Every input it uses must therefore be
 * set before that read, because later changes to those inputs do not update it. Clone returns a
 * copy whose count arrays and most measurement objects are separate from the original's.
 */
using System;

using Common;
using Measurements;

public class ShellGeometry
{
	/// <summary>
	/// Cached by the first read of PortAreas and never cleared in this class; the same holds for
	/// the three fields below.
	/// </summary>
	private InOut<Measurements.Area> portAreas;
	private Measurements.HxResistance totalResistance;
	private Measurements.Area wettedArea;
	private Measurements.Length perimeter;
	private Measurements.Length spacing;
	private Measurements.Length width;
	private Measurements.Area crossSection;
	private InOut<Measurements.Length> portLengths;
	private double shapeFactor;
	private Measurements.Length radius;
	private Measurements.Length wallThickness;
	private Measurements.ThermalConductivity conductivity;
	private Measurements.HxResistance fouling;
	private double flowRate;
	private int flowType;
	private double velocity;
	private double temperature;
	private int[] tubeCounts;
	private int[] segmentCounts;
	private string label;

	/// <summary>
	/// Gives each reference-typed input a fresh default object so the derived getters and Clone can
	/// dereference it. The cached fields stay null, and TubeCounts and SegmentCounts start as two
	/// zeroed entries each.
	/// </summary>
	public ShellGeometry()
	{
		Spacing = new Measurements.Length();
		Width = new Measurements.Length();
		CrossSection = new Measurements.Area();
		PortLengths = new InOut<Measurements.Length>( new Measurements.Length(), new Measurements.Length() );
		ShapeFactor = 0d;
		Radius = new Measurements.Length();
		WallThickness = new Measurements.Length();
		Conductivity = new Measurements.ThermalConductivity();
		FlowRate = 0d;
		FlowType = 0;
		Velocity = 0d;
		Temperature = 0d;
		TubeCounts = new int[ 2 ];
		SegmentCounts = new int[ 2 ];
		Label = string.Empty;
		Fouling = new Measurements.HxResistance();
	}

	public Measurements.Length Spacing { get{ return spacing; }set{ spacing = value; } }
	public Measurements.Length Width { get{ return width; }set{ width = value; } }
	public Measurements.Area CrossSection { get{ return crossSection; }set{ crossSection = value; } }
	public InOut<Measurements.Length> PortLengths { get{ return portLengths; }set{ portLengths = value; } }

	public InOut<Measurements.Area> PortAreas
	{
		get
		{
			if( !( portAreas != null ) )
			{
				// Treats each port length as a diameter in meters and takes π·d²/4; an inlet of
				// 0.1 m gives 0.25·π·0.01 ≈ 0.00785 m². Both areas come from the PortLengths
				// present at this first read.
				portAreas = new InOut<Measurements.Area>( new Measurements.Area( Measurements.AreaType.MeterSqrd, MathHelper.Pow( PortLengths.Inlet.Convert( Measurements.LengthType.Meter ), 2 ) * 0.25 * Math.PI ), new Measurements.Area( Measurements.AreaType.MeterSqrd, MathHelper.Pow( PortLengths.Outlet.Convert( Measurements.LengthType.Meter ), 2 ) * 0.25 * Math.PI ) );
			}

			return portAreas;
		}
	}

	public double ShapeFactor { get{ return shapeFactor; }set{ shapeFactor = value; } }
	public Measurements.Length Radius { get{ return radius; }set{ radius = value; } }
	public Measurements.Length WallThickness { get{ return wallThickness; }set{ wallThickness = value; } }
	public Measurements.ThermalConductivity Conductivity { get{ return conductivity; }set{ conductivity = value; } }
	public Measurements.HxResistance Fouling { get{ return fouling; }set{ fouling = value; } }
	public double FlowRate { get{ return flowRate; }set{ flowRate = value; } }
	public int FlowType { get{ return flowType; }set{ flowType = value; } }
	public double Velocity { get{ return velocity; }set{ velocity = value; } }
	public double Temperature { get{ return temperature; }set{ temperature = value; } }
	public int[] TubeCounts { get{ return tubeCounts; }set{ tubeCounts = value; } }
	public int[] SegmentCounts { get{ return segmentCounts; }set{ segmentCounts = value; } }
	public string Label { get{ return label; }set{ label = value; } }
	/// <summary>
	/// FlowMode and FlowRegime cast the same FlowType integer to two different enums, so one stored
	/// value selects both.
	/// </summary>
	public CoefficientKind FlowMode { get{ return (CoefficientKind) FlowType; } }
	public FlowRegime FlowRegime { get{ return (FlowRegime) FlowType; } }

	public Measurements.Length Perimeter
	{
		get
		{
			Measurements.Length result = perimeter;

			if( result == null )
			{
				// Twice Radius, cached; a Radius assigned after this first read is not picked up.
				result = ( perimeter = 2.0 * Radius );
			}

			return result;
		}
	}

	public Measurements.HxResistance TotalResistance
	{
		get
		{
			Measurements.HxResistance result = totalResistance;

			if( result == null )
			{
				// Wall conduction term thickness/(ShapeFactor·k) in m²K/W, plus Fouling; 0.002 m
				// over 1 × 50 W/mK gives 0.00004 before fouling is added. ShapeFactor defaults to
				// 0, so it needs a nonzero value before this first read, or the quotient is not
				// finite.
				result = ( totalResistance = new Measurements.HxResistance( Measurements.HxResistanceType.M2K_WATTS, WallThickness.Convert( Measurements.LengthType.Meter ) / ( ShapeFactor * Conductivity.Convert( Measurements.ThermalConductivityType.W_MK ) ) ) + Fouling );
			}

			return result;
		}
	}

	public Measurements.Area WettedArea
	{
		get
		{
			Measurements.Area result = wettedArea;

			if( result == null )
			{
				// Product of Radius and Width, cached like the other derived values.
				result = ( wettedArea = Radius * Width );
			}

			return result;
		}
	}

	#region Cloning
	#pragma warning disable 1591

	internal ShellGeometry Clone()
	{
		// MemberwiseClone copies every field by reference, and the lines below replace those
		// references with clones. PortLengths, Fouling and any derived values already cached stay
		// shared with this instance.
		ShellGeometry  copy = ( ShellGeometry ) MemberwiseClone();

		copy.CrossSection = CrossSection.Clone();
		copy.TubeCounts = (int[])TubeCounts.Clone();
		copy.SegmentCounts = (int[])SegmentCounts.Clone();
		copy.Spacing = Spacing.Clone();
		copy.Width = Width.Clone();
		copy.Conductivity = Conductivity.Clone();
		copy.Radius = Radius.Clone();
		copy.WallThickness = WallThickness.Clone();
		return copy;
	}

	#pragma warning restore 1591
	#endregion

}
