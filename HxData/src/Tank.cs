using System;
using Measurements;

/// <summary>
///     Class to define a tank
/// </summary>
public class Tank
{
    // Private attributes
    private AreaCategory        _shape;
    /// <summary>
    /// For ConeBottom, Width is the cone height below the shell. It is also added into the top
    /// level of every non-horizontal shape.
    /// </summary>
    private Length              _width;
    /// <summary>
    /// Rectangular tanks use Diameter as one side of the base, paired with Depth.
    /// </summary>
    private Length              _diameter;
    /// <summary>
    /// Depth is the length of a HorizontalCylinder and the other base side of a Rectangular tank.
    /// </summary>
    private Length              _depth;
    /// <summary>
    /// Height is the straight shell only; dished heads add Diameter/4 each beyond it.
    /// </summary>
    private Length              _height;
    private Length              _thickness;
    private Volume              _volume;
    private Volume              _maxVolume;
    private Length              _level;
    private Volume              _fillVolume;
    private HxResistance        _resistance;
    private ThermalConductivity _conductivity = new ThermalConductivity();
    private Area                _wallArea;
    private Area                _openingArea = new Area();
    private Area                _lidArea;
    private bool                _hasLid;
    private bool                _isOpenTop;

    /// <summary>
    ///     Tank shape
    /// </summary>
    public AreaCategory Shape
    {
        get { return _shape; }
        set { _shape = value; }
    }

    /// <summary>
    ///     Returns the display label of the tank shape.
    /// </summary>
    /// <returns>string</returns>
    public string ShapeName => StateExtensions.GetLabel(Shape);

    /// <summary>
    ///     The width of the tank.
    /// </summary>
    public Length Width
    {
        get { return _width; }
        set { _width = value; }
    }

    /// <summary>
    ///     The diameter of the tank.
    /// </summary>
    public Length Diameter
    {
        get { return _diameter; }
        set { _diameter = value; }
    }

    /// <summary>
    ///     The depth of the tank.
    /// </summary>
    public Length Depth
    {
        get { return _depth; }
        set { _depth = value; }
    }

    /// <summary>
    ///     The height of the tank.
    /// </summary>
    public Length Height
    {
        get { return _height; }
        set { _height = value; }
    }

    /// <summary>
    ///     The wall thickness of the tank.
    /// </summary>
    public Length Thickness
    {
        get { return _thickness; }
        set { _thickness = value; }
    }

    /// <summary>
    ///     The volume of the tank.
    /// </summary>
    public Volume Volume
    {
        get { return _volume; }
        set { _volume = value; }
    }

    /// <summary>
    ///     The maximum volume of the tank.
    /// </summary>
    public Volume MaxVolume
    {
        get { return _maxVolume; }
        set { _maxVolume = value; }
    }

    /// <summary>
    ///     The liquid level in the tank.
    /// </summary>
    public Length Level
    {
        get { return _level; }
        set { _level = value; }
    }

    /// <summary>
    ///     The fill volume of the tank.
    /// </summary>
    public Volume FillVolume
    {
        get { return _fillVolume; }
        set { _fillVolume = value; }
    }

    /// <summary>
    ///     Thermal resistance of the tank
    /// </summary>
    public HxResistance Resistance
    {
        get { return _resistance; }
        set { _resistance = value; }
    }

    /// <summary>
    ///     Thermal conductivity of the tank
    /// </summary>
    public ThermalConductivity Conductivity
    {
        get { return _conductivity; }
        set { _conductivity = value; }
    }

    /// <summary>
    ///     The wall area of the tank
    /// </summary>
    public Area WallArea
    {
        get { return _wallArea; }
        set { _wallArea = value; }
    }

    /// <summary>
    ///     The opening area of the tank
    /// </summary>
    public Area OpeningArea
    {
        get { return _openingArea; }
        set { _openingArea = value; }
    }

    /// <summary>
    ///     The lid area of the tank
    /// </summary>
    public Area LidArea
    {
        get { return _lidArea; }
        set { _lidArea = value; }
    }

    /// <summary>
    ///     If true the tank has a lid
    /// </summary>
    public bool HasLid
    {
        get { return _hasLid; }
        set { _hasLid = value; }
    }

    /// <summary>
    ///     If true the tank is open at the top
    /// </summary>
    public bool IsOpenTop
    {
        get { return _isOpenTop; }
        set { _isOpenTop = value; }
    }

    /// <summary>
    ///     Returns whether the tank shape is round
    /// </summary>
    public bool IsRound => StateExtensions.IsUsable(Shape);

    /// <summary>
    ///     Returns a copy of this tank.
    /// </summary>
    public Tank Clone()
    {
        // Copies every property. A property left out here is lost on the trial tank that
        // ComputeLevel searches with.
        return
            new Tank
            {
                Shape        = Shape,
                Width        = Width,
                Diameter     = Diameter,
                Depth        = Depth,
                Height       = Height,
                Thickness    = Thickness,
                Volume       = Volume,
                MaxVolume    = MaxVolume,
                Level        = Level,
                FillVolume   = FillVolume,
                Resistance   = Resistance,
                Conductivity = Conductivity,
                WallArea     = WallArea,
                OpeningArea  = OpeningArea,
                LidArea      = LidArea,
                HasLid       = HasLid,
                IsOpenTop    = IsOpenTop,
            };
    }

    /// <summary>
    ///     Determines the liquid volume of a tank at its level, after checking the level against the tank's height.
    /// </summary>
    /// <param name="tank">the tank</param>
    /// <returns>Measurements.Volume</returns>
    public static Volume ComputeFullVolume(Tank tank)
    {
        Length headHeight = new Length();
        if (tank.Shape == AreaCategory.DishedEnds || tank.Shape == AreaCategory.DishedBottom)
        {
            headHeight = tank.Diameter / 4d;
        }

        int heads = tank.Shape == AreaCategory.DishedEnds ? 2 : 1;
        // Top of the tank is Diameter for a horizontal cylinder. Otherwise it is Height plus Width
        // plus Diameter/4 per dished head. Example: DishedEnds, Diameter 2 m, Height 3 m, Width 0
        // gives 4 m.
        Length maxLevel = tank.Shape == AreaCategory.HorizontalCylinder
            ? tank.Diameter
            : tank.Height + tank.Width + heads * headHeight;

        if (tank.Level > maxLevel)
        {
            throw new Exception("Entered fitting offset(s) exceed length of the tank.");
        }
        return ComputeVolume(tank, true);
    }

    /// <summary>
    ///     Determines the volume of a tank depending on its shape.
    /// </summary>
    /// <param name="tank">the tank</param>
    /// <param name="atLevel">if true the volume up to the liquid level is computed</param>
    /// <returns>Measurements.Volume</returns>
    public static Volume ComputeVolume(Tank tank, bool atLevel = false)
    {
        switch (tank.Shape)
        {
            case AreaCategory.Rectangular:
                if (atLevel)
                {
                    // Rectangular volume is Depth × Diameter × level, or × Height for the full
                    // tank.
                    return new Volume(VolumeType.CubicMeters, tank.Depth.Convert(LengthType.Meter) * tank.Diameter.Convert(LengthType.Meter) * tank.Level.Convert(LengthType.Meter));
                }
                return new Volume(VolumeType.CubicMeters, tank.Depth.Convert(LengthType.Meter) * tank.Diameter.Convert(LengthType.Meter) * tank.Height.Convert(LengthType.Meter));

            case AreaCategory.VerticalCylinder:
                return ComputeCylinderVolume(tank, atLevel);

            case AreaCategory.ConeBottom:
                return ComputeCylinderVolume(tank, atLevel) + ComputeConeVolume(tank, atLevel);

            case AreaCategory.DishedBottom:
                return ComputeHorizontalSegmentVolume(tank, 1, false, atLevel);

            case AreaCategory.DishedEnds:
                return ComputeHorizontalSegmentVolume(tank, 2, false, atLevel);

            case AreaCategory.HorizontalCylinder:
                return ComputeHorizontalSegmentVolume(tank, 2, true, atLevel);

            default:
                // Shapes not listed, Irregular among them, return null.
                return null;
        }
    }

    /// <summary>
    ///     Determines the volume of the cylindrical part of a tank.
    /// </summary>
    /// <param name="tank">the tank</param>
    /// <param name="atLevel">if true the volume up to the liquid level is computed</param>
    /// <returns>Measurements.Volume</returns>
    public static Volume ComputeCylinderVolume(Tank tank, bool atLevel)
    {
        double height = tank.Height.Convert(LengthType.Meter);
        double headHeight = tank.Diameter.Convert(LengthType.Meter) / 4d;
        // A null Level counts as zero here.
        double level = tank.Level == null ? 0d : tank.Level.Convert(LengthType.Meter);
        double diameter = tank.Diameter.Convert(LengthType.Meter);
        double length = tank.Shape == AreaCategory.HorizontalCylinder
            ? tank.Depth.Convert(LengthType.Meter)
            : tank.Height.Convert(LengthType.Meter);

        if (atLevel && (tank.Shape == AreaCategory.DishedEnds || tank.Shape == AreaCategory.DishedBottom))
        {
            // The bottom head takes the first headHeight of level, so the shell holds level -
            // headHeight. It reaches the full Height once the level is at Height + headHeight.
            // Example: Diameter 2 m, Height 3 m and level 2 m give 1.5 m of shell.
            switch (ClassifyLevel(height, headHeight, level))
            {
                case OverlapKind.AboveTop:
                    length = height;
                    break;

                case OverlapKind.InTopHead:
                case OverlapKind.InShell:
                    length = level - headHeight;
                    break;

                case OverlapKind.InBottomHead:
                    length = 0d;
                    break;
            }
        }
        else if (atLevel && tank.Shape == AreaCategory.ConeBottom)
        {
            // For ConeBottom the cone, of height Width, lies below the shell. A level still inside
            // the cone leaves the shell part empty.
            if (tank.Level < tank.Width)
            {
                return new Volume();
            }
            length = (tank.Level - tank.Width).Convert(LengthType.Meter);
        }
        else if (atLevel && tank.Shape == AreaCategory.VerticalCylinder)
        {
            length = tank.Level.Convert(LengthType.Meter);
        }

        double volume = Math.PI * Math.Pow(diameter / 2d, 2d) * length;

        return new Volume(VolumeType.CubicMeters, volume);
    }

    /// <summary>
    ///     Determines the volume of a tank with a horizontal segment and dished heads.
    /// </summary>
    /// <param name="tank">the tank</param>
    /// <param name="heads">number of heads</param>
    /// <param name="open">if true the depth is used as the length</param>
    /// <param name="atLevel">if true the volume up to the liquid level is computed</param>
    /// <returns>Measurements.Volume</returns>
    public static Volume ComputeHorizontalSegmentVolume(Tank tank, int heads, bool open, bool atLevel)
    {
        double fill = 0d;
        double length = open ? tank.Depth.Convert(LengthType.Meter) : tank.Height.Convert(LengthType.Meter);
        double radius = tank.Diameter.Convert(LengthType.Meter) / 2d;

        // Every shape except HorizontalCylinder leaves here as shell plus head volume. The heads
        // count enters only the formula below.
        if (tank.Shape != AreaCategory.HorizontalCylinder)
        {
            return ComputeCylinderVolume(tank, atLevel) + ComputeSphereCapVolume(tank, atLevel);
        }

        if (atLevel)
        {
            if (!open)
            {
                return ComputeSphereCapVolume(tank, atLevel) + ComputeCylinderVolume(tank, atLevel);
            }
            if (tank.Level != null)
            {
                // Fill is capped at Diameter, so a level above the top counts as full.
                fill = tank.Level > tank.Diameter ? tank.Diameter.Convert(LengthType.Meter) : tank.Level.Convert(LengthType.Meter);
            }
        }
        else
        {
            fill = 2d * radius;
        }

        double headDepth = radius / 2d;
        double volume;
        if (fill > 0d)
        {
            // The first term is the circular segment area r² * acos((r-h)/r) - (r-h) * sqrt(2rh -
            // h²) times length. At h = r it is πr²/2, half the circle. The second term adds the
            // heads: when full (h = 2r) with two heads it gives 2πr³/3.
            volume = length * (Math.Pow(radius, 2d) * Math.Acos((radius - fill) / radius) - (radius - fill) * Math.Sqrt(2d * radius * fill - Math.Pow(fill, 2d)))
                     + heads / 2d * (headDepth / radius) * (Math.PI / 3d) * (3d * fill * radius - Math.Pow(fill, 2d)) * fill;
        }
        else
        {
            volume = 0d;
        }

        return new Volume(VolumeType.CubicMeters, volume);
    }

    /// <summary>
    ///     Determines the volume of the dished heads of a tank.
    /// </summary>
    /// <param name="tank">the tank</param>
    /// <param name="atLevel">if true the volume up to the liquid level is computed</param>
    /// <returns>Measurements.Volume</returns>
    public static Volume ComputeSphereCapVolume(Tank tank, bool atLevel)
    {
        double height = tank.Height.Convert(LengthType.Meter);
        double headHeight = tank.Diameter.Convert(LengthType.Meter) / 4d;
        double heads = tank.Shape == AreaCategory.DishedEnds ? 2d : 1d;
        double level = atLevel ? tank.Level.Convert(LengthType.Meter) : height + headHeight * heads;
        double radius = tank.Diameter.Convert(LengthType.Meter) / 2d;
        double halfRadius = radius / 2d;
        double capHeight;

        // The heads are treated together as one body of height 2 * headHeight, and capHeight is
        // how much of it lies under the liquid. With the level in the bottom head it is the level
        // itself. With the level in the shell it is the whole bottom head. Above the shell it is
        // the bottom head plus the filled part of the top head.
        OverlapKind overlap = ClassifyLevel(height, headHeight, level);
        if (atLevel)
        {
            switch (overlap)
            {
                case OverlapKind.AboveTop:
                    capHeight = level - height;
                    break;

                case OverlapKind.InTopHead:
                case OverlapKind.InShell:
                    capHeight = headHeight;
                    break;

                default:
                    capHeight = level;
                    break;
            }
        }
        else
        {
            // One halfRadius per head, which equals headHeight because halfRadius = Diameter / 4.
            capHeight = heads * halfRadius;
        }

        double volume = 0d;
        if (halfRadius != 0d || radius != 0d || capHeight != 0d)
        {
            double product = radius * halfRadius * radius;
            // With x = capHeight / halfRadius - 1 this is 4/3 * r³/2 * (asin x + x * sqrt(1 - x²)
            // + π/2). capHeight 0 gives x = -1 and zero volume. capHeight = halfRadius gives
            // πr³/3, one full head. capHeight = 2 * halfRadius gives 2πr³/3, both heads.
            volume = (product * Math.Asin(capHeight / halfRadius - 1d)
                      + product * (capHeight / halfRadius - 1d) * Math.Sqrt(2d * capHeight / halfRadius - Math.Pow(capHeight, 2d) / Math.Pow(halfRadius, 2d))
                      + product * Math.PI / 2d) * 4d / 3d;
        }

        return new Volume(VolumeType.CubicMeters, volume);
    }

    /// <summary>
    ///     Determines the volume of the cone of a tank.
    /// </summary>
    /// <param name="tank">the tank</param>
    /// <param name="atLevel">if true the volume up to the liquid level is computed</param>
    /// <returns>Measurements.Volume</returns>
    public static Volume ComputeConeVolume(Tank tank, bool atLevel)
    {
        double diameter = tank.Diameter.Convert(LengthType.Meter);
        double coneHeight = tank.Width.Convert(LengthType.Meter);
        double level = tank.Level != null ? tank.Level.Convert(LengthType.Meter) : 0d;

        // Below the cone top the result scales linearly with level and reaches πr² * Width / 3 at
        // level = Width. For example, Diameter 2 m and Width 1 m give about 1.047 m³.
        if (atLevel && level < coneHeight)
        {
            return new Volume(VolumeType.CubicMeters, Math.PI / 3d * Math.Pow(diameter / 2d, 2d) * level);
        }
        return new Volume(VolumeType.CubicMeters, Math.PI / 3d * Math.Pow(diameter / 2d, 2d) * coneHeight);
    }

    /// <summary>
    ///     Determines where the liquid level lies relative to the body and the heads.
    /// </summary>
    private static OverlapKind ClassifyLevel(double bodyHeight, double headHeight, double level)
    {
        if (level >= bodyHeight + headHeight)
        {
            return OverlapKind.AboveTop;
        }
        // A level exactly at bodyHeight is InTopHead, and one exactly at headHeight is
        // InBottomHead. Both callers treat InTopHead and InShell alike.
        if (level >= bodyHeight && level < bodyHeight + headHeight)
        {
            return OverlapKind.InTopHead;
        }
        if (level < bodyHeight && level > headHeight)
        {
            return OverlapKind.InShell;
        }
        return OverlapKind.InBottomHead;
    }

    /// <summary>
    ///     Determines the surface area of a tank.
    /// </summary>
    /// <param name="tank">the tank</param>
    /// <param name="useHeight">if true the height is used, else the liquid level</param>
    /// <param name="subtractBase">if true the base area is subtracted</param>
    public static Area ComputeSurfaceArea(Tank tank, bool useHeight, bool subtractBase = false)
    {
        Length diameter = tank.Diameter;
        Length length;
        if (tank.Shape == AreaCategory.HorizontalCylinder)
        {
            length = tank.Depth;
        }
        else if (!useHeight)
        {
            length = tank.Level;
        }
        else
        {
            length = tank.Height;
        }

        Area area = new Area();
        if (tank.Shape != AreaCategory.Rectangular)
        {
            // Two circular ends plus the side wall, in square feet. For example, Diameter 2 ft and
            // length 3 ft give 2π + 6π ≈ 25.1 ft².
            area = new Area(AreaType.FootSqrd, 2d * Math.PI * Math.Pow(diameter.Convert(LengthType.Foot) / 2d, 2d) + Math.PI * diameter.Convert(LengthType.Foot) * length.Convert(LengthType.Foot));
        }
        else
        {
            Length depth = tank.Depth;
            area = 2d * (length * diameter + depth * length + depth * diameter);
        }

        // A horizontal cylinder keeps its full closed surface; no lid, opening or base is taken
        // off.
        if (tank.Shape == AreaCategory.HorizontalCylinder)
        {
            return area;
        }
        if (!tank.HasLid)
        {
            // Without a lid the open top is removed: OpeningArea when given, else a full
            // base-sized disc or rectangle. The example above then drops to about 22.0 ft².
            area -= (tank.OpeningArea == null || tank.OpeningArea.IsValueOpen) ? ComputeBaseArea(tank, false) : tank.OpeningArea;
        }
        if (subtractBase)
        {
            // Passing true ignores HasLid, so the base is always removed here.
            area -= ComputeBaseArea(tank, subtractBase);
        }
        return area;
    }

    /// <summary>
    ///     Determines the base area of a tank.
    /// </summary>
    /// <param name="tank">the tank</param>
    /// <param name="ignoreLid">if true the area is computed even when the tank has a lid</param>
    public static Area ComputeBaseArea(Tank tank, bool ignoreLid = false)
    {
        Length depth = tank.Depth;
        Length diameter = tank.Diameter;
        Area area = new Area();

        // With a lid and ignoreLid false, the empty Area is returned.
        if (!tank.HasLid || ignoreLid)
        {
            if (tank.Shape != AreaCategory.Rectangular)
            {
                area = new Area(AreaType.FootSqrd, Math.PI * Math.Pow(diameter.Convert(LengthType.Foot) / 2d, 2d));
            }
            else
            {
                area = new Area(AreaType.FootSqrd, diameter.Convert(LengthType.Foot) * depth.Convert(LengthType.Foot));
            }
        }
        return area;
    }

    /// <summary>
    ///     Determines the liquid level that holds the tank's volume.
    /// </summary>
    /// <param name="tank">the tank</param>
    /// <returns>the liquid level</returns>
    public static Length ComputeLevel(Tank tank)
    {
        // The target is MaxVolume when set, else Volume. A MaxVolume above Volume is rejected just
        // below.
        Volume target = (tank.MaxVolume == null || tank.MaxVolume.IsValueOpen) ? tank.Volume : tank.MaxVolume;

        if (tank.MaxVolume != null && target > tank.Volume)
        {
            throw new Exception(StringTable.GetString(94131));
        }

        Length depth = tank.Depth;
        Length diameter = tank.Diameter;
        Length height = tank.Height;
        Length width = tank.Width;
        Length headHeight = new Length();
        if (tank.Shape == AreaCategory.DishedEnds || tank.Shape == AreaCategory.DishedBottom)
        {
            headHeight = diameter / 4d;
        }

        int heads = tank.Shape == AreaCategory.DishedEnds ? 2 : 1;
        Length maxLevel = tank.Shape == AreaCategory.HorizontalCylinder
            ? diameter
            : height + width + heads * headHeight;

        // A target equal to the full Volume means a full tank, so the top level is returned
        // without searching.
        if (!tank.Volume.IsValueOpen && target == tank.Volume)
        {
            return maxLevel;
        }

        switch (tank.Shape)
        {
            case AreaCategory.Rectangular:
                // An open dimension or target yields level zero rather than a division.
                if (diameter.IsValueOpen || depth.IsValueOpen || target.IsValueOpen)
                {
                    return new Length(LengthType.Meter, 0d);
                }
                // The base is Diameter × Depth, so level = volume / base area. For example, 6 m³
                // over 2 m × 1.5 m gives 2 m.
                return new Length(LengthType.Meter, target.Convert(VolumeType.CubicMeters) / (diameter.Convert(LengthType.Meter) * depth.Convert(LengthType.Meter)));

            case AreaCategory.VerticalCylinder:
                if (diameter.IsValueOpen || target.IsValueOpen)
                {
                    return new Length(LengthType.Meter, 0d);
                }
                // level = volume / (π * r²). For example, 3.1416 m³ in a 2 m diameter gives 1 m.
                return new Length(LengthType.Meter, target.Convert(VolumeType.CubicMeters) / (Math.PI * Math.Pow(diameter.Convert(LengthType.Meter) / 2d, 2d)));

            case AreaCategory.ConeBottom:
                if (diameter.IsValueOpen || height.IsValueOpen)
                {
                    return new Length(LengthType.Meter, 0d);
                }
                // ConeBottom and the dished and horizontal shapes have no closed form here and
                // fall through to the search.
                break;

            default:
                if (diameter.IsValueOpen)
                {
                    return new Length(LengthType.Meter, 0d);
                }
                break;
        }

        Length upper = maxLevel;
        Length lower = new Length();
        // The search sets Level on a copy, so the caller's tank keeps its own Level.
        Tank trial = tank.Clone();

        // Bisection between zero and maxLevel. It assumes ComputeFullVolume grows with level. Each
        // midpoint stays at or below maxLevel, so the range check in ComputeFullVolume never
        // throws here.
        while (true)
        {
            trial.Level = (upper + lower) / 2d;
            Volume volume = ComputeFullVolume(trial);

            if (volume > target)
            {
                upper = trial.Level;
            }
            else if (volume < target)
            {
                lower = trial.Level;
            }
            else
            {
                return trial.Level;
            }

            // Stops once the relative error is under one part in a million. For a 10 m³ target
            // that means within 0.00001 m³.
            if (Math.Abs((volume.Convert(VolumeType.CubicMeters) - target.Convert(VolumeType.CubicMeters)) / target.Convert(VolumeType.CubicMeters)) < 1e-06)
            {
                return trial.Level;
            }
        }
    }

    /// <summary>
    ///     Determines the wetted area of a tank at its liquid level.
    /// </summary>
    /// <param name="tank">the tank</param>
    public static Area ComputeWettedArea(Tank tank)
    {
        AreaCategory shape = tank.Shape;
        double diameter = tank.Diameter.Convert(LengthType.Foot);
        double height = tank.Height.Convert(LengthType.Foot);
        double level = tank.Level.Convert(LengthType.Foot);
        double depth = tank.Depth.Convert(LengthType.Foot);
        double area;

        // Shapes for which IsRound is false use flat walls: two of width Height and two of width
        // Diameter, each wetted up to level.
        if (!StateExtensions.IsUsable(shape))
        {
            area = 2d * (level * height) + 2d * (level * diameter);
        }
        else if (shape == AreaCategory.DishedBottom)
        {
            // The bottom head takes the first quarter diameter, so only the shell above it counts.
            area = Math.PI * diameter * (level - 0.25 * diameter);
        }
        else if (shape == AreaCategory.DishedEnds)
        {
            // Same as above, with the wetted shell capped at Height where the top head begins.
            double wetted = level - 0.25 * diameter;
            if (wetted > height)
            {
                wetted = height;
            }
            area = Math.PI * diameter * wetted;
        }
        else if (shape == AreaCategory.HorizontalCylinder)
        {
            double radius = diameter / 2d;
            // Equals 2r * (π - acos((level - r)/r)) × depth, the wetted arc times the length.
            // Level r gives πr per unit depth, and level 2r gives the full 2πr.
            area = radius / 90d * Math.PI * (180d - 180d / Math.PI * Math.Acos((level - radius) / radius)) * depth;
        }
        else
        {
            area = Math.PI * diameter * level;
        }

        return new Area(AreaType.FootSqrd, area);
    }

    /// <summary>
    ///     Tells us whether a shape forms a closed volume.
    /// </summary>
    public static bool IsClosedShape(AreaCategory shape)
    {
        return shape != AreaCategory.Rectangular && shape != AreaCategory.Irregular;
    }
}
