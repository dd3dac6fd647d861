/*
 * Prices plate combinations and drives the tank-shape volume preview on the conversion form.
 * CalculatePrices reads the quantity, the checked plate sizes, the thickness and the material. It
 * prices every thickness, width and length combination through the plate catalog and binds the
 * rows to the grid and the list. UpdateLabels sets which of the three dimension rows show for the
 * selected shape mode, then calls RefreshMeasurements, which feeds the inputs to an
 * AreaCalculator, writes the computed volume and level back into boxes the user hasn't taken over,
 * and invalidates the preview panel. A non-default fore colour marks a box as computed:
 * MarkAsDefaulted sets it, IsDefaulted tests it, and the Enter handlers clear it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;
using CustomCommon.Conversion;
using HxData.Model;
using Measurements;

public partial class ConversionForm : CustomForms.PersistStateForm, IConversionView
{
	#region Methods

	// Public Methods

	public void CalculatePrices()
	{
		List<Length> thicknesses = new List<Length>();
		List<PlatecoilCatalog.PlateDimension> widths;
		List<PlatecoilCatalog.PlateDimension> lengths;
		List<CoilSpecification> specifications = new List<CoilSpecification>();
		MetalMatlCode material = new MetalMatlCode();
		// Nothing is calculated if the quantity box is empty or not a whole number.
		int quantity;
		if (!int.TryParse(quantityBox.Text, out quantity))
		{
			return;
		}
		CurrencyRepository repository = new CurrencyRepository();
		// The filter delegate is built once and kept in the currencyFilter field, so later calls
		// reuse it.
		if (currencyFilter == null)
		{
			currencyFilter = new Func<Currency, bool>(IsSelectedCurrency);
		}
		// Where is lazy, so the filter runs again each time First() enumerates below; at least one
		// currency must pass it, as First needs an element.
		IEnumerable<Currency> currencies = repository.Currencies.Where(currencyFilter);

		bool useCustom = customRadio.Checked;
		// Every checked entry of one list is paired with every checked entry of the other, so 3
		// and 4 checked entries give 12 rows per thickness.
		widths = GetCheckedPlateSizes(alloyCheckList);
		lengths = GetCheckedPlateSizes(firstCheckList);

		// The default entry prices all thicknesses available for the selected material source; any
		// other entry prices just that one thickness.
		if (materialBinder.SelectedEntry is PlateThicknessDefault)
		{
			List<PlateThickness> available = GetPlatecoilPlateThicknesses(false, (int)platecoilSource.SelectedItemValue);
			for (int d = 0; d < available.Count; d++)
			{
				thicknesses.Add(available[d].Thickness);
			}
		}
		else
		{
			thicknesses.Add((materialBinder.SelectedEntry as PlateThickness).Thickness);
		}

		material = (platecoilSource.SelectedEntry as GuiMetalMatlCode).MetalMatlCode;
		for (int f = 0; f < thicknesses.Count; f++)
		{
			// The thickness is matched in millimetres against the ratings to pick up the id used
			// for the price lookup and the description used as the row label; if several match the
			// last wins, and if none match both keep their defaults.
			PlateThickness pt = new PlateThickness();

			pt.thickness = thicknesses[f].Convert(LengthType.MilliMeter);
			for (int g = 0;
				g < pt.PlatecoilThicknessRatings.Count(); g++)
			{
				if (pt.PlatecoilThicknessRatings.ElementAt(g).thickness == pt.thickness)
				{
					pt.plateThicknessId = pt.PlatecoilThicknessRatings.ElementAt(g).plateThicknessId;
					pt.description = pt.PlatecoilThicknessRatings.ElementAt(g).description;
				}
			}
			for (int h = 0; h < widths.Count; h++)
				for (int i = 0; i < lengths.Count; i++)
				{
					// Sizes are in inches, as the Inch conversions below show, so dividing by 144
					// gives square feet: 24 by 48 gives 1152 / 144 = 8; the custom option
					// multiplies that by 2.26, giving 18.08.
					double area = (useCustom == true ?
						widths[h].Length * lengths[i].Length * 2.26 / 144 :
						widths[h].Length * lengths[i].Length / 144);
					double totalArea = quantity * area;
					Money price = PlatecoilCatalog.GetPlatecoilPrice(widths[h].Length, lengths[i].Length, pt.plateThicknessId, material.codeId, ProductionLocation, IsRefreshPending, useCustom);
					// The catalog price is scaled by the quantity and rounded to a whole unit: 10
					// at 123.46 gives 1234.6, stored as 1235.
					price *= quantity;
					price.Value = Math.Round(price.Value);
					CoilSpecification spec = new CoilSpecification();

					// These fields hold other values than their names say: per-coil area here,
					// length in MaxThickness, width in MinThickness, total area in Pressure and
					// the price in Material. (widths holds alloyCheckList's lengths, which
					// GetPlatecoilPrice takes first, as the length.)
					spec.NominalThickness = Math.Round(Area.Convert(AreaType.FootSqrd, CurrentUnitSystem.DefaultArea, area), 2);
					spec.MaxThickness = Math.Round(Length.Convert(LengthType.Inch, CurrentUnitSystem.DefaultLength, widths[h].Length));
					spec.LayerCount = quantity;
					spec.MinThickness = Math.Round(Length.Convert(LengthType.Inch, CurrentUnitSystem.DefaultLength, lengths[i].Length));
					spec.Pressure = Math.Round(Area.Convert(AreaType.FootSqrd, CurrentUnitSystem.DefaultArea, totalArea), 2);
					// The rounded price is converted from its own currency into the first selected
					// currency.
					spec.Material = new Money(currencies.First(), Currency.Convert(price.Currency, currencies.First(), price.Value));
					spec.Label = pt.description;
					specifications.Add(spec);
				}
		}
		resultsGrid.DataSource = specifications;

		// The list is emptied so LoadListItems starts from no items.
		resultsList.Items.Clear();
		LoadListItems(specifications);
	}

	public static bool IsDefaulted(MeasurementUserControl value)
	{
		// Any colour other than the default counts as computed; MarkAsDefaulted sets gray and the
		// Enter handlers restore the default.
		return value.ForeColor != Control.DefaultForeColor;
	}

	// Private Methods

	private void OnFormLoad(object a, EventArgs b)
	{
	}

	private void OnFormShown(object a, EventArgs b)
	{
	}

	private void UpdateLabels(object a, EventArgs b)
	{
		// A case hides a row by clearing its flag, and the flags are applied once after the
		// switch; modes not listed keep all three rows and the current label texts.
		bool showTop = true, showMiddle = true, showBottom = true;

		ConversionMode mode = (contextHolder.SelectedEntry as ConversionSource).Mode;
		switch (mode)
		{
			case ConversionMode.Box:
				SetRowVisible(1, true);
				SetRowVisible(2, true);
				SetRowVisible(3, true);
				LabelTop.Text = StringTable.GetText2(8032);
				LabelMiddle.Text = StringTable.GetText2(8039);
				LabelBottom.Text = StringTable.GetText2(25683);
				break;

			// These modes show the top and middle rows; only ConeCylinder keeps the bottom row,
			// and for the others the bottom label keeps its old text while hidden.
			case ConversionMode.Cone:
			case ConversionMode.ConeCylinder:
			case ConversionMode.Dished:
			case ConversionMode.Horizontal:
				LabelTop.Text = StringTable.GetText2(54718);
				LabelMiddle.Text = StringTable.GetText2(25855);
				if (mode == ConversionMode.ConeCylinder)
				{
					LabelBottom.Text = StringTable.GetText2(54734);
				}
				else
				{
					showBottom = false;
				}
				break;

			// Partial fill hides the top row and relabels the middle and bottom rows.
			case ConversionMode.PartialFill:
				LabelMiddle.Text = StringTable.GetText2(25855);
				LabelBottom.Text = StringTable.GetText2(54746);
				showTop = false;
				break;
		}
		SetRowVisible(1, showTop); SetRowVisible(2, showMiddle); SetRowVisible(3, showBottom);
		disableOptionCheckBox.Visible = mode != ConversionMode.PartialFill && !(mode == ConversionMode.Horizontal);

		// Labels are centred on the header: a header from 100 to 300 has centre 200, so a 60-pixel
		// label gets Left 170.
		int center = (HeaderLabel.Right + HeaderLabel.Left) / 2;
		LabelTop.Left = center - LabelTop.Width / 2;
		LabelMiddle.Left = center - LabelMiddle.Width / 2;
		LabelBottom.Left = center - LabelBottom.Width / 2;

		// forceVolume makes the volume box be recomputed unless it has focus.
		RefreshMeasurements(false, true);
	}

	/// <summary>
	/// Row 1 is the top label with cone height, 2 the middle with diameter, 3 the bottom with
	/// cylinder length; other numbers do nothing.
	/// </summary>
	private void SetRowVisible(int row, bool visible)
	{
		switch (row)
		{
			case 1:
				LabelTop.Visible = visible;
				coneHeightInput.Visible = visible;
				break;
			case 2:
				LabelMiddle.Visible = visible;
				diameterInput.Visible = visible;
				break;
			case 3:
				LabelBottom.Visible = visible;
				cylinderLengthInput.Visible = visible;
				break;
		}
	}

	/// <summary>
	/// keepVolume leaves the volume box text alone but still grays it; forceVolume recomputes even
	/// a typed volume while the box lacks focus.
	/// </summary>
	private void RefreshMeasurements(bool keepVolume = false, bool forceVolume = false)
	{
		ConversionSource source = contextHolder.SelectedEntry as ConversionSource;
		Volume shownVolume;
		AreaCalculator calculator = new AreaCalculator();

		// Empty boxes are passed as a new Length rather than read from the box.
		calculator.ConeHeight = (coneHeightInput.Text.Length == 0 ? new Length() :
			coneHeightInput.SelectedItem as Length);

		calculator.CylinderLength = (cylinderLengthInput.Text.Length == 0 ? new Length() :
			cylinderLengthInput.SelectedItem as Length);

		calculator.Diameter = (diameterInput.Text.Length == 0 ? new Length() :
			diameterInput.SelectedItem as Length);

		calculator.Level = capHeightInput.SelectedItem as Length;
		calculator.Mode = source.Mode;
		calculator.FullVolume = volumeInput.Text.Length == 0
			? new Volume()
			: volumeInput.SelectedItem as Volume;

		#region default the current measurement

		// The volume is first derived from the geometry; a typed volume becomes calculator.Volume
		// only when its box has focus or it differs at four decimals, so 1.23456 and 1.23461 both
		// give 1.2346 and count as equal.
		calculator.FullVolume = AreaCalculator.ComputeVolume(calculator, false);
		double shownValue = volumeInput.Convert(calculator.FullVolume.MeasurementUOM);
		if (volumeInput.Text.Length != 0 &&
			(volumeInput.ContainsFocus ||
			Math.Round(shownValue, 4) != Math.Round(calculator.FullVolume.Value, 4)))
		{
			calculator.Volume = volumeInput.SelectedItem as Volume;
		}

		#endregion

		// Only cone-cylinder mode carries the cylinder length as ExtraLength; other modes get an
		// empty Length.
		calculator.ExtraLength =
		calculator.Mode != ConversionMode.ConeCylinder
			? new Length()
			: cylinderLengthInput.Text.Length == 0
				? new Length()
				: cylinderLengthInput.SelectedItem as Length;

		#region update unit of measure necessary fields and values

		// The recompute here includes ExtraLength; a user-entered cap height switches the shown
		// figure to the volume up to that level.
		if (IsDefaulted(volumeInput) || volumeInput.Text.Length == 0 || (forceVolume && !volumeInput.ContainsFocus))
		{
			calculator.FullVolume = AreaCalculator.ComputeVolume(calculator, false);
			shownVolume = calculator.FullVolume;
			if (!IsDefaulted(capHeightInput))
			{
				calculator.LevelVolume = AreaCalculator.ComputeVolume(calculator, true);
				shownVolume = calculator.LevelVolume;
			}

			if (!keepVolume)
			{
				// An open result clears the box; NaN flags both boxes and leaves the text as it
				// was; otherwise errors clear and the value is written to six decimals in the
				// box's own unit.
				if (calculator.FullVolume.IsValueOpen)
				{
					volumeInput.Text = string.Empty;
				}
				else if (double.IsNaN(shownVolume.Value))
				{
					shownVolume.Value = 0;
					volumeInput.SetError(StringTable.GetText2(54762));
					capHeightInput.SetError(StringTable.GetText2(54762));
				}
				else
				{
					volumeInput.HideError(StringTable.GetText2(54762));
					capHeightInput.HideError(StringTable.GetText2(54762));
					volumeInput.Value = Math.Round(shownVolume.Convert(volumeInput.SelectedVolumeType), 6);
				}
			}

			MarkAsDefaulted(volumeInput);
		}

		// The level is recalculated unless its box has focus; a user-defined, non-gray, non-empty
		// level survives only while the volume box lacks focus.
		if ((IsDefaulted(capHeightInput) || !capHeightInput.IsUserDefined || volumeInput.ContainsFocus ||
			capHeightInput.Text.Length == 0) && !capHeightInput.ContainsFocus)
		{
			Length capHeight = AreaCalculator.CalculateLevel(calculator);

			if (capHeight.IsValueOpen)
			{
				capHeightInput.Text = string.Empty;
			}
			else
			{
				capHeightInput.Value = Math.Round(capHeight.Convert(capHeightInput.SelectedLengthType), 6);
			}

			MarkAsDefaulted(capHeightInput);
		}

		#endregion

		detailPanel.Invalidate();
	}

	private void MarkAsDefaulted(MeasurementUserControl control)
	{
		control.ForeColor = dimGrayColor;
	}

	private void OnVolumeEnter(object a, EventArgs b)
	{
		// Removing before adding keeps ShowDefaultLayout attached once however often the box is
		// entered; removing an unattached handler does nothing.
		volumeInput.ValueValidating -= ShowDefaultLayout;

		// A computed value is cleared and given the default colour and font, so the box starts
		// empty and no longer counts as defaulted.
		if (IsDefaulted(a as MeasurementUserControl))
		{
			(a as MeasurementUserControl).Focus();

			(a as MeasurementUserControl).ForeColor = Control.DefaultForeColor;
			(a as MeasurementUserControl).Font = Control.DefaultFont;
			(a as MeasurementUserControl).Text = string.Empty;
		}

		volumeInput.ValueValidating += ShowDefaultLayout;
	}

	private void OnCapHeightEnter(object a, EventArgs b)
	{
		capHeightInput.ValueValidating -= ValidateInputs;

		if (IsDefaulted(a as MeasurementUserControl))
		{
			(a as MeasurementUserControl).Focus();

			(a as MeasurementUserControl).ForeColor = Control.DefaultForeColor;
			(a as MeasurementUserControl).Font = Control.DefaultFont;
			(a as MeasurementUserControl).Text = string.Empty;
		}

		capHeightInput.ValueValidating += ValidateInputs;
		// isReady is set on every entry, whether or not the box was defaulted.
		isReady = true;
	}

	private void OnPreviewPaint(object a, PaintEventArgs b)
	{
		try
		{
			// A visible dimension at zero or below stops the drawing; hidden inputs are not
			// checked.
			if (cylinderLengthInput.Value <= 0.0 && cylinderLengthInput.Visible) { return; }
			if (diameterInput.Value <= 0.0 && diameterInput.Visible) { return; }
			if (coneHeightInput.Value <= 0.0 && coneHeightInput.Visible) { return; }

			b.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

			Rectangle rect = (a as Control).ClientRectangle;
			// The -3 inflation leaves a 3-pixel margin: a 200×100 client area becomes 194×94 at
			// (3, 3).
			rect.Inflate(-3, -3);

			ConversionSource source = contextHolder.SelectedEntry as ConversionSource;
			Dimension2.UnitScale = ComputeDisplayScale(rect, source);

			Dimension2 coneHeight = (Dimension2)(coneHeightInput.SelectedItem as Length);
			Dimension2 diameter = (Dimension2)(diameterInput.SelectedItem as Length);
			Dimension2 cylinderLength = (Dimension2)(cylinderLengthInput.SelectedItem as Length);

			// Each shape mode has its own drawing routine; modes not listed draw nothing.
			switch (source.Mode)
			{
				case ConversionMode.Box:
					DrawDimensionLines(b, source, coneHeight, diameter, cylinderLength);
					break;

				case ConversionMode.Cone:
					DrawTankOutline(b, source, coneHeight, diameter);
					break;

				case ConversionMode.ConeCylinder:
					DrawVolumeOutline(b, source, coneHeight, diameter, cylinderLength);
					break;

				case ConversionMode.Dished:
					DrawLiquidLevel(b, source, coneHeight, diameter, cylinderLength);
					break;

				case ConversionMode.Horizontal:
					DrawHorizontalTank(b, source, coneHeight, diameter);
					break;

				case ConversionMode.PartialFill:
					DrawPartialFill(b, source, cylinderLength, diameter);
					break;
			}
		}
		catch
		{
			// Any exception while drawing clears the surface to white instead of leaving the paint
			// handler.
			b.Graphics.Clear(Color.White);
		}
	}

	private void OnAgitatedChanged(object a, EventArgs b)
	{
		// The length ranges are revalidated with no sender and a new, uncancelled CancelEventArgs.
		optionsGroup.Visible = agitatedCheckBox.Checked;
		ValidateLengthRanges(null, new CancelEventArgs());
	}

	#endregion
}
