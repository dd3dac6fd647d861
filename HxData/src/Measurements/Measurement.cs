/*
 * Models a measured value paired with a unit enum E. It converts between units by the ratio of
 * per-unit factors and supports comparisons with tolerance, arithmetic and equality, for a
 * concrete type C that names itself as the second type argument. Arithmetic results and clones are
 * built as C through MeasurementConstructor, which compiles a constructor call once per closed
 * type and keeps it in a static field. Factors, the open value, the database unit and unit names
 * come from the static Measurement<E> helpers. Subclasses override GetConversionFactor,
 * EnumEquals, GetOpenValueFast or Convert to supply their own rules. Binary operations convert the
 * second operand into the first operand's unit.
 */
using System;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.Serialization;
using System.Xml.Serialization;

namespace Measurements
{
    /// <summary>
    /// Caches a compiled call to C's public parameterless constructor. The static constructor runs
    /// once per closed C, so the expression is compiled only once. If C has no such constructor,
    /// building the lambda throws during type initialization, and every later use of that closed
    /// type fails.
    /// </summary>
    public static class MeasurementConstructor<C>
    {
        private static Func<C> ParameterlessFactory;

        static MeasurementConstructor()
        {
            ParameterlessFactory = BuildParameterlessFactory();
        }

        public static C Create()
        {
            return ParameterlessFactory.Invoke();
        }

        private static Func<C> BuildParameterlessFactory()
        {
            ConstructorInfo constructor = typeof(C).GetConstructor(Type.EmptyTypes);
            NewExpression newFunction = Expression.New(constructor);
            var lambda = Expression.Lambda<Func<C>>(newFunction);
            return lambda.Compile();
        }
    }

    /// <summary>
    /// Same caching, for a public constructor that takes (E, double) in that order. The new()
    /// constraint on Measurement guarantees only the parameterless constructor, so C must declare
    /// this one itself.
    /// </summary>
    public static class MeasurementConstructor<C, E>
    {
        private static Func<E, double, C> Factory;

        static MeasurementConstructor()
        {
            Factory = BuildFactory();
        }

        public static C Create(E uom, double value)
        {
            return Factory.Invoke(uom, value);
        }

        private static Func<E, double, C> BuildFactory()
        {
            Type[] types = new Type[2];
            types[0] = typeof(E);
            types[1] = typeof(double);

            // Parameter types must match exactly, unit first and value second; a constructor
            // declared as (double, E) is not found.
            ConstructorInfo constructor = typeof(C).GetConstructor(types);

            ParameterExpression p1 = Expression.Parameter(typeof(E), "uom");
            ParameterExpression p2 = Expression.Parameter(typeof(double), "value");
            NewExpression newFunction = Expression.New(constructor, p1, p2);
            var lambda = Expression.Lambda<Func<E, double, C>>(newFunction, p1, p2);
            return lambda.Compile();
        }
    }

    /// <summary>
    /// Value and unit live in private fields but are serialized through the MeasurementUOM and
    /// Value properties, which carry the XML and data contract attributes. C is the concrete
    /// subclass itself, so the operators and Clone can return the derived type.
    /// </summary>
    [DataContract]
    public class Measurement<E, C> : IMeasurement<E>, IEquatable<C>, IComparable<Measurement<E, C>>, IComparable, IMeasurement where E : struct, IConvertible, IComparable, IFormattable where C : IMeasurement, IMeasurement<E>, new()
    {
        [NonSerialized]
        private double value;
        [NonSerialized]
        private E measurementUOM;

        public Measurement(E measurementType, double value)
        {
            measurementUOM = measurementType;
            this.value = value;
        }

        /// <summary>
        /// Starts at the open value of E's enum ([OpenValue], else 0).
        /// </summary>
        public Measurement(E measurementType) : this(measurementType, Measurement<E>.GetOpenValue())
        {
        }

        [XmlAttribute]
        [DataMember]
        public E MeasurementUOM
        {
            get { return measurementUOM; }
            set { measurementUOM = value; }
        }

        [XmlAttribute]
        [DataMember]
        public double Value
        {
            get { return value; }
            set { this.value = value; }
        }

        /// <summary>
        /// Uses exact equality with the subclass's open marker. The base marker is 0.0, so a plain
        /// zero counts as open unless GetOpenValueFast is overridden.
        /// </summary>
        public bool IsValueOpen
        {
            get { return value == GetOpenValueFast(); }
        }

        /// <summary>
        /// Subclasses return their open marker here; Convert and IsValueOpen read it through this
        /// virtual call.
        /// </summary>
        protected virtual double GetOpenValueFast()
        {
            return 0.0;
        }

        public double Convert(E toMeasurementUOM)
        {
            return Convert(toMeasurementUOM, Value);
        }

        /// <summary>
        /// Factors are multiples of one shared base unit, so the ratio converts directly. With
        /// factors 4.1868 (the target unit) and 1.0 (this unit), a value of 2 becomes 2 × 4.1868 /
        /// 1.0 = 8.3736.
        /// </summary>
        public virtual double Convert(E toMeasurementUOM, double value)
        {
            double openValue = GetOpenValueFast();
            // An open value is a marker, not a quantity, so it is returned without scaling.
            if (value == openValue) return value;
            if (EnumEquals(toMeasurementUOM, MeasurementUOM))
            {
                return value;
            }

            // Factors come from the virtual GetConversionFactor, so a subclass table replaces the
            // shared lookup.
            double toFactor = GetConversionFactor(toMeasurementUOM);
            double thisFactor = GetConversionFactor(MeasurementUOM);
            double conversion = toFactor / thisFactor;
            return conversion * value;
        }

        /// <summary>
        /// Virtual so subclasses can compare units with the enum operator; Convert uses it to skip
        /// scaling when the units match.
        /// </summary>
        public virtual bool EnumEquals(E measurement1, E measurement2)
        {
            return measurement1.Equals(measurement2);
        }

        public virtual double GetConversionFactor(E measurementType)
        {
            return Measurement<E>.GetConversionFactor(measurementType);
        }

        /// <summary>
        /// Builds a new C with the same unit and value through the cached (E, double) factory.
        /// </summary>
        public virtual C Clone()
        {
            return MeasurementConstructor<C,E>.Create(MeasurementUOM, Value);
        }

        public override string ToString()
        {
            return Value.ToString() + " " + ToString(MeasurementUOM);
        }

        /// <summary>
        /// Hashes the value after converting it to the database unit, so the hash does not depend
        /// on which unit the instance holds.
        /// </summary>
        public override int GetHashCode()
        {
            double value = Convert(GetDatabaseUOM());
            return value.GetHashCode();
        }

        public static bool operator >(Measurement<E, C> measurement1, Measurement<E, C> measurement2)
        {
            // These null checks use the overloaded ==, which goes through object.Equals and is
            // true only when the argument is null, so they do not recurse into the operators.
            if (measurement1 == null) throw new ArgumentNullException("measurement1");
            if (measurement2 == null) throw new ArgumentNullException("measurement2");
            return measurement1.GreaterThan(measurement2);
        }

        public static bool operator <(Measurement<E, C> measurement1, Measurement<E, C> measurement2)
        {
            if (measurement1 == null) throw new ArgumentNullException("measurement1");
            if (measurement2 == null) throw new ArgumentNullException("measurement2");
            return measurement1.LessThan(measurement2);
        }

        public static bool operator >=(Measurement<E, C> measurement1, Measurement<E, C> measurement2)
        {
            if (measurement1 == null) throw new ArgumentNullException("measurement1");
            if (measurement2 == null) throw new ArgumentNullException("measurement2");
            return measurement1.GreaterThanOrEqual(measurement2);
        }

        public static bool operator <=(Measurement<E, C> measurement1, Measurement<E, C> measurement2)
        {
            if (measurement1 == null) throw new ArgumentNullException("measurement1");
            if (measurement2 == null) throw new ArgumentNullException("measurement2");
            return measurement1.LessThanOrEqual(measurement2);
        }

        /// <summary>
        /// Returns a dimensionless ratio after converting the divisor into the first operand's
        /// unit. For SpecificHeat, 4186.8 J_KGK / 1 KC_KGK converts 1 KC_KGK to 1 × 4186.8 / 1.0 =
        /// 4186.8 J_KGK, so the result is 1.
        /// </summary>
        public static double operator /(Measurement<E, C> measurement1, Measurement<E, C> measurement2)
        {
            if (measurement1 == null) throw new ArgumentNullException("measurement1");
            if (measurement2 == null) throw new ArgumentNullException("measurement2");
            return measurement1.value / measurement2.Convert(measurement1.measurementUOM);
        }

        /// <summary>
        /// The unit is kept. A zero divisor gives infinity or NaN under double arithmetic rather
        /// than an exception.
        /// </summary>
        public static C operator /(Measurement<E, C> measurement1, double divisor)
        {
            if (measurement1 == null) throw new ArgumentNullException("measurement1");
            double modifiedValue = measurement1.value / divisor;
            return MeasurementConstructor<C, E>.Create(measurement1.MeasurementUOM, modifiedValue);
        }

        /// <summary>
        /// object.Equals returns true when both sides are null and false when only one is;
        /// otherwise it calls the Equals override below.
        /// </summary>
        public static bool operator ==(Measurement<E, C> measurement1, Measurement<E, C> measurement2)
        {
            return object.Equals(measurement1, measurement2);
        }

        public static bool operator !=(Measurement<E, C> measurement1, Measurement<E, C> measurement2)
        {
            return !object.Equals(measurement1, measurement2);
        }

        /// <summary>
        /// The sum stays in the first operand's unit, because the second operand is converted
        /// before adding.
        /// </summary>
        public static C operator +(Measurement<E, C> measurement1, Measurement<E, C> measurement2)
        {
            if (measurement1 == null) throw new ArgumentNullException("measurement1");
            if (measurement2 == null) throw new ArgumentNullException("measurement2");

            double modifiedValue = measurement1.value + measurement2.Convert(measurement1.MeasurementUOM);
            return MeasurementConstructor<C,E>.Create(measurement1.MeasurementUOM, modifiedValue);
        }

        public static C operator -(Measurement<E, C> measurement1, Measurement<E, C> measurement2)
        {
            if (measurement1 == null) throw new ArgumentNullException("measurement1");
            if (measurement2 == null) throw new ArgumentNullException("measurement2");

            double modifiedValue = measurement1.value - measurement2.Convert(measurement1.MeasurementUOM);
            return MeasurementConstructor<C,E>.Create(measurement1.MeasurementUOM, modifiedValue);
        }

        /// <summary>
        /// Scaling keeps the unit. The overload below takes the operands in reverse order and gives
        /// the same result.
        /// </summary>
        public static C operator *(Measurement<E, C> measurement1, double multiplier)
        {
            if (measurement1 == null) throw new ArgumentNullException("measurement1");
            double modifiedValue = measurement1.value * multiplier;
            return MeasurementConstructor<C,E>.Create(measurement1.MeasurementUOM, modifiedValue);
        }

        public static C operator *(double multiplier, Measurement<E, C> measurement1)
        {
            if (measurement1 == null) throw new ArgumentNullException("measurement1");
            double modifiedValue = measurement1.value * multiplier;
            return MeasurementConstructor<C,E>.Create(measurement1.MeasurementUOM, modifiedValue);
        }

        /// <summary>
        /// Compares exact doubles after converting the other measurement into this unit, with no
        /// tolerance; EqualsWithTolerance covers near matches. Anything that is not a
        /// Measurement&lt;E, C&gt;, including null, falls to reference equality and returns false.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is Measurement<E, C>)
            {
                return Convert(MeasurementUOM) == (obj as Measurement<E, C>).Convert(MeasurementUOM);
            }
            return base.Equals(obj);
        }

        /// <summary>
        /// Routes to Equals(object), so a C compares by its converted value.
        /// </summary>
        bool IEquatable<C>.Equals(C other)
        {
            return Equals(other);
        }

        /// <summary>
        /// True if this value is strictly below the other once it is converted into this unit, or
        /// if the two are equal within the default tolerance. measurement2 must not be null.
        /// </summary>
        public bool LessThanOrEqual(Measurement<E, C> measurement2)
        {
            bool temps = value < measurement2.Convert(MeasurementUOM);
            if (temps) return true;
            return EqualsWithTolerance(measurement2);
        }

        public bool GreaterThanOrEqual(Measurement<E, C> measurement2)
        {
            bool temps = value > measurement2.Convert(MeasurementUOM);
            if (temps) return true;
            return EqualsWithTolerance(measurement2);
        }

        /// <summary>
        /// Defined as the negation of GreaterThanOrEqual, so pairs that EqualsWithTolerance accepts
        /// are neither less nor greater; GreaterThan mirrors this.
        /// </summary>
        public bool LessThan(Measurement<E, C> measurement2)
        {
            return !GreaterThanOrEqual(measurement2);
        }

        public bool GreaterThan(Measurement<E, C> measurement2)
        {
            return !LessThanOrEqual(measurement2);
        }

        /// <summary>
        /// Virtual, so subclasses can change the default tolerance of 0.0001.
        /// </summary>
        public virtual bool EqualsWithTolerance(Measurement<E, C> measurement2)
        {
            return EqualsWithTolerance(measurement2, 0.0001);
        }

        public bool EqualsWithTolerance(Measurement<E, C> measurement2, double tolerance)
        {
            // Both values are converted into this instance's unit before they are passed with the
            // tolerance.
            return MathHelper.DoTemperaturesMatch(Convert(MeasurementUOM), measurement2.Convert(MeasurementUOM), tolerance);
        }

        public bool EqualsWithPctTolerance(Measurement<E, C> measurement2, double pctTolerance = 0.000001)
        {
            return MathHelper.DoMeasurementsMatch(value, measurement2.Convert(MeasurementUOM), pctTolerance);
        }

        /// <summary>
        /// The bounds may be given in either order, because both orderings are tested. With
        /// onlyBetween the bounds, and values within tolerance of them, are excluded; otherwise
        /// they count as inside.
        /// </summary>
        public bool Between(Measurement<E, C> measurementA, Measurement<E, C> measurementB, bool onlyBetween = false)
        {
            if (onlyBetween)
            {
                bool temps = (GreaterThan(measurementA) && LessThan(measurementB)) ||
                    (GreaterThan(measurementB) && LessThan(measurementA));
                return temps;
            }
            else
            {
                if (GreaterThanOrEqual(measurementA) && LessThanOrEqual(measurementB)) return true;
                if (GreaterThanOrEqual(measurementB) && LessThanOrEqual(measurementA)) return true;
                return false;
            }
        }

        /// <summary>
        /// These static helpers forward to the Measurement&lt;E&gt; lookups, which depend only on
        /// the unit enum.
        /// </summary>
        public static double Convert(E fromMeasurementUOM, E toMeasurementUOM, double value)
        {
            return Measurement<E>.Convert(fromMeasurementUOM, toMeasurementUOM, value);
        }

        public static E GetDatabaseUOM()
        {
            return Measurement<E>.GetDatabaseUOM();
        }

        public static double GetOpenValue()
        {
            return Measurement<E>.GetOpenValue();
        }

        public static string ToString(E measurementType)
        {
            return Measurement<E>.ToString(measurementType);
        }

        object IMeasurement.MeasurementUOM
        {
            get { return MeasurementUOM; }
            // The setter unboxes, so the object must be a boxed E; another type throws
            // InvalidCastException and null throws NullReferenceException.
            set { MeasurementUOM = (E)value; }
        }

        double IMeasurement.Value
        {
            get { return Value; }
            set { Value = value; }
        }

        bool IMeasurement.IsValueOpen { get { return IsValueOpen; } }

        double IMeasurement.Convert(object toMeasurementUOM)
        {
            // Uses the same unboxing cast as the setter, then the virtual Convert, so subclass
            // overrides apply.
            return Convert((E)toMeasurementUOM, Value);
        }

        double IMeasurement.Convert(object toMeasurementUOM, double value)
        {
            return Convert((E)toMeasurementUOM, value);
        }

        IMeasurement IMeasurement.Clone()
        {
            return (IMeasurement)Clone();
        }

        public virtual string ToString(string format)
        {
            // "UOM", in any case, returns only the unit text; any other format, including null,
            // returns the value and the unit.
            if (string.Equals(format, "UOM", StringComparison.InvariantCultureIgnoreCase))
            {
                return ToString(MeasurementUOM);
            }
            return this.ToString();
        }

        public int CompareTo(Measurement<E, C> other)
        {
            // Compares raw values in this unit, without the tolerance used by the operators. A
            // null other throws on the Convert call.
            return value.CompareTo(other.Convert(MeasurementUOM));
        }

        int IComparable.CompareTo(object obj)
        {
            if (obj is Measurement<E, C>)
            {
                return CompareTo(obj as Measurement<E, C>);
            }
            // Returns -1 for null and for any other type.
            return -1;
        }

        /// <summary>
        /// The typed interface members forward to the public ones, so subclass overrides of Convert
        /// apply through either interface.
        /// </summary>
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

        bool IMeasurement<E>.IsValueOpen { get { return IsValueOpen; } }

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
            return (IMeasurement<E>)Clone();
        }
    }
}
