using System;

/// <summary>
/// Interpolation through two or three points and over a grid of four. Values come first, then
/// their keys, then the key looked up.
/// </summary>
public static class Interpolator
{
    /// <summary>
    /// The straight line through (key0, value0) and (key1, value1), read at key; equal keys give
    /// value0.
    /// </summary>
    public static double Interpolate(double value0, double value1, double key0, double key1, double key)
    {
        if (key1 == key0)
            return value0;
        return value0 + (value1 - value0) * (key - key0) / (key1 - key0);
    }

    public static double Linear(double value0, double value1, double key0, double key1, double key)
    {
        return Interpolate(value0, value1, key0, key1, key);
    }

    /// <summary>
    /// Linear in the reciprocal of the value, the form a vapour property that falls off steeply
    /// follows; a zero value falls back to the straight line.
    /// </summary>
    public static double InterpolateAlternate(double value0, double value1, double key0, double key1, double key)
    {
        if (value0 == 0d || value1 == 0d)
            return Interpolate(value0, value1, key0, key1, key);
        return 1d / Interpolate(1d / value0, 1d / value1, key0, key1, key);
    }

    /// <summary>
    /// The parabola through three points (Lagrange form); two equal keys fall back to a line.
    /// </summary>
    public static double Interpolate(double value0, double value1, double value2, double key0, double key1, double key2, double key)
    {
        if (key0 == key1 || key0 == key2)
            return Interpolate(value1, value2, key1, key2, key);
        if (key1 == key2)
            return Interpolate(value0, value1, key0, key1, key);
        return value0 * (key - key1) * (key - key2) / ((key0 - key1) * (key0 - key2))
             + value1 * (key - key0) * (key - key2) / ((key1 - key0) * (key1 - key2))
             + value2 * (key - key0) * (key - key1) / ((key2 - key0) * (key2 - key1));
    }

    /// <summary>
    /// Bilinear over the grid x0..x1 by y0..y1, with the corner values bottom-left (x0, y0),
    /// bottom-right (x1, y0), top-left (x0, y1) and top-right (x1, y1).
    /// </summary>
    public static double Interpolate(double x0, double x1, double x, double y0, double y1, double y,
        double bottomLeft, double bottomRight, double topLeft, double topRight)
    {
        double bottom = Interpolate(bottomLeft, bottomRight, x0, x1, x);
        double top = Interpolate(topLeft, topRight, x0, x1, x);
        return Interpolate(bottom, top, y0, y1, y);
    }
}
