/*
 * Flow measurement whose conversion also takes a Density and an optional value.
 */
using System;

namespace Measurements
{
    public interface IFlow :IMeasurement
    {
        double Convert(object toMeasurementUOM, Density density, double? value = null);
    }
}
