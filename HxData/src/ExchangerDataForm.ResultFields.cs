/*
 * Copies one computed model output back into the exchanger form's controls, converting each
 * measurement to a chosen unit and rounding most values for display. RefreshSelected first reloads
 * the input fields from designInput unless isUpdating is set. It then fills, in order, the primary
 * and secondary stream fields, run results, messages, frame, shell, nozzle, pricing, property,
 * velocity and option controls. Stream values come from the design input when it was fixed or
 * supplied, and otherwise from the model's run result. Units come from the entered values where
 * they exist and from unitSystem otherwise. Some steps write into the output's design object or
 * remove tabs, so the order of the blocks matters.
 */
using System;
using System.Linq;
using System.Windows.Forms;

public partial class ExchangerDataForm : CustomForms.PersistStateForm {

    /// <summary>
    /// When _modelOutput is null, only the input reload runs. Otherwise designInput.Streams and
    /// _modelOutput.Run.Streams are read at index 0 for the primary side and index 1 for the
    /// secondary side. Run.Plates is the divisor for every per-plate flow.
    /// </summary>
    private void RefreshSelected(ModelOutput _modelOutput, bool _loadOptions) {
        // Layout is suspended for the whole refresh and resumed in the finally block. That way the
        // early return for a null output, or any exception, still resumes it. ResumeLayout(false)
        // does not force an immediate layout pass.
        SuspendLayout();
        try {
            // The input side is reloaded before the null check, so a call with no output still
            // refreshes the input fields. While isUpdating is set, the input controls are left
            // untouched.
            if (!isUpdating) LoadFormFromData(designInput);

            if (_modelOutput == null) return;

            // temperature UOM's
            Measurements.TemperatureType _PrimTi_InputTempUOM;
            // The input temperature unit is the unit of whichever primary temperature was entered:
            // inlet first, then outlet, then the unit system default. For example, if the inlet is
            // open and the outlet was entered in some unit, that outlet unit is used for the inlet
            // display too.
            if (!designInput.Streams[0].InletTemperature.IsValueOpen) _PrimTi_InputTempUOM = designInput.Streams[0].InletTemperature.MeasurementUOM;
            else if (!designInput.Streams[0].OutletTemperature.IsValueOpen) _PrimTi_InputTempUOM = designInput.Streams[0].OutletTemperature.MeasurementUOM;
            else _PrimTi_InputTempUOM = unitSystem.DefaultTemperature;

            // The result unit follows the same rule with the preference reversed: outlet first,
            // then inlet, then the default.
            Measurements.TemperatureType _PrimTi_ResultTempUOM;
            if (!designInput.Streams[0].OutletTemperature.IsValueOpen) _PrimTi_ResultTempUOM = designInput.Streams[0].OutletTemperature.MeasurementUOM;
            else if (!designInput.Streams[0].InletTemperature.IsValueOpen) _PrimTi_ResultTempUOM = designInput.Streams[0].InletTemperature.MeasurementUOM;
            else _PrimTi_ResultTempUOM = unitSystem.DefaultTemperature;

            // flow UOM's
            Measurements.VolumeFlowType _PrimVol_InputFlowUOM;
            // Flow units look at the primary stream first and fall back to the secondary stream's
            // entered unit, so both sides show one unit when only one side's flow was given. The
            // secondary unit search further down reverses this order.
            if (designInput.Streams[0].HasVolumeFlow && !designInput.Streams[0].VolumeFlow.IsValueOpen) _PrimVol_InputFlowUOM = designInput.Streams[0].VolumeFlow.MeasurementUOM;
            else if (designInput.Streams[1].HasVolumeFlow && !designInput.Streams[1].VolumeFlow.IsValueOpen) _PrimVol_InputFlowUOM = designInput.Streams[1].VolumeFlow.MeasurementUOM;
            else _PrimVol_InputFlowUOM = unitSystem.DefaultVolumeFlow;

            // The mass flow unit uses the same primary-then-secondary search as volume flow,
            // ending at the default mass flow unit.
            Measurements.MassFlowType _PrimMass_InputFlowUOM;
            if (designInput.Streams[0].HasMassFlow && !designInput.Streams[0].MassFlow.IsValueOpen) _PrimMass_InputFlowUOM = designInput.Streams[0].MassFlow.MeasurementUOM;
            else if (designInput.Streams[1].HasMassFlow && !designInput.Streams[1].MassFlow.IsValueOpen) _PrimMass_InputFlowUOM = designInput.Streams[1].MassFlow.MeasurementUOM;
            else _PrimMass_InputFlowUOM = unitSystem.DefaultMassFlow;

            // Tin
            if (designInput.Streams[0].InletTemperatureFixed) outletTemperature.Value = Math.Round(designInput.Streams[0].InletTemperature.Convert(_PrimTi_InputTempUOM), 2);
            else if (!_modelOutput.Run.Streams[0].InletTemperature.IsValueOpen) outletTemperature.Value = Math.Round(_modelOutput.Run.Streams[0].InletTemperature.Convert(_PrimTi_InputTempUOM), 2);
            // A fixed inlet temperature is taken from the design input; otherwise the model's
            // computed value is shown if it has one. When neither applies, the field keeps its
            // previous number, but its unit is still switched here.
            outletTemperature.SelectedTemperatureType = _PrimTi_InputTempUOM;

            // Tout
            if (designInput.Streams[0].OutletTemperatureFixed && designInput.RunType != Common.RunType.BackCalculation) inletTemperature.Value = Math.Round(designInput.Streams[0].OutletTemperature.Convert(_PrimTi_ResultTempUOM), 2);
            else if (!_modelOutput.Run.Streams[0].OutletTemperature.IsValueOpen) inletTemperature.Value = Math.Round(_modelOutput.Run.Streams[0].OutletTemperature.Convert(_PrimTi_ResultTempUOM), 2);
            // The outlet uses the design value only when it is fixed and the run is not
            // BackCalculation. In a back calculation the model's computed outlet is shown instead,
            // even when the design fixed it.
            inletTemperature.SelectedTemperatureType = _PrimTi_ResultTempUOM;

            // Vol
            if (designInput.Streams[0].HasVolumeFlow) {
                // When the design has a volume flow, it is shown as given, without an IsValueOpen
                // check. feedVolumeFlow is the same total divided by Run.Plates and rounded after
                // dividing; for example, 100 over 20 plates gives 5.00.
                inletVolumeFlow.Value = Math.Round(designInput.Streams[0].VolumeFlow.Convert(_PrimVol_InputFlowUOM), 2);
                feedVolumeFlow.Value = Math.Round(designInput.Streams[0].VolumeFlow.Convert(_PrimVol_InputFlowUOM) / _modelOutput.Run.Plates, 2);
            } else if (!_modelOutput.Run.Streams[0].VolumeFlow.IsValueOpen) {
                // Otherwise the model's computed volume flow is used, with the same per-plate
                // split.
                inletVolumeFlow.Value = Math.Round(_modelOutput.Run.Streams[0].VolumeFlow.Convert(_PrimVol_InputFlowUOM), 2);
                feedVolumeFlow.Value = Math.Round(_modelOutput.Run.Streams[0].VolumeFlow.Convert(_PrimVol_InputFlowUOM) / _modelOutput.Run.Plates, 2);
            } else {
                // With no flow from either source, both fields are blanked so numbers from an
                // earlier selection do not remain.
                inletVolumeFlow.Text = string.Empty;
                feedVolumeFlow.Text = string.Empty;
            }
            // The unit is applied after all three branches, including the blanked one.
            inletVolumeFlow.SelectedVolumeFlowType = _PrimVol_InputFlowUOM;
            feedVolumeFlow.SelectedVolumeFlowType = _PrimVol_InputFlowUOM;

            // Mass
            if (designInput.Streams[0].HasMassFlow) {
                // Mass flow follows the volume pattern but has no branch that clears the text. So
                // when neither source has a value, the previous numbers stay in place.
                inletMassFlow.Value = Math.Round(designInput.Streams[0].MassFlow.Convert(_PrimMass_InputFlowUOM), 2);
                feedMassFlow.Value = Math.Round(designInput.Streams[0].MassFlow.Convert(_PrimMass_InputFlowUOM) / _modelOutput.Run.Plates, 2);
            } else if (!_modelOutput.Run.Streams[0].MassFlow.IsValueOpen) {
                inletMassFlow.Value = Math.Round(_modelOutput.Run.Streams[0].MassFlow.Convert(_PrimMass_InputFlowUOM), 2);
                feedMassFlow.Value = Math.Round(_modelOutput.Run.Streams[0].MassFlow.Convert(_PrimMass_InputFlowUOM) / _modelOutput.Run.Plates, 2);
            }
            inletMassFlow.SelectedMassFlowType = _PrimMass_InputFlowUOM;
            feedMassFlow.SelectedMassFlowType = _PrimMass_InputFlowUOM;

            // Pressure is converted to the unit the user entered for this stream and is not
            // rounded, unlike the temperatures and flows.
            shellOutletPressure.Value = _modelOutput.Run.Streams[0].Pressure.Convert(designInput.Streams[0].Pressure.MeasurementUOM);
            shellOutletPressure.SelectedPressureType = designInput.Streams[0].Pressure.MeasurementUOM;
            // Wall shear stress is shown in a pressure-typed control, with the default shear
            // stress unit used as its pressure type.
            tubeOutletPressure.Value = _modelOutput.Run.Streams[0].WallShearStress.Convert(unitSystem.DefaultShearStress);
            tubeOutletPressure.SelectedPressureType = unitSystem.DefaultShearStress;

            // secondary variables

            //  Tin
            if (!designInput.Streams[1].InletTemperature.IsValueOpen) _PrimTi_InputTempUOM = designInput.Streams[1].InletTemperature.MeasurementUOM;
            else if (!designInput.Streams[1].OutletTemperature.IsValueOpen) _PrimTi_InputTempUOM = designInput.Streams[1].OutletTemperature.MeasurementUOM;
            else _PrimTi_InputTempUOM = unitSystem.DefaultTemperature;

            // Tout
            if (!designInput.Streams[1].OutletTemperature.IsValueOpen) _PrimTi_ResultTempUOM = designInput.Streams[1].OutletTemperature.MeasurementUOM;
            else if (!designInput.Streams[1].InletTemperature.IsValueOpen) _PrimTi_ResultTempUOM = designInput.Streams[1].InletTemperature.MeasurementUOM;
            else _PrimTi_ResultTempUOM = unitSystem.DefaultTemperature;

            // Vol
            if (designInput.Streams[1].HasVolumeFlow && !designInput.Streams[1].VolumeFlow.IsValueOpen) _PrimVol_InputFlowUOM = designInput.Streams[1].VolumeFlow.MeasurementUOM;
            else if (designInput.Streams[0].HasVolumeFlow && !designInput.Streams[0].VolumeFlow.IsValueOpen) _PrimVol_InputFlowUOM = designInput.Streams[0].VolumeFlow.MeasurementUOM;
            else _PrimVol_InputFlowUOM = unitSystem.DefaultVolumeFlow;

            // Mass
            if (designInput.Streams[1].HasMassFlow && !designInput.Streams[1].MassFlow.IsValueOpen) _PrimMass_InputFlowUOM = designInput.Streams[1].MassFlow.MeasurementUOM;
            else if (designInput.Streams[0].HasMassFlow && !designInput.Streams[0].MassFlow.IsValueOpen) _PrimMass_InputFlowUOM = designInput.Streams[0].MassFlow.MeasurementUOM;
            else _PrimMass_InputFlowUOM = unitSystem.DefaultMassFlow;

            // The four unit variables were just recomputed for the secondary stream, so the
            // primary display units are no longer held after this point. The secondary inlet
            // follows the same fixed-design-then-model rule as the primary one.
            if (designInput.Streams[1].InletTemperatureFixed) minimumTemperature.Value = Math.Round(designInput.Streams[1].InletTemperature.Convert(_PrimTi_InputTempUOM), 2);
            else if (!_modelOutput.Run.Streams[1].InletTemperature.IsValueOpen) minimumTemperature.Value = Math.Round(_modelOutput.Run.Streams[1].InletTemperature.Convert(_PrimTi_InputTempUOM), 2);
            // As on the primary side, the unit is switched even when no value was written.
            minimumTemperature.SelectedTemperatureType = _PrimTi_InputTempUOM;

            // As on the primary side, a fixed secondary outlet is shown only outside
            // BackCalculation runs.
            if (designInput.Streams[1].OutletTemperatureFixed && designInput.RunType != Common.RunType.BackCalculation) designTemperature.Value = Math.Round(designInput.Streams[1].OutletTemperature.Convert(_PrimTi_ResultTempUOM), 2);
            else if (!_modelOutput.Run.Streams[1].OutletTemperature.IsValueOpen) designTemperature.Value = Math.Round(_modelOutput.Run.Streams[1].OutletTemperature.Convert(_PrimTi_ResultTempUOM), 2);
            designTemperature.SelectedTemperatureType = _PrimTi_ResultTempUOM;

            // Secondary volume flow mirrors the primary logic, with productVolumeFlow holding the
            // per-plate share of the same total.
            if (designInput.Streams[1].HasVolumeFlow) {
                outletVolumeFlow.Value = Math.Round(designInput.Streams[1].VolumeFlow.Convert(_PrimVol_InputFlowUOM), 2);
                productVolumeFlow.Value = Math.Round(designInput.Streams[1].VolumeFlow.Convert(_PrimVol_InputFlowUOM) / _modelOutput.Run.Plates, 2);
            } else if (!_modelOutput.Run.Streams[1].VolumeFlow.IsValueOpen) {
                outletVolumeFlow.Value = Math.Round(_modelOutput.Run.Streams[1].VolumeFlow.Convert(_PrimVol_InputFlowUOM), 2);
                productVolumeFlow.Value = Math.Round(_modelOutput.Run.Streams[1].VolumeFlow.Convert(_PrimVol_InputFlowUOM) / _modelOutput.Run.Plates, 2);
            } else {
                outletVolumeFlow.Text = string.Empty;
                productVolumeFlow.Text = string.Empty;
            }
            // The unit may differ from the primary flow unit, because the secondary search starts
            // at stream 1.
            outletVolumeFlow.SelectedVolumeFlowType = _PrimVol_InputFlowUOM;
            productVolumeFlow.SelectedVolumeFlowType = _PrimVol_InputFlowUOM;

            // Like the primary mass block, no branch blanks these fields when neither value
            // exists.
            if (designInput.Streams[1].HasMassFlow) {
                outletMassFlow.Value = Math.Round(designInput.Streams[1].MassFlow.Convert(_PrimMass_InputFlowUOM), 2);
                productMassFlow.Value = Math.Round(designInput.Streams[1].MassFlow.Convert(_PrimMass_InputFlowUOM) / _modelOutput.Run.Plates, 2);
            } else if (!_modelOutput.Run.Streams[1].MassFlow.IsValueOpen) {
                outletMassFlow.Value = Math.Round(_modelOutput.Run.Streams[1].MassFlow.Convert(_PrimMass_InputFlowUOM), 2);
                productMassFlow.Value = Math.Round(_modelOutput.Run.Streams[1].MassFlow.Convert(_PrimMass_InputFlowUOM) / _modelOutput.Run.Plates, 2);
            }
            outletMassFlow.SelectedMassFlowType = _PrimMass_InputFlowUOM;
            productMassFlow.SelectedMassFlowType = _PrimMass_InputFlowUOM;

            // Secondary pressure is shown in the secondary stream's own entered unit, which can
            // differ from the primary's.
            shellInletPressure.Value = _modelOutput.Run.Streams[1].Pressure.Convert(designInput.Streams[1].Pressure.MeasurementUOM);
            shellInletPressure.SelectedPressureType = designInput.Streams[1].Pressure.MeasurementUOM;
            tubeInletPressure.Value = _modelOutput.Run.Streams[1].WallShearStress.Convert(unitSystem.DefaultShearStress);
            tubeInletPressure.SelectedPressureType = unitSystem.DefaultShearStress;

            // run results
            heatFluxInput.Value = Math.Round(_modelOutput.Run.HeatLoad.Convert(unitSystem.DefaultHeatUnit), 2);
            heatFluxInput.SelectedHeatUnitType = unitSystem.DefaultHeatUnit;
            // Run results are converted to unitSystem defaults rather than to any entered unit.
            // All of them except fouling resistance and efficiency are rounded to two decimals.
            crossAreaInput.Value = Math.Round(_modelOutput.Run.Area.Convert(unitSystem.DefaultArea), 2);
            crossAreaInput.SelectedAreaType = unitSystem.DefaultArea;
            cleanCoefficientInput.Value = Math.Round(_modelOutput.Run.CleanCoefficient.Convert(unitSystem.DefaultHeatCoefficient), 2);
            cleanCoefficientInput.SelectedHeatCoefficientType = unitSystem.DefaultHeatCoefficient;
            filmCoefficientInput.Value = Math.Round(_modelOutput.Run.FilmCoefficient.Convert(unitSystem.DefaultHeatCoefficient), 2);
            filmCoefficientInput.SelectedHeatCoefficientType = unitSystem.DefaultHeatCoefficient;
            // The interval is cast to the generic Measurement type to reach its Convert overload.
            // The default temperature enum is cast to the interval enum, which maps by underlying
            // value, so the interval unit chosen is the one with the same number.
            logMeanInput.Value = Math.Round(((Measurements.Measurement<Measurements.TemperatureIntervalType, Measurements.TemperatureInterval>)_modelOutput.Run.TemperatureInterval).Convert((Measurements.TemperatureIntervalType)unitSystem.DefaultTemperature), 2);
            logMeanInput.SelectedTemperatureIntervalType = (Measurements.TemperatureIntervalType)unitSystem.DefaultTemperature;
            efficiencyResistanceInput.Value = _modelOutput.Run.FoulingResistance.Convert(unitSystem.DefaultFoulingResistance);
            efficiencyResistanceInput.SelectedHxResistanceType = unitSystem.DefaultFoulingResistance;
            // Efficiency is written as text formatted by NumberFormat2, not through a unit
            // control.
            efficiencyValue.Text = NumberFormat2.FormatNumber(_modelOutput.Run.Efficiency);

            // messages
            messageBox.Clear();
            // The box is cleared first so messages from an earlier output do not pile up. Each
            // message text is followed by the table text 20403.
            foreach (ValidationMessage _message in _modelOutput.Messages) {
                messageBox.AppendText(_message.Text);
                messageBox.AppendText(StringTable.GetText2(20403));
            }

            // Plate material and thickness are selected from the design whatever its type.
            TitleLabel.SelectedEntry = _modelOutput.Design.PlateMatl;
            designPressureValue.SelectedEntry = _modelOutput.Design.PlateThickness;

            // frame
            if (_modelOutput.Design is SuperchangerDesign) {
                // This block runs only for SuperchangerDesign outputs. For other designs these
                // frame controls keep whatever they showed before.
                SuperchangerDesign _superchanger = _modelOutput.Design as SuperchangerDesign;
                coverWidth.Value = _superchanger.ADimMin.Convert(unitSystem.DefaultLength);
                coverWidth.SelectedLengthType = unitSystem.DefaultLength;
                coverLength.Value = _superchanger.ADimMax.Convert(unitSystem.DefaultLength);
                coverLength.SelectedLengthType = unitSystem.DefaultLength;
                gasketWidth.Value = _superchanger.ADim.Convert(unitSystem.DefaultLength);
                gasketWidth.SelectedLengthType = unitSystem.DefaultLength;
                // Base and total lengths come from the design's calculation methods rather than
                // from stored fields.
                gasketLength.Value = _superchanger.CalculateBaseLength().Convert(unitSystem.DefaultLength);
                gasketLength.SelectedLengthType = unitSystem.DefaultLength;
                frameWidth.Value = _superchanger.CalculateTotalLength().Convert(unitSystem.DefaultLength);
                frameWidth.SelectedLengthType = unitSystem.DefaultLength;
                frameLength.Value = _superchanger.Frame.FrameLength.Convert(unitSystem.DefaultLength);
                frameLength.SelectedLengthType = unitSystem.DefaultLength;
                shellLengthInput.Value = _superchanger.Frame.ShellLength.Convert(unitSystem.DefaultLength);
                shellLengthInput.SelectedLengthType = unitSystem.DefaultLength;
                tubeLengthInput.Value = _superchanger.Frame.TubeLength.Convert(unitSystem.DefaultLength);
                tubeLengthInput.SelectedLengthType = unitSystem.DefaultLength;
                // Gasket is read by side: index 0 for side 1 and index 1 for side 2.
                side1GasketField.SelectedEntry = _superchanger.Gasket[0];
                side2GasketField.SelectedEntry = _superchanger.Gasket[1];
                LabelSeven.SelectedEntry = _superchanger.Frame.MetalMatlCode;
                // Each material and surface type code is applied only when present. A null code
                // leaves the control's earlier selection rather than clearing it.
                if (_superchanger.Frame.FrameSupportMatlCode != null) {
                    LabelEight.SelectedEntry = _superchanger.Frame.FrameSupportMatlCode;
                }
                if (_superchanger.Frame.LowerGuideBarMatlCode != null) {
                    LabelSix.SelectedEntry = _superchanger.Frame.LowerGuideBarMatlCode;
                }
                if (_superchanger.Frame.UpperGuideBarMatlCode != null) {
                    LabelTen.SelectedEntry = _superchanger.Frame.UpperGuideBarMatlCode;
                }
                if (_superchanger.Frame.RollerAssyMatlCode != null) {
                    labelFive.SelectedEntry = _superchanger.Frame.RollerAssyMatlCode;
                }
                if (_superchanger.Frame.FootPadMatlCode != null) {
                    footPadMaterialField.SelectedEntry = _superchanger.Frame.FootPadMatlCode;
                }
                if (_superchanger.Frame.FrameSurfaceTypeCode != null) {
                    frameSurfaceTypeField.SelectedEntry = _superchanger.Frame.FrameSurfaceTypeCode;
                }
                if (_superchanger.Frame.FrameSupportSurfaceTypeCode != null) {
                    frameSupportSurfaceTypeField.SelectedEntry = _superchanger.Frame.FrameSupportSurfaceTypeCode;
                }
                if (_superchanger.Frame.BoltAssySurfaceTypeCode != null) {
                    boltAssySurfaceTypeField.SelectedEntry = _superchanger.Frame.BoltAssySurfaceTypeCode;
                }
                if (_superchanger.Frame.LowerGuideBarSurfaceTypeCode != null) {
                    lowerGuideBarSurfaceTypeField.SelectedEntry = _superchanger.Frame.LowerGuideBarSurfaceTypeCode;
                }
                if (_superchanger.Frame.UpperGuideBarSurfaceTypeCode != null) {
                    heightMax.SelectedEntry = _superchanger.Frame.UpperGuideBarSurfaceTypeCode;
                }
                if (_superchanger.Frame.FootPadSurfaceTypeCode != null) {
                    footPadSurfaceTypeField.SelectedEntry = _superchanger.Frame.FootPadSurfaceTypeCode;
                }
                // With OverrideSurfaceColor on, one SurfaceColorCode is built and assigned to all
                // five frame color properties of the design itself, so the output object changes,
                // not just the form. This must run before the color checks that follow, so those
                // checks see the override and every color field selects it.
                if (ReportWriter2.OverrideSurfaceColor) {
                    var _tempSfc = new HxData.Model.SurfaceColorCode();
                    _tempSfc.code = 34;
                    _tempSfc.codeId = 4;
                    _tempSfc.label = StringTable.GetText2(24224);
                    HxData.Model.SurfaceColorCode _preventActiveX = _tempSfc;
                    _superchanger.Frame.FrameSurfaceColorCode = _preventActiveX;
                    _superchanger.Frame.FrameSupportSurfaceColorCode = _preventActiveX;
                    _superchanger.Frame.LowerGuideBarSurfaceColorCode = _preventActiveX;
                    _superchanger.Frame.UpperGuideBarSurfaceColorCode = _preventActiveX;
                    _superchanger.Frame.FootPadSurfaceColorCode = _preventActiveX;
                }
                // Without the override, a null color code leaves the previous selection, as with
                // the material codes.
                if (_superchanger.Frame.FrameSurfaceColorCode != null) {
                    frameSurfaceColorField.SelectedEntry = _superchanger.Frame.FrameSurfaceColorCode;
                }
                if (_superchanger.Frame.FrameSupportSurfaceColorCode != null) {
                    frameSupportSurfaceColorField.SelectedEntry = _superchanger.Frame.FrameSupportSurfaceColorCode;
                }
                if (_superchanger.Frame.LowerGuideBarSurfaceColorCode != null) {
                    lowerGuideBarAssyColorField.SelectedEntry = _superchanger.Frame.LowerGuideBarSurfaceColorCode;
                }
                if (_superchanger.Frame.UpperGuideBarSurfaceColorCode != null) {
                    heightMin.SelectedEntry = _superchanger.Frame.UpperGuideBarSurfaceColorCode;
                }
                if (_superchanger.Frame.FootPadSurfaceColorCode != null) {
                    footPadSurfaceColorField.SelectedEntry = _superchanger.Frame.FootPadSurfaceColorCode;
                }
                // boltHardware
                framePressureClassField.SelectedEntry = _superchanger.Frame.PressureClassCode;
                // Pressure class and bolt diameter are assigned without a null check, unlike the
                // optional codes around them.
                boltDiameterField.SelectedEntry = _superchanger.Frame.BoltDiameterCode;
                if (_superchanger.Frame.BoltMatlCode != null) {
                    LabelNine.SelectedEntry = _superchanger.Frame.BoltMatlCode;
                }

                // frameDimension
                weightMaxLength.Value = _superchanger.Frame.MaxLength.Convert(unitSystem.DefaultLength);
                weightMaxLength.SelectedLengthType = unitSystem.DefaultLength;
                weightMinLength.Value = _superchanger.Frame.MinLength.Convert(unitSystem.DefaultLength);
                weightMinLength.SelectedLengthType = unitSystem.DefaultLength;
                heightInput.Value = _superchanger.Frame.Height.Convert(unitSystem.DefaultLength);
                heightInput.SelectedLengthType = unitSystem.DefaultLength;
                // The enable checkboxes mirror the frame's flags. Height and width values are
                // filled whether or not those flags are set.
                heightEnableCheck.Checked = _superchanger.Frame.HeightEnabled;
                widthInput.Value = _superchanger.Frame.Width.Convert(unitSystem.DefaultLength);
                widthInput.SelectedLengthType = unitSystem.DefaultLength;
                widthEnableCheck.Checked = _superchanger.Frame.WidthEnabled;
                // Support type is also assigned without a null check.
                frameSupportTypeField.SelectedEntry = _superchanger.Frame.SupportTypeCode;
            }

            // Product and feed masses are shown for every design type, outside the superchanger
            // block.
            productMass.Value = _modelOutput.Design.ProductMass.Convert(unitSystem.DefaultMass);
            productMass.SelectedMassType = unitSystem.DefaultMass;
            feedMass.Value = _modelOutput.Design.FeedMass.Convert(unitSystem.DefaultMass);
            feedMass.SelectedMassType = unitSystem.DefaultMass;

            // Superchanger-only and shell-only panels are shown or hidden on every call, so
            // switching between design types updates them both ways.
            if (_modelOutput.Design is SuperchangerDesign) {
                footerPanel.Visible = true;
                offsetLabel.Visible = true;
            } else {
                footerPanel.Visible = false;
                offsetLabel.Visible = false;
            }
            if (_modelOutput.Design is ShellConfiguration) {
                cornerGroup.Visible = true;
                flowGroup.Visible = true;
                clearanceGroup.Visible = true;
            } else {
                cornerGroup.Visible = false;
                flowGroup.Visible = false;
                clearanceGroup.Visible = false;
            }

            // Plate and channel counts are written as plain text. These same texts are parsed back
            // further down to compute velocityResult.
            pressureInput.Text = _modelOutput.Run.Plates.ToString();
            flowInput.Text = _modelOutput.Run.Channels.ToString();

            // shell
            if (_modelOutput.Design is ShellConfiguration) {
                // Shell materials fill LabelThree, LabelTwo and LabelOne. The modular block at the
                // end writes the same three labels, so for a design that is a ShellConfiguration
                // and also has IsModular set, the modular values are the ones left showing.
                ShellConfiguration _shellConfiguration = _modelOutput.Design as ShellConfiguration;
                LabelThree.SelectedEntry = _shellConfiguration.Shell.MatlCode;
                LabelTwo.SelectedEntry = _shellConfiguration.LeftCoverPlate.MatlCode;
                LabelOne.SelectedEntry = _shellConfiguration.RightCoverPlate.MatlCode;
                edgeLength.Value = _shellConfiguration.Shell.EdgeLength.Convert(unitSystem.DefaultLength);
                edgeLength.SelectedLengthType = unitSystem.DefaultLength;
                edgeOffset.Value = _shellConfiguration.Shell.EdgeOffset.Convert(unitSystem.DefaultLength);
                edgeOffset.SelectedLengthType = unitSystem.DefaultLength;
                cornerWidth.Value = _shellConfiguration.Shell.CornerWidth.Convert(unitSystem.DefaultLength);
                cornerWidth.SelectedLengthType = unitSystem.DefaultLength;
                cornerHeight.Value = _shellConfiguration.Shell.CornerHeight.Convert(unitSystem.DefaultLength);
                cornerHeight.SelectedLengthType = unitSystem.DefaultLength;
                // Flow and clearance lengths come from the left and right cover plates
                // respectively.
                flowLength.Value = _shellConfiguration.LeftCoverPlate.Length.Convert(unitSystem.DefaultLength);
                flowLength.SelectedLengthType = unitSystem.DefaultLength;
                clearanceLength.Value = _shellConfiguration.RightCoverPlate.Length.Convert(unitSystem.DefaultLength);
                clearanceLength.SelectedLengthType = unitSystem.DefaultLength;
            }

            // nozzles
            ReportFlags _reportFlags = ReportWriter2.GetModelType(_modelOutput.Selection.ModelComb.Model.FamilyCode.Code);
            // Every nozzle control is first reset to an empty Nozzle2 with NotSet flow and given
            // the model family's report flags. This keeps nozzles from a previously shown design
            // off controls that this design leaves unused.
            foreach (EditableControl _control in EditableControls) {
                ((FlowNozzle2<Nozzle2>)_control.Nozzle).Payload = new Nozzle2();
                _control.Nozzle.Flow = Common.NozzleFlow.NotSet;
                _control.Parts = _reportFlags;
            }
            // Each fitting goes to the control at its Location value minus one, so Location 1
            // lands on EditableControls[0] and Location 3 on EditableControls[2]. Fittings whose
            // Location is zero or less are skipped. When two fittings share a Location, the later
            // one stays on the control.
            for (int t = 0; t < _modelOutput.Design.Fittings.Count; t++) {
                if ((int)_modelOutput.Design.Fittings[t].Location > 0) {
                    EditableControl _control = EditableControls[(int)_modelOutput.Design.Fittings[t].Location - 1];
                    ((FlowNozzle2<Nozzle2>)_control.Nozzle).Payload = _modelOutput.Design.Fittings[t];
                    _control.Nozzle.Flow = _modelOutput.Design.Fittings[t].Flow;
                }
            }
            // Layout is redone only after every payload and flow is set, using the same flags
            // given to each control.
            LayoutControls(_reportFlags);

            // pricing
            PricingSchema _pricingSchema = GetPricingSchema(_modelOutput.Selection.ModelComb.Model.FamilyCode.Code, _modelOutput.Design.Price.Amount);
            // The schema is picked from the family code and the design's price. ShowSchemaTab
            // returns the object whose prices and totals feed the boxes below, and flowRates keeps
            // it after this call.
            flowRates = ShowSchemaTab(_pricingSchema);
            // For the Panel schema, the first control in notesSplit.Panel1 is cast to
            // AmountEntryPanel and loads the whole output itself. Other schemas get their surface
            // and price set here.
            if (_pricingSchema == PricingSchema.Panel) {
                (notesSplit.Panel1.Controls[0] as AmountEntryPanel).LoadQuote(_modelOutput);
            } else {
                if (_modelOutput.Design is SuperchangerDesign) {
                    SuperchangerDesign _shroudDesign = _modelOutput.Design as SuperchangerDesign;
                    // The shroud price is passed through ConvertFromCurrency with the app
                    // currency, multiplied by the plate count, then rounded up. For example, 12.34
                    // per plate over 10 plates gives 123.4, stored as 124.
                    flowRates.Surface = Math.Ceiling(CurrencyExtensions.ConvertFromCurrency(_shroudDesign.ShroudPrice.Amount, AppSettings2.Currency) * _modelOutput.Run.Plates);
                }
                flowRates.Price = CurrencyItem.ConvertAmount(AppSettings2.Currency, _modelOutput.Design.Price.Amount, true);
            }
            // The long model name depends on the surface color override, the detail flag, the
            // configured name format and the user profile location.
            areaResult.Text = _modelOutput.Design.GetLongModelName(ReportWriter2.OverrideSurfaceColor, ReportWriter2.ShowDetails, _modelOutput, AppSettings2.ModelNameFormat, AppSetting.UserProfileLocation);
            // The displayed total is the schema's TotalPrice divided by the run's CurrencyFactor,
            // formatted with the format string from text 24233.
            ImperialResistanceBox.Text = (flowRates.TotalPrice / _modelOutput.Run.CurrencyFactor).ToString(StringTable.GetText2(24233));

            // The counts are parsed back from the text boxes, not taken from Run. A text that
            // fails to parse leaves zero, making the product 0. With 20 plates and 9 channels,
            // velocityResult shows 180.
            int _plates;
            int _channels;
            int.TryParse(pressureInput.Text, out _plates);
            int.TryParse(flowInput.Text, out _channels);
            velocityResult.Text = (_plates * _channels).ToString();

            // Outside the Quote schema these three fields are filled and made read-only; for Quote
            // they are emptied and made editable.
            if (_pricingSchema != PricingSchema.Quote) {
                prandtlResult.Text = StringTable.GetText2(24236);
                prandtlResult.ReadOnly = true;
                // The surface total uses the same CurrencyFactor division and format string as the
                // price total.
                MetricResistanceBox.Text = (flowRates.TotalSurface / _modelOutput.Run.CurrencyFactor).ToString(StringTable.GetText2(24233));
                MetricResistanceBox.ReadOnly = true;
                // temperatureResult repeats the plate count text.
                temperatureResult.Text = pressureInput.Text;
            } else {
                prandtlResult.Text = string.Empty;
                prandtlResult.ReadOnly = false;
                MetricResistanceBox.Text = string.Empty;
                MetricResistanceBox.ReadOnly = false;
                temperatureResult.Text = string.Empty;
            }

            // The properties tab is removed unless the setting matches. The velocity tab is also
            // removed unless ConfiguredIntValue is 2. Tabs removed here are not re-added by this
            // method.
            bool _showProperties = AppSetting.Settings[StringTable.GetText2(24243)].MatchesValue(StringTable.GetText2(4018));
            if (!_showProperties) {
                settingsTabs.Controls.Remove(propertiesTab);
                if (AppSetting.ConfiguredIntValue != 2) {
                    settingsTabs.Controls.Remove(velocityTab);
                }
            } else {
                // When the properties tab is kept, areaGroup is hidden instead, and both tabs
                // stay.
                areaGroup.Visible = false;
            }

            // properties
            heatUnitInput.Value = Math.Round(_modelOutput.Run.HeatLoad.Convert(unitSystem.DefaultHeatUnit), 2);
            // The properties controls repeat the run results in the same default units and
            // rounding. They are filled even when the properties tab was just removed.
            heatUnitInput.SelectedHeatUnitType = unitSystem.DefaultHeatUnit;
            areaInput.Value = Math.Round(_modelOutput.Run.Area.Convert(unitSystem.DefaultArea), 2);
            areaInput.SelectedAreaType = unitSystem.DefaultArea;
            overallCoefficientInput.Value = Math.Round(_modelOutput.Run.CleanCoefficient.Convert(unitSystem.DefaultHeatCoefficient), 2);
            overallCoefficientInput.SelectedHeatCoefficientType = unitSystem.DefaultHeatCoefficient;
            heatCoefficientInput.Value = Math.Round(_modelOutput.Run.FilmCoefficient.Convert(unitSystem.DefaultHeatCoefficient), 2);
            heatCoefficientInput.SelectedHeatCoefficientType = unitSystem.DefaultHeatCoefficient;
            temperatureIntervalInput.Value = Math.Round(((Measurements.Measurement<Measurements.TemperatureIntervalType, Measurements.TemperatureInterval>)_modelOutput.Run.TemperatureInterval).Convert((Measurements.TemperatureIntervalType)unitSystem.DefaultTemperature), 2);
            temperatureIntervalInput.SelectedTemperatureIntervalType = (Measurements.TemperatureIntervalType)unitSystem.DefaultTemperature;
            foulingResistanceInput.Value = _modelOutput.Run.FoulingResistance.Convert(unitSystem.DefaultFoulingResistance);
            foulingResistanceInput.SelectedHxResistanceType = unitSystem.DefaultFoulingResistance;
            foulingInput.Text = NumberFormat2.FormatNumber(_modelOutput.Run.Efficiency);
            // Fouling outlet and inlet temperatures use the default temperature unit, not the
            // units chosen for the stream fields.
            outletFoulingTemperature.Value = Math.Round(_modelOutput.Run.FoulingOutletTemperature.Convert(unitSystem.DefaultTemperature), 2);
            outletFoulingTemperature.SelectedTemperatureType = unitSystem.DefaultTemperature;
            inletFoulingTemperature.Value = Math.Round(_modelOutput.Run.FoulingInletTemperature.Convert(unitSystem.DefaultTemperature), 2);
            inletFoulingTemperature.SelectedTemperatureType = unitSystem.DefaultTemperature;
            // Friction factor and Reynolds number have no unit and are written as formatted text.
            // Viscosity and heat coefficient go to unit controls unrounded.
            densityValue.Text = NumberFormat2.FormatNumber(_modelOutput.Run.Streams[0].FrictionFactor);
            wallViscosityInput.Value = _modelOutput.Run.Streams[0].Viscosity.Convert(unitSystem.DefaultViscosity);
            wallViscosityInput.SelectedViscosityType = unitSystem.DefaultViscosity;
            densityInput.Value = _modelOutput.Run.Streams[0].HeatCoefficient.Convert(unitSystem.DefaultHeatCoefficient);
            densityInput.SelectedHeatCoefficientType = unitSystem.DefaultHeatCoefficient;
            wallViscosityValue.Text = NumberFormat2.FormatNumber(_modelOutput.Run.Streams[0].Reynolds);
            // The same four values follow for the secondary stream.
            viscosityValue.Text = NumberFormat2.FormatNumber(_modelOutput.Run.Streams[1].FrictionFactor);
            viscosityInput.Value = _modelOutput.Run.Streams[1].Viscosity.Convert(unitSystem.DefaultViscosity);
            viscosityInput.SelectedViscosityType = unitSystem.DefaultViscosity;
            wallCoefficientInput.Value = _modelOutput.Run.Streams[1].HeatCoefficient.Convert(unitSystem.DefaultHeatCoefficient);
            wallCoefficientInput.SelectedHeatCoefficientType = unitSystem.DefaultHeatCoefficient;
            coefficientValue.Text = NumberFormat2.FormatNumber(_modelOutput.Run.Streams[1].Reynolds);

            // velocities
            inletPressureDrop.Value = Math.Round(_modelOutput.Run.Streams[0].PressureDrop.Convert(unitSystem.DefaultPressureDrops), 4);
            // Pressure drops are rounded to four decimals and velocities to two.
            inletPressureDrop.SelectedPressureType = unitSystem.DefaultPressureDrops;
            peakVelocityInput.Value = Math.Round(_modelOutput.Run.Streams[0].PeakVelocity.Convert(unitSystem.DefaultVelocity), 2);
            peakVelocityInput.SelectedVelocityType = unitSystem.DefaultVelocity;
            outletPressureDrop.Value = Math.Round(_modelOutput.Run.Streams[0].PortPressureDrop.Convert(unitSystem.DefaultPressureDrops), 4);
            outletPressureDrop.SelectedPressureType = unitSystem.DefaultPressureDrops;
            headVelocityInput.Value = Math.Round(_modelOutput.Run.Streams[0].Velocity.Convert(unitSystem.DefaultVelocity), 2);
            headVelocityInput.SelectedVelocityType = unitSystem.DefaultVelocity;
            inletVelocityInput.Value = Math.Round(_modelOutput.Run.Streams[0].PortVelocity.Convert(unitSystem.DefaultVelocity), 2);
            inletVelocityInput.SelectedVelocityType = unitSystem.DefaultVelocity;
            // All eight optional length and velocity controls are made visible first, and each
            // pair is then hidden when its length is exactly zero. Visibility is therefore
            // recalculated on every call instead of staying hidden from an earlier output.
            nozzleDiameterInput.Visible = true;
            portLengthInput.Visible = true;
            nozzleVelocityInput.Visible = true;
            outletVelocityInput.Visible = true;
            minLengthInput.Visible = true;
            headerLengthInput.Visible = true;
            minVelocityInput.Visible = true;
            bypassVelocityInput.Visible = true;
            // A nonzero primary hanger length fills the length and velocity pair. A zero hides
            // both and leaves their old values unchanged.
            if (_modelOutput.Run.Streams[0].HangerLength.Value != 0d) {
                nozzleDiameterInput.Value = Math.Round(_modelOutput.Run.Streams[0].HangerLength.Convert(unitSystem.DefaultLength), 2);
                nozzleDiameterInput.SelectedLengthType = unitSystem.DefaultLength;
                nozzleVelocityInput.Value = Math.Round(_modelOutput.Run.Streams[0].HangerVelocity.Convert(unitSystem.DefaultVelocity), 2);
                nozzleVelocityInput.SelectedVelocityType = unitSystem.DefaultVelocity;
            } else {
                nozzleDiameterInput.Visible = false;
                nozzleVelocityInput.Visible = false;
            }
            // Channel length uses the same exact-zero test, written the other way round.
            if (_modelOutput.Run.Streams[0].ChannelLength.Value == 0d) {
                portLengthInput.Visible = false;
                outletVelocityInput.Visible = false;
            } else {
                portLengthInput.Value = Math.Round(_modelOutput.Run.Streams[0].ChannelLength.Convert(unitSystem.DefaultLength), 2);
                portLengthInput.SelectedLengthType = unitSystem.DefaultLength;
                outletVelocityInput.Value = Math.Round(_modelOutput.Run.Streams[0].ChannelVelocity.Convert(unitSystem.DefaultVelocity), 2);
                outletVelocityInput.SelectedVelocityType = unitSystem.DefaultVelocity;
            }
            // The secondary stream's drops and velocities follow the primary pattern and rounding.
            bypassPressureInput.Value = Math.Round(_modelOutput.Run.Streams[1].PressureDrop.Convert(unitSystem.DefaultPressureDrops), 4);
            bypassPressureInput.SelectedPressureType = unitSystem.DefaultPressureDrops;
            maxVelocityInput.Value = Math.Round(_modelOutput.Run.Streams[1].PeakVelocity.Convert(unitSystem.DefaultVelocity), 2);
            maxVelocityInput.SelectedVelocityType = unitSystem.DefaultVelocity;
            maxPressureDrop.Value = Math.Round(_modelOutput.Run.Streams[1].PortPressureDrop.Convert(unitSystem.DefaultPressureDrops), 4);
            maxPressureDrop.SelectedPressureType = unitSystem.DefaultPressureDrops;
            meanVelocityInput.Value = Math.Round(_modelOutput.Run.Streams[1].Velocity.Convert(unitSystem.DefaultVelocity), 2);
            meanVelocityInput.SelectedVelocityType = unitSystem.DefaultVelocity;
            headerVelocityInput.Value = Math.Round(_modelOutput.Run.Streams[1].PortVelocity.Convert(unitSystem.DefaultVelocity), 2);
            headerVelocityInput.SelectedVelocityType = unitSystem.DefaultVelocity;
            // Secondary hanger and channel pairs are hidden on a zero length, just like the
            // primary ones.
            if (_modelOutput.Run.Streams[1].HangerLength.Value == 0d) {
                minLengthInput.Visible = false;
                minVelocityInput.Visible = false;
            } else {
                minLengthInput.Value = Math.Round(_modelOutput.Run.Streams[1].HangerLength.Convert(unitSystem.DefaultLength), 2);
                minLengthInput.SelectedLengthType = unitSystem.DefaultLength;
                minVelocityInput.Value = Math.Round(_modelOutput.Run.Streams[1].HangerVelocity.Convert(unitSystem.DefaultVelocity), 2);
                minVelocityInput.SelectedVelocityType = unitSystem.DefaultVelocity;
            }
            if (_modelOutput.Run.Streams[1].ChannelLength.Value == 0d) {
                headerLengthInput.Visible = false;
                bypassVelocityInput.Visible = false;
            } else {
                headerLengthInput.Value = Math.Round(_modelOutput.Run.Streams[1].ChannelLength.Convert(unitSystem.DefaultLength), 2);
                headerLengthInput.SelectedLengthType = unitSystem.DefaultLength;
                bypassVelocityInput.Value = Math.Round(_modelOutput.Run.Streams[1].ChannelVelocity.Convert(unitSystem.DefaultVelocity), 2);
                bypassVelocityInput.SelectedVelocityType = unitSystem.DefaultVelocity;
            }

            // state variables
            if (_modelOutput.Features.HasOptions) {
                // Each checkbox is set from the design first. The combo or value tied to it is
                // then loaded only when that checkbox is checked; otherwise it keeps its earlier
                // selection.
                ExchangerOptions m1 = _modelOutput.Design as ExchangerOptions;
                limitVisibleCheck.Checked = m1.LimitVisible;
                limitLockCheck.Checked = m1.LimitLocked;
                limitAlarmCheck.Checked = m1.LimitAlarm;
                limitRequiredCheck.Checked = m1.LimitRequired;
                limitEnableCheck.Checked = m1.LimitEnabled;
                if (limitVisibleCheck.Checked) {
                    limitTypeCombo.SelectedIndex = m1.LimitTypeIndex;
                }
                if (limitLockCheck.Checked) {
                    limitScopeCombo.SelectedIndex = m1.LimitScopeIndex;
                }
                if (limitRequiredCheck.Checked) {
                    // NumericUpDown throws ArgumentOutOfRangeException when the decimal falls
                    // outside its Minimum and Maximum.
                    limitValueUpDown.Value = (decimal)m1.LimitValue;
                }
                if (limitEnableCheck.Checked) {
                    limitUnitCombo.SelectedIndex = m1.LimitUnitIndex;
                }
            }

            // state variables
            if (_modelOutput.Features.IsModular) {
                // The modular options follow the same pattern: each count is loaded only when its
                // option is selected. The shell and end-cover materials overwrite the labels
                // written by the shell block.
                ModularConstruction m1 = _modelOutput.Design as ModularConstruction;
                gasketCheck.Checked = m1.GasketSelected;
                summaryApproveCheck.Checked = m1.ApproveSelected;
                drainCheck.Checked = m1.DrainSelected;
                bypassCheck.Checked = m1.BypassSelected;
                summaryPrintCheck.Checked = m1.PrintSelected;
                LabelThree.SelectedEntry = m1.ModularShell.ShellMaterial;
                LabelTwo.SelectedEntry = m1.ModularEndCoverOne.MetalMatlCode;
                LabelOne.SelectedEntry = m1.ModularEndCoverTwo.MetalMatlCode;
                if (m1.ApproveSelected) {
                    passCountUpDown.Value = (decimal)m1.PassCount;
                }
                if (m1.DrainSelected) {
                    summaryScaleUpDown.Value = (decimal)m1.ScaleValue;
                }
                if (m1.BypassSelected) {
                    shellCountUpDown.Value = (decimal)m1.ShellCount;
                }
                if (m1.PrintSelected) {
                    plateCountUpDown.Value = (decimal)m1.PlateCount;
                }
                // bypassCheck was just set from BypassSelected, so reducers are matched only for
                // modular designs with that option selected.
                if (bypassCheck.Checked) {
                    foreach (Nozzle2 _fitting in _modelOutput.Design.Fittings) {
                        // S-location fittings drive FirstFilterCombo and M-location fittings drive
                        // SecondFilterCombo. When several fittings match, the last one in the list
                        // decides the selection. A reducer with no match leaves the combo
                        // unchanged.
                        if (_fitting.Location == Common.NozzleLocation.S1 || _fitting.Location == Common.NozzleLocation.S2 || _fitting.Location == Common.NozzleLocation.S3 || _fitting.Location == Common.NozzleLocation.S4) {
                            if (_fitting.ModularReducer != null) {
                                // Matching is by fittingsId against ModularFittingSource, so the
                                // combo is given the source's own entry rather than the fitting's
                                // reducer object. The first source entry with that id is used.
                                HxData.Model.ModularFittings _fittingIdStart = ModularFittingSource.ModularFittings.Where(c => c.fittingsId == _fitting.ModularReducer.fittingsId).FirstOrDefault();
                                if (_fittingIdStart != null) FirstFilterCombo.SelectedItem = _fittingIdStart;
                            }
                        }
                        if (_fitting.Location == Common.NozzleLocation.M1 || _fitting.Location == Common.NozzleLocation.M2 || _fitting.Location == Common.NozzleLocation.M3 || _fitting.Location == Common.NozzleLocation.M4) {
                            if (_fitting.ModularReducer != null) {
                                // The M-location lookup works the same way as the S one, but for
                                // SecondFilterCombo.
                                HxData.Model.ModularFittings _fittingIdEnd = ModularFittingSource.ModularFittings.Where(c => c.fittingsId == _fitting.ModularReducer.fittingsId).FirstOrDefault();
                                if (_fittingIdEnd != null) SecondFilterCombo.SelectedItem = _fittingIdEnd;
                            }
                        }
                    }
                }
            }
        } finally {
            ResumeLayout(false);
        }
    }
}
