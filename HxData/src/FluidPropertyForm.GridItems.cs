/*
 * Holds the helpers and nested types behind the fluid property grids of FluidPropertyForm. The
 * static methods read the grouping and sorting keys (temperature or mass vapor quality) from
 * custom fluid entries, or hand a grouping back unchanged, matching the shapes LINQ GroupBy and
 * Select expect. BulkProperty and FluidProperty are bindable row objects that raise
 * PropertyChanged only when a value really changes. HeatReleaseItem wraps a HeatReleaseKind with
 * conversions, equality and display text, and the column and cell types extend the WinForms grid
 * classes.
 */
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using CustomForms;
using Fluids;
using Measurements;

public partial class FluidPropertyForm : CustomInputForm
{
    /// <summary>
    /// Key selector giving the entry's Temperature, so entries measured at the same temperature
    /// fall into one group.
    /// </summary>
    private static Temperature GetFluidTemperature(CustomFluidProperty p)
    {
        return p.Temperature;
    }

    /// <summary>
    /// Returns the group unchanged, keeping both its Temperature key and its members, so a Select
    /// over grouped results yields the groups themselves.
    /// </summary>
    private static IGrouping<Temperature, CustomFluidProperty> TempGroupSelector(IGrouping<Temperature, CustomFluidProperty> grpTemp)
    {
        return grpTemp;
    }

    /// <summary>
    /// True only when the fluid's Name equals string-table entry 21365 exactly; string == compares
    /// ordinally, so differences in case or spacing give false.
    /// </summary>
    private static bool IsSeldalixFluidNamed(SeldalixFluid fluid)
    {
        return fluid.Name == StringTable.GetText2(21365);
    }

    private static Temperature GetCustomTemperature(CustomFluidProperty p)
    {
        return p.Temperature;
    }

    private static IGrouping<Temperature, CustomFluidProperty> TempGroupProjector(IGrouping<Temperature, CustomFluidProperty> grpTemp)
    {
        return grpTemp;
    }

    private static Temperature GetPropertyTemperature(CustomFluidProperty p)
    {
        return p.Temperature;
    }

    private static IGrouping<Temperature, CustomFluidProperty> TempGroupPassthrough(IGrouping<Temperature, CustomFluidProperty> grpTemp)
    {
        return grpTemp;
    }

    private static Temperature GetItemTemperature(CustomFluidProperty p)
    {
        return p.Temperature;
    }

    private static IGrouping<Temperature, CustomFluidProperty> TempGroupIdentity(IGrouping<Temperature, CustomFluidProperty> grpTemp)
    {
        return grpTemp;
    }

    /// <summary>
    /// Grouping on a double uses exact equality, so qualities of 0.5 and 0.5000001 end up in two
    /// separate groups.
    /// </summary>
    private static double GetBulkVaporQuality(CustomBulkFluidProperty p)
    {
        return p.MassVaporQuality;
    }

    private static IGrouping<double, CustomBulkFluidProperty> QualityGroupSelector(IGrouping<double, CustomBulkFluidProperty> grpQuals)
    {
        return grpQuals;
    }

    /// <summary>
    /// Reads the same MassVaporQuality value as the group key above, so ordering by it matches the
    /// grouping.
    /// </summary>
    private static double GetQualityOfItem(CustomBulkFluidProperty i)
    {
        return i.MassVaporQuality;
    }

    private static double GetQualityOfEntry(CustomBulkFluidProperty i)
    {
        return i.MassVaporQuality;
    }

    /// <summary>
    /// Temperature accessor suited to ordering or filtering entries after they have been grouped.
    /// </summary>
    private static Temperature GetTemperatureOfItem(CustomFluidProperty i)
    {
        return i.Temperature;
    }

    private static Temperature GetTemperatureOfEntry(CustomFluidProperty i)
    {
        return i.Temperature;
    }

    /// <summary>
    /// Bindable bulk row; each setter compares against the stored value first, so only real changes
    /// reach listeners.
    /// </summary>
    internal class BulkProperty : INotifyPropertyChanged
    {
        private double temperature;
        private double massVaporQuality;
        private double molarVaporQuality;
        private double enthalpy;
        private double heatload;

        public BulkProperty()
        {
            // Temperature starts at the open value from the Measurement helper, while the
            // remaining fields start at the fixed placeholders below instead of zero.
            Temperature = Measurement<TemperatureType, Temperature>.GetOpenValue();
            Enthalpy = -9999d;
            MolarVaporQuality = -1d;
            MassVaporQuality = -1d;
            Heatload = -9999d;
        }

        public double Temperature
        {
            get { return temperature; }
            set
            {
                // With an exact == check, setting 80.0 twice raises one notification; NaN never
                // equals itself, so assigning NaN raises one every time.
                if (temperature == value) return;
                temperature = value;
                // The reported name comes from string-table entry 18692, the same entry
                // FluidProperty uses for its Temperature, so listeners that filter by name see
                // both rows alike.
                OnPropertyChanged(StringTable.GetText2(18692));
            }
        }

        public double MassVaporQuality
        {
            get { return massVaporQuality; }
            set
            {
                if (massVaporQuality == value) return;
                massVaporQuality = value;
                OnPropertyChanged(StringTable.GetText2(18416));
            }
        }

        public double MolarVaporQuality
        {
            get { return molarVaporQuality; }
            set
            {
                if (molarVaporQuality == value) return;
                molarVaporQuality = value;
                OnPropertyChanged(StringTable.GetText2(18452));
            }
        }

        public double Enthalpy
        {
            get { return enthalpy; }
            set
            {
                if (enthalpy == value) return;
                enthalpy = value;
                OnPropertyChanged(StringTable.GetText2(18490));
            }
        }

        public double Heatload
        {
            get { return heatload; }
            set
            {
                if (heatload == value) return;
                heatload = value;
                OnPropertyChanged(StringTable.GetText2(18499));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            // Checked first because raising the event with no subscribers would throw a
            // NullReferenceException.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    internal class CustomDataGridViewTextBoxColumn : DataGridViewTextBoxColumn
    {
        private bool isSortable;
        private bool isHiddenInDesigner;

        /// <summary>
        /// Both flags start true; for IsSortable this matches its DefaultValue(true), so the
        /// designer writes no code for it unless it is set to false.
        /// </summary>
        public CustomDataGridViewTextBoxColumn()
        {
            IsSortable = true;
            IsHiddenInDesigner = true;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(true)]
        public bool IsSortable
        {
            get { return isSortable; }
            set { isSortable = value; }
        }

        /// <summary>
        /// Browsable(false) hides it from the property grid and Hidden keeps it out of designer
        /// code, so it keeps the constructor's true unless code changes it.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool IsHiddenInDesigner
        {
            get { return isHiddenInDesigner; }
            set { isHiddenInDesigner = value; }
        }
    }

    /// <summary>
    /// Bindable row for one temperature point; its setters follow the same change-only notification
    /// rule as BulkProperty.
    /// </summary>
    internal class FluidProperty : INotifyPropertyChanged
    {
        private double temperature;
        private double density;
        private double specificHeat;
        private double thermalConductivity;
        private double viscosity;

        public FluidProperty()
        {
            // Each field begins at the open value of its own measurement type, not at zero.
            Temperature = Measurement<TemperatureType, Temperature>.GetOpenValue();
            Density = Measurement<DensityType, Density>.GetOpenValue();
            SpecificHeat = Measurement<SpecificHeatType, SpecificHeat>.GetOpenValue();
            ThermalConductivity = Measurement<ThermalConductivityType, ThermalConductivity>.GetOpenValue();
            Viscosity = Measurement<ViscosityType, Viscosity>.GetOpenValue();
        }

        public double Temperature
        {
            get { return temperature; }
            set
            {
                if (temperature == value) return;
                temperature = value;
                OnPropertyChanged(StringTable.GetText2(18692));
            }
        }

        public double Density
        {
            get { return density; }
            set
            {
                if (density == value) return;
                density = value;
                OnPropertyChanged(StringTable.GetText2(21371));
            }
        }

        public double SpecificHeat
        {
            get { return specificHeat; }
            set
            {
                if (specificHeat == value) return;
                specificHeat = value;
                OnPropertyChanged(StringTable.GetText2(21379));
            }
        }

        public double ThermalConductivity
        {
            get { return thermalConductivity; }
            set
            {
                if (thermalConductivity == value) return;
                thermalConductivity = value;
                OnPropertyChanged(StringTable.GetText2(21392));
            }
        }

        public double Viscosity
        {
            get { return viscosity; }
            set
            {
                if (viscosity == value) return;
                viscosity = value;
                OnPropertyChanged(StringTable.GetText2(21412));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Wraps a HeatReleaseKind so it can sit in lists that compare and show items as objects.
    /// </summary>
    internal class HeatReleaseItem
    {
        private HeatReleaseKind releaseType;

        public HeatReleaseItem(HeatReleaseKind releaseType)
        {
            ReleaseType = releaseType;
        }

        public HeatReleaseKind ReleaseType
        {
            get { return releaseType; }
            private set { releaseType = value; }
        }

        /// <summary>
        /// Converting a null item throws NullReferenceException, because ReleaseType is read
        /// without a null check.
        /// </summary>
        public static implicit operator HeatReleaseKind(HeatReleaseItem item)
        {
            return item.ReleaseType;
        }

        /// <summary>
        /// Each conversion from a kind creates a new instance, so the value-based Equals below
        /// decides whether two items match, not reference identity.
        /// </summary>
        public static implicit operator HeatReleaseItem(HeatReleaseKind heatReleaseType)
        {
            return new HeatReleaseItem(heatReleaseType);
        }

        /// <summary>
        /// An item equals another item or a boxed HeatReleaseKind with the same kind; for example,
        /// an Enthalpy item equals HeatReleaseKind.Enthalpy. Anything else falls back to reference
        /// equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            var other = obj as HeatReleaseItem;
            if (other != null)
            {
                return ReleaseType == other.ReleaseType;
            }
            if (obj is HeatReleaseKind)
            {
                return ReleaseType == (HeatReleaseKind)obj;
            }
            return base.Equals(obj);
        }

        public override int GetHashCode()
        {
            // Hashing on the kind alone keeps GetHashCode consistent with Equals, so two items of
            // one kind meet in the same hash bucket.
            return ReleaseType.GetHashCode();
        }

        public override string ToString()
        {
            // Gives the display text; Enthalpy reuses string 18490, the entry BulkProperty raises
            // for its Enthalpy change, and any kind without a case gets entry 21472.
            switch (ReleaseType)
            {
                case HeatReleaseKind.Temperature:
                    return StringTable.GetText2(21422);
                case HeatReleaseKind.VaporQuality:
                    return StringTable.GetText2(21450);
                case HeatReleaseKind.Enthalpy:
                    return StringTable.GetText2(18490);
                default:
                    return StringTable.GetText2(21472);
            }
        }
    }

    internal partial class MeasurementDataGridViewTextBoxCell : DataGridViewTextBoxCell
    {
        /// <summary>
        /// Nullable so the field can hold a no-value state, separate from every possible double.
        /// </summary>
        private double? cachedValue;

        public MeasurementDataGridViewTextBoxCell()
        {
        }
    }
}
