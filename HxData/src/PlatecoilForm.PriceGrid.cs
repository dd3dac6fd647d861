/*
 * Builds a price table for checked plate widths and heights and keeps tank-style dimension inputs,
 * labels and a preview drawing in step with the selected area kind. BuildPriceGrid prices every
 * width, height and thickness combination and binds the rows to the results grid and list.
 * RefreshModeLabels picks which of three label and input pairs show, then calls RecalculateInputs.
 * RecalculateInputs fills in volume and level from the dimensions. Fore color is the shared
 * signal: a computed value is painted HighlightColor, while default color marks a value the user
 * typed, and the validated handlers clear a highlighted box so it can be typed into.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using HxData.Model;

using Measurements;
using CustomCommon.Conversion;

using CustomForms;
using MetalMaterial = GuiMetalMatlCode;
public partial class PlatecoilForm : PersistStateForm, IModelSelectionView {

    public void BuildPriceGrid() {
        List<PlatecoilCatalog.PlateDimension> widths = null;
        List<PlatecoilCatalog.PlateDimension> heights = null;
        List<Length> thicknesses = new List<Length>();
        List<Sample> samples = new List<Sample>();
        MetalMatlCode metalCode = new MetalMatlCode();
        // Nothing is priced if the quantity box is empty or not a whole number.
        int quantity;
        if (!Int32.TryParse(quantityBox.Text, out quantity)) {
            return;
        }
        CurrencyCatalog currencyCatalog = new CurrencyCatalog();
        IEnumerable<Currency> defaultCurrencies = currencyCatalog.Currencies.Where(IsDefaultCurrency);
        bool descending;
        List<PlateThickness> plateThicknesses;
        double plateArea;
        double totalArea;
        Money price;
        Sample sample;

        descending = descendingRadio.Checked;
        // Only checked entries of each list take part, so if either list has nothing checked no
        // rows are produced and the grid is bound to an empty list.
        widths = GetCheckedPlateSizes(widthList);
        heights = GetCheckedPlateSizes(heightList);

        // Choosing the unknown-thickness entry prices every thickness listed for the selected
        // platecoil; any other entry prices just that one thickness.
        if (plateThicknessSelector.SelectedItem is UnknownPlateThickness) {
            plateThicknesses = GetPlatecoilPlateThicknesses(false, (int)platecoilHolder.SelectedValue);

            for (int index = 0; index < plateThicknesses.Count; index++) {
                thicknesses.Add(plateThicknesses[index].Thickness);
            }
        }
        else {
            thicknesses.Add((plateThicknessSelector.SelectedItem as PlateThickness).Thickness);
        }

        metalCode = (platecoilHolder.SelectedItem as MetalMaterial).MetalMatlCode;

        for (int thicknessIndex = 0; thicknessIndex < thicknesses.Count; thicknessIndex++) {
            var plateThickness = new PlateThickness();
            // The thickness is compared in millimetres against each rating to pick up its id and
            // description, which feed the price lookup and the row label.
            plateThickness.thickness = thicknesses[thicknessIndex].Convert(Measurements.LengthType.MilliMeter);
            
            for (int ratingIndex = 0; ratingIndex < plateThickness.PlatecoilThicknessRatings.Count(); ratingIndex++) {
                if (plateThickness.PlatecoilThicknessRatings.ElementAt(ratingIndex).thickness == plateThickness.thickness) {
                    plateThickness.plateThicknessId = plateThickness.PlatecoilThicknessRatings.ElementAt(ratingIndex).plateThicknessId;
                    plateThickness.description = plateThickness.PlatecoilThicknessRatings.ElementAt(ratingIndex).description;
                }
            }

            for (int widthIndex = 0; widthIndex < widths.Count; widthIndex++) {
                for (int heightIndex = 0; heightIndex < heights.Count; heightIndex++) {
                    // Lengths are treated as inches, so dividing by 144 gives square feet. For
                    // example, 24 by 36 gives 864 / 144 = 6 sq ft, or 6 × 2.26 = 13.56 when
                    // descending is checked.
                    plateArea = descending ? (widths[widthIndex].Length * heights[heightIndex].Length * 2.26 / 144d) : (widths[widthIndex].Length * heights[heightIndex].Length / 144d);
                    // With a quantity of 3, the 6 sq ft plate above gives a total area of 18.
                    totalArea = quantity * plateArea;
                    price = PlatecoilCatalog.GetPlatecoilPrice(widths[widthIndex].Length, heights[heightIndex].Length, plateThickness.plateThicknessId, metalCode.codeId, ProductionLocation, IsLoading, descending);

                    // The catalog price is for one plate; it is scaled to the quantity and then
                    // rounded to a whole amount before conversion.
                    price *= quantity;
                    price.Value = Math.Round(price.Value);

                    sample = new Sample();
                    // Areas are shown to two decimals and widths and heights as whole numbers,
                    // each in the current unit system.
                    sample.Scale = Math.Round(Measurement<AreaType, Area>.Convert(AreaType.FootSqrd, CurrentUnitSystem.DefaultArea, plateArea), 2);
                    sample.Offset = Math.Round(Measurement<LengthType, Length>.Convert(LengthType.Inch, CurrentUnitSystem.DefaultLength, widths[widthIndex].Length));
                    sample.Retries = quantity;
                    sample.Weight = Math.Round(Measurement<LengthType, Length>.Convert(LengthType.Inch, CurrentUnitSystem.DefaultLength, heights[heightIndex].Length));
                    sample.Threshold = Math.Round(Measurement<AreaType, Area>.Convert(AreaType.FootSqrd, CurrentUnitSystem.DefaultArea, totalArea), 2);
                    // The price is converted into the first default currency from the catalog.
                    sample.Payload = new Money(defaultCurrencies.First(), Currency.Convert(price.Currency, defaultCurrencies.First(), price.Value));
                    sample.Label = plateThickness.description;
                    samples.Add(sample);
                }
            }
        }

        resultsGrid.DataSource = samples;
        // The list is cleared before repopulating so rows from an earlier build do not remain.
        itemsList.Items.Clear();
        this.PopulateResultsList(samples);
    }

    private void OnPanelEnter(object sender, EventArgs e) { }
    private void OnPanelLeave(object sender, EventArgs e) { }

    private void RefreshModeLabels(object sender, EventArgs e) {
        // Each kind sets its own label texts and visible slots; the shared visibility calls below
        // apply the flags, which stay true unless a case clears them.
        AreaCategory kind = (conversionHolder.SelectedItem as ElementOption).Kind;
        bool showSlot1 = true;
        bool showSlot2 = true;
        bool showSlot3 = true;

        switch (kind) {
            case AreaCategory.Single: {
                SetLabelSlotVisible(1, true);
                SetLabelSlotVisible(2, true);
                SetLabelSlotVisible(3, true);
                labelSlot1.Text = StringTable.tne(7996);
                labelSlot2.Text = StringTable.tne(8003);
                labelSlot3.Text = StringTable.tne(26056);
                break;
            }
            case AreaCategory.Double:
            case AreaCategory.Plated:
            case AreaCategory.Multiple:
            case AreaCategory.SelfClinching: {
                labelSlot1.Text = StringTable.tne(52352);
                labelSlot2.Text = StringTable.tne(26228);
                // Plated is the only kind in this group that keeps the third slot.
                if (kind == AreaCategory.Plated) {
                    labelSlot3.Text = StringTable.tne(52368);
                }
                else {
                    showSlot3 = false;
                }
                break;
            }
            case AreaCategory.Fold: {
                labelSlot2.Text = StringTable.tne(26228);
                labelSlot3.Text = StringTable.tne(52380);
                showSlot1 = false;
                break;
            }
        }

        SetLabelSlotVisible(1, showSlot1);
        SetLabelSlotVisible(2, showSlot2);
        SetLabelSlotVisible(3, showSlot3);
        // The heat check is hidden for the fold and self-clinching kinds.
        heatEnabledCheck.Visible = kind != AreaCategory.Fold && kind != AreaCategory.SelfClinching;

        // All three labels are centred on the midpoint of labelAnchor; this runs after the texts
        // are set, since the widths depend on them.
        int center = (labelAnchor.Right + labelAnchor.Left) / 2;

        labelSlot2.Left = center - (labelSlot2.Width / 2);
        labelSlot3.Left = center - (labelSlot3.Width / 2);
        labelSlot1.Left = center - (labelSlot1.Width / 2);

        RecalculateInputs(false, true);
    }

    /// <summary>
    /// Shows or hides a label together with its input; slot numbers other than 1 to 3 are ignored.
    /// </summary>
    private void SetLabelSlotVisible(int slot, bool visible) {
        switch (slot) {
            case 1: {
                labelSlot1.Visible = visible;
                dimension1Input.Visible = visible;
                break;
            }
            case 2: {
                labelSlot2.Visible = visible;
                diameterControl.Visible = visible;
                break;
            }
            case 3: {
                labelSlot3.Visible = visible;
                dimension3Input.Visible = visible;
                break;
            }
            default: return;
        }
    }

    private void RecalculateInputs(bool keepVolumeText = false, bool forceRecalculate = false) {
        ElementOption option = conversionHolder.SelectedItem as ElementOption;
        Tank tank = new Tank();
        Volume volume;
        Length level;

        // An empty box counts as a new, empty Length (or Volume) rather than its selected item.
        tank.Height = dimension1Input.Text.Length != 0 ? dimension1Input.SelectedItem as Length : new Length();
        tank.Depth = dimension3Input.Text.Length != 0 ? dimension3Input.SelectedItem as Length : new Length();
        tank.Diameter = diameterControl.Text.Length != 0 ? diameterControl.SelectedItem as Length : new Length();
        tank.Level = flangeLengthInput.SelectedItem as Length;
        tank.Shape = option.Kind;
        tank.Volume = volumeInput.Text.Length != 0 ? volumeInput.SelectedItem as Volume : new Volume();

        if (option.Kind == AreaCategory.Plated) {
            // For the plated kind the third input doubles as width.
            tank.Width = tank.Depth;
        }

        tank.Volume = Tank.ComputeVolume(tank, false);

        double enteredVolume = volumeInput.Convert((object)tank.Volume.MeasurementUOM);

        // A volume typed by the user becomes MaxVolume when its box has focus or when it differs
        // from the computed volume at four decimals.
        if (volumeInput.Text.Length != 0 && volumeInput.ContainsFocus ||
                (volumeInput.Text.Length != 0 && (Math.Round(enteredVolume, 4) != Math.Round(tank.Volume.Value, 4)))) {
            tank.MaxVolume = volumeInput.SelectedItem as Volume;
        }

        tank.Width = tank.Shape == AreaCategory.Plated ? (dimension3Input.Text.Length != 0 ? dimension3Input.SelectedItem as Length : new Length()) : new Length();

        // The volume is recomputed when its box shows a computed value, is empty, or a forced
        // recalculation runs while it lacks focus; a typed value is otherwise left alone.
        if (HasCustomForeColor(volumeInput) || volumeInput.Text.Length == 0 || (forceRecalculate && !volumeInput.ContainsFocus)) {
            tank.Volume = Tank.ComputeVolume(tank, false);
            volume = tank.Volume;

            // Unless the level box holds a typed value, the fill volume is computed and shown
            // instead of the full volume.
            if (!HasCustomForeColor(flangeLengthInput)) {
                tank.FillVolume = Tank.ComputeVolume(tank, true);
                volume = tank.FillVolume;
            }

            if (!keepVolumeText) {
                // An open volume empties the box; a NaN result is shown as zero and flags both the
                // volume and level boxes with the same message.
                if (tank.Volume.IsValueOpen) {
                    volumeInput.Text = string.Empty;
                }
                else if (double.IsNaN(volume.Value)) {
                    volume.Value = 0d;
                    volumeInput.SetError(StringTable.tne(52396));
                    flangeLengthInput.SetError(StringTable.tne(52396));
                }
                else {
                    volumeInput.yhy(StringTable.tne(52396));
                    flangeLengthInput.yhy(StringTable.tne(52396));
                    volumeInput.Value = Math.Round(volume.Convert(volumeInput.SelectedVolumeType), 6);
                }
            }
            
            HighlightInput(volumeInput);
        }
        
        // The level is recomputed unless the level box has focus, or it holds a user-defined,
        // typed, non-empty value while the volume box lacks focus.
        if (!(!HasCustomForeColor(flangeLengthInput) && flangeLengthInput.IsUserDefined && !volumeInput.ContainsFocus && flangeLengthInput.Text.Length != 0 || flangeLengthInput.ContainsFocus)) {
            level = Tank.ComputeLevel(tank);
            if (level.IsValueOpen) flangeLengthInput.Text = string.Empty; else
                flangeLengthInput.Value = Math.Round(level.Convert(flangeLengthInput.SelectedLengthType), 6);
            HighlightInput(flangeLengthInput);
        }

        // Invalidating the panel makes the preview repaint with the new values.
        contentPanel.Invalidate();
    }

    private void HighlightInput(MeasurementUserControl input) {
        input.ForeColor = HighlightColor;
    }

    public static bool HasCustomForeColor(MeasurementUserControl input) {
        // True for any color other than the default, which here means the value was computed and
        // highlighted.
        return input.ForeColor != Control.DefaultForeColor;
    }

    private void OnVolumeValidated(object sender, EventArgs e) {
        // The handler is taken off ulf while the box is reset, so it does not run during these
        // changes, and is put back afterwards.
        volumeInput.ulf -= new CancelEventHandler(jho);

        // A highlighted, computed value is cleared and returned to default color and font so the
        // user can type a new one.
        if (HasCustomForeColor(sender as MeasurementUserControl)) {
            MeasurementUserControl input = sender as MeasurementUserControl;
            input.Focus();
            input.ForeColor = Control.DefaultForeColor;
            input.Font = Control.DefaultFont;
            input.Text = string.Empty;
        }

        volumeInput.ulf += new CancelEventHandler(jho);
    }

    private void OnLengthValidated(object sender, EventArgs e) {
        // Same reset as for volume, applied to the level box, and jar is set afterwards.
        flangeLengthInput.ulf -= new CancelEventHandler(jhm);

        if (HasCustomForeColor(sender as MeasurementUserControl)) {
            MeasurementUserControl input = sender as MeasurementUserControl;
            input.Focus();
            input.ForeColor = Control.DefaultForeColor;
            input.Font = Control.DefaultFont;
            input.Text = string.Empty;
        }

        flangeLengthInput.ulf += new CancelEventHandler(jhm);
        jar = true;
    }

    private void OnPreviewPaint(object sender, PaintEventArgs e) {
        try {
            // Nothing is drawn while any visible dimension is zero or negative.
            if (dimension3Input.Value <= 0d && dimension3Input.Visible) {
                return;
            }
            if (diameterControl.Value <= 0d && diameterControl.Visible) {
                return;
            }
            if (dimension1Input.Value <= 0d && dimension1Input.Visible) {
                return;
            }

            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            Rectangle bounds = (sender as Control).ClientRectangle;
            // A 3-pixel margin is kept inside the control's edges.
            bounds.Inflate(-3, -3);

            ElementOption option = conversionHolder.SelectedItem as ElementOption;
            // The scale is stored on LengthValue itself, so the LengthValue casts made after this
            // point are drawn at the size computed to fit these bounds.
            LengthValue.UnitScale = ComputeFitScale(bounds, option);

            LengthValue dimension1 = (LengthValue)(dimension1Input.SelectedItem as Length);
            LengthValue diameter = (LengthValue)(diameterControl.SelectedItem as Length);
            LengthValue dimension3 = (LengthValue)(dimension3Input.SelectedItem as Length);
            AreaCategory kind = option.Kind;

            // Each area kind has its own drawing routine; a kind with no case draws nothing.
            switch (kind) {
                case AreaCategory.Single:
                    DrawDimensionLines(e, option, dimension1, diameter, dimension3);
                    break;
                case AreaCategory.Double:
                    DrawTankOutline(e, option, dimension1, diameter);
                    break;
                case AreaCategory.Plated:
                    DrawHorizontalEndCaps(e, option, dimension1, diameter, dimension3);
                    break;
                case AreaCategory.Multiple:
                    DrawSideProfile(e, option, dimension1, diameter, dimension3);
                    break;
                case AreaCategory.SelfClinching:
                    DrawDishedHeads(e, option, dimension1, diameter);
                    break;
                case AreaCategory.Fold:
                    DrawLiquidLevel(e, option, dimension3, diameter);
                    break;
            }
        }
        catch { e.Graphics.Clear(Color.White); }
    }

    private void OnOptionsCheckedChanged(object sender, EventArgs e) {
        optionsGroup.Visible = optionsCheck.Checked;
        // After the options group is shown or hidden, jhk runs with fresh CancelEventArgs and no
        // sender.
        jhk(null, new CancelEventArgs());
    }
}
