/*
 * Lists the service's fluid and package names, lets the user accept a fluid or build one from the
 * form, and starts saving it. Two async callbacks fill the name lists and share one client;
 * CloseClient releases it and enables OK only once both lists have arrived. SaveFluid checks the
 * form against the loaded fluid names, builds a MultiComponent in fixed units and passes it to an
 * AsyncEnumerator through SaveFluidSteps. The mass and molar handlers set the flag that becomes
 * the mixture's IsMolar value.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using CustomForms;
using Fluids;
using IxdeTec;
using IxdeTec.HxMultiCompFluidService;
using IMultiCompFluid = Fluids.IMultiCompFluid;
using Component = HxRemoting.Input.Component;
using Measurements;
using Wintellect.Threading.AsyncProgModel;

public partial class FluidInputForm : CustomInputForm
{
    /// <summary>
    /// Stores the fluid, enables OK and Cancel only when there is one, and refreshes the columns
    /// and results grid.
    /// </summary>
    private void ApplyFluid(IMultiCompFluid fluid)
    {
        this.multiCompFluid = fluid;

        if (this.multiCompFluid != null)
        {
            this.okActiveButton.IsActive = true;
            this.cancelButton.Enabled = true;
        }
        else
        {
            this.okActiveButton.IsActive = false;
            this.cancelButton.Enabled = false;
        }

        // Copying FluidNumber from the current ActiveFluid means the new fluid keeps the number of
        // the one it replaces.
        if (this.multiCompFluid != null && this.ActiveFluid != null)
        {
            this.multiCompFluid.FluidNumber = this.ActiveFluid.FluidNumber;
        }

        // Columns are rebuilt and their visibility set before the grid is filled, so the rows land
        // in the new layout.
        this.UpdatePropertyColumns();
        this.UpdateColumnVisibility();
        this.FillResultsGrid(this.multiCompFluid);
    }

    private void OnFluidNamesLoaded(object sender, GetFluidNamesCompletedEventArgs e)
    {
        if (e.Error == null)
        {
            // Keeps a sorted copy and adds the same names to the suggestion source that component
            // names are typed against.
            fluidNames = new List<string>(e.Result.OrderBy(name => name));
            fluidNameSuggestions.AddRange(fluidNames.ToArray());
            this.namesLoaded = true;
            this.CloseClient(e.UserState as MultiCompFluidClient);
            return;
        }

        // loadReported is shared with the package callback, so if both calls fail, only the first
        // failure is reported and shown.
        if (!this.loadReported)
        {
            this.loadReported = true;
            ErrorReporter.ReportExceptionWithSubject(e.Error, StringTable.tne(39602));
            MessageBox.Show(StringTable.tne(39544), StringTable.tne(39587));
        }

        ((MultiCompFluidClient)e.UserState).Abort();

        // The client is aborted here, so CloseClient never resets the cursor, and this line does
        // it instead.
        this.Cursor = Cursors.Default;
    }

    private void OnPackageNamesLoaded(object sender, GetPackageNamesCompletedEventArgs e)
    {
        if (e.Error == null)
        {
            // fluidNames2 holds the package names that fill both package boxes.
            fluidNames2 = new List<string>(e.Result.OrderBy(name => name));
            this.FillPackageBoxes();
            this.namesLoaded2 = true;
            this.CloseClient(e.UserState as MultiCompFluidClient);
            return;
        }

        if (!this.loadReported)
        {
            this.loadReported = true;
            ErrorReporter.ReportExceptionWithSubject(e.Error, StringTable.tne(39667));
            MessageBox.Show(StringTable.tne(39544), StringTable.tne(39587));
        }

        ((MultiCompFluidClient)e.UserState).Abort();

        this.Cursor = Cursors.Default;
    }

    /// <summary>
    /// Runs from both name callbacks, which share one client. It returns until both lists have
    /// loaded, so only the second completion closes the client, enables OK and resets the cursors;
    /// a failed call aborts the client instead.
    /// </summary>
    private void CloseClient(MultiCompFluidClient client)
    {
        if (!this.namesLoaded || !this.namesLoaded2)
        {
            return;
        }

        this.OkEnabled = true;

        client.Close();
        ((IDisposable)client).Dispose();

        this.Cursor = Cursors.Default;
        this.compositionGrid.Cursor = Cursors.Default;
        this.resultsGrid.Cursor = Cursors.Default;
    }

    private void FillPackageBoxes()
    {
        // Both boxes get the same package names, so the liquid and vapor packages are chosen from
        // one list.
        this.liquidPackageBox.Items.AddRange(fluidNames2.ToArray());
        this.vaporPackageBox.Items.AddRange(fluidNames2.ToArray());
    }

    private void AcceptFluid(object sender, EventArgs e)
    {
        // With no fluid or an empty name, the current fluid, possibly null, is accepted without
        // validation.
        if (this.multiCompFluid != null && this.fluidNameBox.TextLength > 0)
        {
            // The trimmed name is checked for clashes, but the untrimmed text is what gets stored.
            if (!this.IsNameValid(this.fluidNameBox.Text.Trim()))
            {
                return;
            }

            this.multiCompFluid.Name = this.fluidNameBox.Text;
            this.multiCompFluid.CeFluidGroup = (this.fluidGroupSelector.SelectedItem as CeFluidGroupItem).CeFluidGroup;
        }

        this.ActiveFluid = this.multiCompFluid;
        this.Close();
    }

    private bool IsNameValid(string name)
    {
        // Any name already in FluidNameList is rejected with a message, and focus returns to the
        // name box so it can be edited.
        if (!this.FluidNameList.Contains(name))
        {
            return true;
        }

        MessageBox.Show(StringTable.tne(19425), StringTable.tne(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
        this.fluidNameBox.Focus();
        return false;
    }

    private IEnumerator<int> SaveFluidSteps(MultiComponent mixture, AsyncEnumerator enumerator)
    {
        // Wraps the mixture, this form and the driving AsyncEnumerator in one
        // CreateFluidEnumerator, returned as the step sequence that SaveFluid executes.
        CreateFluidEnumerator steps = new CreateFluidEnumerator(0);
        steps.Owner = this;
        steps.Mixture = mixture;
        steps.Async = enumerator;
        return steps;
    }

    private string BuildErrorText(Exception ex, MultiComponent mixture)
    {
        StringBuilder errorMessage = new StringBuilder();

        // Builds exception details, a heading line and then the mixture serialized as XML into one
        // StringBuilder, and passes it to BuildSystemReport.
        ErrorReporter.AppendExceptionDetails(ex, errorMessage);
        errorMessage.AppendLine();
        errorMessage.AppendLine(StringTable.tne(39734));
        errorMessage.AppendLine();

        // StringWriter over the existing builder appends the XML directly to errorMessage.
        using (TextWriter writer = new StringWriter(errorMessage))
        {
            XmlSerializer serializer = new XmlSerializer(typeof(MultiComponent));
            serializer.Serialize(writer, mixture);
        }

        errorMessage.AppendLine();
        return ErrorReporter.BuildSystemReport(errorMessage.ToString());
    }

    private void UseMassUnits(object sender, EventArgs e)
    {
        // A false flag makes SaveFluid mark the mixture as non-molar.
        this.initialized = false;

        this.componentColumn.HeaderText = StringTable.tne(39785);
        this.fractionColumn.HeaderText = StringTable.tne(39804);
        this.totalCompositionLabel.Text = StringTable.tne(39820);
        // Right-aligns the label against the temperature box. For example, with the box's Left at
        // 200, a label width of 80 and margins of 3 and 3, Left becomes 200 - 86 = 114.
        this.totalCompositionLabel.Left = this.temperatureTextBox.Left - (this.totalCompositionLabel.Width + this.totalCompositionLabel.Margin.Right + this.temperatureTextBox.Margin.Left);
    }

    private void UseMolarUnits(object sender, EventArgs e)
    {
        this.initialized = true;

        this.componentColumn.HeaderText = StringTable.tne(39846);
        this.fractionColumn.HeaderText = StringTable.tne(39864);
        this.totalCompositionLabel.Text = StringTable.tne(39878);
        this.totalCompositionLabel.Left = this.temperatureTextBox.Left - (this.totalCompositionLabel.Width + this.totalCompositionLabel.Margin.Right + this.temperatureTextBox.Margin.Left);
    }

    private void SaveFluid(object sender, EventArgs e)
    {
        // The selections are read before validation. An empty text field stops the save before
        // they are used.
        Pressure operatingPressure = this.pressure.SelectedItem as Pressure;
        Temperature minTemp = this.minTemperature.SelectedItem as Temperature;
        Temperature maxTemp = this.maxTemperature.SelectedItem as Temperature;

        // Refresh redraws the composition grid before its rows are read.
        this.compositionGrid.Refresh();

        List<Component> components = new List<Component>();

        try
        {
            if (this.fluidNameBox.Text.Length == 0
                || this.pressure.Text.Length == 0
                || this.minTemperature.Text.Length == 0
                || this.maxTemperature.Text.Length == 0
                || this.liquidPackageBox.Text.Length == 0
                || this.vaporPackageBox.Text.Length == 0)
            {
                MessageBox.Show(StringTable.tne(39903), StringTable.tne(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            if (!this.IsNameValid(this.fluidNameBox.Text.Trim()))
            {
                return;
            }

            // The two temperature checks give different messages, but the same equal or reversed
            // range fails the first one.
            if (minTemp >= maxTemp)
            {
                MessageBox.Show(StringTable.tne(39930), StringTable.tne(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            if (maxTemp <= minTemp)
            {
                MessageBox.Show(StringTable.tne(39999), StringTable.tne(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            if (this.components.Count == 0)
            {
                MessageBox.Show(StringTable.tne(40065), StringTable.tne(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }

            List<string> usedNames = new List<string>();

            foreach (FluidComponent item in this.components)
            {
                // A row with a null name is skipped, so a blank row is ignored rather than
                // rejected. A name that is empty or only whitespace is rejected.
                if (item.ComponentName == null)
                {
                    continue;
                }

                if (string.IsNullOrEmpty(item.ComponentName) || item.ComponentName.Trim().Length == 0)
                {
                    MessageBox.Show(StringTable.tne(40065), StringTable.tne(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                if (item.Composition <= 0d)
                {
                    MessageBox.Show(StringTable.tne(40086), StringTable.tne(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                // Names must match a loaded fluid name, ignoring case. The duplicate check below
                // compares trimmed names with case, so "Water" and "water" both pass.
                if (!fluidNames.Contains(item.ComponentName, StringComparer.InvariantCultureIgnoreCase))
                {
                    MessageBox.Show(string.Format(StringTable.tne(40134), item.ComponentName), StringTable.tne(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                if (usedNames.Contains(item.ComponentName.Trim()))
                {
                    MessageBox.Show(StringTable.tne(40106), StringTable.tne(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    return;
                }

                usedNames.Add(item.ComponentName.Trim());

                Component component = new Component();
                // The value sent is Fraction narrowed to float, while the positive-value check
                // above tests Composition.
                component.Composition = Convert.ToSingle(item.Fraction);
                component.FluidName = item.ComponentName;
                components.Add(component);
            }
        }
        catch
        {
            MessageBox.Show(StringTable.tne(40169), StringTable.tne(4272), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return;
        }

        MultiComponent mixture = new MultiComponent();
        mixture.PackageNameLiq = this.liquidPackageBox.Text;
        mixture.PackageNameVap = this.vaporPackageBox.Text;
        // The service gets pressure in absolute kilopascals and temperatures in Celsius, whatever
        // units the user picked.
        mixture.OperPressure = operatingPressure.Convert(PressureType.KilopascalsAbsolute);
        mixture.MinTemp = minTemp.Convert(TemperatureType.Celsius);
        mixture.MaxTemp = maxTemp.Convert(TemperatureType.Celsius);
        mixture.IsMolar = this.initialized;
        mixture.IsSinglePhase = this.SinglePhase;
        mixture.Components = components;

        AsyncEnumerator enumerator = new AsyncEnumerator();
        // BeginExecute starts the steps and SaveFluid returns at once. EndExecute, passed as the
        // callback, completes the enumerator when the steps finish.
        enumerator.BeginExecute(this.SaveFluidSteps(mixture, enumerator), new AsyncCallback(enumerator.EndExecute));
    }

    private void BrowseFluidFile(object sender, EventArgs e)
    {
        string path = string.Empty;

        using (OpenFileDialog dialog = new OpenFileDialog())
        {
            dialog.Filter = StringTable.tne(19387);

            if (dialog.ShowDialog() == DialogResult.OK)
            {
                path = dialog.FileName;
            }
        }

        // An empty path means the dialog was cancelled. A missing file is ignored too, and the
        // dialog is disposed before loading starts.
        if (path.Length == 0 || !File.Exists(path))
        {
            return;
        }

        this.LoadFluidFile(path);
    }
}
