using System;
using System.Linq;

namespace Measurements {
    /// <summary>
    /// An interface for the use of any double measurements.
    /// </summary>
    public interface IMeasurement {
        /// <summary>
        /// Any measurement enumerated value that represents the unit of measure for this measurement. All <see cref="Measurement"/>
        /// values in the measurement are found in this UOM.
        /// </summary>        
        object MeasurementUOM { get; set; }

        /// <summary>
		/// The value of the measurement.
		/// </summary>
		double Value { get; set; }

        /// <summary>
        /// Whether the value is open or closed.  If the value is open, then the value is just a minimum hint for number of digits to show
        /// in the value and is not a calculated, physical value.  If the value is closed, then the value is a physical, calculated property
        /// and should be blocked from user input.
        /// </summary>
        bool IsValueOpen { get; }

        /// <summary>
        /// The target unit is typed object, so a unit enum of an unrelated measurement still
        /// compiles; only IMeasurement&lt;E&gt; checks the type.
        /// </summary>
        double Convert(object toMeasurementUOM);
        double Convert(object toMeasurementUOM, double value);

        /// <summary>
        /// The copy is typed as IMeasurement, so a caller that needs the concrete type has to cast.
        /// </summary>
        IMeasurement Clone();


        string ToString(string format);
    }

    /// <summary>
    /// An interface for the use of any double measurements.
    /// </summary>
    public interface IMeasurement<E> {
        /// <summary>
        /// Any measurement enumerated value that represents the unit of measure for this measurement. All <see cref="Measurement"/>
        /// values in the measurement are found in this UOM.
        /// </summary>        
        E MeasurementUOM { get; set; }

        /// <summary>
		/// The value of the measurement.
		/// </summary>
		double Value { get; set; }

        /// <summary>
        /// Whether the value is open or closed.  If the value is open, then the value is just a minimum hint for number of digits to show
        /// in the value and is not a calculated, physical value.  If the value is closed, then the value is a physical, calculated property
        /// and should be blocked from user input.
        /// </summary>
        bool IsValueOpen { get; }

        /// <summary>
        /// E is unconstrained, so nothing here forces it to be a unit enum. IMeasurement&lt;E&gt;
        /// does not extend IMeasurement; an implementer must declare both interfaces to be used as
        /// either.
        /// </summary>
        double Convert(E toMeasurementUOM);
        double Convert(E toMeasurementUOM, double value);

        IMeasurement<E> Clone();
    }
}
