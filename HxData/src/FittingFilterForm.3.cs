/*
 * Copies a computed heat-exchanger result and the document's side inputs into the form's controls:
 * stream temperatures, flows, pressure drops, performance figures, design geometry, materials,
 * nozzles, pricing and optional extras. Values the user entered in the document take precedence
 * over model results. Each value is converted to a chosen unit and usually rounded before display.
 * Which groups, tabs and controls show depends on the design's runtime type, the pricing schema, a
 * market-model setting and the run options. The shared `sizeRules` pricing object is replaced
 * partway through and later read for the price and surface totals.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Text;
using System.Resources;
using Measurements;
using HxData;
using HxData.Model;
using MelnoNia;
using Common;
using CustomForms;
using System.Collections.Generic;
using System.Linq;

public partial class FittingFilterForm : CustomForms.PersistStateForm
{
    /// <summary>
    /// Fills every display control from `EditHxModel` together with the form's `document`,
    /// `unitSystem` and `Fields`. `AreMeasuresOpen` is not read in this body. If a value is open
    /// (unset) and no user value exists, most controls keep what they showed before, but their unit
    /// selectors are still updated. For this reason, calling the method again with a different
    /// model can leave older numbers in some controls.
    /// </summary>
    private void PopulateFromModel(ModelOutput EditHxModel, bool AreMeasuresOpen)
    {
        // Layout is suspended for the whole fill so that many control updates do not each trigger
        // a relayout. The matching resume is in the finally block, so it also runs after the early
        // return for a null model or after an exception.
        this.SuspendLayout();
        try
        {
            // This runs before the null check, so resistance values are loaded from `document`
            // even when no model is supplied.
            if (!isLoaded)
                LoadResistanceValues(document);
            if (EditHxModel == null) return;

            //  Load the fluid information
            TemperatureType TempTypeChan0;
            if (!document.SideInputs[0].Inlet.IsValueOpen)
            {
                TempTypeChan0 = document.SideInputs[0].Inlet.MeasurementUOM;
            }
            else if (!document.SideInputs[0].Outlet.IsValueOpen)
            {
                TempTypeChan0 = document.SideInputs[0].Outlet.MeasurementUOM;
            }
            else
            {
                TempTypeChan0 = Units.DefaultTemperature;
            }
            TemperatureType TempTypeChan1;
            if (!document.SideInputs[0].Outlet.IsValueOpen)
            {
                TempTypeChan1 = document.SideInputs[0].Outlet.MeasurementUOM;
            }
            else if (!document.SideInputs[0].Inlet.IsValueOpen)
            {
                TempTypeChan1 = document.SideInputs[0].Inlet.MeasurementUOM;
            }
            else
            {
                TempTypeChan1 = Units.DefaultTemperature;
            }
            // Each flow unit first comes from side 0 when the user specified that flow and it
            // holds a value, then from side 1 under the same test, and finally from the
            // unit-system default. The two sides therefore share a unit when only one of them was
            // entered.
            VolumeFlowType VFlowTypeChan0;
            if (document.SideInputs[0].VolumeFlowUserSpecified && !document.SideInputs[0].VolumeFlow.IsValueOpen)
            {
                VFlowTypeChan0 = document.SideInputs[0].VolumeFlow.MeasurementUOM;
            }
            else if (document.SideInputs[1].VolumeFlowUserSpecified && !document.SideInputs[1].VolumeFlow.IsValueOpen)
            {
                VFlowTypeChan0 = document.SideInputs[1].VolumeFlow.MeasurementUOM;
            }
            else
            {
                VFlowTypeChan0 = unitSystem.DefaultVolumeFlow;
            }
            MassFlowType MFlowTypeChan0;
            if (document.SideInputs[0].MassFlowUserSpecified && !document.SideInputs[0].MassFlow.IsValueOpen)
            {
                MFlowTypeChan0 = document.SideInputs[0].MassFlow.MeasurementUOM;
            }
            else if (document.SideInputs[1].MassFlowUserSpecified && !document.SideInputs[1].MassFlow.IsValueOpen)
            {
                MFlowTypeChan0 = document.SideInputs[1].MassFlow.MeasurementUOM;
            }
            else
            {
                MFlowTypeChan0 = unitSystem.DefaultMassFlow;
            }

            // Update Measurements
            if (document.SideInputs[0].InletUserSpecified)
            {
                outletTempControl.Value = System.Math.Round(document.SideInputs[0].Inlet.Convert(TempTypeChan0), 2);
            }
            else if (!EditHxModel.Run.Streams[0].InletTemperature.IsValueOpen)
            {
                outletTempControl.Value = System.Math.Round(EditHxModel.Run.Streams[0].InletTemperature.Convert(TempTypeChan0), 2);
            }
            outletTempControl.SelectedTemperatureType = TempTypeChan0;
            // In a back-calculation run, the user's outlet temperature is ignored, and the model's
            // computed outlet temperature is shown instead when it is set.
            if (document.SideInputs[0].OutletUserSpecified && document.RunType != Common.RunType.BackCalculation)
            {
                inletTempControl.Value = System.Math.Round(document.SideInputs[0].Outlet.Convert(TempTypeChan1), 2);
            }
            else if (!EditHxModel.Run.Streams[0].OutletTemperature.IsValueOpen)
            {
                inletTempControl.Value = System.Math.Round(EditHxModel.Run.Streams[0].OutletTemperature.Convert(TempTypeChan1), 2);
            }
            inletTempControl.SelectedTemperatureType = TempTypeChan1;
            // The tube control shows the total volume flow, and the feed control shows that flow
            // divided by the model's plate count. For example, 120 in the chosen unit over 40
            // plates displays 3. When neither the user nor the model supplies a value, both text
            // boxes are blanked.
            if (document.SideInputs[0].VolumeFlowUserSpecified)
            {
                tubeVolumeFlowControl.Value = System.Math.Round(document.SideInputs[0].VolumeFlow.Convert(VFlowTypeChan0), 2);
                feedVolumeFlowControl.Value = System.Math.Round(document.SideInputs[0].VolumeFlow.Convert(VFlowTypeChan0) / EditHxModel.Run.Plates, 2);
            }
            else if (!EditHxModel.Run.Streams[0].VolumeFlow.IsValueOpen)
            {
                tubeVolumeFlowControl.Value = System.Math.Round(EditHxModel.Run.Streams[0].VolumeFlow.Convert(VFlowTypeChan0), 2);
                feedVolumeFlowControl.Value = System.Math.Round(EditHxModel.Run.Streams[0].VolumeFlow.Convert(VFlowTypeChan0) / EditHxModel.Run.Plates, 2);
            }
            else
            {
                tubeVolumeFlowControl.Text = string.Empty;
                feedVolumeFlowControl.Text = string.Empty;
            }
            tubeVolumeFlowControl.SelectedVolumeFlowType = VFlowTypeChan0;
            feedVolumeFlowControl.SelectedVolumeFlowType = VFlowTypeChan0;
            // Mass flow follows the same user-then-model order as volume flow, split per plate for
            // the feed control. Unlike volume flow, it has no branch that blanks the controls when
            // both sources are missing.
            if (document.SideInputs[0].MassFlowUserSpecified)
            {
                tubeMassFlowControl.Value = System.Math.Round(document.SideInputs[0].MassFlow.Convert(MFlowTypeChan0), 2);
                feedMassFlowControl.Value = System.Math.Round(document.SideInputs[0].MassFlow.Convert(MFlowTypeChan0) / EditHxModel.Run.Plates, 2);
            }
            else if (!EditHxModel.Run.Streams[0].MassFlow.IsValueOpen)
            {
                tubeMassFlowControl.Value = System.Math.Round(EditHxModel.Run.Streams[0].MassFlow.Convert(MFlowTypeChan0), 2);
                feedMassFlowControl.Value = System.Math.Round(EditHxModel.Run.Streams[0].MassFlow.Convert(MFlowTypeChan0) / EditHxModel.Run.Plates, 2);
            }
            tubeMassFlowControl.SelectedMassFlowType = MFlowTypeChan0;
            feedMassFlowControl.SelectedMassFlowType = MFlowTypeChan0;
            // The value is converted into the unit the user chose for side 0's maximum pressure
            // drop, so it reads in the same unit as the entered limit.
            shellPressureControl.Value = EditHxModel.Run.Streams[0].PressureDrop.Convert(document.SideInputs[0].MaxPressureDrop.MeasurementUOM);//the pressure drops specified by the user should be displayed exactly as entered,even though it goes against the rounding rule.
            shellPressureControl.SelectedPressureType = document.SideInputs[0].MaxPressureDrop.MeasurementUOM;
            // The shear stress control always uses the fixed default shear-stress unit and is not
            // rounded.
            outletPressureControl.Value = EditHxModel.Run.Streams[0].ShearStress.Convert(Units.DefaultShearStress);
            outletPressureControl.SelectedPressureType = Units.DefaultShearStress;

            // The same locals are reused for side 1. Temperature units follow the same
            // inlet/outlet preference as side 0. For flow units, side 1's own user-entered unit is
            // tried before side 0's.
            if (!document.SideInputs[1].Inlet.IsValueOpen)
            {
                TempTypeChan0 = document.SideInputs[1].Inlet.MeasurementUOM;
            }
            else if (!document.SideInputs[1].Outlet.IsValueOpen)
            {
                TempTypeChan0 = document.SideInputs[1].Outlet.MeasurementUOM;
            }
            else
            {
                TempTypeChan0 = Units.DefaultTemperature;
            }
            if (!document.SideInputs[1].Outlet.IsValueOpen)
            {
                TempTypeChan1 = document.SideInputs[1].Outlet.MeasurementUOM;
            }
            else if (!document.SideInputs[1].Inlet.IsValueOpen)
            {
                TempTypeChan1 = document.SideInputs[1].Inlet.MeasurementUOM;
            }
            else
            {
                TempTypeChan1 = Units.DefaultTemperature;
            }
            if (document.SideInputs[1].VolumeFlowUserSpecified && !document.SideInputs[1].VolumeFlow.IsValueOpen)
            {
                VFlowTypeChan0 = document.SideInputs[1].VolumeFlow.MeasurementUOM;
            }
            else if (document.SideInputs[0].VolumeFlowUserSpecified && !document.SideInputs[0].VolumeFlow.IsValueOpen)
            {
                VFlowTypeChan0 = document.SideInputs[0].VolumeFlow.MeasurementUOM;
            }
            else
            {
                VFlowTypeChan0 = unitSystem.DefaultVolumeFlow;
            }
            if (document.SideInputs[1].MassFlowUserSpecified && !document.SideInputs[1].MassFlow.IsValueOpen)
            {
                MFlowTypeChan0 = document.SideInputs[1].MassFlow.MeasurementUOM;
            }
            else if (document.SideInputs[0].MassFlowUserSpecified && !document.SideInputs[0].MassFlow.IsValueOpen)
            {
                MFlowTypeChan0 = document.SideInputs[0].MassFlow.MeasurementUOM;
            }
            else
            {
                MFlowTypeChan0 = unitSystem.DefaultMassFlow;
            }

            // Update Measurements
            if (document.SideInputs[1].InletUserSpecified)
            {
                shellTempControl.Value = System.Math.Round(document.SideInputs[1].Inlet.Convert(TempTypeChan0), 2);
            }
            else if (!EditHxModel.Run.Streams[1].InletTemperature.IsValueOpen)
            {
                shellTempControl.Value = System.Math.Round(EditHxModel.Run.Streams[1].InletTemperature.Convert(TempTypeChan0), 2);
            }
            shellTempControl.SelectedTemperatureType = TempTypeChan0;
            if (document.SideInputs[1].OutletUserSpecified && document.RunType != Common.RunType.BackCalculation)
            {
                tubeTempControl.Value = System.Math.Round(document.SideInputs[1].Outlet.Convert(TempTypeChan1), 2);
            }
            else if (!EditHxModel.Run.Streams[1].OutletTemperature.IsValueOpen)
            {
                tubeTempControl.Value = System.Math.Round(EditHxModel.Run.Streams[1].OutletTemperature.Convert(TempTypeChan1), 2);
            }
            tubeTempControl.SelectedTemperatureType = TempTypeChan1;
            // Shell flow shows the total, and product flow shows it per plate. When no value
            // exists, only the shell text is blanked here, so the product control keeps its
            // earlier content.
            if (document.SideInputs[1].VolumeFlowUserSpecified)
            {
                shellVolumeFlowControl.Value = System.Math.Round(document.SideInputs[1].VolumeFlow.Convert(VFlowTypeChan0), 2);
                productVolumeFlowControl.Value = System.Math.Round(document.SideInputs[1].VolumeFlow.Convert(VFlowTypeChan0) / EditHxModel.Run.Plates, 2);
            }
            else if (!EditHxModel.Run.Streams[1].VolumeFlow.IsValueOpen)
            {
                shellVolumeFlowControl.Value = System.Math.Round(EditHxModel.Run.Streams[1].VolumeFlow.Convert(VFlowTypeChan0), 2);
                productVolumeFlowControl.Value = System.Math.Round(EditHxModel.Run.Streams[1].VolumeFlow.Convert(VFlowTypeChan0) / EditHxModel.Run.Plates, 2);
            }
            else
            {
                shellVolumeFlowControl.Text = string.Empty;
            }
            shellVolumeFlowControl.SelectedVolumeFlowType = VFlowTypeChan0;
            productVolumeFlowControl.SelectedVolumeFlowType = VFlowTypeChan0;
            if (document.SideInputs[1].MassFlowUserSpecified)
            {
                shellMassFlowControl.Value = System.Math.Round(document.SideInputs[1].MassFlow.Convert(MFlowTypeChan0), 2);
                productMassFlowControl.Value = System.Math.Round(document.SideInputs[1].MassFlow.Convert(MFlowTypeChan0) / EditHxModel.Run.Plates, 2);
            }
            else if (!EditHxModel.Run.Streams[1].MassFlow.IsValueOpen)
            {
                shellMassFlowControl.Value = System.Math.Round(EditHxModel.Run.Streams[1].MassFlow.Convert(MFlowTypeChan0), 2);
                productMassFlowControl.Value = System.Math.Round(EditHxModel.Run.Streams[1].MassFlow.Convert(MFlowTypeChan0) / EditHxModel.Run.Plates, 2);
            }
            shellMassFlowControl.SelectedMassFlowType = MFlowTypeChan0;
            productMassFlowControl.SelectedMassFlowType = MFlowTypeChan0;
            //The pressure drops specified by the user should be displayed exactly as entered,even though it goes against the rounding rule.
            tubePressureControl.Value = EditHxModel.Run.Streams[1].PressureDrop.Convert(document.SideInputs[1].MaxPressureDrop.MeasurementUOM);
            tubePressureControl.SelectedPressureType = document.SideInputs[1].MaxPressureDrop.MeasurementUOM;
            inletPressureControl.Value = EditHxModel.Run.Streams[1].ShearStress.Convert(Units.DefaultShearStress);
            inletPressureControl.SelectedPressureType = Units.DefaultShearStress;

            // The nozzle-tab copies of heat load, area, coefficients, temperature interval,
            // fouling resistance and efficiency are all shown in unit-system defaults. Later the
            // same figures are written again into the performance-tab controls.
            nozzleHeatUnitControl.Value = System.Math.Round(EditHxModel.Run.HeatLoad.Convert(unitSystem.DefaultHeatUnit), 2);
            nozzleHeatUnitControl.SelectedHeatUnitType = unitSystem.DefaultHeatUnit;
            nozzleAreaControl.Value = System.Math.Round(EditHxModel.Run.Area.Convert(unitSystem.DefaultArea), 2);
            nozzleAreaControl.SelectedAreaType = unitSystem.DefaultArea;
            nozzleHeatControlB.Value = System.Math.Round(EditHxModel.Run.FilmCoefficient.Convert(unitSystem.DefaultHeatCoefficient), 2);
            nozzleHeatControlB.SelectedHeatCoefficientType = unitSystem.DefaultHeatCoefficient;
            nozzleHeatControlA.Value = System.Math.Round(EditHxModel.Run.CleanCoefficient.Convert(unitSystem.DefaultHeatCoefficient), 2);
            nozzleHeatControlA.SelectedHeatCoefficientType = unitSystem.DefaultHeatCoefficient;
            // The cast reuses the default temperature enum's underlying value as a
            // temperature-interval unit. This relies on the two enums sharing numbering.
            nozzleTemperatureIntervalControl.Value = System.Math.Round(EditHxModel.Run.TemperatureInterval.Convert((Measurements.TemperatureIntervalType)unitSystem.DefaultTemperature), 2);
            nozzleTemperatureIntervalControl.SelectedTemperatureIntervalType = (Measurements.TemperatureIntervalType)unitSystem.DefaultTemperature;
            nozzleResistanceControl.Value = EditHxModel.Run.FoulingResistance.Convert(unitSystem.DefaultFoulingResistance);
            nozzleResistanceControl.SelectedHXResistanceType = unitSystem.DefaultFoulingResistance;
            nozzleValueEditor.Text = NumberFormat2.FormatNumber(EditHxModel.Run.Efficiency);

            // The notes box is rebuilt from scratch, with one model message per line, so earlier
            // messages do not accumulate across calls.
            notesTextBox.Clear();
            foreach (OutputMessageEntry note in EditHxModel.Messages)
            {
                notesTextBox.AppendText(note.Message);
                notesTextBox.AppendText(Environment.NewLine);
            }

            // The selected items are set to the model's own objects, so the displayed choice
            // depends on how each group matches those objects against its list.
            plateMatlGroup.SelectedItem = EditHxModel.Design.PlateMatl;
            plateThicknessGroup.SelectedItem = EditHxModel.Design.PlateThickness;

            // Frame and geometry fields are filled only when the design is a `SuperchangerDesign`.
            // Otherwise these controls keep their previous contents. Loose and overall lengths
            // come from methods on the design rather than stored fields.
            if (EditHxModel.Design is SuperchangerDesign)
            {
                SuperchangerDesign GeoModel = EditHxModel.Design as SuperchangerDesign;
                gasketLengthControl.Value = GeoModel.MinDimension.Convert(Units.DefaultLength);
                gasketLengthControl.SelectedLengthType = Units.DefaultLength;
                flangeLengthControl.Value = GeoModel.MaxDimension.Convert(Units.DefaultLength);
                flangeLengthControl.SelectedLengthType = Units.DefaultLength;
                nozzleLengthControl.Value = GeoModel.Dimension.Convert(Units.DefaultLength);
                nozzleLengthControl.SelectedLengthType = Units.DefaultLength;
                baffleLengthControl.Value = GeoModel.GetLooseLength().Convert(Units.DefaultLength);
                baffleLengthControl.SelectedLengthType = Units.DefaultLength;
                shellLengthControl.Value = GeoModel.GetOverallLength().Convert(Units.DefaultLength);
                shellLengthControl.SelectedLengthType = Units.DefaultLength;
                tubeLengthControl.Value = GeoModel.Frame.FrameWidth.Convert(Units.DefaultLength);
                tubeLengthControl.SelectedLengthType = Units.DefaultLength;
                pipeDiameterControl.Value = GeoModel.Frame.FrameHeight.Convert(unitSystem.DefaultLength);
                pipeDiameterControl.SelectedLengthType = unitSystem.DefaultLength;
                pipeLengthControl.Value = GeoModel.Frame.FrameLength.Convert(unitSystem.DefaultLength);
                pipeLengthControl.SelectedLengthType = unitSystem.DefaultLength;
                // The first two gasket entries feed two separate selectors, so the gasket
                // collection must hold at least two items here.
                notesUnitGroup.SelectedItem = GeoModel.Gasket[0];
                noteDetailUnitGroup.SelectedItem = GeoModel.Gasket[1];
                etaBox.SelectedItem = GeoModel.Frame.MetalMatlCode;

                // Each optional material or surface code is selected only when present. A null
                // code leaves that group's current selection unchanged instead of clearing it.
                if (GeoModel.Frame.FrameSupportMatlCode != null)
                {
                    frameSupportMatlGroup.SelectedItem = GeoModel.Frame.FrameSupportMatlCode;
                }
                if (GeoModel.Frame.LowerGuideBarMatlCode != null)
                {
                    flowUnitGroupB.SelectedItem = GeoModel.Frame.LowerGuideBarMatlCode;
                }
                if (GeoModel.Frame.UpperGuideBarMatlCode != null)
                {
                    heatTransferUnitGroup7.SelectedItem = GeoModel.Frame.UpperGuideBarMatlCode;
                }
                if (GeoModel.Frame.RollerAssyMatlCode != null)
                {
                    epsilonBox.SelectedItem = GeoModel.Frame.RollerAssyMatlCode;
                }
                if (GeoModel.Frame.FootPadMatlCode != null)
                {
                    deltaBox.SelectedItem = GeoModel.Frame.FootPadMatlCode;
                }
                if (GeoModel.Frame.FrameSurfaceTypeCode != null)
                {
                    frameSurfaceTypeGroup.SelectedItem = GeoModel.Frame.FrameSurfaceTypeCode;
                }
                if (GeoModel.Frame.FrameSupportSurfaceTypeCode != null)
                {
                    frameSupportSurfaceTypeGroup.SelectedItem = GeoModel.Frame.FrameSupportSurfaceTypeCode;
                }
                if (GeoModel.Frame.BoltAssySurfaceTypeCode != null)
                {
                    boltAssySurfaceTypeGroup.SelectedItem = GeoModel.Frame.BoltAssySurfaceTypeCode;
                }
                if (GeoModel.Frame.LowerGuideBarSurfaceTypeCode != null)
                {
                    flowUnitGroupA.SelectedItem = GeoModel.Frame.LowerGuideBarSurfaceTypeCode;
                }
                if (GeoModel.Frame.UpperGuideBarSurfaceTypeCode != null)
                {
                    flowSubUnitGroupB.SelectedItem = GeoModel.Frame.UpperGuideBarSurfaceTypeCode;
                }
                if (GeoModel.Frame.FootPadSurfaceTypeCode != null)
                {
                    footPadSurfaceTypeGroup.SelectedItem = GeoModel.Frame.FootPadSurfaceTypeCode;
                }
                // In this report style, one shared colour code is written into all five frame
                // colour properties of the model itself, because the `as` cast yields the same
                // design object. This happens before the colour null checks below, so all five
                // colour groups then select it.
                if (ReportBuilder.IsDorreviaStyle)
                {
                    HxData.Model.SurfaceColorCode sc = new HxData.Model.SurfaceColorCode { code = 34, codeId = 4, label = StringTable.Get(24488) };
                    GeoModel.Frame.FrameSurfaceColorCode = sc;
                    GeoModel.Frame.FrameSupportSurfaceColorCode = sc;
                    GeoModel.Frame.LowerGuideBarSurfaceColorCode = sc;
                    GeoModel.Frame.UpperGuideBarSurfaceColorCode = sc;
                    GeoModel.Frame.FootPadSurfaceColorCode = sc;
                }

                if (GeoModel.Frame.FrameSurfaceColorCode != null)
                {
                    frameSurfaceColorGroup.SelectedItem = GeoModel.Frame.FrameSurfaceColorCode;
                }
                if (GeoModel.Frame.FrameSupportSurfaceColorCode != null)
                {
                    frameSupportSurfaceColorGroup.SelectedItem = GeoModel.Frame.FrameSupportSurfaceColorCode;
                }
                if (GeoModel.Frame.LowerGuideBarSurfaceColorCode != null)
                {
                    flowUnitGroupC.SelectedItem = GeoModel.Frame.LowerGuideBarSurfaceColorCode;
                }
                if (GeoModel.Frame.UpperGuideBarSurfaceColorCode != null)
                {
                    flowSubUnitGroupA.SelectedItem = GeoModel.Frame.UpperGuideBarSurfaceColorCode;
                }
                if (GeoModel.Frame.FootPadSurfaceColorCode != null)
                {
                    footPadSurfaceColorGroup.SelectedItem = GeoModel.Frame.FootPadSurfaceColorCode;
                }
                // The pressure class, bolt diameter and support type are assigned without a null
                // test, unlike the optional codes above.
                framePressureClassGroup.SelectedItem = GeoModel.Frame.PressureClassCode;
                boltDiameterGroup.SelectedItem = GeoModel.Frame.BoltDiameterCode;
                if (GeoModel.Frame.BoltMatlCode != null)
                {
                    boltAssyMatlGroup.SelectedItem = GeoModel.Frame.BoltMatlCode;
                }
                // Mark-off, slope, frame-dimension and depth values are converted with the fixed
                // default length, while their unit selectors use the unit-system default length.
                pressureLengthControlB.Value = GeoModel.Frame.MarkOffDimAToOuterPlate.Convert(Units.DefaultLength);
                pressureLengthControlB.SelectedLengthType = unitSystem.DefaultLength;
                pressureLengthControlA.Value = GeoModel.Frame.ColumnSlope.Convert(Units.DefaultLength);
                pressureLengthControlA.SelectedLengthType = unitSystem.DefaultLength;
                flowSubLengthControl.Value = GeoModel.Frame.FrameDimensionAsPerMarkOff.Convert(Units.DefaultLength);
                flowSubLengthControl.SelectedLengthType = unitSystem.DefaultLength;
                flowSubCheckBox.Checked = GeoModel.Frame.IsRectangular;
                flowLengthControl.Value = GeoModel.Frame.Depth.Convert(Units.DefaultLength);
                flowLengthControl.SelectedLengthType = unitSystem.DefaultLength;
                flowCheckBox.Checked = GeoModel.Frame.IsFromGround;
                frameSupportTypeGroup.SelectedItem = GeoModel.Frame.SupportTypeCode;
            }

            // weight and volume
            shellMassControl.Value = EditHxModel.Design.WeightPerUnit.Convert(unitSystem.DefaultMass);
            shellMassControl.SelectedMassType = unitSystem.DefaultMass;
            tubeMassControl.Value = EditHxModel.Design.FloodedWeightPerUnit.Convert(unitSystem.DefaultMass);
            tubeMassControl.SelectedMassType = unitSystem.DefaultMass;

            // The notes panel and its title are shown only for Superchanger designs. The shell and
            // cover-plate groups are shown only for plate-pack designs.
            if (EditHxModel.Design is SuperchangerDesign)
            {
                notesPanel.Visible = true;
                noteTitleLabel.Visible = true;
            }
            else
            {
                notesPanel.Visible = false;
                noteTitleLabel.Visible = false;
            }
            if (EditHxModel.Design is PlatePackAnswerAdapter)
            {
                bellGroup.Visible = true;
                gasketGroup.Visible = true;
                weldGroup.Visible = true;
            }
            else
            {
                bellGroup.Visible = false;
                gasketGroup.Visible = false;
                weldGroup.Visible = false;
            }
            // Plate and channel counts are written as text here and parsed back further down to
            // compute their product.
            secondaryValueEditor.Text = EditHxModel.Run.Plates.ToString();
            primaryValueEditor.Text = EditHxModel.Run.Channels.ToString();
            if (EditHxModel.Design is PlatePackAnswerAdapter)
            {
                // For plate-pack designs, shell, left-cover and right-cover materials and
                // dimensions are filled. The three material selectors may be overwritten later by
                // the modular-options block.
                PlatePackAnswerAdapter packModel = EditHxModel.Design as PlatePackAnswerAdapter;
                bellUnitGroupB.SelectedItem = packModel.Shell.MatlCode;
                betaBox.SelectedItem = packModel.LeftCoverPlate.MatlCode;
                alphaBox.SelectedItem = packModel.RightCoverPlate.MatlCode;
                bellHeightControl.Value = packModel.Shell.Height.Convert(unitSystem.DefaultLength);
                bellHeightControl.SelectedLengthType = unitSystem.DefaultLength;
                bellDepthControl.Value = packModel.Shell.Depth.Convert(unitSystem.DefaultLength);
                bellDepthControl.SelectedLengthType = unitSystem.DefaultLength;
                bellWidthControl.Value = packModel.Shell.Width.Convert(unitSystem.DefaultLength);
                bellWidthControl.SelectedLengthType = unitSystem.DefaultLength;
                bellLengthControl.Value = packModel.Shell.Length.Convert(unitSystem.DefaultLength);
                bellLengthControl.SelectedLengthType = unitSystem.DefaultLength;
                gasketWidthControl.Value = packModel.LeftCoverPlate.Thickness.Convert(unitSystem.DefaultLength);
                gasketWidthControl.SelectedLengthType = unitSystem.DefaultLength;
                weldLengthControl.Value = packModel.RightCoverPlate.Thickness.Convert(unitSystem.DefaultLength);
                weldLengthControl.SelectedLengthType = unitSystem.DefaultLength;
            }

            // The layout type is looked up from the model family code and stamped onto every
            // editable field before the nozzles are placed.
            ModelType2 layout = ReportBuilder.GetModelType(EditHxModel.Input.ModelComb.Model.FamilyCode.Code);
            // Every field is first reset to an empty nozzle payload with no flow, so slots without
            // a matching nozzle in this model show nothing from a previous fill.
            foreach (EditableField field in Fields)
            {
                ((FlowNozzle2<NozzleInfo>)field.Nozzle).Payload = new NozzleInfo();
                field.Nozzle.Flow = NozzleFlow.NotSet;
                field.ModelType = layout;
            }

            // Loop through the nozzles and fill the appropriate values
            for (int j = 0; j < EditHxModel.Design.Nozzles.Count; j++)
            {
                if ((int)EditHxModel.Design.Nozzles[j].Location > 0)
                {
                    EditableField NCtl = Fields[(int)EditHxModel.Design.Nozzles[j].Location - 1];
                    ((FlowNozzle2<NozzleInfo>)NCtl.Nozzle).Payload = EditHxModel.Design.Nozzles[j];
                    NCtl.Nozzle.Flow = EditHxModel.Design.Nozzles[j].Flow;
                }
            }
            // The layout is applied only after all payloads and flows are set, so it sees the
            // final nozzle assignment.
            ApplyLayout(layout);

            // Determine which pricing schema to use
            PricingSchema schema = GetPricingSchema(EditHxModel.Input.ModelComb.Model.FamilyCode.Code, EditHxModel.Design.TotalPrice.Amount);

            // Update pricing
            sizeRules = GetPricingTab(schema);

            switch (schema)
            {
                case PricingSchema.VPoweredApproximation:
                    // The approximation schema hands the whole model to the first control in the
                    // left dimensions panel. In that case `sizeRules` is not filled by this
                    // method.
                    AmountEntryPanel pricingControl = this.dimensionsSplit.Panel1.Controls[0] as AmountEntryPanel;
                    pricingControl.LoadQuote(EditHxModel);
                    break;
                default:
                    if (EditHxModel.Design is SuperchangerDesign)
                    {
                        SuperchangerDesign GeoModel = EditHxModel.Design as SuperchangerDesign;
                        // Surface is the shroud price, converted to the application currency,
                        // times the plate count, rounded up. For example, 12.3 per plate times 4
                        // plates is 49.2, shown as 50.
                        sizeRules.Surface = Math.Ceiling(SourceExtensions.Translate(GeoModel.ShroudPrice.Amount, AppSettings2.Currency) * EditHxModel.Run.Plates);
                    }
                    // The price is the design's total price converted to the application currency
                    // through the rounding conversion.
                    sizeRules.Price = CurrencyInfo.ConvertRoundedPriceTo(AppSettings2.Currency, EditHxModel.Design.TotalPrice.Amount, true);

                    break;
            }

            dimensionValue2.Text = EditHxModel.Design.GetLongModelName(ReportBuilder.IsDorreviaStyle, ReportBuilder.IsCyberaStyle, EditHxModel, AppSettings.Language, AppSetting.UserProfileLocation);

            // The displayed total is the pricing total divided by the run's currency factor,
            // formatted with a format string from the string table.
            dimensionValue1.Text = (sizeRules.TotalPrice / EditHxModel.Run.CurrencyFactor).ToString(StringTable.Get(24497));
            // `TryParse` leaves 0 when the text is not an integer, so a bad count makes the
            // product 0. Otherwise, for example, 20 plates and 2 channels show 40.
            int width = 0, height = 0;
            Int32.TryParse(secondaryValueEditor.Text, out width);
            Int32.TryParse(primaryValueEditor.Text, out height);
            dimensionValue7.Text = (width * height).ToString();

            // For every schema except the basic planner, the surface and fixed-text fields are
            // filled and locked. The basic planner instead clears them and leaves them editable,
            // and also clears the plate-count copy.
            if (schema != PricingSchema.BasicPlanner)
            {
                dimensionValue15.Text = StringTable.Get(24500);
                dimensionValue15.ReadOnly = true;
                dimensionValue11.Text = (sizeRules.TotalSurface / EditHxModel.Run.CurrencyFactor).ToString(StringTable.Get(24497));
                dimensionValue11.ReadOnly = true;

                dimensionValue6.Text = secondaryValueEditor.Text;
            }
            else
            {
                dimensionValue15.Text = string.Empty;
                dimensionValue15.ReadOnly = false;
                dimensionValue11.Text = string.Empty;
                dimensionValue11.ReadOnly = false;
                dimensionValue6.Text = string.Empty;
            }

            // Whether this is a market model comes from a named application setting compared
            // against a table string. When it is not, the heat-transfer tab is removed, and the
            // nozzle tab is also removed unless the configured value is 2.
            bool IsMarketModel = AppSetting.Settings[StringTable.Get(24507)].MatchesValue(StringTable.Get(4018));
            if (IsMarketModel == false)
            {
                // The tabs are removed rather than hidden, and nothing here adds them back, so a
                // later call with a market-model setting does not restore them.
                unitTabs.Controls.Remove(heatTransferTab);
                if (AppSetting.ConfiguredIntValue != 2)
                    unitTabs.Controls.Remove(tabNozzles);
            }
            else
            {
                nozzleGroup.Visible = false;
            }

            // The performance tab repeats the nozzle-tab figures in the same units and rounding.
            // It also adds the fouling outlet and inlet temperatures in the default temperature
            // unit.
            heatUnitControl.Value = System.Math.Round(EditHxModel.Run.HeatLoad.Convert(unitSystem.DefaultHeatUnit), 2);
            heatUnitControl.SelectedHeatUnitType = unitSystem.DefaultHeatUnit;
            areaControl.Value = System.Math.Round(EditHxModel.Run.Area.Convert(unitSystem.DefaultArea), 2);
            areaControl.SelectedAreaType = unitSystem.DefaultArea;
            heatCoefficientControlB.Value = System.Math.Round(EditHxModel.Run.FilmCoefficient.Convert(unitSystem.DefaultHeatCoefficient), 2);
            heatCoefficientControlB.SelectedHeatCoefficientType = unitSystem.DefaultHeatCoefficient;
            heatCoefficientControlA.Value = System.Math.Round(EditHxModel.Run.CleanCoefficient.Convert(unitSystem.DefaultHeatCoefficient), 2);
            heatCoefficientControlA.SelectedHeatCoefficientType = unitSystem.DefaultHeatCoefficient;
            temperatureIntervalControl.Value = System.Math.Round(EditHxModel.Run.TemperatureInterval.Convert((Measurements.TemperatureIntervalType)unitSystem.DefaultTemperature), 2);
            temperatureIntervalControl.SelectedTemperatureIntervalType = (Measurements.TemperatureIntervalType)unitSystem.DefaultTemperature;
            foulingResistanceControl.Value = EditHxModel.Run.FoulingResistance.Convert(unitSystem.DefaultFoulingResistance);
            foulingResistanceControl.SelectedHXResistanceType = unitSystem.DefaultFoulingResistance;
            foulingValueEditor.Text = NumberFormat2.FormatNumber(EditHxModel.Run.Efficiency);
            pinchTemperatureControl.Value = System.Math.Round(EditHxModel.Run.FoulingOutletTemperature.Convert(unitSystem.DefaultTemperature), 2);
            pinchTemperatureControl.SelectedTemperatureType = unitSystem.DefaultTemperature;
            approachTemperatureControl.Value = System.Math.Round(EditHxModel.Run.FoulingInletTemperature.Convert(unitSystem.DefaultTemperature), 2);
            approachTemperatureControl.SelectedTemperatureType = unitSystem.DefaultTemperature;

            // Per-stream NTU and Reynolds numbers go through the shared number formatter.
            // Viscosity and film coefficients are converted to default units but are not rounded.
            velocityValueEditorB.Text = NumberFormat2.FormatNumber(EditHxModel.Run.Streams[0].Ntu);
            velocityViscosityControl.Value = EditHxModel.Run.Streams[0].Viscosity.Convert(unitSystem.DefaultViscosity);
            velocityViscosityControl.SelectedViscosityType = unitSystem.DefaultViscosity;
            velocityHeatControl.Value = EditHxModel.Run.Streams[0].FilmCoefficient.Convert(unitSystem.DefaultHeatCoefficient);
            velocityHeatControl.SelectedHeatCoefficientType = unitSystem.DefaultHeatCoefficient;
            velocityValueEditor.Text = NumberFormat2.FormatNumber(EditHxModel.Run.Streams[0].ReynoldsNumber);
            viscosityValueEditorB.Text = NumberFormat2.FormatNumber(EditHxModel.Run.Streams[1].Ntu);
            viscosityControl.Value = EditHxModel.Run.Streams[1].Viscosity.Convert(unitSystem.DefaultViscosity);
            viscosityControl.SelectedViscosityType = unitSystem.DefaultViscosity;
            viscosityHeatControl.Value = EditHxModel.Run.Streams[1].FilmCoefficient.Convert(unitSystem.DefaultHeatCoefficient);
            viscosityHeatControl.SelectedHeatCoefficientType = unitSystem.DefaultHeatCoefficient;
            viscosityValueEditor.Text = NumberFormat2.FormatNumber(EditHxModel.Run.Streams[1].ReynoldsNumber);

            // Pressure drops are rounded to 4 decimals, while velocities are rounded to 2.
            flowPressureControlA.Value = System.Math.Round(EditHxModel.Run.Streams[0].PressureDrop.Convert(unitSystem.DefaultPressureDrops), 4);
            flowPressureControlA.SelectedPressureType = unitSystem.DefaultPressureDrops;
            nozzleVelocityControl.Value = System.Math.Round(EditHxModel.Run.Streams[0].Velocity.Convert(unitSystem.DefaultVelocity), 2);
            nozzleVelocityControl.SelectedVelocityType = unitSystem.DefaultVelocity;
            flowPressureControlB.Value = System.Math.Round(EditHxModel.Run.Streams[0].PortPressureDrop.Convert(unitSystem.DefaultPressureDrops), 4);
            flowPressureControlB.SelectedPressureType = unitSystem.DefaultPressureDrops;
            flowVelocityControlD.Value = System.Math.Round(EditHxModel.Run.Streams[0].PortVelocity.Convert(unitSystem.DefaultVelocity), 2);
            flowVelocityControlD.SelectedVelocityType = unitSystem.DefaultVelocity;
            flowVelocityControlA.Value = System.Math.Round(EditHxModel.Run.Streams[0].ChannelVelocity.Convert(unitSystem.DefaultVelocity), 2);
            flowVelocityControlA.SelectedVelocityType = unitSystem.DefaultVelocity;

            // All port diameter and nozzle velocity controls are made visible first, so a control
            // hidden by an earlier fill reappears when this model has a nonzero diameter.
            flowDistanceControlB.Visible = true;
            flowDistanceControl.Visible = true;
            flowVelocityControlC.Visible = true;
            flowVelocityControlB.Visible = true;
            flowDistanceControlD.Visible = true;
            flowDistanceControlC.Visible = true;
            flowVelocityControlH.Visible = true;
            flowVelocityControlF.Visible = true;

            // A zero port diameter is treated as no port: the diameter and its nozzle velocity are
            // both hidden, and their values are left untouched. The same pattern is repeated for
            // each stream's inlet and outlet.
            if (EditHxModel.Run.Streams[0].InletPortDiameter.Value == 0d)
            {
                flowDistanceControlB.Visible = false;
                flowVelocityControlC.Visible = false;
            }
            else
            {
                flowDistanceControlB.Value = System.Math.Round(EditHxModel.Run.Streams[0].InletPortDiameter.Convert(unitSystem.DefaultLength), 2);
                flowDistanceControlB.SelectedLengthType = unitSystem.DefaultLength;
                flowVelocityControlC.Value = System.Math.Round(EditHxModel.Run.Streams[0].InletNozzleVelocity.Convert(unitSystem.DefaultVelocity), 2);
                flowVelocityControlC.SelectedVelocityType = unitSystem.DefaultVelocity;
            }
            if (EditHxModel.Run.Streams[0].OutletPortDiameter.Value == 0d)
            {
                flowDistanceControl.Visible = false;
                flowVelocityControlB.Visible = false;
            }
            else
            {
                flowDistanceControl.Value = System.Math.Round(EditHxModel.Run.Streams[0].OutletPortDiameter.Convert(unitSystem.DefaultLength), 2);
                flowDistanceControl.SelectedLengthType = unitSystem.DefaultLength;
                flowVelocityControlB.Value = System.Math.Round(EditHxModel.Run.Streams[0].OutletNozzleVelocity.Convert(unitSystem.DefaultVelocity), 2);
                flowVelocityControlB.SelectedVelocityType = unitSystem.DefaultVelocity;
            }

            // Stream 1's pressure drops, velocities and ports use the same rules as stream 0
            // above.
            flowPressureControlC.Value = System.Math.Round(EditHxModel.Run.Streams[1].PressureDrop.Convert(unitSystem.DefaultPressureDrops), 4);
            flowPressureControlC.SelectedPressureType = unitSystem.DefaultPressureDrops;
            flowVelocityControlG.Value = System.Math.Round(EditHxModel.Run.Streams[1].Velocity.Convert(unitSystem.DefaultVelocity), 2);
            flowVelocityControlG.SelectedVelocityType = unitSystem.DefaultVelocity;
            flowPressureControlD.Value = System.Math.Round(EditHxModel.Run.Streams[1].PortPressureDrop.Convert(unitSystem.DefaultPressureDrops), 4);
            flowPressureControlD.SelectedPressureType = unitSystem.DefaultPressureDrops;
            flowVelocityControlI.Value = System.Math.Round(EditHxModel.Run.Streams[1].PortVelocity.Convert(unitSystem.DefaultVelocity), 2);
            flowVelocityControlI.SelectedVelocityType = unitSystem.DefaultVelocity;
            flowVelocityControlE.Value = System.Math.Round(EditHxModel.Run.Streams[1].ChannelVelocity.Convert(unitSystem.DefaultVelocity), 2);
            flowVelocityControlE.SelectedVelocityType = unitSystem.DefaultVelocity;
            if (EditHxModel.Run.Streams[1].InletPortDiameter.Value == 0d)
            {
                flowDistanceControlD.Visible = false;
                flowVelocityControlH.Visible = false;
            }
            else
            {
                flowDistanceControlD.Value = System.Math.Round(EditHxModel.Run.Streams[1].InletPortDiameter.Convert(unitSystem.DefaultLength), 2);
                flowDistanceControlD.SelectedLengthType = unitSystem.DefaultLength;
                flowVelocityControlH.Value = System.Math.Round(EditHxModel.Run.Streams[1].InletNozzleVelocity.Convert(unitSystem.DefaultVelocity), 2);
                flowVelocityControlH.SelectedVelocityType = unitSystem.DefaultVelocity;
            }
            if (EditHxModel.Run.Streams[1].OutletPortDiameter.Value == 0d)
            {
                flowDistanceControlC.Visible = false;
                flowVelocityControlF.Visible = false;
            }
            else
            {
                flowDistanceControlC.Value = System.Math.Round(EditHxModel.Run.Streams[1].OutletPortDiameter.Convert(unitSystem.DefaultLength), 2);
                flowDistanceControlC.SelectedLengthType = unitSystem.DefaultLength;
                flowVelocityControlF.Value = System.Math.Round(EditHxModel.Run.Streams[1].OutletNozzleVelocity.Convert(unitSystem.DefaultVelocity), 2);
                flowVelocityControlF.SelectedVelocityType = unitSystem.DefaultVelocity;
            }

            // When spiral options are shown, the design is read as a spiral design. Each combo or
            // numeric input is set only if its check box ends up checked, so unchecked options
            // keep their previous selection.
            if (EditHxModel.RunOptions.ShowSpiralOptions)
            {
                SpiralDesign spiral = EditHxModel.Design as SpiralDesign;
                optionCheckH.Checked = spiral.IsSpiralGroundingStrap;
                optionCheckG.Checked = spiral.IsIsolierClips;
                optionCheckF.Checked = spiral.IsSpiralCostomizedNameplate;
                optionCheckE.Checked = spiral.IsSpiralDrying;
                optionCheckD.Checked = spiral.IsAnchorBolts;
                if (optionCheckH.Checked)
                {
                    plateComboBox.SelectedIndex = spiral.SpiralGroundingStrap;
                }
                if (optionCheckG.Checked)
                {
                    frameComboBox.SelectedIndex = spiral.IsolierClips;
                }
                if (optionCheckE.Checked)
                {
                    summaryNumericInput.Value = (decimal)spiral.SpiralDrying;
                }
                if (optionCheckD.Checked)
                {
                    shellComboBox.SelectedIndex = spiral.AnchorBolts;
                }
            }

            // Modular options are filled only for a modular, non-legacy model with the option
            // shown. The shell and end-cover materials set here overwrite the plate-pack
            // selections made earlier in this method.
            if (EditHxModel.RunOptions.ShowModularOptions && EditHxModel.Input.ModelComb.IsModularModel && !EditHxModel.RunOptions.IsLegacyModel)
            {
                ModularSpwModel geoModel = EditHxModel.Design as ModularSpwModel;
                optionCheckI.Checked = geoModel.IsUnitSupportAdded;
                optionCheckP.Checked = geoModel.IsPlateElbowAdded;
                optionCheckO.Checked = geoModel.IsShellElbowAdded;
                optionCheckN.Checked = geoModel.IsPlateReducerAdded;
                optionCheckM.Checked = geoModel.IsShellReducerAdded;
                bellUnitGroupB.SelectedItem = geoModel.ModularShell.ShellMaterial;
                betaBox.SelectedItem = geoModel.ModularEndCoverOne.MetalMatlCode;
                alphaBox.SelectedItem = geoModel.ModularEndCoverTwo.MetalMatlCode;
                // Each quantity is copied only when its fitting was added. The cast to `decimal`
                // feeds the numeric inputs, which accept only values inside their configured
                // range.
                if (geoModel.IsPlateElbowAdded)
                {
                    optionsNumericInput4.Value = (decimal)geoModel.PlateElbowQty;
                }
                if (geoModel.IsShellElbowAdded)
                {
                    optionsNumericInput3.Value = (decimal)geoModel.ShellElbowQty;
                }
                if (geoModel.IsPlateReducerAdded)
                {
                    optionsNumericInput2.Value = (decimal)geoModel.PlateReduceQty;
                }
                if (geoModel.IsShellReducerAdded)
                {
                    optionsNumericInput1.Value = (decimal)geoModel.ShellReducerQty;
                }
                // Reducer fittings are looked up only when the plate reducer box was checked from
                // the model. Nozzles at S1–S4 select a fitting by one part-number test, and
                // nozzles at M1–M4 by the alternate test.
                if (optionCheckN.Checked)
                {
                    foreach (NozzleInfo nozzle in EditHxModel.Design.Nozzles)
                    {
                        // A new scope per nozzle lets the predicate passed to `Where` compare each
                        // fitting against this nozzle. `FirstOrDefault` takes the first matching
                        // fitting, and a later matching nozzle at the same kind of location
                        // replaces the earlier selection.
                        NozzleMatchScope scope = new NozzleMatchScope();
                        scope.part = nozzle;
                        if (scope.part.Location == NozzleLocation.S1 || scope.part.Location == NozzleLocation.S2 || scope.part.Location == NozzleLocation.S3 || scope.part.Location == NozzleLocation.S4)
                        {
                            if (scope.part.ReducerPartNo != null)
                            {
                                ModularFittings fitting = Settings.ModularFittings.Where(scope.IsSamePartNo).FirstOrDefault();
                                if (fitting != null)
                                {
                                    choiceComboW.SelectedItem = fitting;
                                }
                            }
                        }
                        if (scope.part.Location == NozzleLocation.M1 || scope.part.Location == NozzleLocation.M2 || scope.part.Location == NozzleLocation.M3 || scope.part.Location == NozzleLocation.M4)
                        {
                            if (scope.part.ReducerPartNo != null)
                            {
                                ModularFittings fitting = Settings.ModularFittings.Where(scope.IsSamePartNoAlt).FirstOrDefault();
                                if (fitting != null)
                                {
                                    choiceComboX.SelectedItem = fitting;
                                }
                            }
                        }
                    }
                }
            }
        }
        finally
        {
            // Passing false resumes layout without forcing an immediate layout pass.
            this.ResumeLayout(false);
        }
    }
}
