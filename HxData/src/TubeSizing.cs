/*
 * Provides lookup tables and small formulas that turn an integer tube size, an `alternate` flag
 * and an `ErrorCode2` kind into integer factors, index pairs, rated sizes and limit factors. It
 * also builds fixed-geometry `TubeSpec` records per `TubeType`, maps a nominal pipe size to a
 * length and circular area in inches, and converts mass flow, density, flow area and pass count
 * into a velocity. Every method is static and works only from its arguments and constant tables,
 * so there is no required call order. The only shared state is a default fluid, read lazily and
 * then cached, and a default temperature set by the static constructor. Unknown sizes fall back to
 * 0 or -1 depending on the method, so callers must know which sentinel a method uses.
 */
using System;
using System.Linq;
using Fluids;
using Measurements;

public static class TubeSizing
{
    // Fields
    public const int Default = 0;
    public const int Alternate = 1;
    /// <summary>
    /// Cached default fluid; stays null until `DefaultFluid` is first read, and then holds the same
    /// instance for every later read.
    /// </summary>
    private static Fluid defaultFluid;
    /// <summary>
    /// Plain double, not a `Temperature`, so it carries no unit of its own; the static constructor
    /// sets it to 60.0.
    /// </summary>
    internal static double DefaultTemperature;

    // Properties
    public static Fluid DefaultFluid
    {
        get
        {
            // The first read loads the fluid list and keeps the fluid whose number is 5; LINQ
            // `First` throws `InvalidOperationException` if no fluid has that number, and the
            // cache stays null so the next read tries again.
            if (defaultFluid == null)
            {
                defaultFluid = RalriroFluid.GetFluids().First(fluid => fluid.FluidNumber == 5);
            }
            return defaultFluid;
        }
    }

    // Methods
    static TubeSizing()
    {
        // Runs once before first use of the class, so the lazy cache starts empty and the default
        // temperature is in place before any member reads it.
        defaultFluid = null;
        DefaultTemperature = 60.0;
    }

    /// <summary>
    /// Midpoint of two temperatures using `Temperature`'s own `+` and `*` operators, so any unit
    /// handling is whatever those operators do; with plain values, 50 and 70 give (50 + 70) × 0.5 =
    /// 60.
    /// </summary>
    public static Temperature AverageTemperature(Temperature first, Temperature second)
    {
        return (first + second) * 0.5;
    }

    /// <summary>
    /// In alternate mode the factor is floor(size / 1.5 − 1), for example size 18 gives 12 − 1 = 11
    /// and size 20 gives floor(12.33) = 12. Otherwise only the seven listed sizes map to a value,
    /// for example 29 gives 16.
    /// </summary>
    internal static int ComputeSizeFactor(int size, bool alternate)
    {
        if (alternate)
        {
            return checked((int)Math.Floor(size / 1.5 - 1.0));
        }
        switch (size)
        {
            case 12:
                {
                    return 6;
                }
            case 18:
                {
                    return 10;
                }
            case 22:
                {
                    return 12;
                }
            case 26:
                {
                    return 14;
                }
            case 29:
                {
                    return 16;
                }
            case 36:
                {
                    return 20;
                }
            case 43:
                {
                    return 24;
                }
        }
        // Any size not in the table, such as 24 or 0, yields 0 rather than an error, so a 0 result
        // means the size is unknown.
        return 0;
    }

    /// <summary>
    /// Same table as `ComputeSizeFactor` for the non-alternate case, but the alternate formula
    /// omits the −1, so size 18 gives 12 here versus 11 there.
    /// </summary>
    internal static int ComputeSizeFactorForKind(int size, bool alternate, ErrorCode2 kind)
    {
        checked
        {
            // Kinds 1 and 2 short-circuit to 1 before size or mode is looked at, so even an
            // unknown size returns 1 for them.
            if (kind == ErrorCode2.Kind1 || kind == ErrorCode2.Kind2)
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
    }

    /// <summary>
    /// In alternate mode, kinds 1 and 2 give 2 for sizes 12, 18 and 24 and 4 for every other size,
    /// including unknown ones; kinds 3, 4 and 5 give 1; any other kind gives 0.
    /// </summary>
    internal static int GetFactorByKind(ErrorCode2 kind, int size, bool alternate)
    {
        checked
        {
            if (alternate)
            {
                if (kind == ErrorCode2.Kind1 || kind == ErrorCode2.Kind2)
                {
                    if (size == 12 || size == 18 || size == 24)
                    {
                        return 2;
                    }
                    return 4;
                }
                if (kind == ErrorCode2.Kind3 || kind == ErrorCode2.Kind4 || kind == ErrorCode2.Kind5)
                {
                    return 1;
                }
                return 0;
            }
            if (kind == ErrorCode2.Kind1 || kind == ErrorCode2.Kind2)
            {
                // `alternate` is always false on this path, so this returns the fixed table value,
                // for example 36 gives 20 and an unlisted size gives 0.
                return ComputeSizeFactor(size, alternate);
            }
            if (kind == ErrorCode2.Kind3 || kind == ErrorCode2.Kind5)
            {
                return 1;
            }
            if (kind == ErrorCode2.Kind4)
            {
                return 1;
            }
            return 0;
        }
    }

    /// <summary>
    /// Always returns a new two-element array. Kinds 1 and 2 give {1, 0}, Kind4 gives {factor, 0},
    /// and any other kind gives {0, 0}.
    /// </summary>
    public static int[] ComputeSizeIndices(ErrorCode2 kind, int size, bool alternate)
    {
        checked
        {
            if (kind == ErrorCode2.Kind1 || kind == ErrorCode2.Kind2)
            {
                return new int[]
                {
                    1,
                    0
                };
            }
            // For kinds 3 and 5 the first index is the size factor minus one: size 22 gives {11,
            // 1} normally and {floor(14.67 − 1) − 1, 1} = {12, 1} in alternate mode. A
            // non-alternate size missing from the table gives a factor of 0, so the first index
            // becomes −1.
            if (kind == ErrorCode2.Kind3 || kind == ErrorCode2.Kind5)
            {
                return new int[]
                {
                    ComputeSizeFactor(size, alternate) - 1,
                    1
                };
            }
            if (kind == ErrorCode2.Kind4)
            {
                return new int[]
                {
                    ComputeSizeFactor(size, alternate),
                    0
                };
            }
            return new int[2];
        }
    }

    /// <summary>
    /// Kinds 1 and 4 use floor(size / 1.5 − 1), and kinds 3 and 5 use floor(size / 1.5 − 2), so
    /// size 36 gives 23 and 22. Kind2 uses the table below, and unknown kinds give −1. Only the
    /// double arithmetic is unchecked; the cast to int stays in the checked context.
    /// </summary>
    public static int ComputeRatedSize(ErrorCode2 kind, int size, bool alternate)
    {
        checked
        {
            if (kind == ErrorCode2.Kind1)
            {
                return (int)Math.Floor(unchecked(size / 1.5 - 1.0));
            }
            if (kind == ErrorCode2.Kind2)
            {
                // Kind2 maps each size to two-thirds of it, rounded down to a multiple of 4. For
                // example 30 gives 20, and the odd sizes 35, 41 and 47 share the results of 36, 42
                // and 48.
                switch (size)
                {
                    case 12:
                        {
                            return 8;
                        }
                    case 18:
                        {
                            return 12;
                        }
                    case 24:
                        {
                            return 16;
                        }
                    case 30:
                        {
                            return 20;
                        }
                    case 35:
                    case 36:
                        {
                            return 24;
                        }
                    case 41:
                    case 42:
                        {
                            return 28;
                        }
                    case 47:
                    case 48:
                        {
                            return 32;
                        }
                    default:
                        // Unknown sizes return −1 here, unlike the 0 returned by
                        // `ComputeSizeFactor`, so callers must test for the right sentinel.
                        return -1;
                }
            }
            else
            {
                if (kind == ErrorCode2.Kind3)
                {
                    return (int)Math.Floor(unchecked(size / 1.5 - 2.0));
                }
                if (kind == ErrorCode2.Kind4)
                {
                    return (int)Math.Floor(unchecked(size / 1.5 - 1.0));
                }
                if (kind == ErrorCode2.Kind5)
                {
                    return (int)Math.Floor(unchecked(size / 1.5 - 2.0));
                }
                return -1;
            }
        }
    }

    /// <summary>
    /// Kinds 1 and 2 both give 2 for sizes 12, 18 and 24 and 4 for 30, 35, 36, 41, 42, 47 and 48.
    /// Any other size gives −1, kinds 3, 4 and 5 give 1, and unknown kinds give −1.
    /// </summary>
    public static int ComputeLimitFactor(ErrorCode2 kind, int size, bool alternate)
    {
        checked
        {
            if (kind == ErrorCode2.Kind1)
            {
                switch (size)
                {
                    case 12:
                    case 18:
                    case 24:
                        {
                            return 2;
                        }
                    case 30:
                    case 35:
                    case 36:
                        {
                            return 4;
                        }
                    case 41:
                    case 42:
                        {
                            return 4;
                        }
                    case 47:
                    case 48:
                        {
                            return 4;
                        }
                    default:
                        return -1;
                }
            }
            else
            {
                if (kind == ErrorCode2.Kind2)
                {
                    switch (size)
                    {
                        case 12:
                        case 18:
                        case 24:
                            {
                                return 2;
                            }
                        case 30:
                            {
                                return 4;
                            }
                        case 35:
                        case 36:
                            {
                                return 4;
                            }
                        case 41:
                        case 42:
                        case 47:
                        case 48:
                            {
                                return 4;
                            }
                        default:
                            return -1;
                    }
                }
                else
                {
                    if (kind == ErrorCode2.Kind3)
                    {
                        return 1;
                    }
                    if (kind == ErrorCode2.Kind4)
                    {
                        return 1;
                    }
                    if (kind == ErrorCode2.Kind5)
                    {
                        return 1;
                    }
                    return -1;
                }
            }
        }
    }

    /// <summary>
    /// Returns a new `TubeSpec` on every call, with lengths in feet and areas in square inches
    /// taken from fixed constants. `alternate` only changes the result for Kind0, Kind1, Kind6 and
    /// the default branch, so changing any one entry affects just that type and mode.
    /// </summary>
    internal static TubeSpec BuildSpecForType(TubeType tubeType, bool alternate)
    {
        checked
        {
            switch (tubeType)
            {
                case TubeType.Kind0:
                    // Kind0 and Kind1 share the same inner length and area within each mode
                    // (0.0322 ft / 0.291 in² alternate, 0.0584 ft / 0.582 in² otherwise) and
                    // differ only in their outer values.
                    if (alternate)
                    {
                        TubeSpec spec = new TubeSpec();
                        spec.TubeType = tubeType;
                        spec.OuterLength = new Length(LengthType.Foot, 0.0352);
                        spec.OuterArea = new Area(AreaType.InchSqrd, 0.32);
                        spec.InnerLength = new Length(LengthType.Foot, 0.0322);
                        spec.InnerArea = new Area(AreaType.InchSqrd, 0.291);
                        return spec;
                    }
                    {
                        TubeSpec spec2 = new TubeSpec();
                        spec2.TubeType = tubeType;
                        spec2.OuterLength = new Length(LengthType.Foot, 0.062);
                        spec2.OuterArea = new Area(AreaType.InchSqrd, 0.64);
                        spec2.InnerLength = new Length(LengthType.Foot, 0.0584);
                        spec2.InnerArea = new Area(AreaType.InchSqrd, 0.582);
                        return spec2;
                    }
                case TubeType.Kind1:
                    if (alternate)
                    {
                        return new TubeSpec
                        {
                            TubeType = tubeType,
                            OuterLength = new Length(LengthType.Foot, 0.0498),
                            OuterArea = new Area(AreaType.InchSqrd, 0.667),
                            InnerLength = new Length(LengthType.Foot, 0.0322),
                            InnerArea = new Area(AreaType.InchSqrd, 0.291)
                        };
                    }
                    {
                        TubeSpec spec3 = new TubeSpec();
                        spec3.TubeType = tubeType;
                        spec3.OuterLength = new Length(LengthType.Foot, 0.0924);
                        spec3.OuterArea = new Area(AreaType.InchSqrd, 1.334);
                        spec3.InnerLength = new Length(LengthType.Foot, 0.0584);
                        spec3.InnerArea = new Area(AreaType.InchSqrd, 0.582);
                        return spec3;
                    }
                // Kinds 2 through 5 have identical outer and inner values and ignore `alternate`.
                case TubeType.Kind2:
                {
                    TubeSpec spec4 = new TubeSpec();
                    spec4.TubeType = tubeType;
                    spec4.OuterLength = new Length(LengthType.Foot, 0.0493);
                    spec4.OuterArea = new Area(AreaType.InchSqrd, 0.93);
                    spec4.InnerLength = new Length(LengthType.Foot, 0.0493);
                    spec4.InnerArea = new Area(AreaType.InchSqrd, 0.93);
                    return spec4;
                }
                case TubeType.Kind3:
                {
                    TubeSpec spec5 = new TubeSpec();
                    spec5.TubeType = tubeType;
                    spec5.OuterLength = new Length(LengthType.Foot, 0.0915);
                    spec5.OuterArea = new Area(AreaType.InchSqrd, 1.878);
                    spec5.InnerLength = new Length(LengthType.Foot, 0.0915);
                    spec5.InnerArea = new Area(AreaType.InchSqrd, 1.878);
                    return spec5;
                }
                case TubeType.Kind4:
                {
                    TubeSpec spec6 = new TubeSpec();
                    spec6.TubeType = tubeType;
                    spec6.OuterLength = new Length(LengthType.Foot, 0.0174);
                    spec6.OuterArea = new Area(AreaType.InchSqrd, 0.11);
                    spec6.InnerLength = new Length(LengthType.Foot, 0.0174);
                    spec6.InnerArea = new Area(AreaType.InchSqrd, 0.11);
                    return spec6;
                }
                case TubeType.Kind5:
                {
                    TubeSpec spec7 = new TubeSpec();
                    spec7.TubeType = tubeType;
                    spec7.OuterLength = new Length(LengthType.Foot, 0.033);
                    spec7.OuterArea = new Area(AreaType.InchSqrd, 0.22);
                    spec7.InnerLength = new Length(LengthType.Foot, 0.033);
                    spec7.InnerArea = new Area(AreaType.InchSqrd, 0.22);
                    return spec7;
                }
                case TubeType.Kind6:
                    if (alternate)
                    {
                        TubeSpec spec8 = new TubeSpec();
                        spec8.TubeType = tubeType;
                        spec8.OuterLength = new Length(LengthType.Foot, 0.257);
                        spec8.OuterArea = new Area(AreaType.InchSqrd, 0.1);
                        spec8.InnerLength = new Length(LengthType.Foot, 0.0257);
                        spec8.InnerArea = new Area(AreaType.InchSqrd, 0.1);
                        return spec8;
                    }
                    {
                        TubeSpec spec9 = new TubeSpec();
                        spec9.TubeType = tubeType;
                        spec9.OuterLength = new Length(LengthType.Foot, 0.417);
                        spec9.OuterArea = new Area(AreaType.InchSqrd, 0.2);
                        spec9.InnerLength = new Length(LengthType.Foot, 0.0417);
                        spec9.InnerArea = new Area(AreaType.InchSqrd, 0.2);
                        return spec9;
                    }
                // Kind7 shares one length for outer and inner but has different areas, 0.33 in²
                // outer versus 0.25 in² inner.
                case TubeType.Kind7:
                {
                    TubeSpec spec10 = new TubeSpec();
                    spec10.TubeType = tubeType;
                    spec10.OuterLength = new Length(LengthType.Foot, 0.026);
                    spec10.OuterArea = new Area(AreaType.InchSqrd, 0.33);
                    spec10.InnerLength = new Length(LengthType.Foot, 0.026);
                    spec10.InnerArea = new Area(AreaType.InchSqrd, 0.25);
                    return spec10;
                }
                // Reached only for values outside the eight named members, such as an integer cast
                // to `TubeType`; it returns the same numbers as Kind0.
                default:
                    if (alternate)
                    {
                        TubeSpec spec11 = new TubeSpec();
                        spec11.TubeType = tubeType;
                        spec11.OuterLength = new Length(LengthType.Foot, 0.0352);
                        spec11.OuterArea = new Area(AreaType.InchSqrd, 0.32);
                        spec11.InnerLength = new Length(LengthType.Foot, 0.0322);
                        spec11.InnerArea = new Area(AreaType.InchSqrd, 0.291);
                        return spec11;
                    }
                    {
                        TubeSpec spec12 = new TubeSpec();
                        spec12.TubeType = tubeType;
                        spec12.OuterLength = new Length(LengthType.Foot, 0.062);
                        spec12.OuterArea = new Area(AreaType.InchSqrd, 0.64);
                        spec12.InnerLength = new Length(LengthType.Foot, 0.0584);
                        spec12.InnerArea = new Area(AreaType.InchSqrd, 0.582);
                        return spec12;
                    }
            }
        }
    }

    internal static TubeSpec BuildLayoutSpec(RunSettings specification, TubeType tubeType, bool alternate)
    {
        checked
        {
            // Integer division truncates before the +1. For example, 20 plates over 3 passes gives
            // 6 + 1 = 7. Zero Passes throws DivideByZeroException.
            int count = specification.Measurement.Tubes / specification.Measurement.Passes + 1;
            // Alternate mode halves the inner length (0.0131 ft versus 0.0262 ft) and divides the
            // inner area by 4. With a count of 7, the area is 0.25 × 7 = 1.75 in² normally and
            // 0.4375 in² in alternate mode.
            Length length = alternate ? new Length(LengthType.Foot, 0.0131) : new Length(LengthType.Foot, 0.0262);
            Area area = alternate ? new Area(AreaType.InchSqrd, 0.25 * count / 4.0) : new Area(AreaType.InchSqrd, 0.25 * count);
            // Only the inner values carry data; the outer length and area are default-constructed.
            // In the checked context, Tubes / Passes + 1 throws `OverflowException` when Tubes is
            // `int.MaxValue` and Passes is 1.
            return new TubeSpec
            {
                TubeType = tubeType,
                OuterLength = new Length(),
                OuterArea = new Area(),
                InnerLength = length,
                InnerArea = area
            };
        }
    }

    /// <summary>
    /// Matches the nominal size by exact double equality, so only 2.0, 1.5, 1.25, 1.0 and 0.75
    /// select their own inch values. The area is π·d²/4 of that length, for example 2.067 gives π ×
    /// 4.2725 / 4 ≈ 3.356 in².
    /// </summary>
    internal static NominalPipe CreateNominalPipe(double nominalSize)
    {
        checked
        {
            if (nominalSize == 2.0)
            {
                double diameter = 2.067;
                return new NominalPipe
                {
                    Length = new Length(LengthType.Inch, diameter),
                    Area = new Area(AreaType.InchSqrd, Math.PI * Math.Pow(diameter, 2.0) / 4.0)
                };
            }
            if (nominalSize == 1.5)
            {
                double diameter2 = 1.61;
                return new NominalPipe
                {
                    Length = new Length(LengthType.Inch, diameter2),
                    Area = new Area(AreaType.InchSqrd, Math.PI * Math.Pow(diameter2, 2.0) / 4.0)
                };
            }
            if (nominalSize == 1.25)
            {
                double diameter3 = 1.38;
                return new NominalPipe
                {
                    Length = new Length(LengthType.Inch, diameter3),
                    Area = new Area(AreaType.InchSqrd, Math.PI * Math.Pow(diameter3, 2.0) / 4.0)
                };
            }
            if (nominalSize == 1.0)
            {
                return new NominalPipe
                {
                    Length = new Length(LengthType.Inch, 1.049),
                    Area = new Area(AreaType.InchSqrd, Math.PI * Math.Pow(1.049, 2.0) / 4.0)
                };
            }
            if (nominalSize == 0.75)
            {
                return new NominalPipe
                {
                    Length = new Length(LengthType.Inch, 0.824),
                    Area = new Area(AreaType.InchSqrd, Math.PI * Math.Pow(0.824, 2.0) / 4.0)
                };
            }
            // Any other input, including 0.5, 0, negatives, or a near miss such as 1.2500001,
            // falls through to 0.622 in.
            return new NominalPipe
            {
                Length = new Length(LengthType.Inch, 0.622),
                Area = new Area(AreaType.InchSqrd, Math.PI * Math.Pow(0.622, 2.0) / 4.0)
            };
        }
    }

    /// <summary>
    /// Maps the flag directly: true gives `Double`, false gives `Single`; `None` is never returned.
    /// </summary>
    internal static FlowMode PickFlowMode(bool alternate)
    {
        return alternate ? FlowMode.Double : FlowMode.Single;
    }

    /// <summary>
    /// Only Kind4 gives `Single`; every other kind, including values outside the named members,
    /// gives `Double`.
    /// </summary>
    internal static FlowMode PickFlowModeForKind(ErrorCode2 kind)
    {
        if (kind == ErrorCode2.Kind4)
        {
            return FlowMode.Single;
        }
        return FlowMode.Double;
    }

    /// <summary>
    /// Velocity in m/s = (kg/s) / (kg/m³) / (passes × total area in m²). For example, 1 kg/s,
    /// density 1000, count 10, area 0.75 in² and 2 passes give 10 in² = 0.00064516 m², doubled to
    /// 0.00129032 m², so the result is 0.001 / 0.00129032 ≈ 0.775 m/s.
    /// </summary>
    public static Velocity ComputeVelocity(MassFlow flow, int count, Density density, Area area, int passes)
    {
        checked
        {
            // Each of the `count` tubes gets 0.25 in² added to its given area before multiplying.
            // The final division is in doubles, so zero passes gives Infinity, or NaN for zero
            // flow, instead of an exception.
            Area totalArea = count * (area + new Area(AreaType.InchSqrd, 0.25));
            return new Velocity(VelocityType.MeterPerSec, flow.Convert(MassFlowType.KiloGramsPerSec) / density.Convert(DensityType.KG_MT3) / (passes * totalArea.Convert(AreaType.MeterSqrd)));
        }
    }

    // Nested Types
    public enum PassArrangement
    {
        /// <summary>
        /// Numbering starts at 1 so each member's value equals its pass count;
        /// `default(PassArrangement)` is 0, which has no name.
        /// </summary>
        SinglePass = 1,
        DoublePass,
        TriplePass
    }

    public enum FlowMode
    {
        /// <summary>
        /// `None` is the default value (0) of the enum; neither flow-mode picker in this class
        /// returns it.
        /// </summary>
        None,
        Single,
        Double
    }

    public enum TubeType
    {
        /// <summary>
        /// `Kind0` is 0, so an unset `TubeType` gets Kind0's geometry from `BuildSpecForType`.
        /// </summary>
        Kind0,
        Kind1,
        Kind2,
        Kind3,
        Kind4,
        Kind5,
        Kind6,
        Kind7
    }

    /// <summary>
    /// Holds a length and an area that `CreateNominalPipe` derives together. The setters store each
    /// value independently, so setting `Length` later does not recompute `Area`.
    /// </summary>
    public class NominalPipe
    {
        // Fields
        private Length length;
        private Area area;
        internal Length Length
        {
            get
            {
                return this.length;
            }
            set
            {
                this.length = value;
            }
        }

        internal Area Area
        {
            get
            {
                return this.area;
            }
            set
            {
                this.area = value;
            }
        }

    }

    /// <summary>
    /// Mutable record filled by `BuildSpecForType` and `BuildLayoutSpec`; the properties only store
    /// and return values, with no validation or unit conversion.
    /// </summary>
    public class TubeSpec
    {
        // Fields
        private TubeType tubeType;
        /// <summary>
        /// Outer and inner sizes are stored as separate lengths and areas; for most tube types they
        /// are set to the same values.
        /// </summary>
        private Length outerLength;
        private Area outerArea;
        private Length innerLength;
        private Area innerArea;
        internal TubeType TubeType
        {
            get
            {
                return this.tubeType;
            }
            set
            {
                this.tubeType = value;
            }
        }

        internal Length OuterLength
        {
            get
            {
                return this.outerLength;
            }
            set
            {
                this.outerLength = value;
            }
        }

        internal Area OuterArea
        {
            get
            {
                return this.outerArea;
            }
            set
            {
                this.outerArea = value;
            }
        }

        internal Length InnerLength
        {
            get
            {
                return this.innerLength;
            }
            set
            {
                this.innerLength = value;
            }
        }

        internal Area InnerArea
        {
            get
            {
                return this.innerArea;
            }
            set
            {
                this.innerArea = value;
            }
        }

    }
}
