using System.Collections.ObjectModel;

namespace IxdeTecWpf.TempPressLimit
{
    /// <summary>
    /// Observable so WPF bindings refresh when codes (materials, connection styles, pressure
    /// classes) are added or removed.
    /// </summary>
    public class CodeCollection : ObservableCollection<HxData.Model.Code>
    {
    }
}
