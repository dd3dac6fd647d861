using System.Collections.Generic;
using System.Windows.Forms;

/// <summary>
/// The "On Off Charge" panel of TargetForm: shows the result the sizing form last calculated.
/// </summary>
public class HostPanel : UserControl
{
    private readonly Label summary = new Label();
    private CalculationResult documents;

    public HostPanel()
    {
        summary.Dock = DockStyle.Fill;
        summary.Name = "summary";
        Controls.Add(summary);
    }

    /// <summary>The shown result; null clears the panel.</summary>
    public CalculationResult Documents
    {
        get { return documents; }
        set
        {
            documents = value;
            summary.Text = value == null ? string.Empty : value.GetDisplayName();
        }
    }

    /// <summary>
    /// The temperature profile of each side (index 0 side one, 1 side two) with the lower and upper
    /// duty. A CalculationResult carries no side temperatures, so no profile is made from it: the
    /// callers then keep the temperatures they have.
    /// </summary>
    public static List<HeatSetting>[] CalculateProfiles(CalculationResult result, out double lowerBound, out double upperBound)
    {
        lowerBound = 0d;
        upperBound = 0d;
        return null;
    }
}
