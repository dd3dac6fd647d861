using System;
using System.ComponentModel;
using Common;

/// <summary>
/// The required-field checks of the model selection screen's choice lists and its flow-direction
/// button, as the sizing form (HeatExchangerForm) has them.
/// </summary>
public partial class ModelSelectionForm
{
    private static void RequireSelection(object sender, string message)
    {
        BindableComboBox box = sender as BindableComboBox;

        if (box.Text.Length == 0)
        {
            box.SetError(message);
            return;
        }

        box.RemoveError(message);
    }

    private void ValidateLimitSelection(object sender, CancelEventArgs e)
    {
        RequireSelection(sender, Labels.FieldRequiredA);
    }

    private void ValidateRangeSelection(object sender, CancelEventArgs e)
    {
        RequireSelection(sender, Labels.FieldRequiredB);
    }

    private void ValidateSecondSelection(object sender, CancelEventArgs e)
    {
        RequireSelection(sender, Labels.FieldRequiredE);
    }

    private void ValidateThirdSelection(object sender, CancelEventArgs e)
    {
        RequireSelection(sender, Labels.FieldRequiredF);
    }

    private void OnSelectorFourChanged(object sender, EventArgs e)
    {
        RequireSelection(sender, Labels.FieldRequiredG);
    }

    internal void SetFlowDirection(FlowDirectionFluid direction)
    {
        // Tag records the direction the button currently shows.
        switch (direction)
        {
            case FlowDirectionFluid.CoCurrent:
                viewModel.Tag = FlowDirectionFluid.CoCurrent;
                viewModel.BackgroundImage = IxdeTec.Properties.Resources.BitmapResource11;
                helpToolTip.SetToolTip(viewModel, Labels.FlowDirection_Tooltip);
                break;
            case FlowDirectionFluid.CounterCurrent:
                viewModel.Tag = FlowDirectionFluid.CounterCurrent;
                viewModel.BackgroundImage = IxdeTec.Properties.Resources.BitmapResource13;
                helpToolTip.SetToolTip(viewModel, Labels.FlowDirection_Tooltip2);
                break;
            case FlowDirectionFluid.CrossFlow:
                throw new NotImplementedException("Cross Flow Orientation has not been implemented yet.");
            case FlowDirectionFluid.NotSet:
                throw new NotImplementedException("reaFlowDirection can't be 'NotSet'.");
        }
    }
}
