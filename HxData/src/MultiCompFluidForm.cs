/*
 * Lets the user build or edit a multi-component fluid. Two service calls fetch the fluid names and
 * package names. Their completion handlers sort the lists, fill the autocomplete and package
 * boxes, and once both lists have arrived they enable accepting and restore the cursors. Saving
 * validates the form and each component row, then builds a MultiComponent with pressure in kPa
 * absolute and temperatures in Celsius and hands it to an iterator driven by AsyncEnumerator. The
 * shared errorShown flag limits service failures to one message, and the initialized flag, set by
 * the unit toggles, becomes IsMolar.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using IxdeTec;
using IxdeTec.HxMultiCompFluidService;
using Measurements;
using Wintellect.Threading.AsyncProgModel;

public partial class MultiCompFluidForm : CustomForms.CustomInputForm
{
    /// <summary>
    /// OK and Cancel are enabled only while a fluid is loaded. The new fluid takes over the
    /// existing Fluid's number, so editing keeps its identity. Result columns and their visibility
    /// are updated before the rows are refreshed.
    /// </summary>
    private void LoadFluid2(Fluids.IMultiCompFluid fluid)
    {
        currentFluid = fluid;

        if (currentFluid != null)
        {
            okActiveButton.IsActive = true;
            cancelButton.Enabled = true;

            if (Fluid != null)
            {
                currentFluid.FluidNumber = Fluid.FluidNumber;
            }
        }
        else
        {
            okActiveButton.IsActive = false;
            cancelButton.Enabled = false;
        }

        UpdateResultColumns();
        UpdateColumnVisibility();
        RefreshResults(currentFluid);
    }

    /// <summary>
    /// Names are sorted with displayNameSelector, which falls back to PassThroughText when unset.
    /// nameListLoaded is set before CloseServiceClient so that its check sees this list as done. On
    /// error, only the cursor is reset and the flag stays false.
    /// </summary>
    private void OnFluidNamesCompleted(object sender, GetFluidNamesCompletedEventArgs e)
    {
        if (e.Error == null)
        {
            string[] names = e.Result;
            if (displayNameSelector == null)
            {
                displayNameSelector = new Func<string, string>(PassThroughText);
            }
            fluidNames = new List<string>(names.OrderBy(displayNameSelector));
            autoCompleteSuggestions.AddRange(fluidNames.ToArray());
            nameListLoaded = true;
            CloseServiceClient(e.UserState as MultiCompFluidClient);
            return;
        }

        // errorShown is shared with the package-name handler, so if both calls fail only the first
        // failure is reported and shown.
        if (!errorShown)
        {
            errorShown = true;
            ErrorReporter.Report(e.Error, StringTable.GetText2(39191));
            MessageBox.Show(StringTable.GetText2(39133), StringTable.GetText2(39176));
        }

        this.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Same pattern as the fluid-name handler, but sorting uses keyNameSelector, which defaults to
    /// ReturnText. The sorted list feeds both package boxes before listsReady is set.
    /// </summary>
    private void OnPackageNamesCompleted(object sender, GetPackageNamesCompletedEventArgs e)
    {
        if (e.Error == null)
        {
            string[] names = e.Result;
            if (keyNameSelector == null)
            {
                keyNameSelector = new Func<string, string>(ReturnText);
            }
            fluidNameList = new List<string>(names.OrderBy(keyNameSelector));
            FillPackageBoxes();
            listsReady = true;
            CloseServiceClient(e.UserState as MultiCompFluidClient);
            return;
        }

        if (!errorShown)
        {
            errorShown = true;
            ErrorReporter.Report(e.Error, StringTable.GetText2(39256));
            MessageBox.Show(StringTable.GetText2(39133), StringTable.GetText2(39176));
        }

        this.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Returns early until both nameListLoaded and listsReady are true. Only the handler that
    /// completes second enables accepting, closes and disposes the client it passes, and restores
    /// the cursors on the form and both grids.
    /// </summary>
    private void CloseServiceClient(MultiCompFluidClient client)
    {
        if (!nameListLoaded || !listsReady)
        {
            return;
        }

        AcceptEnabled = true;
        client.Close();
        ((IDisposable)client).Dispose();
        this.Cursor = Cursors.Default;
        componentGrid.Cursor = Cursors.Default;
        resultsGrid.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Liquid and vapor boxes get the same names, each from its own ToArray copy.
    /// </summary>
    private void FillPackageBoxes()
    {
        liquidPackageBox.Items.AddRange(fluidNameList.ToArray());
        vaporPackageBox.Items.AddRange(fluidNameList.ToArray());
    }

    /// <summary>
    /// Name and group are applied only when a fluid exists and the name box has text. Validation
    /// uses the trimmed text, but the untrimmed text is stored. Fluid is assigned even when
    /// currentFluid is null, so closing with no fluid clears it.
    /// </summary>
    private void ConfirmFluid(object sender, EventArgs e)
    {
        if (currentFluid != null && fluidNameBox.TextLength > 0)
        {
            if (!ValidateName(fluidNameBox.Text.Trim()))
            {
                return;
            }

            currentFluid.Name = fluidNameBox.Text;
            currentFluid.CeFluidGroup = (ceGroupSource.SelectedEntry as IxdeTec.CeFluidGroupItem).CeFluidGroup;
        }

        Fluid = currentFluid;
        Close();
    }

    /// <summary>
    /// Returns true for a name not yet in FluidNames. For a duplicate it shows an error, puts focus
    /// back in the name box and returns false, which stops both confirm and save.
    /// </summary>
    private bool ValidateName(string name)
    {
        if (!FluidNames.Contains(name))
        {
            return true;
        }

        MessageBox.Show(StringTable.GetText2(19161), StringTable.GetText2(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        fluidNameBox.Focus();
        return false;
    }

    /// <summary>
    /// Wires the form, the fluid and the enumerator into the iterator. AsyncEnumerator then drives
    /// it as an IEnumerator&lt;int&gt;, where each yielded value is the number of pending async
    /// operations to wait for.
    /// </summary>
    private IEnumerator<int> SaveFluidAsync(Fluids.MultiComponent fluid, AsyncEnumerator asyncEnumerator)
    {
        CreateFluidIterator iterator = new CreateFluidIterator(0);
        iterator.Owner = this;
        iterator.Fluid = fluid;
        iterator.AsyncEnumerator = asyncEnumerator;
        return iterator;
    }

    /// <summary>
    /// The report holds the error text, a blank line, a heading, another blank line, the fluid as
    /// XML and a trailing blank line, all wrapped by BuildSystemReport.
    /// </summary>
    private string SerializeErrorReport(Exception error, Fluids.MultiComponent fluid)
    {
        StringBuilder report = new StringBuilder();
        ErrorReporter.Report(error, report);
        report.AppendLine();
        report.AppendLine(StringTable.GetText2(39323));
        report.AppendLine();

        // A StringWriter built on the StringBuilder appends straight into it, so the XML lands
        // after the heading.
        using (TextWriter writer = new StringWriter(report))
        {
            XmlSerializer serializer = new XmlSerializer(typeof(Fluids.MultiComponent));
            serializer.Serialize(writer, fluid);
        }

        report.AppendLine();
        return ErrorReporter.BuildSystemReport(report.ToString());
    }

    /// <summary>
    /// Clearing initialized makes the saved fluid non-molar. The caption is right-aligned against
    /// the input box: box Left 200, label width 80, margins 3 and 3 give Left 114.
    /// </summary>
    private void ShowMassUnits(object sender, EventArgs e)
    {
        initialized = false;
        firstColumn.HeaderText = StringTable.GetText2(39374);
        secondColumn.HeaderText = StringTable.GetText2(39393);
        captionLabel.Text = StringTable.GetText2(39409);
        captionLabel.Left = inputTextBox.Left - (captionLabel.Width + captionLabel.Margin.Right + inputTextBox.Margin.Left);
    }

    /// <summary>
    /// Setting initialized makes the saved fluid molar (IsMolar true). The caption is aligned the
    /// same way as for mass units.
    /// </summary>
    private void ShowMolarUnits(object sender, EventArgs e)
    {
        initialized = true;
        firstColumn.HeaderText = StringTable.GetText2(39435);
        secondColumn.HeaderText = StringTable.GetText2(39453);
        captionLabel.Text = StringTable.GetText2(39467);
        captionLabel.Left = inputTextBox.Left - (captionLabel.Width + captionLabel.Margin.Right + inputTextBox.Margin.Left);
    }

    private void SaveFluid(object sender, EventArgs e)
    {
        Pressure pressure = pressureInput.SelectedItem as Pressure;
        Temperature minimum = maxTempControl.SelectedItem as Temperature;
        Temperature maximum = maxTemperatureInput.SelectedItem as Temperature;

        componentGrid.Refresh();
        List<Fluids.Component> parts = new List<Fluids.Component>();

        try
        {
            // All six text fields must be non-empty before any other check runs.
            if (fluidNameBox.Text.Length == 0 || pressureInput.Text.Length == 0 || maxTempControl.Text.Length == 0 ||
                maxTemperatureInput.Text.Length == 0 || liquidPackageBox.Text.Length == 0 || vaporPackageBox.Text.Length == 0)
            {
                MessageBox.Show(StringTable.GetText2(39492), StringTable.GetText2(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            if (!ValidateName(fluidNameBox.Text.Trim()))
            {
                return;
            }

            // The temperature range needs the minimum strictly below the maximum, so equal values
            // are rejected.
            if (minimum >= maximum)
            {
                MessageBox.Show(StringTable.GetText2(39519), StringTable.GetText2(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            if (maximum <= minimum)
            {
                MessageBox.Show(StringTable.GetText2(39588), StringTable.GetText2(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            // At least one component row is required.
            if (components.Count == 0)
            {
                MessageBox.Show(StringTable.GetText2(39654), StringTable.GetText2(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            List<string> usedNames = new List<string>();

            foreach (FluidComponent item in components)
            {
                // Rows with a null name are skipped without checks and add no component. Empty or
                // whitespace-only names stop the save.
                if (item.ComponentName == null)
                {
                    continue;
                }

                if (string.IsNullOrEmpty(item.ComponentName) || item.ComponentName.Trim().Length == 0)
                {
                    MessageBox.Show(StringTable.GetText2(39654), StringTable.GetText2(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                if (item.Composition <= 0d)
                {
                    MessageBox.Show(StringTable.GetText2(39675), StringTable.GetText2(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                // Matching against the loaded fluid names ignores case (invariant culture), so a
                // save is only possible after that list has arrived.
                if (!fluidNames.Contains(item.ComponentName, StringComparer.InvariantCultureIgnoreCase))
                {
                    MessageBox.Show(string.Format(StringTable.GetText2(39723), item.ComponentName), StringTable.GetText2(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                // The duplicate check compares trimmed names case-sensitively, so "Water" and
                // "water" both pass here.
                if (usedNames.Contains(item.ComponentName.Trim()))
                {
                    MessageBox.Show(StringTable.GetText2(39695), StringTable.GetText2(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                usedNames.Add(item.ComponentName.Trim());
                Fluids.Component component = new Fluids.Component();
                // Composition is filled from Fraction as a float, not from the Composition value
                // checked above.
                component.Composition = Convert.ToSingle(item.Fraction);
                component.FluidName = item.ComponentName;
                parts.Add(component);
            }
        }
        catch
        {
            // Any exception during validation or component building, such as a failed conversion,
            // shows one general message and aborts the save.
            MessageBox.Show(StringTable.GetText2(39758), StringTable.GetText2(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return;
        }

        Fluids.MultiComponent fluid = new Fluids.MultiComponent();
        fluid.PackageNameLiq = liquidPackageBox.Text;
        fluid.PackageNameVap = vaporPackageBox.Text;
        fluid.OperPressure = pressure.Convert(PressureType.KilopascalsAbsolute);
        fluid.MinTemp = minimum.Convert(TemperatureType.Celsius);
        fluid.MaxTemp = maximum.Convert(TemperatureType.Celsius);
        fluid.IsMolar = initialized;
        fluid.IsSinglePhase = IsSinglePhase;
        fluid.Components = parts;

        // BeginExecute starts stepping the iterator, and EndExecute is the completion callback.
        // SaveFluid returns at once and the save carries on asynchronously.
        AsyncEnumerator asyncEnumerator = new AsyncEnumerator();
        asyncEnumerator.BeginExecute(SaveFluidAsync(fluid, asyncEnumerator), new AsyncCallback(asyncEnumerator.EndExecute));
    }

    private void ImportFluidFile(object sender, EventArgs e)
    {
        // fileName stays empty when the dialog is cancelled, and that empty name is caught by the
        // length check below.
        string fileName = string.Empty;

        using (OpenFileDialog dialog = new OpenFileDialog())
        {
            dialog.Filter = StringTable.GetText2(19123);
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                fileName = dialog.FileName;
            }
        }

        // The existence check runs before LoadFluid, so a name that can't be found is ignored
        // without a message.
        if (fileName.Length == 0 || !File.Exists(fileName))
        {
            return;
        }

        LoadFluid(fileName);
    }
}
