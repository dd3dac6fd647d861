/*
 * Static lookup and sizing helpers keyed mostly by an integer size, an EntryKind and an alternate
 * flag. They return tube counts, spacings, pass counts, flow factors and flow sides, and build
 * NozzleSpec and PipeSize records from fixed tables. A velocity is computed from mass flow,
 * density and channel area. The methods hold no shared state except the cached PrimaryFluid, and
 * only GetFlowFactor and BuildTubeLayout call another method (GetTubeCount), so they can be called
 * in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Fluids;
using Measurements;

public static class ExchangerSizing
{
	public const int ZeroValue = 0;

	public const int OneValue = 1;

	/// <summary>
	/// Cache for PrimaryFluid; null until the first successful read.
	/// </summary>
	private static Fluid primaryFluid;

	internal static double DefaultTemperature = 60.0;

	/// <summary>
	/// Lazily picks the first fluid whose FluidNumber is 5 and caches it. If none matches, First
	/// throws InvalidOperationException and the cache stays null, so the next read queries the list
	/// again.
	/// </summary>
	public static Fluid PrimaryFluid
	{
		get
		{
			if (primaryFluid != null)
			{
				return primaryFluid;
			}
			IEnumerable<RalriroFluid> fluids = RalriroFluid.GetFluids();
			primaryFluid = fluids.First(fluid => fluid.FluidNumber == 5);
			return primaryFluid;
		}
	}

	/// <summary>
	/// Arithmetic mean computed through the Temperature type's own + and scalar * operators, so
	/// unit handling is left to Temperature.
	/// </summary>
	public static Temperature AverageTemperature(Temperature first, Temperature second)
	{
		return 0.5 * (first + second);
	}

	/// <summary>
	/// Alternate uses a formula, and 1.5 makes the division floating-point: size 18 gives floor(12
	/// - 1) = 11. Otherwise only the seven listed sizes map to counts, and any other size, such as
	/// 24, returns 0.
	/// </summary>
	internal static int GetTubeCount(int size, bool alternate)
	{
		if (alternate)
		{
			return (int)Math.Floor(size / 1.5 - 1.0);
		}
		switch (size)
		{
		case 12:
			return 6;
		case 18:
			return 10;
		case 22:
			return 12;
		case 26:
			return 14;
		case 29:
			return 16;
		case 36:
			return 20;
		case 43:
			return 24;
		}
		return 0;
	}

	/// <summary>
	/// Inline and Staggered always return 1, whatever the size or flag. Alternate drops the -1 used
	/// by GetTubeCount, so size 18 gives 12 here against 11 there. The non-alternate table is the
	/// same as GetTubeCount's.
	/// </summary>
	internal static int GetTubeCountForStyle(int size, bool alternate, EntryKind kind)
	{
		if (kind == EntryKind.Inline)
		{
			return 1;
		}
		if (kind == EntryKind.Staggered)
		{
			return 1;
		}
		if (alternate)
		{
			return (int)Math.Floor(size / 1.5);
		}
		switch (size)
		{
		case 12:
			return 6;
		case 18:
			return 10;
		case 22:
			return 12;
		case 26:
			return 14;
		case 29:
			return 16;
		case 36:
			return 20;
		case 43:
			return 24;
		default:
			return 0;
		}
	}

	/// <summary>
	/// With alternate, Inline/Staggered give 2 for sizes 12, 18 and 24 and 4 for every other size,
	/// and the side kinds give 1.
	/// </summary>
	internal static int GetFlowFactor(EntryKind kind, int size, bool alternate)
	{
		if (alternate)
		{
			switch (kind)
			{
			case EntryKind.Inline:
			case EntryKind.Staggered:
				switch (size)
				{
				case 12:
				case 18:
				case 24:
					return 2;
				default:
					return 4;
				}
			case EntryKind.Left:
			case EntryKind.Center:
			case EntryKind.Right:
				return 1;
			default:
				return 0;
			}
		}
		// Here alternate is false, so Inline/Staggered take GetTubeCount's table: size 24 is not
		// in it and yields 0, although the alternate branch gives 2 for it.
		switch (kind)
		{
		case EntryKind.Inline:
		case EntryKind.Staggered:
			return GetTubeCount(size, alternate);
		case EntryKind.Left:
		case EntryKind.Right:
			return 1;
		case EntryKind.Center:
			return 1;
		default:
			return 0;
		}
	}

	/// <summary>
	/// Always returns a two-element array; slots not set stay 0.
	/// </summary>
	public static int[] BuildTubeLayout(EntryKind kind, int size, bool alternate)
	{
		switch (kind)
		{
		case EntryKind.Inline:
		case EntryKind.Staggered:
		{
			int[] array1 = new int[2];
			array1[0] = 1;
			return array1;
		}
		case EntryKind.Left:
		case EntryKind.Right:
		{
			int[] array3 = new int[2];
			// Left/Right split the count into count-1 and 1: non-alternate size 18 gives {9, 1},
			// and alternate size 18 (11 tubes) gives {10, 1}. A size outside the table gives {-1,
			// 1}.
			array3[0] = GetTubeCount(size, alternate) - 1;
			array3[1] = 1;
			return array3;
		}
		case EntryKind.Center:
		{
			int[] array2 = new int[2];
			// Center puts the whole count in the first slot, e.g. {10, 0} for size 18.
			array2[0] = GetTubeCount(size, alternate);
			return array2;
		}
		default:
			return new int[2];
		}
	}

	/// <summary>
	/// The alternate flag is not read. -1 signals a kind or a Staggered size with no entry.
	/// </summary>
	public static int GetTubeSpacing(EntryKind kind, int size, bool alternate)
	{
		if (kind == EntryKind.Inline)
		{
			return (int)Math.Floor(size / 1.5 - 1.0);
		}
		if (kind == EntryKind.Staggered)
		{
			// This table covers sizes 12, 18, 24, 30, 35/36, 41/42 and 47/48, a different set from
			// GetTubeCount's, so size 24 has a spacing here but no tube count there.
			switch (size)
			{
			case 12:
				return 8;
			case 18:
				return 12;
			case 24:
				return 16;
			case 30:
				return 20;
			case 36:
			case 35:
				return 24;
			case 47:
			case 48:
				return 32;
			case 41:
			case 42:
				return 28;
			}
			return -1;
		}
		if (kind == EntryKind.Left)
		{
			// Left and Right subtract 2 instead of 1: size 36 gives floor(24 - 2) = 22.
			return (int)Math.Floor(size / 1.5 - 2.0);
		}
		if (kind == EntryKind.Center)
		{
			return (int)Math.Floor(size / 1.5 - 1.0);
		}
		if (kind == EntryKind.Right)
		{
			return (int)Math.Floor(size / 1.5 - 2.0);
		}
		return -1;
	}

	/// <summary>
	/// The alternate flag is not read. Inline/Staggered give 2 for small sizes and 4 from 30 up,
	/// the side kinds always give 1, and -1 marks any other size or kind.
	/// </summary>
	public static int GetTubePassCount(EntryKind kind, int size, bool alternate)
	{
		if (kind == EntryKind.Inline || kind == EntryKind.Staggered)
		{
			switch (size)
			{
			case 12:
			case 18:
			case 24:
				return 2;
			case 30:
			case 35:
			case 36:
				return 4;
			case 41:
			case 42:
			case 47:
			case 48:
				return 4;
			}
			return -1;
		}
		if (kind == EntryKind.Left || kind == EntryKind.Center || kind == EntryKind.Right)
		{
			return 1;
		}
		return -1;
	}

	/// <summary>
	/// Each call returns a new NozzleSpec from fixed values, with lengths in feet and areas in
	/// square inches. The alternate flag changes the result only for Standard, Compact, Long and
	/// the default case.
	/// </summary>
	internal static NozzleSpec CreateConnectionSpec(ConnectionType connection, bool alternate)
	{
		switch (connection)
		{
		case ConnectionType.Standard:
			if (alternate)
			{
				return new NozzleSpec
				{
					Category = connection,
					Thickness = new Length(LengthType.Foot, 0.0352),
					SurfaceArea = new Area(AreaType.InchSqrd, 0.32),
					Width = new Length(LengthType.Foot, 0.0322),
					OpenArea = new Area(AreaType.InchSqrd, 0.291)
				};
			}
			return new NozzleSpec
			{
				Category = connection,
				Thickness = new Length(LengthType.Foot, 0.062),
				SurfaceArea = new Area(AreaType.InchSqrd, 0.64),
				Width = new Length(LengthType.Foot, 0.0584),
				OpenArea = new Area(AreaType.InchSqrd, 0.582)
			};
		case ConnectionType.Compact:
			if (alternate)
			{
				return new NozzleSpec
				{
					Category = connection,
					Thickness = new Length(LengthType.Foot, 0.0498),
					SurfaceArea = new Area(AreaType.InchSqrd, 0.667),
					Width = new Length(LengthType.Foot, 0.0322),
					OpenArea = new Area(AreaType.InchSqrd, 0.291)
				};
			}
			return new NozzleSpec
			{
				Category = connection,
				Thickness = new Length(LengthType.Foot, 0.0924),
				SurfaceArea = new Area(AreaType.InchSqrd, 1.334),
				Width = new Length(LengthType.Foot, 0.0584),
				OpenArea = new Area(AreaType.InchSqrd, 0.582)
			};
		case ConnectionType.Wide:
			return new NozzleSpec
			{
				Category = connection,
				Thickness = new Length(LengthType.Foot, 0.0493),
				SurfaceArea = new Area(AreaType.InchSqrd, 0.93),
				Width = new Length(LengthType.Foot, 0.0493),
				OpenArea = new Area(AreaType.InchSqrd, 0.93)
			};
		case ConnectionType.Narrow:
			return new NozzleSpec
			{
				Category = connection,
				Thickness = new Length(LengthType.Foot, 0.0915),
				SurfaceArea = new Area(AreaType.InchSqrd, 1.878),
				Width = new Length(LengthType.Foot, 0.0915),
				OpenArea = new Area(AreaType.InchSqrd, 1.878)
			};
		case ConnectionType.Extended:
			return new NozzleSpec
			{
				Category = connection,
				Thickness = new Length(LengthType.Foot, 0.0174),
				SurfaceArea = new Area(AreaType.InchSqrd, 0.11),
				Width = new Length(LengthType.Foot, 0.0174),
				OpenArea = new Area(AreaType.InchSqrd, 0.11)
			};
		case ConnectionType.Short:
			return new NozzleSpec
			{
				Category = connection,
				Thickness = new Length(LengthType.Foot, 0.033),
				SurfaceArea = new Area(AreaType.InchSqrd, 0.22),
				Width = new Length(LengthType.Foot, 0.033),
				OpenArea = new Area(AreaType.InchSqrd, 0.22)
			};
		case ConnectionType.Long:
			if (alternate)
			{
				return new NozzleSpec
				{
					Category = connection,
					Thickness = new Length(LengthType.Foot, 0.257),
					SurfaceArea = new Area(AreaType.InchSqrd, 0.1),
					Width = new Length(LengthType.Foot, 0.0257),
					OpenArea = new Area(AreaType.InchSqrd, 0.1)
				};
			}
			return new NozzleSpec
			{
				Category = connection,
				Thickness = new Length(LengthType.Foot, 0.417),
				SurfaceArea = new Area(AreaType.InchSqrd, 0.2),
				Width = new Length(LengthType.Foot, 0.0417),
				OpenArea = new Area(AreaType.InchSqrd, 0.2)
			};
		case ConnectionType.Heavy:
			return new NozzleSpec
			{
				Category = connection,
				Thickness = new Length(LengthType.Foot, 0.026),
				SurfaceArea = new Area(AreaType.InchSqrd, 0.33),
				Width = new Length(LengthType.Foot, 0.026),
				OpenArea = new Area(AreaType.InchSqrd, 0.25)
			};
		// Values beyond Heavy land here and get exactly the Standard figures.
		default:
			if (alternate)
			{
				return new NozzleSpec
				{
					Category = connection,
					Thickness = new Length(LengthType.Foot, 0.0352),
					SurfaceArea = new Area(AreaType.InchSqrd, 0.32),
					Width = new Length(LengthType.Foot, 0.0322),
					OpenArea = new Area(AreaType.InchSqrd, 0.291)
				};
			}
			return new NozzleSpec
			{
				Category = connection,
				Thickness = new Length(LengthType.Foot, 0.062),
				SurfaceArea = new Area(AreaType.InchSqrd, 0.64),
				Width = new Length(LengthType.Foot, 0.0584),
				OpenArea = new Area(AreaType.InchSqrd, 0.582)
			};
		}
	}

	/// <summary>
	/// The integer-typed quotient is truncated before adding 1: wtd 10 and wte 4 give 3, so
	/// OpenArea is 0.75 in², or 0.1875 in² with alternate. A zero wte makes the division throw
	/// DivideByZeroException. Thickness and SurfaceArea are left as default-constructed values.
	/// </summary>
	internal static NozzleSpec CreateNozzleSpec(RunSettings settings, ConnectionType connection, bool alternate)
	{
		int num = settings.Measurement.wtd / settings.Measurement.wte + 1;
		Length length = alternate ? new Length(LengthType.Foot, 0.0131) : new Length(LengthType.Foot, 0.0262);
		Area area = alternate ? new Area(AreaType.InchSqrd, 0.25 * num / 4.0) : new Area(AreaType.InchSqrd, 0.25 * num);
		return new NozzleSpec
		{
			Category = connection,
			Thickness = new Length(),
			SurfaceArea = new Area(),
			Width = length,
			OpenArea = area
		};
	}

	/// <summary>
	/// Matches by exact double equality, so only 2, 1.5, 1.25, 1 and 0.75 hit their branches. Any
	/// other value, such as 3 or 0.5, falls through to the 0.622 in diameter.
	/// </summary>
	internal static PipeSize CreatePipeSize(double nominalSize)
	{
		if (nominalSize == 2.0)
		{
			double num = 2.067;
			return new PipeSize
			{
				Diameter = new Length(LengthType.Inch, num),
				CrossSectionArea = new Area(AreaType.InchSqrd, Math.PI * Math.Pow(num, 2.0) / 4.0)
			};
		}
		if (nominalSize == 1.5)
		{
			double num2 = 1.61;
			return new PipeSize
			{
				Diameter = new Length(LengthType.Inch, num2),
				CrossSectionArea = new Area(AreaType.InchSqrd, Math.PI * Math.Pow(num2, 2.0) / 4.0)
			};
		}
		if (nominalSize == 1.25)
		{
			double num3 = 1.38;
			return new PipeSize
			{
				Diameter = new Length(LengthType.Inch, num3),
				CrossSectionArea = new Area(AreaType.InchSqrd, Math.PI * Math.Pow(num3, 2.0) / 4.0)
			};
		}
		if (nominalSize == 1.0)
		{
			double num4 = 1.049;
			return new PipeSize
			{
				Diameter = new Length(LengthType.Inch, num4),
				CrossSectionArea = new Area(AreaType.InchSqrd, Math.PI * Math.Pow(num4, 2.0) / 4.0)
			};
		}
		if (nominalSize == 0.75)
		{
			double num5 = 0.824;
			return new PipeSize
			{
				Diameter = new Length(LengthType.Inch, num5),
				CrossSectionArea = new Area(AreaType.InchSqrd, Math.PI * Math.Pow(num5, 2.0) / 4.0)
			};
		}
		double num6 = 0.622;
		return new PipeSize
		{
			Diameter = new Length(LengthType.Inch, num6),
			CrossSectionArea = new Area(AreaType.InchSqrd, Math.PI * Math.Pow(num6, 2.0) / 4.0)
		};
	}

	internal static FlowSide GetFlowSide(bool alternate)
	{
		if (alternate)
		{
			return FlowSide.Double;
		}
		return FlowSide.Single;
	}

	/// <summary>
	/// Only Center maps to Single; every other kind, including unlisted ones, maps to Double.
	/// </summary>
	internal static FlowSide GetFlowType(EntryKind kind)
	{
		switch (kind)
		{
		case EntryKind.Inline:
		case EntryKind.Staggered:
		case EntryKind.Left:
		case EntryKind.Right:
			return FlowSide.Double;
		case EntryKind.Center:
			return FlowSide.Single;
		default:
			return FlowSide.Double;
		}
	}

	/// <summary>
	/// Each channel's area is enlarged by a fixed 0.25 in² before multiplying by channelCount. The
	/// result is mass flow / density / (passCount * total area) in m/s: for example 1 kg/s, 1000
	/// kg/m³, 0.001 m² and 2 passes give 0.5 m/s. The arithmetic is done in doubles, so a zero
	/// count or pass number yields infinity or NaN, not an exception.
	/// </summary>
	public static Velocity CalculateVelocity(MassFlow massFlow, int channelCount, Density density, Area channelArea, int passCount)
	{
		Area area = channelCount * (channelArea + new Area(AreaType.InchSqrd, 0.25));
		return new Velocity(VelocityType.MeterPerSec, massFlow.Convert(MassFlowType.KiloGramsPerSec) / density.Convert(DensityType.KG_MT3) / (passCount * area.Convert(AreaType.MeterSqrd)));
	}

	/// <summary>
	/// Mutable record of an inside diameter and the matching flow area; CreatePipeSize is the only
	/// code here that fills it.
	/// </summary>
	public class PipeSize
	{
		private Length diameter;

		private Area crossSectionArea;

		internal Length Diameter
		{
			get
			{
				return diameter;
			}
			set
			{
				diameter = value;
			}
		}

		internal Area CrossSectionArea
		{
			get
			{
				return crossSectionArea;
			}
			set
			{
				crossSectionArea = value;
			}
		}
	}

	/// <summary>
	/// Mutable record of connection dimensions. Its values keep whatever units the creating method
	/// used, so readers should convert before comparing.
	/// </summary>
	public class NozzleSpec
	{
		private ConnectionType category;

		private Length thickness;

		private Area surfaceArea;

		private Length width;

		private Area openArea;

		internal ConnectionType Category
		{
			get
			{
				return category;
			}
			set
			{
				category = value;
			}
		}

		internal Length Thickness
		{
			get
			{
				return thickness;
			}
			set
			{
				thickness = value;
			}
		}

		internal Area SurfaceArea
		{
			get
			{
				return surfaceArea;
			}
			set
			{
				surfaceArea = value;
			}
		}

		internal Length Width
		{
			get
			{
				return width;
			}
			set
			{
				width = value;
			}
		}

		internal Area OpenArea
		{
			get
			{
				return openArea;
			}
			set
			{
				openArea = value;
			}
		}
	}

	/// <summary>
	/// Numbering starts at 1, so default(LayoutKind), which is 0, is not a named member.
	/// </summary>
	public enum LayoutKind
	{
		First = 1,
		Second = 2,
		Third = 3
	}

	/// <summary>
	/// Unknown is the default value; neither GetFlowSide nor GetFlowType ever returns it.
	/// </summary>
	public enum FlowSide
	{
		Unknown,
		Single,
		Double
	}

	/// <summary>
	/// Standard is 0, so an unset ConnectionType takes the Standard case in CreateConnectionSpec.
	/// </summary>
	public enum ConnectionType
	{
		Standard,
		Compact,
		Wide,
		Narrow,
		Extended,
		Short,
		Long,
		Heavy
	}
}
