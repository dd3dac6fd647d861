/*
 * Observable list of PlateThickness items for WPF binding; adds no members.
 */
using HxFluids;
using HxUnit;
using HxData;
using HxData.Model;
using System.Collections.ObjectModel;

namespace IxdeTecWpf.TempPressLimit
{
    public class PlateThicknessCollection : ObservableCollection<PlateThickness>
    {
    }
}
