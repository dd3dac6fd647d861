/*
 * Holds tube geometry sizes, a wall resistance, a factor, a segment count and a total volume.
 */
using Measurements;

internal sealed class TubeDimensions
{
    /// <summary>
    /// Every Length, both entries of Lengths and Resistance start as fresh default objects;
    /// TotalVolume stays null and the numbers stay zero.
    /// </summary>
    public TubeDimensions()
    {
        Diameter = new Length();
        Lengths = new[] {new Length(), new Length()};
        Pitch = new Length();
        Resistance = new HxResistance();
        Width = new Length();
        Thickness = new Length();
        Height = new Length();
    }

    internal int SegmentCount { get; set; }
    internal HxResistance Resistance { get; set; }
    internal double Factor { get; set; }
    internal Length Diameter { get; set; }
    internal Length Pitch { get; set; }
    internal Length Thickness { get; set; }
    internal Length[] Lengths { get; set; }
    internal Length Width { get; set; }
    internal Length Height { get; set; }
    internal Volume TotalVolume { get; set; }
}
