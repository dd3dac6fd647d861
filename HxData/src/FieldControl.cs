using System;
using System.Drawing;
using System.Windows.Forms;

using Common;

/// <summary>
/// The label of one nozzle position on the results window (FittingFilterForm): shows the flange
/// fitted there, coloured by its flow. The results window's twin of NozzleLabel.
/// </summary>
public class FieldControl : Label, EditableField
{
    private FlangeDescription nozzle;

    public FieldControl()
    {
        BorderStyle = BorderStyle.FixedSingle;
        TextAlign = ContentAlignment.MiddleCenter;
        AutoSize = false;
        Size = new Size(150, 40);
    }

    public FlangeDescription Nozzle
    {
        get { return nozzle; }
        set
        {
            nozzle = value;
            Text = nozzle == null ? string.Empty : nozzle.ToString();
            BackColor = GetFlowColor();
        }
    }

    public ModelType2 ModelType { get; set; }

    private Color GetFlowColor()
    {
        if (nozzle == null)
            return SystemColors.Control;
        switch (nozzle.Flow)
        {
            case NozzleFlow.HotInlet:
            case NozzleFlow.HotOutlet:
                return CredentialHelpers.AccentColor;
            case NozzleFlow.ColdInlet:
            case NozzleFlow.ColdOutlet:
                return CredentialHelpers.HighlightColor;
            default:
                return SystemColors.Control;
        }
    }
}
