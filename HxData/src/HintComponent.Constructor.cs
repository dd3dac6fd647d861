using System.Collections.Generic;
using System.ComponentModel;

public partial class HintComponent
{
    /// <summary>A component with no hints yet.</summary>
    public HintComponent()
    {
        m_components = new Container();
        m_instances = new List<HintBinding>();
    }
}
