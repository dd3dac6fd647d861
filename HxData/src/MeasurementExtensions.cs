/*
 * Turns a five-slot ValueSet of measurements into a ValueSet of plain doubles, each slot converted
 * to the unit given by the caller.
 */
using Fluids;
using Measurements;
using System;

public static class MeasurementExtensions
{
    /// <summary>
    /// Slot order is kept, First through Fifth mapping to the result's First through Fifth; the
    /// result is built with the five-value constructor, so its Kind is always TwoPhase whatever the
    /// source Kind was.
    /// </summary>
    public static ValueSet<double> ConvertTo<UnitType, UnitTypes>( this ValueSet<UnitTypes> collection, UnitType unit )
        where UnitType : struct, IConvertible, IComparable, IFormattable
        where UnitTypes : Measurement<UnitType, UnitTypes>, new()
    {
        double a = 0;
        double b = 0;
        double c = 0;
        double d = 0;
        double e = 0;

        UnitTypes oMin = collection.First;
        UnitTypes oMax = collection.Second;
        UnitTypes nMin = collection.Third;
        UnitTypes nMax = collection.Fourth;

        a = oMin.Convert( unit );
        b = oMax.Convert( unit );
        c = nMin.Convert( unit );
        d = nMax.Convert( unit );

        e = collection.Fifth.Convert( unit );

        ValueSet<double> result = new ValueSet<double>( a, b, c, d, e );

        return result;
    }

    /// <summary>
    /// Same slot-by-slot conversion for sets of IHeat values, taking a SpecificHeatType unit.
    /// </summary>
    public static ValueSet<double> ConvertTo( this ValueSet<IHeat> collection,
                                              SpecificHeatType unit
                                            )
    {
        double a = 0;
        double b = 0;
        double c = 0;
        double d = 0;

        a = collection.First.Convert( unit );
        b = collection.Second.Convert( unit );
        c = collection.Third.Convert( unit );
        d = collection.Fourth.Convert( unit );

        double e = collection.Fifth.Convert( unit );

        ValueSet<double> result = new ValueSet<double>( a, b, c, d, e );

        return result;
    }
}
