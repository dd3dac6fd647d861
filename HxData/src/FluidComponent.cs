using System.ComponentModel;

/// <summary>
/// One row of the multi-component fluid dialog's composition grid: a component's name, its
/// composition as entered, and its fraction of the total. Edits raise PropertyChanged so that the
/// grid's binding list reports them and the fractions are worked out again; setting a value a
/// property already holds raises nothing, which ends that round.
/// </summary>
public class FluidComponent : INotifyPropertyChanged
{
    private string componentName;
    private double composition;
    private double fraction;

    public event PropertyChangedEventHandler PropertyChanged;

    public string ComponentName
    {
        get { return componentName; }
        set { if (componentName != value) { componentName = value; OnPropertyChanged("ComponentName"); } }
    }

    public double Composition
    {
        get { return composition; }
        set { if (composition != value) { composition = value; OnPropertyChanged("Composition"); } }
    }

    public double Fraction
    {
        get { return fraction; }
        set { if (fraction != value) { fraction = value; OnPropertyChanged("Fraction"); } }
    }

    private void OnPropertyChanged(string name)
    {
        PropertyChangedEventHandler handler = PropertyChanged;
        if (handler != null)
            handler(this, new PropertyChangedEventArgs(name));
    }
}
