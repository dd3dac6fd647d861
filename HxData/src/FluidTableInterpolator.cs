/// <summary>
/// Interpolates a fluid property from a table of rows by key, and finds where a key falls in such a
/// table. Rows are wrapped as WeightedSample objects. FindBracket picks the first row whose key is
/// at or above the requested key, and SelectNearestPoints widens that to up to three neighbouring
/// rows, sorted by key with duplicates dropped. InterpolatePoints then fits a line or a three-point
/// curve through them. The searches assume ascending keys, and Quality reports whether the key was
/// hit exactly, fell between rows or lay at or past an end.
/// </summary>
internal static class FluidTableInterpolator {
    /// <summary>
    /// Wraps every row in table order with the selectors that read its key and value; the bracket
    /// searches rely on that order.
    /// </summary>
    private static WeightedSample<T>[] CreateSamples<T>(T[] items, System.Func<T, double> keySelector, System.Func<T, double> valueSelector) {
        System.Collections.Generic.List<WeightedSample<T>> samples = new System.Collections.Generic.List<WeightedSample<T>>();
        foreach (T item in items) {
            samples.Add(new WeightedSample<T>(item, keySelector, valueSelector));
        }
        return samples.ToArray();
    }
    /// <summary>
    /// useMixVapor switches the property to MixVapEnthalpy, which sends a two-row fit through
    /// InterpolateAlternate instead of the plain linear form. Example: keys 10, 20, 30, 40 and key
    /// 25 select the rows at 20, 30 and 40 for a three-point fit.
    /// </summary>
    internal static double InterpolateProperty<T>(double key, System.Func<T, double> keySelector, System.Func<T, double> valueSelector, T[] items, bool useMixVapor = false) {
        Fluids.YFluidProperty property = useMixVapor ? Fluids.YFluidProperty.MixVapEnthalpy : Fluids.YFluidProperty.Enthalpy;
        return InterpolatePoints<WeightedSample<T>>(key, SelectNearestPoints<WeightedSample<T>>(key, CreateSamples<T>(items, keySelector, valueSelector), Axis.X, property), Axis.X, property);
    }
    /// <summary>
    /// Only the key selector is given, so these searches read keys alone and Density is just the
    /// property passed through to the samples; this one chooses linear or binary search by table
    /// size, the next two force one.
    /// </summary>
    internal static int FindBracketIndex<T>(T[] items, double key, System.Func<T, double> keySelector, out Quality quality) {
        WeightedSample<T>[] samples = CreateSamples<T>(items, keySelector, null);
        return FindBracket<WeightedSample<T>>(samples, key, Axis.X, Fluids.YFluidProperty.Density, out quality);
    }
    internal static int FindBracketIndexAscending<T>(T[] items, double key, System.Func<T, double> keySelector, out Quality quality) {
        WeightedSample<T>[] samples = CreateSamples<T>(items, keySelector, null);
        return FindBracketLinear<WeightedSample<T>>(samples, key, Axis.X, Fluids.YFluidProperty.Density, out quality);
    }
    internal static int FindBracketIndexBinary<T>(T[] items, double key, System.Func<T, double> keySelector, out Quality quality) {
        WeightedSample<T>[] samples = CreateSamples<T>(items, keySelector, null);
        return FindBracketBinary<WeightedSample<T>>(samples, key, Axis.X, Fluids.YFluidProperty.Density, out quality);
    }
    /// <summary>
    /// points arrive as SelectNearestPoints returns them: one to three, ascending by key, with
    /// unique keys.
    /// </summary>
    private static double InterpolatePoints<T>(double key, T[] points, Axis axis, Fluids.YFluidProperty property) where T : class, IFluidPropertyCalculator {
        // A single point comes from an exact hit or from all candidate keys being equal, so its
        // value is returned without fitting.
        if (points.Length == 1) {
            return points[0].CalculateProperty(property);
        }
        if (points.Length == 2) {
            if (property == Fluids.YFluidProperty.MixVapEnthalpy) {
                return Interpolator.InterpolateAlternate(points[0].CalculateProperty(property), points[1].CalculateProperty(property), points[0].CalculatePropertyAtState(axis, property), points[1].CalculatePropertyAtState(axis, property), key);
            }
            return Interpolator.Interpolate(points[0].CalculateProperty(property), points[1].CalculateProperty(property), points[0].CalculatePropertyAtState(axis, property), points[1].CalculatePropertyAtState(axis, property), key);
        }
        double value0 = points[0].CalculateProperty(property);
        double value1 = points[1].CalculateProperty(property);
        double value2 = points[2].CalculateProperty(property);
        double key0 = points[0].CalculatePropertyAtState(axis, property);
        double key1 = points[1].CalculatePropertyAtState(axis, property);
        double key2 = points[2].CalculatePropertyAtState(axis, property);
        double result = Interpolator.Interpolate(value0, value1, value2, key0, key1, key2, key);
        // Non-negative results are returned as they are, and so is NaN, because the comparison is
        // then false.
        if (!(result < 0.0)) {
            return result;
        }
        // Enthalpies may legitimately be negative, so a negative fit is kept for them; other
        // properties fall back to a straight line over one segment.
        if (property == Fluids.YFluidProperty.Enthalpy || property == Fluids.YFluidProperty.MixLiqEnthalpy || property == Fluids.YFluidProperty.MixVapEnthalpy) {
            return result;
        }
        // When the helper places key in the lower segment, only that segment is interpolated; the
        // next check does the same for the upper segment.
        if (MathHelper.IsNearlyBelowOrEqual(key, key0, key1, 0.0001, false)) {
            return Interpolator.Interpolate(value0, value1, key0, key1, key);
        }
        if (MathHelper.IsNearlyBelowOrEqual(key, key1, key2, 0.0001, false)) {
            return Interpolator.Interpolate(value1, value2, key1, key2, key);
        }
        // When key lies above both outer points, the segment toward the larger of key0 and key2 is
        // used, which for ascending points is the upper one.
        if (key > key0 && key > key2) {
            if (key2 > key0) {
                return Interpolator.Interpolate(value1, value2, key1, key2, key);
            }
            return Interpolator.Interpolate(value0, value1, key0, key1, key);
        }
        if (key2 < key0) {
            return Interpolator.Interpolate(value1, value2, key1, key2, key);
        }
        return Interpolator.Interpolate(value0, value1, key0, key1, key);
    }
    /// <summary>
    /// Returns the rows to fit: one row on an exact hit, two at a table end or when includeThird is
    /// false, otherwise three.
    /// </summary>
    internal static T[] SelectNearestPoints<T>(double key, T[] points, Axis axis, Fluids.YFluidProperty property, bool includeThird = true) where T : class, IFluidPropertyCalculator {
        T nearest = default(T);
        T second = default(T);
        T third = default(T);
        if (points.Length > 0) {
            Quality quality;
            int index = FindBracket<T>(points, key, axis, property, out quality);
            nearest = points[index];
            // With Extrapolated quality the bracket is an end row and its inward neighbour becomes
            // the second point, so a key at or past an end is fitted by a line.
            if (points.Length > 1 && quality != Quality.Exact) {
                if (index == 0) {
                    second = points[1];
                } else {
                    second = points[index - 1];
                    // The third row is the outer neighbour of the bracket pair on the side nearer
                    // key; at index 1 only the right side exists, at the last index only the left.
                    if (quality == Quality.Interpolated && points.Length > 2 && includeThird) {
                        if (index == 1) {
                            third = points[2];
                        } else if (index == points.Length - 1) {
                            third = points[index - 2];
                        } else if (key - points[index - 2].CalculatePropertyAtState(axis, property) < points[index + 1].CalculatePropertyAtState(axis, property) - key) {
                            third = points[index - 2];
                        } else {
                            third = points[index + 1];
                        }
                    }
                }
            }
        }
        double nearestKey = nearest.CalculatePropertyAtState(axis, property);
        double secondKey = (second != null) ? second.CalculatePropertyAtState(axis, property) : 0.0;
        double thirdKey = (third != null) ? third.CalculatePropertyAtState(axis, property) : 0.0;
        // Equal keys would make the fits divide by zero, so duplicates are dropped before the rows
        // are put in ascending order.
        if (second != null && third != null) {
            if (nearestKey == secondKey) {
                if (nearestKey == thirdKey) {
                    return new T[] { nearest };
                }
                if (nearestKey < thirdKey) {
                    return new T[] { nearest, third };
                }
                return new T[] { third, nearest };
            }
            if (nearestKey == thirdKey || secondKey == thirdKey) {
                if (nearestKey < secondKey) {
                    return new T[] { nearest, second };
                }
                return new T[] { second, nearest };
            }
            if (nearestKey < secondKey) {
                if (secondKey < thirdKey) {
                    return new T[] { nearest, second, third };
                }
                if (nearestKey < thirdKey) {
                    return new T[] { nearest, third, second };
                }
                return new T[] { third, nearest, second };
            }
            if (nearestKey < thirdKey) {
                return new T[] { second, nearest, third };
            }
            if (secondKey < thirdKey) {
                return new T[] { second, third, nearest };
            }
            return new T[] { third, second, nearest };
        } else if (second != null) {
            if (nearestKey == secondKey) {
                return new T[] { nearest };
            }
            if (nearestKey < secondKey) {
                return new T[] { nearest, second };
            }
            return new T[] { second, nearest };
        } else {
            T[] single = new T[1];
            single[0] = nearest;
            return single;
        }
    }
    /// <summary>
    /// Below 50 rows a linear scan is used, from 50 up a binary search; both give the same index
    /// for ascending keys.
    /// </summary>
    internal static int FindBracket<T>(T[] points, double key, Axis axis, Fluids.YFluidProperty property, out Quality quality) where T : class, IFluidPropertyCalculator {
        if (points.Length < 50) {
            return FindBracketLinear<T>(points, key, axis, property, out quality);
        }
        return FindBracketBinary<T>(points, key, axis, property, out quality);
    }
    /// <summary>
    /// Returns the first index whose key is at or above key. A key at or beyond either end,
    /// including one equal to the first or last key, gives that end with Extrapolated quality, not
    /// Exact. Example: keys 10, 20, 30 and key 30 give index 2, Extrapolated.
    /// </summary>
    internal static int FindBracketLinear<T>(T[] points, double key, Axis axis, Fluids.YFluidProperty property, out Quality quality) where T : class, IFluidPropertyCalculator {
        if (key >= points[points.Length - 1].CalculatePropertyAtState(axis, property)) {
            quality = Quality.Extrapolated;
            return points.Length - 1;
        }
        if (key <= points[0].CalculatePropertyAtState(axis, property)) {
            quality = Quality.Extrapolated;
            return 0;
        }
        quality = Quality.Interpolated;
        // Scanning starts at 1 because key is already known to lie above the first row's key.
        int index = 1;
        while (index < points.Length) {
            double value = points[index].CalculatePropertyAtState(axis, property);
            if (value >= key) {
                if (value == key) {
                    quality = Quality.Exact;
                }
                return index;
            }
            index++;
        }
        return -1;
    }
    /// <summary>
    /// Between the ends, every probed midpoint whose key lies above key is remembered if it is the
    /// closest yet, so the result is the same upper bracket the linear scan finds. Example: keys
    /// 10, 20, 30, 40, 50 and key 25 probe 30, 10, 20 and return index 2.
    /// </summary>
    internal static int FindBracketBinary<T>(T[] points, double key, Axis axis, Fluids.YFluidProperty property, out Quality quality) where T : class, IFluidPropertyCalculator {
        int low = 0;
        int high = points.Length - 1;
        if (key <= points[low].CalculatePropertyAtState(axis, property)) {
            quality = Quality.Extrapolated;
            return low;
        }
        if (key >= points[high].CalculatePropertyAtState(axis, property)) {
            quality = Quality.Extrapolated;
            return high;
        }
        double smallestDistance = double.MaxValue;
        int result = -1;
        quality = Quality.Interpolated;
        while (low <= high) {
            int middle = (high + low) / 2;
            double value = points[middle].CalculatePropertyAtState(axis, property);
            double distance = value - key;
            if (distance > 0.0 && distance < smallestDistance) {
                smallestDistance = distance;
                result = middle;
            }
            // An exact match returns at once with Exact quality.
            if (key == value) {
                quality = Quality.Exact;
                return middle;
            }
            if (key < value) {
                high = middle - 1;
            } else {
                low = middle + 1;
            }
        }
        return result;
    }
    /// <summary>
    /// Rankine is an absolute scale, so this reading is zero at absolute zero and has no negative
    /// values.
    /// </summary>
    private static double GetRankineTemperature<T>(T state) where T : IThermalState {
        return state.Temperature.Convert(Measurements.TemperatureType.Rankine);
    }
    private static double GetCelsiusTemperature<T>(T state) where T : IThermalState {
        return state.Temperature.Convert(Measurements.TemperatureType.Celsius);
    }
    private static T GetItem<T>(WeightedSample<T> sample) {
        return sample.Item;
    }
}
