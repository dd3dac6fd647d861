/*
 * Manages the conversion form's saved coil inputs: it fills the results list from coil
 * specifications, shows a text summary for the selected entry, and saves the current input through
 * the sizing web service or to an XML file. Filling the list selects the first row, which leads
 * through OnSelectionChanged to ShowSelectedInput and BuildSummary, which write into notesBox.
 * ReloadCurrentInput and LoadNewInput both go through SaveInputInfo, which records the id and run
 * number the service returns. The measurement change handlers and OnFormClosing share the isDirty2
 * and isClosing state that UpdateDirtyMarker uses to add or remove the unsaved marker in the
 * window title.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Measurements;
using CustomForms;

public partial class ConversionForm : PersistStateForm, IConversionView
{
    /// <summary>
    /// Appends one row per specification that has no row yet, then makes sure a summary is shown; a
    /// null list leaves the form untouched.
    /// </summary>
    private void LoadListItems(List<CoilSpecification> specs)
    {
        if (specs != null)
        {
            for (int index = 0; index < specs.Count; index++)
            {
                CoilSpecification spec = specs[index];

                // Items already in the list are kept as they are.
                if (resultsList.Items.Count >= index + 1)
                    continue;

                var listItem = new ListViewItem();

                // Set fields.
                var item2 =
                    new ListViewItem.ListViewSubItem(listItem, Convert.ToString(Math.Round(spec.MaxThickness)));
                var item3 =
                    new ListViewItem.ListViewSubItem(listItem, Convert.ToString(Math.Round(spec.MinThickness)));
                var item4 = new ListViewItem.ListViewSubItem(listItem, Convert.ToString(spec.LayerCount));
                var item5 = new ListViewItem.ListViewSubItem(listItem, Convert.ToString(spec.NominalThickness));
                var item6 = new ListViewItem.ListViewSubItem(listItem, Convert.ToString(spec.Pressure));
                var item7 =
                    new ListViewItem.ListViewSubItem(listItem, Math.Round(spec.Material.Value).ToString(StringTable.GetText(54945)));
                var item9 = new ListViewItem.ListViewSubItem(listItem, Convert.ToString(spec.Label));
                // The column order is max thickness, min thickness, label, layer count, nominal
                // thickness, pressure, material, after the item's own first column, so the label
                // comes before the layer count even though it is built later.
                listItem.SubItems.AddRange(new[] { item2, item3, item9, item4, item5, item6, item7 });
                // Lets each sub-item keep its own colours, which DrawSubItem reads when it paints
                // the first column.
                listItem.UseItemStyleForSubItems = false;

                // The specification is kept on the row so the summary code can read it back from
                // the selected item.
                listItem.Tag = spec;

                resultsList.Items.Add(listItem);
                resultsList.View = View.Details;
            }

            // If the first item in the list is already selected, then
            // the selection didn't change. Otherwise, select the
            // first item in the list.
            if (resultsList.Items.Count > 0)
            {
                if (resultsList.Items[0].Selected)
                {
                    // Calling the handler directly refreshes the summary, because leaving an
                    // already selected row selected raises no selection change.
                    OnSelectionChanged(null, EventArgs.Empty);
                }
                else
                {
                    resultsList.Items[0].Selected = true;
                }
            }
        }
    }

    public void ShowSelectedInput()
    {
        // Falls back to the first row when nothing is selected, so the list must hold at least one
        // row when this runs.
        var selected = resultsList.SelectedIndices.Count > 0
                      ? resultsList.SelectedItems[0].Tag as InputRecord
                      : resultsList.Items[0].Tag as InputRecord;
        BuildSummary(selected);
    }

    /// <summary>
    /// Rebuilds the whole notes text from the record's result and replaces whatever notesBox held
    /// before.
    /// </summary>
    private void BuildSummary(InputRecord input)
    {
        // Populate text then throw summary at output
        var outputHeader = metricRadioButton.Checked ? StringTable.GetText(54947) : StringTable.GetText(54958);

        var summaryTc = input.Result.TankSideResult;
        var summaryPc = input.Result.PlatecoilSideResult;

        var outputText = new StringBuilder();
        outputText.Append((string.Format(StringTable.GetText(54969) + outputHeader + StringTable.GetText(54979), input.Result.PlateCount)));

        // Each quantity is converted to the unit the current unit system uses by default and
        // rounded to two decimals before being placed into the format string with its unit name.
        outputText.Append((string.Format(outputHeader + StringTable.GetText(54995), Math.Round(input.Result.TotalArea.Convert(CurrentUnitSystem.DefaultArea), 2),
                                         Area.ToString(CurrentUnitSystem.DefaultArea))));
        outputText.Append((string.Format(outputHeader + StringTable.GetText(55021), Math.Round(input.Result.CoilWidth.Convert(CurrentUnitSystem.DefaultLength), 2),
                                        Length.ToString(CurrentUnitSystem.DefaultLength))));
        outputText.Append(string.Format(outputHeader + StringTable.GetText(55038), Math.Round(input.Result.CoilLength.Convert(CurrentUnitSystem.DefaultLength), 2),
                                        Length.ToString(CurrentUnitSystem.DefaultLength)));
        outputText.Append((string.Format(StringTable.GetText(55056), Math.Round(input.Result.SurfaceArea.Convert(CurrentUnitSystem.DefaultArea), 2),
                                         Area.ToString(CurrentUnitSystem.DefaultArea))));
        outputText.Append((string.Format(StringTable.GetText(55079), Math.Round(input.Result.TankVolume.Convert(CurrentUnitSystem.DefaultVolume), 2),
                                         Volume.ToString(CurrentUnitSystem.DefaultVolume))));

        // The plate-coil section is written before the tank-side section, and each is skipped
        // entirely when its result is null.
        if (summaryPc != null)
        {
            outputText.Append((string.Format(StringTable.GetText(55096), Math.Round(summaryPc.InnerCoefficient.Convert(CurrentUnitSystem.DefaultHeatCoefficient), 2),
                                             HeatCoefficient.ToString(CurrentUnitSystem.DefaultHeatCoefficient))));
            outputText.Append((string.Format(StringTable.GetText(55123), Math.Round(summaryPc.OuterCoefficient.Convert(CurrentUnitSystem.DefaultHeatCoefficient), 2),
                                             HeatCoefficient.ToString(CurrentUnitSystem.DefaultHeatCoefficient))));
            outputText.Append((string.Format(StringTable.GetText(55153), Math.Round(summaryPc.TemperatureRise.Convert(CurrentUnitSystem.DefaultTemperature), 2),
                                             Temperature.ToString(CurrentUnitSystem.DefaultTemperature))));
            outputText.Append((string.Format(StringTable.GetText(55178), Math.Round(summaryPc.HeatLoad.Convert(CurrentUnitSystem.DefaultHeatUnit), 2),
                                             HeatUnit.ToString(CurrentUnitSystem.DefaultHeatUnit))));
            // Inlet pressure is converted but not rounded, unlike the other values.
            outputText.Append((string.Format(StringTable.GetText(55208), summaryPc.InletPressure.Convert(CurrentUnitSystem.DefaultPressureDrops),
                                             Pressure.ToString(CurrentUnitSystem.DefaultPressureDrops))));
            outputText.Append((string.Format(StringTable.GetText(55242), Math.Round(summaryPc.RequiredMassFlow.Convert(CurrentUnitSystem.DefaultMassFlow), 2),
                                             MassFlow.ToString(CurrentUnitSystem.DefaultMassFlow))));
        }

        if (summaryTc != null)
        {
            outputText.Append((string.Format(StringTable.GetText(55280), Math.Round(summaryTc.InnerCoefficient.Convert(CurrentUnitSystem.DefaultHeatCoefficient), 2),
                                             HeatCoefficient.ToString(CurrentUnitSystem.DefaultHeatCoefficient))));
            outputText.Append((string.Format(StringTable.GetText(55309), Math.Round(summaryTc.OuterCoefficient.Convert(CurrentUnitSystem.DefaultHeatCoefficient), 2),
                                             HeatCoefficient.ToString(CurrentUnitSystem.DefaultHeatCoefficient))));
            outputText.Append((string.Format(StringTable.GetText(55341), Math.Round(summaryTc.TemperatureRise.Convert(CurrentUnitSystem.DefaultTemperature), 2),
                                             Temperature.ToString(CurrentUnitSystem.DefaultTemperature))));
            outputText.Append((string.Format(StringTable.GetText(55368), Math.Round(summaryTc.HeatLoad.Convert(CurrentUnitSystem.DefaultHeatUnit), 2),
                                             HeatUnit.ToString(CurrentUnitSystem.DefaultHeatUnit))));
            outputText.Append((string.Format(StringTable.GetText(55400), summaryTc.InletPressure.Convert(CurrentUnitSystem.DefaultPressureDrops),
                                             Pressure.ToString(CurrentUnitSystem.DefaultPressureDrops))));
            outputText.Append((string.Format(StringTable.GetText(55436), Math.Round(summaryTc.RequiredMassFlow.Convert(CurrentUnitSystem.DefaultMassFlow), 2),
                                             MassFlow.ToString(CurrentUnitSystem.DefaultMassFlow))));
        }
        notesBox.Text = outputText.ToString();
    }

    public void ReloadCurrentInput()
    {
        // Saves again under the id of the input now loaded.
        SaveInputInfo(currentInputId);
    }

    public void LoadNewInput()
    {
        // An id of 0 makes SaveInputInfo treat the save as a new input.
        SaveInputInfo(0);
    }

    /// <summary>
    /// Returns false at once when no input can be built; otherwise the result comes only from the
    /// id placed on the input, so a null or non-positive inputId gives false and 5 gives true.
    /// </summary>
    private bool TryLoadPlatecoilInput(int? inputId, bool quiet)
    {
        try
        {
            UseWaitCursor = true;

            HxRemoting.Input.PlatecoilInput input = BuildPlatecoilInput();

            if (input == null)
                return false;

            input.inputId = inputId;

            using (var client = new IxdeTec.HxSizingProgramIOService.HxSizingProgramIOClient(WcfBindingFactory.CreateHttpBinding(AppSettings2.UseSecureBinding), MainForm2.SecondaryEndpoint))
            {
                try
                {
                    // A failed open marks the main form offline, tells the user and reports the
                    // exception; it is not rethrown.
                    client.Open();
                }
                catch (Exception ex)
                {
                    (MdiParent as MainForm2).SetOnlineState(false);
                    MessageBox.Show(StringTable.GetText(55476), StringTable.GetText(55564), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    ErrorReporter.Report(ex, StringTable.GetText(55571));
                }
                finally
                {
                    // A faulted channel is aborted rather than closed.
                    if (client.State == System.ServiceModel.CommunicationState.Faulted)
                        client.Abort();
                    else
                        client.Close();
                }
            }

            int? savedId = input.inputId;
            return savedId > 0;
        }
        finally
        {
            // The wait cursor is cleared in finally, so it is reset after the early return and
            // after any exception.
            UseWaitCursor = false;
        }
    }

    /// <summary>
    /// Sends the current thermal input, user name, application version and run number to the
    /// service and adopts the id and run number it returns.
    /// </summary>
    private void SaveInputInfo(int inputId)
    {
        HxRemoting.Input.InputInfo info = new HxRemoting.Input.InputInfo
        () { inputType = 2, InputId = inputId, isPlateCoil = true, UserName = CredentialStore.SharedInstance.UserName };

        info.plateCoilInput = BuildThermalInput().ToRemoteInput();

        info.AppVersion = new Version(AboutDialog.Version);

        info.RunNumber = currentRunNumber;

        HxRemoting.Input.InputInfo saved;

        try
        {
            using (var client = new IxdeTec.HxSizingProgramIOService.HxSizingProgramIOClient(WcfBindingFactory.CreateHttpBinding(AppSettings2.UseSecureBinding), MainForm2.SecondaryEndpoint))
            {
                // The service's returned record, not the request, is the source of the new id and
                // run number.
                saved = client.SaveInput(info);
            }
        }
        catch (Exception ex)
        {
            // On any failure the user sees the message and nothing on the form or in the settings
            // is changed.
            MessageBox.Show(Localizer.FormatMessage(ex.Message));
            return;
        }

        // Only a save started as a new input, with id 0, records the current user name.
        if (inputId == 0)
        {
            lastUserName = CredentialStore.SharedInstance.UserName;
        }

        ItemNumber = saved.RunNumber;
        currentInputId = saved.InputId;

        // Keeps the returned run number in the application settings and stores the value false
        // alongside it.
        AppSettings2.Store(saved.RunNumber);
        AppSettings2.Store(false);
    }

    private void DrawColumnHeader(object sender, DrawListViewColumnHeaderEventArgs e)
    {
        e.DrawDefault = true;
    }

    private void DrawSubItem(object sender, DrawListViewSubItemEventArgs e)
    {
        // Every column except the first is drawn by the list itself.
        if (e.ColumnIndex != 0)
        {
            e.DrawDefault = true;
            return;
        }

        ListViewItem.ListViewSubItem subItem = e.Item.SubItems[e.ColumnIndex];

        using (Brush brush = new SolidBrush(subItem.BackColor))
        {
            e.Graphics.FillRectangle(brush, e.Bounds);
        }

        // The first column is filled with its sub-item's background and its text drawn with the
        // list font and the sub-item's foreground colour.
        TextRenderer.DrawText(e.Graphics, subItem.Text, resultsList.Font, e.Bounds, subItem.ForeColor);
    }

    private void OnSelectionChanged(object sender, EventArgs e)
    {
        // The summary follows the selection only while the details box is unchecked.
        if (!detailsCheckBox.Checked)
        {
            ShowSelectedInput();
        }
    }

    /// <summary>
    /// Writes the current plate-coil input as XML, replacing any existing file at the path.
    /// </summary>
    public void SaveToFile(string filepath)
    {
        HxRemoting.Input.PlatecoilInput input = BuildPlatecoilInput();
        // Input and fluid ids are set to 0 before writing; the fluid checks guard against a
        // missing fluid, while both sides are assumed to exist.
        input.inputId = 0;
        if (input.tankSide.fluid != null)
            input.tankSide.fluid.fluidId = 0;
        if (input.platecoilSide.fluid != null)
            input.platecoilSide.fluid.fluidId = 0;

        using (Stream fs = File.Create(filepath)) {
            System.Xml.Serialization.XmlSerializer s =new System.Xml.Serialization.XmlSerializer(typeof(HxRemoting.Input.PlatecoilInput));
            s.Serialize(fs, input);
        }
    }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
        // The flag is set before the base call so handlers running while the form closes see it,
        // and it is cleared again when a handler cancels the close.
        isClosing = true;
        base.OnFormClosing(e);
        if (e.Cancel)
            isClosing = false;
    }

    private void OnMeasurementAChanged(object sender, EventArgs e)
    {
        var control = sender as CustomCommon.Conversion.MeasurementUserControl;

        // A change marks the form dirty when it comes from a user-defined measurement control or
        // from a sender that is not such a control; changes from other measurement controls are
        // ignored.
        if (control == null || control.IsUserDefined)
            UpdateDirtyMarker(true);
    }

    private void OnMeasurementBChanged(object sender, EventArgs e)
    {
        var control = sender as CustomCommon.Conversion.MeasurementUserControl;

        if (control == null || control.IsUserDefined)
            UpdateDirtyMarker(true);
    }

    private void OnMeasurementCChanged(object sender, EventArgs e)
    {
        var control = sender as CustomCommon.Conversion.MeasurementUserControl;

        if (control == null || control.IsUserDefined)
            UpdateDirtyMarker(true);
    }

    private void OnMeasurementDChanged(object sender, EventArgs e)
    {
        var control = sender as CustomCommon.Conversion.MeasurementUserControl;

        if (control == null || control.IsUserDefined)
            UpdateDirtyMarker(true);
    }

    private void UpdateDirtyMarker(bool dirty)
    {
        // The flag follows the argument only while dirty tracking is off and the form is not
        // closing; otherwise only a request to clear it has effect, so asking for true while
        // closing leaves isDirty2 as it was.
        if (!isDirtyTrackingEnabled && !isClosing)
        {
            isDirty2 = dirty;
        }
        else if (!dirty)
        {
            isDirty2 = false;
        }

        if (isDirty2)
        {
            // The marker is appended once, so repeated dirty updates do not stack it in the title.
            if (!Text.Contains(StringTable.GetText(40317)))
            {
                Text += StringTable.GetText(40317);
            }
        }
        else
        {
            // Clearing removes every occurrence of the marker from the title.
            Text = Text.Replace(StringTable.GetText(40317), "");
        }
    }
}
