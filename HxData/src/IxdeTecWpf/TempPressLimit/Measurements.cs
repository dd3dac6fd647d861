/*
 * Declares observable collection types for engineering standards, plate thicknesses and model
 * options, so WPF bindings see item changes.
 */
using System.Collections.ObjectModel;

namespace IxdeTecWpf.TempPressLimit
{
    public class EngineeringStandardCollection : ObservableCollection<HxData.Model.EngineeringStandard>
    {

    }
    public class PlateThicknessCollection : ObservableCollection<HxData.Model.PlateThickness>
    {
    }
    public class ModelCollection : ObservableCollection<ModelOptions>
    {
    }
}
