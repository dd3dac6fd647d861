using System;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using System.Xml.Serialization;
using System.Runtime.Serialization;

namespace Measurements
{ 
    /// <summary>
    /// Holds method for building Func to create an instance of a measurement without using reflection.
    /// </summary>
    public static class MeasurementConstructor<C>
        {
        /// <summary>
        /// One delegate per closed type C, built once by the static constructor and reused by every
        /// Create.
        /// </summary>
        static Func<C> factory;

        /// <summary>
        /// Builds the function used to create instances, using Linq expressions.
        /// </summary>
        static MeasurementConstructor()
            {
            // If C has no public parameterless constructor, GetConstructor returns null and
            // Expression.New throws here. That failure surfaces as TypeInitializationException on
            // every later use of this closed type.
            factory = BuildFactory();
            }

        /// <summary>
        /// Creation the object using the delegate we loaded above.
        /// </summary>
        /// <returns></returns>
        public static C Create()
            {
            return factory();
            }

        /// <summary>
        /// Generate Func to create an instance of a measurement without using reflection.
        /// </summary>
        /// <returns></returns>
        private static Func<C> BuildFactory()
            {
            ConstructorInfo ctor = typeof(C).GetConstructor(System.Type.EmptyTypes);
            NewExpression newExp = Expression.New(ctor);
            Expression<Func<C>> expression = Expression.Lambda<Func<C>>(newExp);
            Func<C> result = expression.Compile();
            return result;
            }
        }

    /// <summary>
    /// Holds method for building Func to create an instance of a measurement without using reflection.
    /// </summary>
    public static class MeasurementConstructor<C, E>
        {
        /// <summary>
        /// Cached per closed (C, E) pair. Clone and the arithmetic operators create their results
        /// through it.
        /// </summary>
        static Func<E, double, C> factory2;

        /// <summary>
        /// Builds the function used to create instances, using Linq expressions.
        /// </summary>
        static MeasurementConstructor()
            {
            factory2 = BuildFactory2();
            }

        /// <summary>
        /// Creation the object using the delegate we loaded above.
        /// </summary>
        /// <returns></returns>
        public static C Create(E uom, double value)
            {
            return factory2(uom, value);
            }

        /// <summary>
        /// Generate Func to create an instance of a measurement without using reflection.
        /// </summary>
        /// <returns></returns>
        private static Func<E, double, C> BuildFactory2()
            {
            Type[] typeArgs = new Type[2];
            typeArgs[0] = typeof(E);
            typeArgs[1] = typeof(double);
            Type[] ctorTypes = typeArgs;
            // C needs a public constructor taking exactly (E, double) in that order; otherwise
            // ctor is null and the type initializer fails. Pressure and SpecificHeat each declare
            // one.
            ConstructorInfo ctor = typeof(C).GetConstructor(ctorTypes);
            ParameterExpression paramUom = Expression.Parameter(typeof(E), "uom");
            ParameterExpression paramValue = Expression.Parameter(typeof(double), "value");

            NewExpression newExp = Expression.New(ctor, paramUom, paramValue);
            Expression<Func<E, double, C>> expression =
                Expression.Lambda<Func<E, double, C>>(newExp, paramUom, paramValue);
            Func<E, double, C> result = expression.Compile();
            return result;
            }
        }

    /// <summary>
    /// The fields are [NonSerialized]; serialized state goes through the MeasurementUOM and Value
    /// properties marked [DataMember] and [XmlAttribute].
    /// </summary>
    [DataContract]
    /// <summary>
    /// Represents a measurement of a physical property.
    /// </summary>
    /// <typeparam name="E"></typeparam>

    public class Measurement<E, C> : IEquatable<C>, IMeasurement<E>, IComparable<Measurement<E, C>>, IComparable, IMeasurement
        where E : struct, IComparable, IFormattable, IConvertible
        where C : IMeasurement, IMeasurement<E>, new()
        {
        /// <summary>
        /// Holds the actual value of the measurement.
        /// Type double, indicating dual precision, or double the precision of single.
        /// </summary>
        [NonSerialized]
        private double value;

        /// <summary>
        /// Holds the measurement type for the measurement.  This must be an enum type for all classes derived from Measurement.
        /// </summary>
        [NonSerialized]
        private E measurementUOM;

        /// <summary>
        /// Stores unit and value as given, with no validation. Open defaults are supplied only by
        /// the derived constructors.
        /// </summary>
        public Measurement(E measurementType, double value)
            {
            this.measurementUOM = measurementType;
        this.value = value; 
            }

        #region Properties
        /// <summary>
        /// Type of unit of measure for the measurement.
        /// For example, mass or pressure or temperature.
        /// </summary>
        [XmlAttribute]
        [DataMember]
        public E MeasurementUOM
            {
            get
                {
                return this.measurementUOM;
                }
            set
                {
                this.measurementUOM = value;
                }
            }

        /// <summary>
        /// Calculated or entered value of the measurement.
        /// 
        /// Value is always restricted to dual precision, and you cannot override this on the setter or getter.
        /// </summary>
        [DataMember]
        [XmlAttribute]
        public double Value
            {
            get
                {
                return value;
                }
            set
                {
                this.value = value;
                }
            }

        /// <summary>
        /// Determines whether the measurement is in an 'open' state, i.e. its value equals the open value for the measurement type.
        /// </summary>
        public bool IsValueOpen
            {
            get
                {
                // Exact comparison, so a computed value that lands near the open marker but not on
                // it is not open.
                return this.value == this.GetOpenValueFast();
                }
            }
        #endregion

        #region Conversion methods
        
        /// <summary>
        /// Base open marker is 0. Because of this, a SpecificHeat holding zero counts as open and
        /// is returned unscaled by Convert.
        /// </summary>
        protected virtual double GetOpenValueFast()
            {
            double result=default(double); 
            result = 0; 
            return result;
            }
        /// <summary>
        /// Method to convert a measurement to toMeasurementType.
        /// 
        /// For example, Mass.Convert(MassType.PoundMass).
        /// </summary>
        /// <param name="toMeasurementUOM"></param>
        /// <returns></returns>
        public double Convert(E toMeasurementUOM)
            {
            return this.Convert(toMeasurementUOM, this.Value);
            }

        /// <summary>
        /// Method to convert a measurement value to toMeasurementType.
        /// 
        /// For example, Mass.Convert(MassType.PoundMass).
        /// </summary>
        /// <param name="toMeasurementUOM"></param>
        /// <returns></returns>
        public virtual double Convert(E toMeasurementUOM, double value)
            {
            double result=default(double); 
            double dValue = value;
            // An open value is returned unchanged in every unit, so the marker is not scaled into
            // an ordinary-looking number.
            double open = GetOpenValueFast();
            if (dValue == open)
                {
                return value;
                }
            // Same unit returns before any factor lookup, so a unit with no conversion factor can
            // still be converted to itself.
            if (EnumEquals(toMeasurementUOM, this.MeasurementUOM))
                {
                return value;
                }
            // Factors share one reference unit, so the ratio to/from rescales the value. Example
            // for SpecificHeat: 2 BT_LBF to J_KGK is 4186.8 / 1 * 2 = 8373.6.
            double resultL = this.GetConversionFactor(toMeasurementUOM) / this.GetConversionFactor(MeasurementUOM);
            result = resultL * value; 
            return result;
            }

        public virtual bool EnumEquals(E measurement1, E measurement2)
            {
            return measurement1.Equals(measurement2);
            }

        public virtual double GetConversionFactor(E measurementType)
            {
            return Measurement<E>.GetConversionFactor(measurementType);
            }

        public virtual C Clone()
        {
            // The copy carries only the unit and value, through the (E, double) constructor of C.
            return MeasurementConstructor<C,E>.Create(this.measurementUOM, this.value);
        }   
        #endregion

        /// <summary>
        /// Overriden to return the actual measurement value and the
        /// units of measure, i.e. Mass.ToString() # "2 pounds-mass".
        /// 
        /// To get a string without units of measure, use this.Value;
        /// </summary>
        /// <returns></returns>
        public override string ToString()
            {
            // The value is formatted with the current culture, followed by the unit text from
            // Measurement<E>.
            return this.value + " " + Measurement<E>.ToString(MeasurementUOM);
            }

        public override int GetHashCode()
            {
            // Equals compares after unit conversion, so the hash cannot depend on the unit or on the
            // raw value.
            return typeof(C).GetHashCode();
            }

        public static bool operator >(Measurement<E, C> measurement1, Measurement<E, C> measurement2)
            {
            // The ordering operators throw ArgumentNullException on null, unlike == and !=, which
            // accept null.
            if ((object) measurement1 == null)
                {
                throw new ArgumentNullException("measurement1");
                }
            if ((object) measurement2 == null)
                {
                throw new ArgumentNullException("measurement2");
                }
            return measurement1.GreaterThan(measurement2);
            }

        public static bool operator <(Measurement<E, C> measurement1, Measurement<E, C> measurement2)
            {
            if ((object) measurement1 == null)
                {
                throw new ArgumentNullException("measurement1");
                }
            if ((object) measurement2 == null)
                {
                throw new ArgumentNullException("measurement2");
                }
            return measurement1.LessThan(measurement2);
            }

        public static bool operator >=(Measurement<E, C> measurement1, Measurement<E, C> measurement2)
            {
            if ((object) measurement1 == null)
                {
                throw new ArgumentNullException("measurement1");
                }
            if ((object) measurement2 == null)
                {
                throw new ArgumentNullException("measurement2");
                }
            return measurement1.GreaterThanOrEqual(measurement2);
            }

        public static bool operator <=(Measurement<E, C> measurement1, Measurement<E, C> measurement2)
            {
            if ((object) measurement1 == null)
                {
                throw new ArgumentNullException("measurement1");
                }
            if ((object) measurement2 == null)
                {
                throw new ArgumentNullException("measurement2");
                }
            return measurement1.LessThanOrEqual(measurement2);
            }

        public static double operator /(Measurement<E, C> measurement1, Measurement<E, C> measurement2)
            {
            // For units, use <divisor> uom of measurement1 to see how many times divisor goes into measurement1
            if ((object) measurement1 == null)
                {
                throw new ArgumentNullException("measurement1");
                }
            if ((object) measurement2 == null)
                {
                throw new ArgumentNullException("measurement2");
                }
            // Dimensionless ratio taken in measurement1's unit. Example: 1000 KilopascalsGauge / 1
            // BarGauge = 1000 / 100 = 10. A zero divisor gives infinity or NaN rather than an
            // exception, as with any double division.
            return measurement1.value/measurement2.Convert(measurement1.measurementUOM);
            }

        public static C operator /(Measurement<E, C> measurement1, double divisor)
            {
            // For units, use <divisor> uom of measurement1 to see how many times divisor goes into measurement1
            if ((object) measurement1 == null)
                {
                throw new ArgumentNullException("measurement1");
                }

            // Scales the value and keeps measurement1's unit. A zero divisor gives infinity or
            // NaN.
            double result = measurement1.value / divisor;
            return MeasurementConstructor<C, E>.Create(measurement1.MeasurementUOM, result);
            }

        public static bool operator ==(Measurement<E, C> measurement1, Measurement<E, C> measurement2)
            {
            // Uses the static object.Equals: two nulls are equal, one null is not, and otherwise
            // Equals(object) above decides.
            return (Equals(measurement1, measurement2));
            }
        
        public static bool operator !=(Measurement<E, C> measurement1, Measurement<E, C> measurement2)
            {
            return (!Equals(measurement1, measurement2));
            }
        
        public static C operator +(Measurement<E, C> measurement1, Measurement<E, C> measurement2)
            {
            if ((object) measurement1 == null)
                {
                throw new ArgumentNullException("measurement1");
                }
            if ((object) measurement2 == null)
                {
                throw new ArgumentNullException("measurement2");
                }
            // Sum in measurement1's unit; measurement2 is converted first, including the Pressure
            // absolute/gauge offset. Example: 1 BarGauge + 1 BarAbsolute = 1 + (1 - 1.01325) =
            // 0.98675 BarGauge.
            double result = measurement1.value + measurement2.Convert(measurement1.MeasurementUOM);
            return MeasurementConstructor<C, E>.Create(measurement1.MeasurementUOM, result);
            }

        public static C operator -(Measurement<E, C> measurement1, Measurement<E, C> measurement2)
            {
            if ((object) measurement1 == null)
                {
                throw new ArgumentNullException("measurement1");
                }
            if ((object) measurement2 == null)
                {
                throw new ArgumentNullException("measurement2");
                }
            // Difference in measurement1's unit, with measurement2 converted the same way as for
            // +.
            double result = measurement1.value - measurement2.Convert(measurement1.MeasurementUOM);
            return MeasurementConstructor<C, E>.Create(measurement1.MeasurementUOM, result);
            }

        public static C operator *(Measurement<E, C> measurement1, double multiplier)
            {
            if ((object) measurement1 == null)
                {
                throw new ArgumentNullException("measurement1");
                }
            // Scales only the value, keeps the unit, and builds the result through the cached (E,
            // double) constructor of C.
            double result = measurement1.value * multiplier;
            return MeasurementConstructor<C, E>.Create(measurement1.MeasurementUOM, result);
            }

        public static C operator *(double multiplier, Measurement<E, C> measurement1)
            {
            if ((object) measurement1 == null)
                {
                throw new ArgumentNullException("measurement1");
                }
            double result = measurement1.value * multiplier;
            return MeasurementConstructor<C, E>.Create(measurement1.MeasurementUOM, result);
            }

        public override bool Equals(object obj)
            {
            if (obj is Measurement<E, C>)
                {
                // Exact equality after converting obj into this unit, with no tolerance, unlike <=
                // and >=.
                return this.Convert(this.MeasurementUOM) == ((Measurement <E, C>)obj).Convert(this.MeasurementUOM);
                }
            else
                {
                // Objects that are not measurements fall back to reference equality.
                return base.Equals(obj);
                }
            }

        bool IEquatable<C>.Equals(C other)
        {
            return Equals(other);
        }

        /// <summary>
        /// Indicates if the value is less than or equal to measurement2.
        /// </summary>
        /// <param name="measurement2"></param>
        /// <returns></returns>
        public bool LessThanOrEqual(Measurement<E, C> measurement2)
        {
            // True when strictly smaller in this measurement's unit, or equal within
            // EqualsWithTolerance, which subclasses may override.
            if (this.value < measurement2.Convert(MeasurementUOM))
            {
                return true;
            }
            if (this.EqualsWithTolerance(measurement2))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Indicates if the value is greater than or equal to measurement2.
        /// </summary>
        /// <param name="measurement2"></param>
        /// <returns></returns>
        public bool GreaterThanOrEqual(Measurement<E, C> measurement2)
        {
            if (this.value > measurement2.Convert(MeasurementUOM))
            {
                return true;
            }
            if (this.EqualsWithTolerance(measurement2))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Indicates if the value is less than measurement2.
        /// </summary>
        /// <param name="measurement2"></param>
        /// <returns></returns>
        public bool LessThan(Measurement<E, C> measurement2)
        {
            // Defined as the negation of >=, so values within tolerance are neither less nor
            // greater. With the default 1e-4, 10.00005 and 10 give false for < and >, and true for
            // <= and >=.
            return !this.GreaterThanOrEqual(measurement2);
        }

        /// <summary>
        /// Negation of &lt;=, so a value within tolerance of measurement2 is never greater.
        /// </summary>
        public bool GreaterThan(Measurement<E, C> measurement2)
        {
            return !this.LessThanOrEqual(measurement2);
        }

        /// <summary>
        /// Default tolerance to 1e-4.
        /// </summary>
        /// <param name="measurement2"></param>
        /// <returns></returns>
        public virtual bool EqualsWithTolerance(Measurement<E, C> measurement2)
        {
            // Absolute tolerance in this measurement's own unit, so its physical size depends on
            // the unit: 0.0001 Pa is far tighter than 0.0001 bar.
            return this.EqualsWithTolerance(measurement2, 0.0001);
        }

        /// <summary>
        /// Indicates if the values are equal within + or - the tolerance amount, where comparison is done
        /// in the units of this measurement.
        /// </summary>
        /// <param name="measurement2"></param>
        /// <returns></returns>
        public bool EqualsWithTolerance(Measurement<E, C> measurement2, double tolerance)
        {
            // Converting this to its own unit returns the value as is; measurement2 is brought
            // into this unit first, including any Pressure absolute/gauge offset.
            return FloatComparer.EqualsWithTolerance(this.Convert(MeasurementUOM), measurement2.Convert(MeasurementUOM), tolerance);
        }

        /// <summary>
        /// Indicates if the measurement1 value is equal to measurement2 value plus or minus the percent tolerance amount.
        /// 
        /// For example, if you pass in 1 pct tolerance (1e-2), and measurement2 is 100,
        /// it would check if measurement1 value was between 99 and 101.
        /// </summary>
        /// <param name="measurement2"></param>
        /// <param name="pctTolerance">The percent tolerance (e.g. 1e-2 = 1%).</param>
        /// <returns></returns>
        public bool EqualsWithPctTolerance(Measurement<E, C> measurement2, double pctTolerance = 1e-6)
        {
            // Relative tolerance, checked against measurement2 after conversion into this unit.
            return FloatComparer.EqualsWithPctTolerance(this.value, measurement2.Convert(MeasurementUOM), pctTolerance);
        }

        /// <summary>
        /// Bounds may be given in either order. By default the range is inclusive with tolerance;
        /// onlyBetween excludes values within tolerance of either bound.
        /// </summary>
        public bool Between(Measurement <E, C> measurementA, Measurement <E, C> measurementB, bool onlyBetween = false)
        {
            if (onlyBetween)
            {
                if (GreaterThan(measurementA) && LessThan(measurementB))
                {
                    return true;
                }

                if (GreaterThan(measurementB) && LessThan(measurementA))
                {
                    return true;
                }
                return false;
            }

            if (GreaterThanOrEqual(measurementA) && LessThanOrEqual(measurementB))
            {
                return true;
            }

            if (GreaterThanOrEqual(measurementB) && LessThanOrEqual(measurementA))
            {
                return true; 
            }
            return false;
        }

        #region Static methods
        /// <summary>
        /// Convert a passed-in value into a value in another units of measure.
        /// 
        /// For example, Measurement.Convert(UnitsOfPressure.InchesHgVacuum, UnitsOfPressure.PascalsAbsolute, -25).
        /// </summary>
        /// <param name="fromMeasurementUOM"></param>
        /// <param name="toMeasurementUOM"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static double Convert(E fromMeasurementUOM, E toMeasurementUOM, double value)
            {
            return Measurement<E>.Convert(fromMeasurementUOM, toMeasurementUOM, value);
            }

        /// <summary>
        /// Returns the standard database measurement type for the class.
        /// 
        /// This is useful to bind measurements of a certain type to a database, as
        /// this function will always return the database UOM for the class.
        /// </summary>
        /// <returns></returns>
        public static E GetDatabaseUOM()
            {
            return Measurement<E>.GetDatabaseUOM();
            }

        /// <summary>
        /// Returns the 'open' value for the type of measurement.
        /// </summary>
        /// <returns></returns>
        public static double GetOpenValue()
            {
            return Measurement<E>.GetOpenValue();
            }

        /// <summary>
        /// Get the string representation of a UOM.
        /// </summary>
        /// <param name="measurementType"></param>
        /// <returns></returns>
        public static string ToString(E measurementType)
            {
            return Measurement<E>.ToString(measurementType);
            }
        #endregion

        #region IMeasurement implementation
        object IMeasurement.MeasurementUOM
            {
            get
                {
                return this.MeasurementUOM;
                }
            set
                {
                // Unboxing cast: a boxed value that is not an E throws InvalidCastException.
                this.MeasurementUOM = (E)value;
                }
            }

        double IMeasurement.Value
            {
            get
                {
                return this.Value;
                }
            set
                {
                this.Value = value;
                }
            }

        bool IMeasurement.IsValueOpen
            {
            get
                {
                return this.IsValueOpen;
                }
            }

        double IMeasurement.Convert(object toMeasurementUOM)
            {
            // Same cast rule: toMeasurementUOM must be a boxed E.
            return this.Convert((E)toMeasurementUOM,this.Value); 
            }

        double IMeasurement.Convert(object toMeasurementUOM, double value)
            {
            return this.Convert((E)toMeasurementUOM, value); 
            }

        IMeasurement IMeasurement.Clone()
            {
            return this.Clone();
            }

        /// <summary>
        /// Pass in "MeasUOM" to get the units of measure only; any other format returns the value with units.
        /// </summary>
        /// <param name="format"></param>
        /// <returns></returns>
        public virtual string ToString(string format)
            {
            // Case-insensitive match. Any other format, including null, returns the value with
            // units.
            if (string.Equals(format, "MeasUOM", StringComparison.InvariantCultureIgnoreCase))
                {
                // Returns string defined by user-string on the enum.
                return ToString(this.MeasurementUOM);
                }
            return ToString();
            }

        /// <summary>
        /// Exact comparison with no tolerance, unlike the operators and Between, so CompareTo can
        /// be nonzero for two values that &lt;= and &gt;= both treat as equal. A null other throws
        /// NullReferenceException.
        /// </summary>
        public int CompareTo(Measurement<E, C> other)
        {
            // Always converts other to my units.
            return value.CompareTo(other.Convert(this.MeasurementUOM));
        }
        
        int IComparable.CompareTo(object obj)
            {
            // Null or an object of another type returns -1, which places this before it.
            if (obj is Measurement<E, C>)
                {
                return CompareTo(obj as Measurement<E, C>);
                }
            else
                {
                return -1;
                }
            }
#endregion

        E IMeasurement<E>.MeasurementUOM
            {
            get { return MeasurementUOM; }
            set { MeasurementUOM = value; }
            }

        double IMeasurement<E>.Value
            {
            get { return Value; }
            set { Value = value; }
            }

        bool IMeasurement<E>.IsValueOpen
            {
            get { return IsValueOpen; }
            }
        
        double IMeasurement<E>.Convert(E toMeasurementUOM)
            {
            return Convert(toMeasurementUOM, Value);
            }
        
        double IMeasurement<E>.Convert(E toMeasurementUOM, double value)
            {
            return Convert(toMeasurementUOM, value);
            }
        
        IMeasurement<E> IMeasurement<E>.Clone()
            {
            return Clone();
            }
        }

    [DataContract]
    /// <summary>
    /// Represents pressure.
    /// </summary>
    public class Pressure : Measurement<PressureType, Pressure>
        {
        /// <summary>
        /// Value to indicate a value that has not yet been calculated or is
        /// known to be bad (not a valid value).
        /// </summary>
        public const double OpenValue = -9999;

        /// <summary>
        /// New pressures start open in PascalsAbsolute, so IsValueOpen is true until a value is
        /// set.
        /// </summary>
        public Pressure()
            : base(PressureType.PascalsAbsolute, Pressure.OpenValue)
            {
            }

        public Pressure(PressureType measurementType)
            : base(measurementType, Pressure.OpenValue)
            {
            }

        public Pressure(PressureType measurementType, double value)
            : base(measurementType, value)
            {
            }

        public override bool EnumEquals(PressureType measurement1, PressureType measurement2)
            {
            return measurement1 == measurement2;
            }

        #region Pressure special conversions
        /// <summary>
        /// Each factor is the number of that unit in one psiaAbsolute unit, so a conversion is
        /// factor(to) / factor(from) * value. For instance, 2 psiaAbsolute is 6.894757293 * 2 =
        /// 13.789514586 KilopascalsAbsolute.
        /// </summary>
        public double GetConversionFactor(PressureType measurementType, out bool isAbsolute)
            {
            // Starts as gauge and only the explicit absolute cases set it, so any unit reaching
            // the default branch is treated as gauge.
            isAbsolute = false;
            PressureType _measurementType = measurementType;
            switch (_measurementType)
                {
                case PressureType.psiaAbsolute:
                    isAbsolute = true;
                    return 1;
                case PressureType.PsiaGauge:
                    return 1;

                case PressureType.BarAbsolute:
                    isAbsolute = true;
                    return 0.06894757293;
                case PressureType.BarGauge:
                    return 0.06894757293;

                case PressureType.KilopascalsAbsolute:
                    isAbsolute = true;
                    return 6.894757293;
                case PressureType.KilopascalsGauge:
                    return 6.894757293;

                case PressureType.PascalsAbsolute:
                    isAbsolute = true;
                    return 6894.757293;
                case PressureType.PascalsGauge:
                    return 6894.757293;

                case PressureType.KilogramsPerSquareCentimeterAbsolute:
                    isAbsolute = true;
                    return 0.07030695796;
                case PressureType.KilogramsPerSquareCentimeterGauge:
                    return 0.07030695796;

                case PressureType.MegapascalsAbsolute:
                    isAbsolute = true;
                    return 0.006894757293;
                case PressureType.MegapascalsGauge:
                    return 0.006894757293;

                case PressureType.MetersOfWaterColumnAbsolute:
                    isAbsolute = true;
                    return 0.7030695796;
                case PressureType.MetersOfWaterColumnGauge:
                    return 0.7030695796;

                case PressureType.FeetHeadAbsolute:
                    isAbsolute = true;
                    return 2.308966033;
                case PressureType.FeetHeadGauge:
                    return 2.308966033;

                // Torr and MilimeterOfMercury units share one factor, so converting between them
                // changes only the unit, plus the offset when one is absolute and the other gauge.
                case PressureType.TorrAbsolute:
                case PressureType.MilimeterOfMercuryAbsolute:
                    isAbsolute = true;
                    return 51.71493257;
                case PressureType.TorrGauge:
                case PressureType.MilimeterOfMercuryGauge:
                    return 51.71493257;

                case PressureType.MilliBarAbsolute:
                    isAbsolute = true;
                    return 68.94757293;
                case PressureType.MilliBarGauge:
                    return 68.94757293;

                case PressureType.MilliMetersOfWaterColumnAbsolute:
                    isAbsolute = true;
                    return 703.0695796;
                case PressureType.MilliMetersOfWaterColumnGauge:
                    return 703.0695796;
                    
                default:
                    // Unlisted units fall back to the single-argument overload, which is not
                    // overridden here and defers to Measurement<PressureType>.
                    return GetConversionFactor(measurementType);
                }
            }

        /// <summary>
        /// Replaces the base conversion because scaling alone cannot cross between absolute and
        /// gauge: both members of each pair share one factor and differ only in the offset added
        /// below.
        /// </summary>
        public override double Convert(PressureType toMeasurementUOM, double value)
            {
            if (EnumEquals(toMeasurementUOM, MeasurementUOM))
                {
                return value;
                }

            bool isAbsoluteTo;
            double res = GetConversionFactor(toMeasurementUOM, out isAbsoluteTo);

            bool absoluteFrom;
            double val = res / GetConversionFactor(MeasurementUOM, out absoluteFrom);
            double result = val * value;

            // Both sides absolute or both gauge, so no offset applies and the ratio of factors is
            // the whole conversion.
            if (absoluteFrom == isAbsoluteTo)
                {
                return result;
                }

            // Atmospheric pressure expressed in the target units.
            bool isAbsoluteBar;
            // Atmospheric pressure of 1.01325 bar, rescaled into the target unit: res is the
            // target factor, and dividing by the bar factor gives target units per bar. For
            // KilopascalsGauge this is 6.894757293 / 0.06894757293 * 1.01325 = 101.325.
            double add = res / GetConversionFactor(PressureType.BarAbsolute, out isAbsoluteBar) * 1.01325;

            // Absolute to gauge subtracts atmospheric pressure, and gauge to absolute adds it.
            // Example: 1 BarGauge to BarAbsolute gives 1 + 1.01325 = 2.01325, and 1 BarAbsolute to
            // BarGauge gives -0.01325.
            if (absoluteFrom)
                {
                return result - add;
                }
            
            return result + add;
            }
        #endregion

        /// <summary>
        /// Makes OpenValue the open marker for IsValueOpen. The Convert override above does not
        /// call the base Convert, so the base open-value shortcut does not apply to pressure.
        /// </summary>
        protected override double GetOpenValueFast()
            {
            double result=default(double); 
            result = OpenValue; 
            return result;
            }

        /// <summary>
        /// Absolute and gauge values each have their own database unit, paired with
        /// DatabaseUOMGauge below.
        /// </summary>
        public static PressureType DatabaseUOMAbsolute
            {
            get
                {
                return PressureType.PascalsAbsolute;
                }
            }

        public static PressureType DatabaseUOMGauge
            {
            get
                {
                return PressureType.PascalsGauge;
                }
            }
        }

    [DataContract]
    /// <summary>
    /// Represents specific heat capacity.
    /// </summary>
    public class SpecificHeat : Measurement<SpecificHeatType, SpecificHeat>, IHeat
        {
        /// <summary>
        /// The default value 0 equals the base open marker, so a new SpecificHeat reports
        /// IsValueOpen.
        /// </summary>
        public SpecificHeat()
            : base(SpecificHeatType.J_KGK, 0)
            {
            }

        public SpecificHeat(SpecificHeatType measurementType)
            : base(measurementType, 0)
            {
            }

        public SpecificHeat(SpecificHeatType measurementType, double value)
            : base(measurementType, value)
            {
            }

        /// <summary>
        /// Allows to test if a measurement is a heat measurement or a specific heat measurement.
        /// </summary>
        /// <returns></returns>
        public bool IsSpecificHeat
            {
            get
                {
                return true;
                }
            }

        /// <summary>
        /// Units are equal only if they are the same specific heat unit.
        /// </summary>
        /// <param name="measurement1"></param>
        /// <param name="measurement2"></param>
        /// <returns></returns>
        public override bool EnumEquals(SpecificHeatType measurement1, SpecificHeatType measurement2)
            {
            if (measurement1 == measurement2)
                {
                return true;
                }
            return false;
            }
        
        /// <summary>
        /// Returns the conversion factor for the specific heat unit.
        /// </summary>
        /// <returns></returns>
        public override double GetConversionFactor(SpecificHeatType measurementType)
            {

            SpecificHeatType _measurementType = measurementType;
            switch (_measurementType)
                {
                // Factors are per BT_LBF. The KC pair shares BT_LBF's factor of 1, and the KJ pair
                // shares 4.1868. J_KGK is 1000 times KJ_KGK: 4186.8 / 4.1868 = 1000.
                case SpecificHeatType.BT_LBF:
                    return 1;
                case SpecificHeatType.KJ_KGK:
                case SpecificHeatType.KJ_KGC:
                    return 4.1868;
                case SpecificHeatType.KC_KGK:
                case SpecificHeatType.KC_KGC:
                    return 1;
                case SpecificHeatType.J_KGK:
                    return 4186.8;
            }

            // Any other unit throws NotSupportedException. Same-unit conversions and the open
            // value 0 never get here, because base Convert returns them before asking for a
            // factor.
            throw new NotSupportedException();
            }
        }

}
