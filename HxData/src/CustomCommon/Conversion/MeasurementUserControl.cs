using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Reflection;
using System.Windows.Forms;
using Measurements;

namespace CustomCommon.Conversion
{
    /// <summary>
    /// Base of the unit input controls: a value box and a unit list. The list holds the members of
    /// the unit enum of the first unit or measure given through SelectedItem or SelectedMeasure;
    /// choosing another unit converts the shown value into it. An empty box holds the open value of
    /// the unit type.
    /// </summary>
    public partial class MeasurementUserControl : ValidatedTextBox
    {
        private readonly TextBox valueBox = new TextBox();
        private readonly ComboBox unitBox = new ComboBox();
        private Type unitType;
        private object shownUnit;
        private IMeasurement measure;
        private int decimalPlaces = 2;
        private double tolerance;
        private bool converting;

        public MeasurementUserControl()
        {
            valueBox.Dock = DockStyle.Fill;
            unitBox.Dock = DockStyle.Right;
            unitBox.Width = 70;
            unitBox.DropDownStyle = ComboBoxStyle.DropDownList;
            unitBox.FormattingEnabled = true;
            unitBox.Format += OnFormatUnit;
            unitBox.SelectedIndexChanged += OnUnitChanged;
            valueBox.TextChanged += (s, e) => OnTextChanged(e);
            valueBox.KeyPress += (s, e) => { if (AllowStateToChange) IsUserDefined = true; };
            valueBox.Validating += OnValueValidating;
            valueBox.Validated += OnValueValidated;
            Controls.Add(valueBox);
            Controls.Add(unitBox);
            Height = valueBox.PreferredHeight;
        }

        /// <summary>Raised after the unit changed and the value was converted into it.</summary>
        public event EventHandler SelectedIndexChanged;

        /// <summary>Raised when the value box is validated.</summary>
        public new event CancelEventHandler ValueValidating;

        /// <summary>Raised when an entered value was validated and is to be applied.</summary>
        public event EventHandler ValueApplied;

        public event CancelEventHandler ValidatingValue
        {
            add { ValueValidating += value; }
            remove { ValueValidating -= value; }
        }

        public new event CancelEventHandler ValidatingInput
        {
            add { ValueValidating += value; }
            remove { ValueValidating -= value; }
        }

        [Browsable(true), EditorBrowsable(EditorBrowsableState.Always)]
        public override string Text
        {
            get { return valueBox.Text; }
            set { valueBox.Text = value; }
        }

        /// <summary>The shown number, or the open value while the box is empty or not a number.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public double Value
        {
            get
            {
                double value;
                return double.TryParse(valueBox.Text, NumberStyles.Float, CultureInfo.CurrentCulture, out value) ? value : OpenValue;
            }
            set { valueBox.Text = Format(value); }
        }

        /// <summary>The value of an empty box: that of the unit type shown.</summary>
        [Browsable(false)]
        public virtual double OpenValue
        {
            get { return unitType == null ? 0d : (double)Units("GetOpenValue").Invoke(null, null); }
        }

        [DefaultValue(2)]
        public int DecimalPlaces
        {
            get { return decimalPlaces; }
            set { decimalPlaces = value; }
        }

        /// <summary>How near two values count as one.</summary>
        public double Tolerance
        {
            get { return tolerance; }
            set { tolerance = value; }
        }

        public Size TextBoxSize
        {
            get { return valueBox.Size; }
            set { valueBox.Size = value; }
        }

        public HorizontalAlignment TextBoxTextAlign
        {
            get { return valueBox.TextAlign; }
            set { valueBox.TextAlign = value; }
        }

        [DefaultValue(false)]
        public bool ReadOnly
        {
            get { return valueBox.ReadOnly; }
            set { valueBox.ReadOnly = value; }
        }

        public override bool IsEditable
        {
            get { return base.IsEditable; }
            set
            {
                valueBox.ReadOnly = !value;
                unitBox.Enabled = value;
                base.IsEditable = value;
            }
        }

        /// <summary>Whether the user entered the value (rather than a calculation).</summary>
        [DefaultValue(false)]
        public bool IsUserDefined { get; set; }

        /// <summary>Whether typing a value marks it as entered by the user (IsUserDefined).</summary>
        [DefaultValue(false)]
        public bool AllowStateToChange { get; set; }

        /// <summary>The kind of quantity the control is for.</summary>
        public MeasurementType MeasurementType { get; set; }

        /// <summary>
        /// The measure shown (as SelectedMeasure). Set it to a measure, or to a unit (a member of a
        /// unit enum such as Measurements.TemperatureType) to show the value in that unit.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedItem
        {
            get { return SelectedMeasure; }
            set
            {
                if (value == null)
                    return;
                IMeasurement given = value as IMeasurement;
                if (given != null)
                {
                    SelectedMeasure = given;
                    return;
                }
                if (value.GetType() != unitType)
                {
                    // A unit of another kind (a volume flow unit for a mass flow): the quantity
                    // shown goes over into it.
                    IMeasurement shown = converting ? null : SelectedMeasure;
                    FillUnits(value.GetType());
                    if (shown != null)
                    {
                        measure = null;
                        Value = shown.IsValueOpen ? OpenValue : ConvertAcross(shown, value);
                    }
                }
                unitBox.SelectedItem = value;
            }
        }

        /// <summary>
        /// The density a flow goes between mass and volume with; null where none can be had. The flow
        /// box asks the form for it.
        /// </summary>
        protected virtual Density FlowDensity
        {
            get { return null; }
        }

        /// <summary>A flow converted by its density; a quantity that can't be had in the unit is not shown.</summary>
        private double ConvertAcross(IMeasurement shown, object unit)
        {
            IFlow flow = shown as IFlow;
            Density density = flow == null ? null : FlowDensity;
            return density == null ? OpenValue : flow.Convert(unit, density);
        }

        /// <summary>The measure shown, in the unit shown; setting it shows its unit and value.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IMeasurement SelectedMeasure
        {
            get
            {
                if (unitType == null)
                    return null;
                IMeasurement current = measure != null ? measure.Clone() : CreateMeasure();
                if (current == null)
                    return null;
                current.MeasurementUOM = unitBox.SelectedItem;
                current.Value = Value;
                return current;
            }
            set
            {
                if (value == null)
                {
                    measure = null;
                    return;
                }
                measure = value.Clone();
                converting = true;
                try
                {
                    SelectedItem = value.MeasurementUOM;
                    shownUnit = value.MeasurementUOM;
                }
                finally
                {
                    converting = false;
                }
                Value = value.Value;
            }
        }

        public T GetSelectedType<T>()
        {
            object item = unitBox.SelectedItem;
            return item is T ? (T)item : default(T);
        }

        public override object EnteredValue
        {
            get { return SelectedMeasure; }
        }

        protected override Control ErrorTarget
        {
            get { return valueBox; }
        }

        private string Format(double value)
        {
            if (value == OpenValue)
                return string.Empty;
            return decimalPlaces >= 0 ? Math.Round(value, decimalPlaces).ToString(CultureInfo.CurrentCulture) : value.ToString(CultureInfo.CurrentCulture);
        }

        private void FillUnits(Type type)
        {
            converting = true;
            try
            {
                unitType = type;
                shownUnit = null;
                unitBox.Items.Clear();
                foreach (object unit in Enum.GetValues(type))
                    unitBox.Items.Add(unit);
            }
            finally
            {
                converting = false;
            }
        }

        private MethodInfo Units(string name, Type type = null)
        {
            return typeof(Measurement<>).MakeGenericType(type ?? unitType).GetMethod(name, BindingFlags.Public | BindingFlags.Static);
        }

        /// <summary>The measure class of the unit type: Measurements.Temperature for TemperatureType.</summary>
        private IMeasurement CreateMeasure()
        {
            string name = unitType.FullName.Substring(0, unitType.FullName.Length - "Type".Length);
            Type measureType = unitType.Assembly.GetType(name);
            if (measureType == null || !typeof(IMeasurement).IsAssignableFrom(measureType))
                return null;
            return (IMeasurement)Activator.CreateInstance(measureType);
        }

        private void OnFormatUnit(object sender, ListControlConvertEventArgs e)
        {
            if (unitType != null && e.ListItem != null && e.ListItem.GetType() == unitType)
                e.Value = Units("ToString").Invoke(null, new[] { e.ListItem });
        }

        private void OnUnitChanged(object sender, EventArgs e)
        {
            object unit = unitBox.SelectedItem;
            if (!converting && shownUnit != null && unit != null && !unit.Equals(shownUnit))
            {
                double value = Value;
                if (value != OpenValue)
                    Value = (double)Units("Convert").Invoke(null, new[] { shownUnit, unit, value });
            }
            shownUnit = unit;
            EventHandler handler = SelectedIndexChanged;
            if (handler != null)
                handler(this, e);
        }

        private void OnValueValidated(object sender, EventArgs e)
        {
            EventHandler handler = ValueApplied;
            if (handler != null)
                handler(this, e);
        }

        private void OnValueValidating(object sender, CancelEventArgs e)
        {
            CancelEventHandler handler = ValueValidating;
            if (handler != null)
                handler(this, e);
        }
    }
}
