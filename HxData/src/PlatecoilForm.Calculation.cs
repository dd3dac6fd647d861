/*
 * Takes the form's selections, filters plate thicknesses by their pressure and temperature
 * ratings, and starts a background platecoil sizing run whose results fill a data grid and a list
 * view. RunCalculation checks each thickness with IsRatingBelowLine and gathers plate sizes from
 * both checked lists with GetCheckedPlateSizes. It stores the assembled ExchangerInputs in the
 * shared pendingInput field and hands it to a PlatecoilSizer. The sizer's Completed event lands in
 * OnCalculationCompleted, which reports errors and calls PopulateResultsList. mainTabs is disabled
 * from the start of a run until completion. ComputeFitScale separately scales a vessel outline to
 * fit a drawing area.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Measurements;
using HxData.Model;
using MetalMaterial = GuiMetalMatlCode;
using PlateDimension = PlatecoilCatalog.PlateDimension;

public partial class PlatecoilForm : CustomForms.PersistStateForm, IModelSelectionView
{
    /// <summary>
    /// Returns the largest scale at which the outline, measured in inches, fits inside bounds. Both
    /// axis scales are computed and the smaller is kept, so proportions hold. Example: bounds 200
    /// by 100 with width 50 in and height 20 in gives scaleX 4 and scaleY 5, so it returns 4. A
    /// Kind not listed in the switch leaves both extents at zero.
    /// </summary>
    private float ComputeFitScale(Rectangle bounds, ElementOption option)
    {
        double height = 0d;
        double width = 0d;
        Length dimension1 = dimension1Input.SelectedItem as Length;
        Length diameter = diameterControl.SelectedItem as Length;
        Length dimension3 = dimension3Input.SelectedItem as Length;

        switch (option.Kind)
        {
            case AreaCategory.Rectangular:
                // Rectangular adds a quarter of the diameter to each side dimension. Example:
                // diameter 48 in and dimension3 60 in give a width of 72 in.
                width = Convert.ToSingle((diameter / 4d + dimension3).Convert(LengthType.Inch));
                height = Convert.ToSingle((diameter / 4d + dimension1).Convert(LengthType.Inch));
                break;
            case AreaCategory.VerticalFlat:
                // Flat vertical vessels get 10% of the diameter added to the height.
                height = dimension1.Convert(LengthType.Inch) + diameter.Convert(LengthType.Inch) * 0.1f;
                width = diameter.Convert(LengthType.Inch);
                break;
            case AreaCategory.VerticalConical:
                height = (dimension1 + dimension3).Convert(LengthType.Inch) + diameter.Convert(LengthType.Inch) * 0.1f;
                width = diameter.Convert(LengthType.Inch);
                break;
            case AreaCategory.VerticalDishedCone:
                // The dished cone adds half of 25% of the diameter plus half of 10% of it on top
                // of dimension1.
                height = dimension1.Convert(LengthType.Inch) + diameter.Convert(LengthType.Inch) * 0.25 / 2d + diameter.Convert(LengthType.Inch) * 0.1f / 2d;
                width = diameter.Convert(LengthType.Inch);
                break;
            case AreaCategory.VerticalDished:
                height = dimension1.Convert(LengthType.Inch) + diameter.Convert(LengthType.Inch) * 0.25 / 2d;
                width = diameter.Convert(LengthType.Inch);
                break;
            case AreaCategory.Horizontal:
                // Horizontal vessels lie on their side, so the length runs across and the diameter
                // becomes the height.
                width = dimension3.Convert(LengthType.Inch) + diameter.Convert(LengthType.Inch) * 0.25 / 2d;
                height = diameter.Convert(LengthType.Inch);
                break;
        }

        // Written as !(x > 0) so that a NaN extent also falls back to a scale of 1, as zero and
        // negative values do.
        if (!(height > 0d) || !(width > 0d))
        {
            return 1f;
        }

        double scaleY = Convert.ToSingle(bounds.Height / height);
        double scaleX = Convert.ToSingle(bounds.Width / width);
        return Convert.ToSingle(scaleY < scaleX ? scaleY : scaleX);
    }

    private void OnCalculateClick(object sender, EventArgs e)
    {
        RunCalculation();
    }

    /// <summary>
    /// The result arrives later in OnCalculationCompleted, not on return. When no thickness passes
    /// its rating, the FatalException path clears the list and shows a message. In that case the
    /// tabs stay enabled, because they are only disabled after the sizer starts. Only
    /// FatalException is handled here; other exceptions leave the method.
    /// </summary>
    internal void RunCalculation()
    {
        // By default, clear out the text box with results
        notesBox.Clear();

        mainTabs.SelectedTab = lengthTab;

        // Both temperatures are compared in Fahrenheit. The result is passed on as IsBaffled.
        bool isCooling = bulkTemperatureInput.Convert(TemperatureType.Fahrenheit) < midTemp.Convert(TemperatureType.Fahrenheit);

        bool canComputeMassFlow = false;
        // Mass flow needs a positive flow and a set, nonzero final temperature, because the
        // density used in the conversion below is taken at finalTemp. The same flag is sent as
        // IsCleanable.
        if (flowInput.Value > 0d && (finalTemp.SelectedItem as Temperature).IsValueOpen == false && finalTemp.Convert(TemperatureType.Fahrenheit) != 0d)
        {
            canComputeMassFlow = true;
        }

        List<PlateDimension> widthSizes = GetCheckedPlateSizes(widthList);

        List<PlateDimension> heightSizes = GetCheckedPlateSizes(heightList);

        try
        {
            List<Length> selectedThicknesses = new List<Length>();
            // With an unknown thickness, every thickness for the selected platecoil material is
            // tried, and only those rated below the line at the design pressure and temperature
            // are kept.
            if (plateThicknessSelector.SelectedItem is UnknownPlateThickness)
            {
                List<PlateThickness> thicknesses = GetPlatecoilPlateThicknesses(false, (int)platecoilHolder.SelectedValue);

                for (int i = 0; i < thicknesses.Count; i++)
                {
                    if (IsRatingBelowLine(thicknesses[i].ToString()))
                    {
                        selectedThicknesses.Add(thicknesses[i].Thickness);
                    }
                }
            }
            else
            {
                PlateThickness thickness = plateThicknessSelector.SelectedItem as PlateThickness;
                if (IsRatingBelowLine(thickness.ToString()))
                {
                    selectedThicknesses.Add((plateThicknessSelector.SelectedItem as PlateThickness).Thickness);
                }
            }

            // An empty list jumps straight to the catch block below, and no sizer is started.
            if (selectedThicknesses.Count() == 0)
            {
                throw new FatalException();
            }
            // Sorted with Length's default comparison, so TubeLengths reaches the sizer in that
            // order.
            selectedThicknesses.Sort();

            // Some controls feed more than one field: dimension3Input supplies both
            // TubeWallThickness and TubePitch. TubeInletTemperature comes from
            // ambientTemperatureInput2 when defaultCheckBox is checked, otherwise from the bulk
            // temperature. An open or zero HeatLoad is replaced by a new HeatUnit. ShellLength is
            // 12 in for the WidthSingle or StackHeight72 codes and 3.5 in for any other code.
            ExchangerInputs inputs = new ExchangerInputs()
            {
                IsFoulingEnabled = flowEnabledCheck.Checked,
                Duration = timeInput.SelectedItem as Time,
                Diameter = impellerDiameterInput.SelectedItem as Length,
                TubeCount = Convert.ToInt32(impellerSpeedBox.NumericValue),
                IsFinned = optionsCheck.Checked,
                IsBaffled = isCooling,
                IsLocked = immersionRadio.Checked,
                IsHorizontal = !heatEnabledCheck.Checked,
                TubeFluid = fluidSecondary.SelectedFluid.Clone(),
                ShellFluid = fluidPrimary.SelectedFluid.Clone(),
                NozzleConfiguration = (conversionHolder.SelectedItem as ElementOption).Kind,
                HeatDuty = additionalLoadInput.SelectedItem as HeatUnit,
                FlowVelocity = velocityInput.SelectedItem as Velocity,
                WallTemperature = temperatureInput.SelectedItem as Temperature,
                TubeWallThickness = dimension3Input.SelectedItem as Length,
                BaffleSpacing = dimension1Input.SelectedItem as Length,
                ShellThickness = diameterControl.SelectedItem as Length,
                ClearanceLength = new Length(LengthType.Inch, 0.375),
                ShellInletTemperature = midTemp.SelectedItem as Temperature,
                ShellOutletTemperature = ambientTemperatureInput.SelectedItem as Temperature,
                TubeInletTemperature = defaultCheckBox.Checked ? ambientTemperatureInput2.SelectedItem as Temperature : bulkTemperatureInput.SelectedItem as Temperature,
                TubeOutletTemperature = bulkTemperatureInput.SelectedItem as Temperature,
                IsInsulated = dualFlowCheck.Checked,
                HeatLoad = (heatInputSecond.SelectedItem as HeatUnit).IsValueOpen || (heatInputSecond.SelectedItem as HeatUnit).Value == 0d ? new HeatUnit() : heatInputSecond.SelectedItem as HeatUnit,
                FluidData = dualFlowCheck.Checked ? (defaultCheckBox.Checked ? FluidData.InsulatedDefault : FluidData.Insulated) : FluidData.Standard,
                FoulingTemperature = finalTemp.SelectedItem as Temperature,
                IsCleanable = canComputeMassFlow,
                ShellVolume = volumeInput.SelectedItem as Volume,
                IsSingleCoil = (flowSelector.SelectedItem as ErrorDetail).Code == ErrorCode2.WidthSingle || (flowSelector.SelectedItem as ErrorDetail).Code == ErrorCode2.Depth24,
                ShellLength = new Length(LengthType.Inch, (flowSelector.SelectedItem as ErrorDetail).Code == ErrorCode2.WidthSingle || (flowSelector.SelectedItem as ErrorDetail).Code == ErrorCode2.StackHeight72 ? 12d : 3.5d),
                DesignPressure = pressureInput.SelectedItem as Pressure,
                DesignTemperature = designTemperatureInput.SelectedItem as Temperature,
                ThermalResults = flowSelector.SelectedItem as ErrorDetail,
                PlatecoilMatlCode = (platecoilHolder.SelectedItem as MetalMaterial).MetalMatlCode,
                TubeLengths = selectedThicknesses,
                IsDoublePipe = IsLoading,
                ProductionLocation = ProductionLocation,
                Description = materialCombo.Text.Trim(),
                PassCount = selectionMode,
                FinHeight = flangeLengthInput.SelectedItem as Length,
                ShellNozzles = widthSizes,
                TubeNozzles = heightSizes,
                FoulingResistance = foulingResistanceInput.SelectedItem as HxResistance,
                TubePitch = dimension3Input.SelectedItem as Length,
                IsValid = false
            };
            // pendingInput is a field, and the mass flow and concentration assignments below
            // change this same object before it is handed to the sizer.
            pendingInput = inputs;

            if (canComputeMassFlow)
            {
                // Converts the selected flow to pounds per hour, using the primary fluid's density
                // at the final temperature with a new VaporFraction.
                pendingInput.MassFlowRate = new MassFlow(MassFlowType.PoundsPerHour, flowInput.SelectedFlow.Convert(MassFlowType.PoundsPerHour, fluidPrimary.SelectedFluid.GetDensity(finalTemp.SelectedItem as Temperature, new VaporFraction()).DensityPoundsPerFT3, null));
            }

            // Update concentrations
            pendingInput.TubeFluid.Concentration = Convert.ToDouble(ambientTypeSelector.Text);
            pendingInput.ShellFluid.Concentration = Convert.ToDouble(bulkSelector.Text);

            PlatecoilSizer sizer = new PlatecoilSizer();
            // The handler is attached before BeginInvoke so that a quick completion still reaches
            // OnCalculationCompleted. Each run uses its own sizer and a fresh Guid.
            sizer.Completed += new EventHandler<ResultEventArgs<ExchangerInputs, PlatecoilBatch>>(OnCalculationCompleted);
            sizer.BeginInvoke(pendingInput, Guid.NewGuid());

            // Stays disabled until OnCalculationCompleted turns it back on.
            mainTabs.Enabled = false;
        }
        catch (FatalException)
        {
            // Leaves the previous results out of the list view so they aren't taken as results for
            // the current inputs.
            itemsList.Items.Clear();
            List<string> messages = new List<string>();
            messages.Add(StringTable.Get(52423));
            ListDialog errorForm = new ListDialog();
            errorForm.Message(messages);
            errorForm.ShowDialog(this);
        }
    }

    /// <summary>
    /// Returns true only when a thickness rating matches the description and the first platecoil
    /// rating matching the matcher has a data point below the line at the design pressure and
    /// temperature. Either lookup finding nothing returns false. The matcher carries the material
    /// code and flags taken from the form's current state.
    /// </summary>
    private bool IsRatingBelowLine(string value)
    {
        PlatecoilRatingMatcher matcher = new PlatecoilRatingMatcher();
        matcher.Description = value;
        matcher.Owner = this;
        matcher.PlatecoilMatlCode = (platecoilHolder.SelectedItem as MetalMaterial).MetalMatlCode;

        Pressure pressure = pressureInput.SelectedItem as Pressure;
        Temperature temperature = designTemperatureInput.SelectedItem as Temperature;
        PlateThickness plateThickness = new PlateThickness();
        Platecoil platecoil = new Platecoil();

        // Set before the deferred query below is enumerated, so MatchesDescription sees it.
        matcher.IsDoubleEmbossedFlag = immersionRadio.Checked ? 1 : 0;

        // This query is deferred. MatchesDescription runs only when the query is enumerated below,
        // so it sees IsEconocoilFlag as set on the next line. No rating matching the description
        // counts as not rated.
        IEnumerable<int> thicknessIds = plateThickness.PlatecoilThicknessRatings
            .Where(matcher.MatchesDescription)
            .Select(PlateThicknessIdOf);

        matcher.IsEconocoilFlag = IsLoading ? 1 : 0;

        if (!thicknessIds.Any())
        {
            return false;
        }

        // Only the first matching thickness id is used, and it is assigned before PlatecoilRatings
        // is read.
        platecoil.plateThicknessId = thicknessIds.First();

        IEnumerable<DataPoint> dataPoints = platecoil.PlatecoilRatings
            .Where(matcher.MatchesRating)
            .Select(rating => rating.DataPoint);

        // Count and First each enumerate the deferred query, so MatchesRating runs again for the
        // first element.
        if (dataPoints.Count() == 0)
        {
            return false;
        }

        DataPoint dataPoint = dataPoints.First();
        return dataPoint.IsBelowLine(pressure, temperature, false, false);
    }

    /// <summary>
    /// When the first entry is checked, the catalog list is used in place of the checked items,
    /// taking every other entry at indices 0, 2, 4 and so on. A six-entry catalog yields three
    /// sizes. widthList draws from GetPlateLengths and the other list from GetPlateWidths.
    /// Otherwise each checked item is converted from DefaultLengthUnit to inches and keeps its
    /// multiplier. GetItemChecked(0) requires the list to hold at least one item.
    /// </summary>
    private List<PlateDimension> GetCheckedPlateSizes(CheckedListBox checkedListBox)
    {
        List<PlateDimension> sizes = new List<PlateDimension>();
        if (checkedListBox.GetItemChecked(0))
        {
            if (checkedListBox == widthList)
            {
                List<PlateDimension> lengths = PlatecoilCatalog.GetPlateLengths(ProductionLocation, IsLoading, LengthType.Inch, false);
                for (int i = 0; i < lengths.Count(); i = i + 2)
                {
                    sizes.Add(lengths[i]);
                }
            }
            else
            {
                List<PlateDimension> widths = PlatecoilCatalog.GetPlateWidths(ProductionLocation, IsLoading, LengthType.Inch, false);
                for (int i = 0; i < widths.Count(); i = i + 2)
                {
                    sizes.Add(widths[i]);
                }
            }
        }
        else
        {
            sizes = new List<PlateDimension>();

            for (int i = 0; i < checkedListBox.CheckedItems.Count; i++)
            {
                PlateDimension size = checkedListBox.CheckedItems[i] as PlateDimension;
                // Creates a new PlateDimension instead of reusing the list item, so the entries
                // shown in the list keep their display unit.
                sizes.Add(new PlateDimension(Measurement<LengthType, Length>.Convert(DefaultLengthUnit, LengthType.Inch, size.Length), size.Multiplier, LengthType.Inch));
            }
        }
        return sizes;
    }

    /// <summary>
    /// errors stays null on success with at least one platecoil, and then no dialog is shown. An
    /// empty result lists each specification message, or a generic string when there are none. On
    /// failure the exception is reported, and detailed exception text is shown only to the four
    /// user names read from the string table.
    /// </summary>
    private void OnCalculationCompleted(object sender, ResultEventArgs<ExchangerInputs, PlatecoilBatch> e)
    {
        resultsGrid.DataSource = null;
        notesBox.Clear();

        List<string> errors = null;
        if (e.Error != null || e.Result.Platecoils.Count == 0)
        {
            errors = new List<string>();
        }

        if (e.Error == null)
        {
            if (e.Result.Platecoils.Count == 0)
            {
                if (e.Result.Specifications.Count == 0)
                {
                    errors.Add(StringTable.Get(52458));
                }
                else
                {
                    for (int i = 0; i < e.Result.Specifications.Count; i++)
                    {
                        errors.Add(e.Result.Specifications[i].Message);
                    }
                }
            }

            // The grid and the list view each get their own conversion, so their rows hold
            // separate CargoItem objects.
            resultsGrid.DataSource = CargoItem.ToCargoItems(e.Result.Platecoils);
            List<CargoItem> items = CargoItem.ToCargoItems(e.Result.Platecoils);
            // Clearing first matters, because PopulateResultsList only adds rows at indices past
            // the current item count.
            itemsList.Items.Clear();
            itemsList.Refresh();
            PopulateResultsList(items);
        }
        else
        {
            itemsList.Items.Clear();

            ErrorReporter.ReportExceptionWithSubject(e.Error, StringTable.Get(52470));
            errors.Add(StringTable.Get(52486));

            if (CredentialStore.SharedInstance.UserName == StringTable.Get(52515)
                || CredentialStore.SharedInstance.UserName == StringTable.Get(52525)
                || CredentialStore.SharedInstance.UserName == StringTable.Get(52536)
                || CredentialStore.SharedInstance.UserName == StringTable.Get(52548))
            {
                StringBuilder sb = new StringBuilder();
                ErrorReporter.AppendExceptionDetails(e.Error, sb);
                MessageBox.Show(sb.ToString(), StringTable.Get(52556));
            }
        }

        // Re-enabled before the modal error dialog so the form is usable once the dialog closes.
        mainTabs.Enabled = true;
        if (errors != null)
        {
            ListDialog errorForm = new ListDialog();
            errorForm.Message(errors);
            errorForm.ShowDialog(this);
        }
    }

    /// <summary>
    /// Rows are only appended for indices at or beyond the list view's current count, and existing
    /// rows are never updated. With 2 rows present and 5 items, indices 2 to 4 are added.
    /// Afterwards the first row is selected so its details show.
    /// </summary>
    private void PopulateResultsList(List<CargoItem> items)
    {
        if (items == null)
        {
            return;
        }

        for (int index = 0; index < items.Count; index++)
        {
            CargoItem item = items[index];

            if (itemsList.Items.Count < index + 1)
            {
                ListViewItem lvItem = new ListViewItem();
                lvItem.UseItemStyleForSubItems = false;
                lvItem.Tag = item;

                ListViewItem.ListViewSubItem width = new ListViewItem.ListViewSubItem(lvItem, Convert.ToString(Math.Round(item.Width)));
                ListViewItem.ListViewSubItem length = new ListViewItem.ListViewSubItem(lvItem, Convert.ToString(Math.Round(item.Length)));

                string thicknessText = "";
                // Exact matches on four millimetre values pick a label from the string table. Any
                // other value shows the Weight's own text.
                if (item.Weight.Convert(LengthType.MilliMeter) == 3.4163)
                {
                    thicknessText = StringTable.Get(21913);
                }
                else if (item.Weight.Convert(LengthType.MilliMeter) == 2.6568)
                {
                    thicknessText = StringTable.Get(52570);
                }
                else if (item.Weight.Convert(LengthType.MilliMeter) == 1.8974)
                {
                    thicknessText = StringTable.Get(52573);
                }
                else if (item.Weight.Convert(LengthType.MilliMeter) == 1.5189)
                {
                    thicknessText = StringTable.Get(52576);
                }
                else
                {
                    thicknessText = item.Weight.ToString();
                }

                ListViewItem.ListViewSubItem thickness = new ListViewItem.ListViewSubItem(lvItem, thicknessText);
                ListViewItem.ListViewSubItem quantity = new ListViewItem.ListViewSubItem(lvItem, Convert.ToString(item.Quantity));
                ListViewItem.ListViewSubItem height = new ListViewItem.ListViewSubItem(lvItem, Convert.ToString(item.Height));
                ListViewItem.ListViewSubItem area = new ListViewItem.ListViewSubItem(lvItem, Convert.ToString(item.Area));
                // The price is rounded to a whole number and then formatted with a format string
                // from the string table.
                ListViewItem.ListViewSubItem price = new ListViewItem.ListViewSubItem(lvItem, Math.Round(item.Price.Value).ToString(StringTable.Get(52579)));

                lvItem.SubItems.AddRange(new ListViewItem.ListViewSubItem[] {
                    width,
                    length,
                    thickness,
                    quantity,
                    height,
                    area,
                    price
                });

                itemsList.Items.Add(lvItem);

                itemsList.View = View.Details;
            }
        }

        if (itemsList.Items.Count > 0)
        {
            // Setting Selected on an already selected row changes nothing, so the handler is
            // called directly to refresh the details.
            if (itemsList.Items[0].Selected)
            {
                OnItemsListSelectionChanged(null, EventArgs.Empty);
                return;
            }
            itemsList.Items[0].Selected = true;
        }
    }

    /// <summary>
    /// An empty grid clears the notes. With showAllCheck checked, the notes are left as they are.
    /// Otherwise the first selected row is used, falling back to row 0 when nothing is selected. A
    /// bound item that isn't a CargoItem is ignored.
    /// </summary>
    private void ShowSelectedRowDetails(object sender, DataGridViewCellEventArgs e)
    {
        if (resultsGrid.Rows.Count == 0)
        {
            notesBox.Clear();
            return;
        }

        if (showAllCheck.Checked)
        {
            return;
        }

        CargoItem item;
        if (resultsGrid.SelectedRows.Count > 0)
        {
            item = resultsGrid.SelectedRows[0].DataBoundItem as CargoItem;
        }
        else
        {
            item = resultsGrid.Rows[0].DataBoundItem as CargoItem;
        }

        if (item != null)
        {
            ShowResultDetails(item);
        }
    }
}
