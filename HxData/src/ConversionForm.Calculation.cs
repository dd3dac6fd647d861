/*
 * Collects the form's inputs into a calculation request, runs it in the background and shows the
 * results, and also sizes the drawing area for the selected vessel shape. StartCalculation decides
 * which plate thicknesses and plate sizes take part, fills a CalculationInput, stores it in
 * lastInput and hands it to a CalculationRunner. The tabs stay disabled until
 * OnCalculationCompleted runs. That handler binds the records to resultsGrid, rebuilds resultsList
 * through LoadListItems, and shows any errors in an ErrorDialog. Selecting a grid row builds its
 * summary through BuildSummary.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using CustomForms;
using HxData.Model;

public partial class ConversionForm : PersistStateForm, IConversionView
{
    /// <summary>
    /// Returns the scale that fits the shape's extent, in inches, into bounds. It takes the smaller
    /// of the height and width ratios so that both dimensions fit. For example, in Vertical mode
    /// with a 40 in cone height and a 30 in diameter, height is 40 + 3 = 43 and width is 30. Bounds
    /// of 600 by 430 then give min(430/43, 600/30) = 10.
    /// </summary>
    private float ComputeDisplayScale(Rectangle bounds, ConversionSource source)
    {
        double height = 0.0;
        double width = 0.0;
        Measurements.Length coneHeight = coneHeightInput.SelectedItem as Measurements.Length;
        Measurements.Length diameter = diameterInput.SelectedItem as Measurements.Length;
        Measurements.Length cylinderLength = cylinderLengthInput.SelectedItem as Measurements.Length;
        // Each mode adds its own allowance to the main dimensions, as fractions of the diameter. A
        // mode not listed here leaves height and width at zero.
        switch (source.Mode)
        {
            case ConversionMode.Combined:
                // Here the sums are built with the Length operators first and then converted to
                // inches.
                width = Convert.ToSingle((diameter / 4.0 + cylinderLength).Convert(Measurements.LengthType.Inch));
                height = Convert.ToSingle((diameter / 4.0 + coneHeight).Convert(Measurements.LengthType.Inch));
                break;
            case ConversionMode.Vertical:
                height = coneHeight.Convert(Measurements.LengthType.Inch) + diameter.Convert(Measurements.LengthType.Inch) * 0.1f;
                width = diameter.Convert(Measurements.LengthType.Inch);
                break;
            case ConversionMode.VerticalExtended:
                height = (coneHeight + cylinderLength).Convert(Measurements.LengthType.Inch) + diameter.Convert(Measurements.LengthType.Inch) * 0.1f;
                width = diameter.Convert(Measurements.LengthType.Inch);
                break;
            case ConversionMode.VerticalRounded:
                height = coneHeight.Convert(Measurements.LengthType.Inch) + diameter.Convert(Measurements.LengthType.Inch) * 0.25 / 2.0 + diameter.Convert(Measurements.LengthType.Inch) * 0.1f / 2.0;
                width = diameter.Convert(Measurements.LengthType.Inch);
                break;
            case ConversionMode.VerticalShort:
                height = coneHeight.Convert(Measurements.LengthType.Inch) + diameter.Convert(Measurements.LengthType.Inch) * 0.25 / 2.0;
                width = diameter.Convert(Measurements.LengthType.Inch);
                break;
            case ConversionMode.Horizontal:
                width = cylinderLength.Convert(Measurements.LengthType.Inch) + diameter.Convert(Measurements.LengthType.Inch) * 0.25 / 2.0;
                height = diameter.Convert(Measurements.LengthType.Inch);
                break;
        }

        // A zero or negative extent would divide by zero or flip the scale, so in that case the
        // drawing falls back to a scale of 1.
        if (height > 0.0 && width > 0.0)
        {
            double heightScale = Convert.ToSingle(bounds.Height / height);
            double widthScale = Convert.ToSingle(bounds.Width / width);
            return Convert.ToSingle(heightScale < widthScale ? heightScale : widthScale);
        }

        return 1f;
    }

    private void OnCalculateClicked(object sender, EventArgs e)
    {
        StartCalculation();
    }

    /// <summary>
    /// Validates the inputs and starts an asynchronous calculation. It returns before any results
    /// exist, and OnCalculationCompleted receives them.
    /// </summary>
    internal void StartCalculation()
    {
        notesBox.Clear();
        mainTabs.SelectedTab = reportTab;
        // Both temperatures are compared in Fahrenheit, so inputs entered in different units are
        // still ordered correctly.
        bool coldBelowHot = coldTemperatureInput.Convert(Measurements.TemperatureType.Fahrenheit) < hotTemperatureInput.Convert(Measurements.TemperatureType.Fahrenheit);
        ConversionMode mode = (contextHolder.SelectedEntry as ConversionSource).Mode;
        FlowTypeResolver.Resolve(mode);
        // Mass flow is used only when a flow is entered and the alternate temperature is set and
        // nonzero. That temperature is later used to look up the density for the conversion.
        bool flag = flowInput.Value > 0.0 && !(altTemperatureInput.SelectedItem as Measurements.Temperature).IsValueOpen && altTemperatureInput.Convert(Measurements.TemperatureType.Fahrenheit) != 0.0;
        // These two reads happen before the try block, so an exception thrown here does not reach
        // the error dialogs below.
        List<PlatecoilCatalog.PlateDimension> plateLengths = GetCheckedPlateSizes(alloyCheckList);
        List<PlatecoilCatalog.PlateDimension> plateWidths = GetCheckedPlateSizes(firstCheckList);
        try
        {
            List<Measurements.Length> thicknessesForComputation = new List<Measurements.Length>();
            // The default entry means every thickness offered for the selected platecoil material
            // that passes IsQualifyingThickness. Any other entry is a single thickness checked the
            // same way.
            if (materialBinder.SelectedEntry is PlateThicknessDefault)
            {
                List<PlateThickness> thicknessesAvailableInThisSize = GetPlatecoilPlateThicknesses(false, (int)platecoilSource.SelectedItemValue);
                for (int thicknessCounter = 0; thicknessCounter < thicknessesAvailableInThisSize.Count; thicknessCounter++)
                {
                    if (IsQualifyingThickness(thicknessesAvailableInThisSize[thicknessCounter].ToString()))
                    {
                        thicknessesForComputation.Add(thicknessesAvailableInThisSize[thicknessCounter].Thickness);
                    }
                }
            }
            else
            {
                PlateThickness plateThicknessData = materialBinder.SelectedEntry as PlateThickness;
                if (IsQualifyingThickness(plateThicknessData.ToString()))
                {
                    thicknessesForComputation.Add(plateThicknessData.Thickness);
                }
            }
            // If no thickness qualifies, the calculation stops and the catch block below tells the
            // user.
            if (thicknessesForComputation.Count == 0)
            {
                throw new NoPlateDataException();
            }
            // Sorting puts the thicknesses in the order defined by the Length comparison before
            // they go into the request.
            thicknessesForComputation.Sort();
            CalculationInput parameters = new CalculationInput();
            parameters.ExportResults = exportCheckBox.Checked;
            parameters.Time = timeInput.SelectedItem as Measurements.Time;
            parameters.FourthLength = fourthLengthInput.SelectedItem as Measurements.Length;
            parameters.Count = Convert.ToInt32(countInput.Value);
            parameters.Agitated = agitatedCheckBox.Checked;
            parameters.ColdBelowHot = coldBelowHot;
            parameters.Immersion = immersionRadio.Checked;
            parameters.OptionEnabled = !disableOptionCheckBox.Checked;
            // The fluids are cloned so that the concentrations set further down change only this
            // request and not the selectors' own fluids.
            parameters.ColdFluid = coldFluidSelector.Fluid.Clone();
            parameters.HotFluid = tankFluidSelector.Fluid.Clone();
            parameters.Mode = mode;
            parameters.HeatUnit = heatUnitInput.SelectedItem as Measurements.HeatUnit;
            parameters.Velocity = velocityInput.SelectedItem as Measurements.Velocity;
            parameters.Temperature = temperatureInput.SelectedItem as Measurements.Temperature;
            parameters.CylinderLength = cylinderLengthInput.SelectedItem as Measurements.Length;
            parameters.ConeHeight = coneHeightInput.SelectedItem as Measurements.Length;
            parameters.Diameter = diameterInput.SelectedItem as Measurements.Length;
            // The wall thickness is fixed at 0.375 in and does not come from an input.
            parameters.WallThickness = new Measurements.Length(Measurements.LengthType.Inch, .375);
            parameters.HotTemperature = hotTemperatureInput.SelectedItem as Measurements.Temperature;
            parameters.InletTemperature = inletTemperatureInput.SelectedItem as Measurements.Temperature;
            // The target is the alternate temperature when that box is checked, and otherwise the
            // cold temperature.
            parameters.TargetTemperature = alternateTempCheckBox.Checked ? alternateTemperatureInput.SelectedItem as Measurements.Temperature : coldTemperatureInput.SelectedItem as Measurements.Temperature;
            parameters.ColdTemperature = coldTemperatureInput.SelectedItem as Measurements.Temperature;
            parameters.AltHeat = altHeatCheck.Checked;
            // An open or zero second heat unit is replaced by a new default HeatUnit instead of
            // being passed through.
            parameters.SecondHeatUnit = (secondHeatUnitInput.SelectedItem as Measurements.HeatUnit).IsValueOpen || (secondHeatUnitInput.SelectedItem as Measurements.HeatUnit).Value == 0.0 ? new Measurements.HeatUnit() : secondHeatUnitInput.SelectedItem as Measurements.HeatUnit;
            // Without alternate heat the coil is single-sided. With it, the coil is Double, or
            // DoubleAlternate when the alternate temperature box is also checked.
            parameters.Sides = altHeatCheck.Checked ? (alternateTempCheckBox.Checked ? CoilSides.DoubleAlternate : CoilSides.Double) : CoilSides.Single;
            parameters.AltTemperature = altTemperatureInput.SelectedItem as Measurements.Temperature;
            parameters.UseMassFlow = flag;
            parameters.Volume = volumeInput.SelectedItem as Measurements.Volume;
            // Standard and Extended geometries count as special. The clearance on the next line is
            // 12 in for Standard and Custom and 3.5 in otherwise. So Standard gets special with 12
            // in, Extended gets special with 3.5 in, and Custom gets not special with 12 in.
            parameters.IsSpecialGeometry = (geometrySlot.SelectedEntry as LabelledItem).Parent == EntryKind.Standard || (geometrySlot.SelectedEntry as LabelledItem).Parent == EntryKind.Extended;
            parameters.Clearance = new Measurements.Length(Measurements.LengthType.Inch, (geometrySlot.SelectedEntry as LabelledItem).Parent == EntryKind.Standard || (geometrySlot.SelectedEntry as LabelledItem).Parent == EntryKind.Custom ? 12.0 : 3.5);
            parameters.Pressure = pressureInput.SelectedItem as Measurements.Pressure;
            parameters.DefaultTemperature = defaultTemp.SelectedItem as Measurements.Temperature;
            parameters.Geometry = geometrySlot.SelectedEntry as LabelledItem;
            parameters.PlatecoilMatlCode = (platecoilSource.SelectedEntry as GuiMetalMatlCode).MetalMatlCode;
            parameters.Thicknesses = thicknessesForComputation;
            parameters.IsRefreshPending = IsRefreshPending;
            parameters.ProductionLocation = ProductionLocation;
            parameters.Certification = certificationComboBox.Text.Trim();
            parameters.RunNumber = currentRunNumber;
            parameters.CapHeight = capHeightInput.SelectedItem as Measurements.Length;
            parameters.PlateLengths = plateLengths;
            parameters.PlateWidths = plateWidths;
            parameters.Resistance = resistanceInput.SelectedItem as Measurements.HxResistance;
            parameters.ReferenceLength = cylinderLengthInput.SelectedItem as Measurements.Length;
            parameters.IsPreview = false;
            // lastInput is assigned before the mass flow and concentrations are added. If a
            // FormatException is thrown after this point, lastInput still holds these partly
            // filled parameters.
            lastInput = parameters;
            if (flag)
            {
                // The volumetric flow is converted to pounds per hour using the Tertiary part of
                // the hot fluid's density at the alternate temperature.
                lastInput.MassFlow = new Measurements.MassFlow(Measurements.MassFlowType.PoundsPerHour, flowInput.SelectedFlow.Convert(Measurements.MassFlowType.PoundsPerHour, tankFluidSelector.Fluid.GetDensity(altTemperatureInput.SelectedItem as Measurements.Temperature, new Measurements.VaporFraction()).Tertiary, null));
            }
            // Non-numeric concentration text throws FormatException, which the catch below
            // reports as an input error.
            lastInput.ColdFluid.Concentration = Convert.ToDouble(concentrationAInput.Text);
            lastInput.HotFluid.Concentration = Convert.ToDouble(concentrationBInput.Text);
            // A new runner is made for each run, and each run is tagged with a fresh Guid. The
            // tabs are disabled until the Completed handler enables them again.
            CalculationRunner runner = new CalculationRunner();
            runner.Completed += new EventHandler<ResultEventArgs<CalculationInput, CalculationResult2>>(OnCalculationCompleted);
            runner.RunAsync(lastInput, Guid.NewGuid());
            mainTabs.Enabled = false;
        }
        catch (NoPlateDataException)
        {
            // The old results are cleared so they are not shown next to a request that did not
            // run.
            resultsList.Items.Clear();
            List<string> errors = new List<string>();
            errors.Add(StringTable.GetText2(54789));
            ErrorDialog message = new ErrorDialog();
            message.SetErrors(errors);
            message.ShowDialog(this);
        }
        catch (FormatException ex)
        {
            List<string> errors = new List<string>();
            errors.Add(ex.Message);
            ErrorDialog message = new ErrorDialog();
            message.SetErrors(errors);
            message.ShowDialog(this);
        }
    }

    /// <summary>
    /// Reports whether a thickness, given by its description, is rated for the current pressure and
    /// temperature. It finds the rating rows that match the description, takes the id of the first
    /// one, then finds the platecoil ratings that match the filter. The check is whether the first
    /// matching data point lies below the line for the selected pressure and default temperature.
    /// </summary>
    private bool IsQualifyingThickness(string description)
    {
        PlatecoilFilter filter = new PlatecoilFilter();
        filter.description = description;
        filter.Form = this;
        filter.PlatecoilMatlCode = (platecoilSource.SelectedEntry as GuiMetalMatlCode).MetalMatlCode;
        Measurements.Pressure pressure = pressureInput.SelectedItem as Measurements.Pressure;
        Measurements.Temperature temperature = defaultTemp.SelectedItem as Measurements.Temperature;
        PlateThickness plateThicknessData = new PlateThickness();
        Platecoil platecoilProposalResultData = new Platecoil();
        // The double-embossed criterion follows the immersion radio button: 1 when it is checked
        // and 0 when it is not.
        if (immersionRadio.Checked)
        {
            filter.expectedDoubleEmbossed = 1;
        }
        else
        {
            filter.expectedDoubleEmbossed = 0;
        }
        IEnumerable<PlateThickness> matchingThicknesses = plateThicknessData.PlatecoilThicknessRatings.Where(filter.MatchesDescription);
        // The id selector delegate is created once and kept in the field for later calls.
        if (thicknessSelector == null)
        {
            thicknessSelector = new Func<PlateThickness, int>(GetThicknessId);
        }
        IEnumerable<int> thicknessIds = matchingThicknesses.Select(thicknessSelector);
        // The value is set before First forces the lazy queries to run, so the filter already
        // holds it when the ratings are matched.
        filter.expectedEconocoil = IsRefreshPending ? 1 : 0;
        // First throws when no thickness rating matches the description.
        platecoilProposalResultData.plateThicknessId = thicknessIds.First();
        IEnumerable<DataPoint> dataPoints = platecoilProposalResultData.PlatecoilRatings.Where(filter.MatchesRating).Select((PlatecoilRating pl) =>
        {
            return pl.DataPoint;
        });
        // If no rating matches, the thickness does not qualify.
        if (dataPoints.Count() == 0)
        {
            return false;
        }
        DataPoint dataOutPoint = dataPoints.First();
        return dataOutPoint.IsBelowLine(pressure, temperature, false, false);
    }

    /// <summary>
    /// Returns the plate sizes chosen in a check list, in inches. When the first item is checked,
    /// the other checks are ignored and every second catalog entry is taken, at indices 0, 2, 4 and
    /// so on. For example, five catalog entries give three sizes. Otherwise each checked item is
    /// converted from DefaultLengthUnit to inches and keeps its multiplier.
    /// </summary>
    private List<PlatecoilCatalog.PlateDimension> GetCheckedPlateSizes(CheckedListBox listbox)
    {
        List<PlatecoilCatalog.PlateDimension> similarThicknesses = new List<PlatecoilCatalog.PlateDimension>();
        if (listbox.GetItemChecked(0))
        {
            // alloyCheckList supplies plate lengths, and any other list is treated as the plate
            // widths list.
            if (listbox == alloyCheckList)
            {
                List<PlatecoilCatalog.PlateDimension> temp = PlatecoilCatalog.GetPlateLengths(ProductionLocation, IsRefreshPending, Measurements.LengthType.Inch, false);
                for (int index = 0; index < temp.Count; index += 2)
                {
                    similarThicknesses.Add(temp[index]);
                }
            }
            else
            {
                List<PlatecoilCatalog.PlateDimension> temp = PlatecoilCatalog.GetPlateWidths(ProductionLocation, IsRefreshPending, Measurements.LengthType.Inch, false);
                for (int index = 0; index < temp.Count; index += 2)
                {
                    similarThicknesses.Add(temp[index]);
                }
            }
        }
        else
        {
            for (int index = 0; index < listbox.CheckedItems.Count; index++)
            {
                PlatecoilCatalog.PlateDimension checkedItem = listbox.CheckedItems[index] as PlatecoilCatalog.PlateDimension;
                PlatecoilCatalog.PlateDimension size = new PlatecoilCatalog.PlateDimension(Measurements.Measurement<Measurements.LengthType, Measurements.Length>.Convert(DefaultLengthUnit, Measurements.LengthType.Inch, checkedItem.Length), checkedItem.Multiplier, Measurements.LengthType.Inch);
                similarThicknesses.Add(size);
            }
        }
        return similarThicknesses;
    }

    /// <summary>
    /// Runs when the background calculation ends. criticalErrors is created only when there is an
    /// error or there are no results. It stays null after a successful run, and in that case no
    /// dialog is shown.
    /// </summary>
    private void OnCalculationCompleted(object sender, ResultEventArgs<CalculationInput, CalculationResult2> e)
    {
        resultsGrid.DataSource = null;
        notesBox.Clear();
        List<string> criticalErrors = null;
        if (e.Error != null || e.Result.Results.Count == 0)
        {
            criticalErrors = new List<string>();
        }
        if (e.Error == null)
        {
            if (e.Result.Results.Count == 0)
            {
                // When there are no results, the user sees either a generic message or one line
                // for each reported failure.
                if (e.Result.Failures.Count == 0)
                {
                    criticalErrors.Add(StringTable.GetText2(54824));
                }
                else
                {
                    for (int currentErrorindex = 0; currentErrorindex < e.Result.Failures.Count; currentErrorindex++)
                    {
                        criticalErrors.Add(e.Result.Failures[currentErrorindex].Message);
                    }
                }
            }
            // FromResults is called twice, so the grid and the list are built from separate record
            // lists. The grid and list are refreshed even when there are no results.
            resultsGrid.DataSource = InputRecord.FromResults(e.Result.Results);
            List<InputRecord> records = InputRecord.FromResults(e.Result.Results);
            resultsList.Items.Clear();
            resultsList.Refresh();
            LoadListItems(records);
        }
        else
        {
            resultsList.Items.Clear();
            ErrorReporter.Report(e.Error, StringTable.GetText2(54836));
            criticalErrors.Add(StringTable.GetText2(54852));
            // Only these four user names also get the detailed error report in a message box.
            // Everyone else sees only the dialog.
            if (CredentialStore.SharedInstance.UserName == StringTable.GetText2(54881)
                || CredentialStore.SharedInstance.UserName == StringTable.GetText2(54891)
                || CredentialStore.SharedInstance.UserName == StringTable.GetText2(54902)
                || CredentialStore.SharedInstance.UserName == StringTable.GetText2(54914))
            {
                StringBuilder details = new StringBuilder();
                ErrorReporter.Report(e.Error, details);
                MessageBox.Show(details.ToString(), StringTable.GetText2(54922));
            }
        }
        // The tabs are enabled again before the modal error dialog opens.
        mainTabs.Enabled = true;
        if (criticalErrors != null)
        {
            ErrorDialog message = new ErrorDialog();
            message.SetErrors(criticalErrors);
            message.ShowDialog(this);
        }
    }

    /// <summary>
    /// Adds a list row for each record whose index does not already have a row.
    /// OnCalculationCompleted clears the list first, so every record gets a row. A null list adds
    /// nothing.
    /// </summary>
    private void LoadListItems(List<InputRecord> records)
    {
        if (records == null)
        {
            return;
        }
        for (int index = 0; index < records.Count; index++)
        {
            InputRecord record = records[index];
            if (resultsList.Items.Count < index + 1)
            {
                ListViewItem item = new ListViewItem();
                // Turning this off lets each sub-item keep its own style instead of taking the
                // item's style.
                item.UseItemStyleForSubItems = false;
                item.Tag = record;
                ListViewItem.ListViewSubItem lengthItem = new ListViewItem.ListViewSubItem(item, Convert.ToString(Math.Round(record.Length)));
                ListViewItem.ListViewSubItem widthItem = new ListViewItem.ListViewSubItem(item, Convert.ToString(Math.Round(record.Width)));
                string thicknessText = "";
                // Only exact matches of these four millimetre values get their labels from the
                // string table. Any other thickness falls back to Length's own text.
                if (record.Thickness.Convert(Measurements.LengthType.MilliMeter) == 3.4163)
                {
                    thicknessText = StringTable.GetText2(21649);
                }
                else if (record.Thickness.Convert(Measurements.LengthType.MilliMeter) == 2.6568)
                {
                    thicknessText = StringTable.GetText2(54936);
                }
                else if (record.Thickness.Convert(Measurements.LengthType.MilliMeter) == 1.8974)
                {
                    thicknessText = StringTable.GetText2(54939);
                }
                else if (record.Thickness.Convert(Measurements.LengthType.MilliMeter) == 1.5189)
                {
                    thicknessText = StringTable.GetText2(54942);
                }
                else
                {
                    thicknessText = record.Thickness.ToString();
                }
                ListViewItem.ListViewSubItem thicknessItem = new ListViewItem.ListViewSubItem(item, thicknessText);
                ListViewItem.ListViewSubItem plateCountItem = new ListViewItem.ListViewSubItem(item, Convert.ToString(record.PlateCount));
                ListViewItem.ListViewSubItem passesItem = new ListViewItem.ListViewSubItem(item, Convert.ToString(record.Passes));
                ListViewItem.ListViewSubItem areaItem = new ListViewItem.ListViewSubItem(item, Convert.ToString(record.Area));
                double performance = Math.Round(record.Performance.Value);
                // The performance value is rounded to a whole number, then formatted with a format
                // string taken from the string table.
                ListViewItem.ListViewSubItem performanceItem = new ListViewItem.ListViewSubItem(item, performance.ToString(StringTable.GetText2(54945)));
                // The item's own text stays empty, so these seven sub-items fill the columns that
                // follow it.
                item.SubItems.AddRange(new ListViewItem.ListViewSubItem[] { lengthItem, widthItem, thicknessItem, plateCountItem, passesItem, areaItem, performanceItem });
                resultsList.Items.Add(item);
                resultsList.View = View.Details;
            }
        }
        if (resultsList.Items.Count > 0)
        {
            // If the first row is already selected, setting Selected again would not change the
            // selection, so the selection handler is called directly instead.
            if (resultsList.Items[0].Selected)
            {
                OnSelectionChanged(null, EventArgs.Empty);
                return;
            }
            resultsList.Items[0].Selected = true;
        }
    }

    /// <summary>
    /// Shows the summary for the selected grid row, or for the first row when none is selected. An
    /// empty grid clears the notes. When limitCheck is checked, nothing happens.
    /// </summary>
    private void OnResultRowSelected(object sender, DataGridViewCellEventArgs e)
    {
        if (resultsGrid.Rows.Count == 0)
        {
            notesBox.Clear();
            return;
        }
        if (limitCheck.Checked)
        {
            return;
        }
        // The row's bound item may not be an InputRecord, and then the cast gives null and no
        // summary is built.
        InputRecord record = resultsGrid.SelectedRows.Count != 0 ? resultsGrid.SelectedRows[0].DataBoundItem as InputRecord : resultsGrid.Rows[0].DataBoundItem as InputRecord;
        if (record != null)
        {
            BuildSummary(record);
        }
    }
}
