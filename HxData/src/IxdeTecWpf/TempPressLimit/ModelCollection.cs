/*
 * Observable list of ModelInfo items for WPF binding; adds no members.
 */
using HxFluids;
using HxUnit;
using Measurements;
using HxData;
using HxData.Model;
using System.Collections.ObjectModel;

namespace IxdeTecWpf.TempPressLimit
{
    public class ModelCollection : ObservableCollection<ModelInfo>
    {
    }
}
