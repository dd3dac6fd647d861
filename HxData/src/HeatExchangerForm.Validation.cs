/*
 * Event handlers that keep the heat exchanger form's inputs, error marks and result binding in
 * step with the selected run type. Combo selections are cached by control name in ValueCache, so
 * WhenRunningModeChanged can reapply them and recalculate when the run type actually changes. A
 * run-type change runs a fixed sequence: record the type in ConversionState, enable or disable
 * dependent inputs, swap the result data source, re-derive the channel labels, validate, then call
 * OnValuesApplied. The required-field handlers only toggle an error mark on empty text. A
 * background worker builds report text from the main tabs and shows it in the status label.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using CustomForms;

public partial class HeatExchangerForm : PersistStateForm, IConversionView
{

	/// <summary>
	/// Keeps at most one cached RunRequest per control name: any earlier entry for the same name is
	/// removed before the new one is added, so the last selection wins. A null selection leaves the
	/// cache untouched. Senders that are not ComboBoxHost are read as plain ComboBox through
	/// SelectedValue.
	/// </summary>
	private void WhenSelectionChanged(object sender, EventArgs e)
	{
		ComboBoxHost box = sender as ComboBoxHost;

		if (box != null)
		{
			if (box.SelectedItemValue == null)
			{
				return;
			}

			RunRequest request = new RunRequest(ThreadSafeRunType, box.SelectedItemValue);
			KeyValuePair<string, RunRequest> entry = new KeyValuePair<string, RunRequest>(box.Name, request);
			// KeyValuePair is a struct, so Find returns a default pair with a null Key when
			// nothing matches; the Key check below is how "not found" is detected.
			KeyValuePair<string, RunRequest> existing = ValueCache.Find(pair => pair.Key == box.Name);
			if (existing.Key != null)
			{
				ValueCache.Remove(existing);
			}
			ValueCache.Add(entry);
		}
		else
		{
			ComboBox combo = sender as ComboBox;
			if (combo.SelectedValue == null)
			{
				return;
			}

			RunRequest request = new RunRequest(ThreadSafeRunType, combo.SelectedValue);
			KeyValuePair<string, RunRequest> entry = new KeyValuePair<string, RunRequest>(combo.Name, request);
			KeyValuePair<string, RunRequest> existing = ValueCache.Find(pair => pair.Key == combo.Name);
			if (existing.Key != null)
			{
				ValueCache.Remove(existing);
			}
			ValueCache.Add(entry);
		}
	}

	/// <summary>
	/// Returns at once while PendingRefresh is set, so OnValuesApplied runs only outside such
	/// refreshes and only when ValidateOnExit is on.
	/// </summary>
	private void WhenValueChanged(object sender, EventArgs e)
	{
		if (PendingRefresh)
		{
			return;
		}

		if (ValidateOnExit)
		{
			OnValuesApplied();
		}
	}

	private void WhenLeavingControl(object sender, EventArgs e)
	{
		string strMemberNameToErase = string.Empty;

		// The context menu's source control takes precedence; the active control is consulted only
		// when no menu source is set.
		if (InputContextMenu.SourceControl != null)
		{
			if (InputContextMenu.SourceControl.Name.EndsWith(StringTable.GetText2(70133)))
			{
				strMemberNameToErase = BaffleCutBox.Text;
			}
			else if (InputContextMenu.SourceControl.Name.EndsWith(StringTable.GetText2(70139)))
			{
				strMemberNameToErase = HeadThicknessBox.Text;
			}
		}
		else if (ActiveControl != null)
		{
			if (ActiveControl.Name.EndsWith(StringTable.GetText2(70133)))
			{
				strMemberNameToErase = BaffleCutBox.Text;
			}
			else if (ActiveControl.Name.EndsWith(StringTable.GetText2(70139)))
			{
				strMemberNameToErase = HeadThicknessBox.Text;
			}
		}
	}

	/// <summary>
	/// An empty selection only marks the selector with an error. Otherwise, outside loading,
	/// choosing Batch while either radio button is checked is refused: a message is shown and the
	/// selector is put back to the previous run type.
	/// </summary>
	internal void WhenRunningModeChanged(object sender, EventArgs e)
	{
		if (ModeChanged == true)
		{
			return;
		}

		if (ModeSelector.SelectedItemValue == null)
		{
			ModeSelector.SetError(StringTable.GetText2(70145));
		}
		else
		{
			ModeSelector.RemoveError(StringTable.GetText2(70145));

			if (IsLoading == false)
			{
				if ((CalculationRadioButton.Checked || BatchRadioButton.Checked) && ThreadSafeRunType == Common.RunType.Batch)
				{
					MessageBox.Show(string.Format(StringTable.GetText2(70175), ModeSelector.Text), StringTable.GetText2(69093));

					// Example: previous type Rating, user picks Batch with CalculationRadioButton
					// checked, so the selector returns to Rating; if the previous type was also
					// Batch, Optimization is chosen instead.
					if (CurrentRunType != Common.RunType.Batch)
					{
						ModeSelector.SelectedItemValue = CurrentRunType;
					}
					else
					{
						ModeSelector.SelectedItemValue = Common.RunType.Optimization;
					}
				}
			}

			ConversionState.RunType = ThreadSafeRunType;

			if (RefreshOnChange == true)
			{
				UpdateRunTypeTexts();
			}

			// Logging can be switched on only for Rating and BackCalculation.
			CheckBoxLogging.Enabled = ThreadSafeRunType == Common.RunType.Rating || ThreadSafeRunType == Common.RunType.BackCalculation;

			// Cached combo selections are reapplied and inputs recalculated only when the type
			// differs from the one stored at the end of the previous call.
			if (CurrentRunType != ThreadSafeRunType)
			{
				ApplyControlValues(ValueCache);
				Inputs.Calculate();
			}

			// BackCalculation and Batch clear and disable the heat unit field; other types
			// re-enable it, and its valid state, only if it is currently disabled.
			if (ThreadSafeRunType == Common.RunType.BackCalculation || ThreadSafeRunType == Common.RunType.Batch)
			{
				HeatUnitControl.ValidationState = false;
				HeatUnitControl.Text = string.Empty;
				HeatUnitControl.ValidState = false;
			}
			else
			{
				if (!((ValidatedTextBox)HeatUnitControl).ValidationState)
				{
					HeatUnitControl.ValidationState = true;
					HeatUnitControl.ValidState = true;
				}
			}

			// Model list, result binding, channel labels, validation and notification are
			// refreshed in this order every time a run type is selected.
			RefreshModelList(true);

			SetValidState();
			WhenReviewingValues(null, EventArgs.Empty);
			ValidationHost.ValidateChildren();
			OnValuesApplied();
		}

		if (ValidateOnExit)
		{
			ValidateChildren();
		}

		// Stored last so the next call compares against the run type in effect before that call.
		CurrentRunType = ThreadSafeRunType;
	}

	/// <summary>
	/// Batch and Optimization bind results to BatchItems, BackCalculation and Rating to
	/// StandardItems; any other run type leaves the data source unchanged.
	/// </summary>
	public void SetValidState()
	{
		switch (ThreadSafeRunType)
		{
			case Common.RunType.Batch:
			case Common.RunType.Optimization:
				{
					ResultBindingSource.DataSource = BatchItems;
					break;
				}
		}
		switch (ThreadSafeRunType)
		{
			case Common.RunType.BackCalculation:
			case Common.RunType.Rating:
				{
					ResultBindingSource.DataSource = StandardItems;
					break;
				}
		}
	}

	private void WhenValidatingChannel(object sender, CancelEventArgs e)
	{
		// The channel is reported as required only while its box is in the valid state; outputs
		// are refreshed after every validation whatever the outcome.
		if (ChnlPanel.Text.Length == 0 && ((ValidatedTextBox)ChnlPanel).ValidState)
		{
			ChnlPanel.SetError(Labels.ChannelRequired);
		}
		else
		{
			ChnlPanel.RemoveError(Labels.ChannelRequired);
		}

		RefreshOutputs();
	}

	/// <summary>
	/// Sets the required-field message on empty text and clears it otherwise; e.Cancel is never
	/// set, so focus can still leave an empty box. The handlers below follow the same pattern, each
	/// with its own message.
	/// </summary>
	private void ValidateDiameter(object sender, CancelEventArgs e)
	{
		ComboBoxHost box = sender as ComboBoxHost;

		if (box.Text.Length == 0)
		{
			box.SetError(Labels.FieldRequiredA);
			return;
		}

		box.RemoveError(Labels.FieldRequiredA);
	}

	private void ValidateCount(object sender, CancelEventArgs e)
	{
		ComboBoxHost box = sender as ComboBoxHost;

		if (box.Text.Length == 0)
		{
			box.SetError(Labels.FieldRequiredB);
			return;
		}

		box.RemoveError(Labels.FieldRequiredB);
	}

	private void ValidateThickness(object sender, CancelEventArgs e)
	{
		ComboBoxHost box = sender as ComboBoxHost;

		if (box.Text.Length == 0)
		{
			box.SetError(Labels.FieldRequiredC);
			return;
		}

		box.RemoveError(Labels.FieldRequiredC);
	}

	private void ValidateTubeLength(object sender, CancelEventArgs e)
	{
		ComboBoxHost box = sender as ComboBoxHost;

		if (box.Text.Length == 0)
		{
			box.SetError(Labels.FieldRequiredD);
			return;
		}

		box.RemoveError(Labels.FieldRequiredD);
	}

	private void ValidateShellDiameter(object sender, CancelEventArgs e)
	{
		ComboBoxHost box = sender as ComboBoxHost;

		if (box.Text.Length == 0)
		{
			box.SetError(Labels.FieldRequiredE);
			return;
		}

		box.RemoveError(Labels.FieldRequiredE);
	}

	private void ValidateShellLength(object sender, CancelEventArgs e)
	{
		ComboBoxHost box = sender as ComboBoxHost;

		if (box.Text.Length == 0)
		{
			box.SetError(Labels.FieldRequiredF);
			return;
		}

		box.RemoveError(Labels.FieldRequiredF);
	}

	/// <summary>
	/// Takes plain EventArgs rather than CancelEventArgs, so it can be attached to events that
	/// carry no cancel flag.
	/// </summary>
	private void ValidateShellThickness(object sender, EventArgs e)
	{
		ComboBoxHost box = sender as ComboBoxHost;

		if (box.Text.Length == 0)
		{
			box.SetError(Labels.FieldRequiredG);
			return;
		}

		box.RemoveError(Labels.FieldRequiredG);
	}

	/// <summary>
	/// Works only in non-metric mode with channel text: the trimmed structure is split into four
	/// label texts, and inputs are enabled or disabled by run type. The channel box is validated in
	/// every case.
	/// </summary>
	private void WhenReviewingValues(object sender, EventArgs e)
	{
		string firstLeft = default(string);
		string firstRight = default(string);
		string secondLeft = default(string);
		string secondRight = default(string);

		if (ChnlPanel.Text != string.Empty && IsMetricMode == false)
		{
			string strStructure = ChnlPanel.Text.Trim();

			if (strStructure == StringTable.GetText2(70210))
			{
				firstLeft = StringTable.GetText2(4018);
				firstRight = StringTable.GetText2(4010);
				secondLeft = StringTable.GetText2(4018);
				secondRight = StringTable.GetText2(4010);
			}
			else
			{
				// When HasSlashSeparator accepts the text, "A/B-C/D" gives firstLeft A, firstRight
				// B, secondLeft C, secondRight D.
				if (HasSlashSeparator(strStructure) == true)
				{
					string leftPart = strStructure.Split('-')[0];
					string rightPart = strStructure.Split('-')[1];
					firstLeft = leftPart.Split('/')[0];
					firstRight = leftPart.Split('/')[1];
					secondLeft = rightPart.Split('/')[0];
					secondRight = rightPart.Split('/')[1];
				}
				else if (strStructure.Length == 3 | strStructure.Length == 5)
				{
					if (strStructure.Contains(StringTable.GetText2(3506)) == true)
					{
						firstLeft = strStructure.Split('-')[0];
						firstRight = strStructure.Split('-')[0];
						secondLeft = strStructure.Split('-')[1];
						secondRight = strStructure.Split('-')[1];
					}
					else
					{
						firstLeft = strStructure;
						firstRight = strStructure;
						secondLeft = strStructure;
						secondRight = strStructure;
					}
				}
				else
				{
					firstLeft = strStructure;
					firstRight = strStructure;
					secondLeft = strStructure;
					secondRight = strStructure;
				}
			}

			if (ModeSelector.SelectedItemValue != null)
			{
				switch (ThreadSafeRunType)
				{
					case Common.RunType.BackCalculation:
					case Common.RunType.Rating:
						{
							// && binds tighter than ||, so a checked AutoSizeCheck alone disables
							// and zeroes the base and tube inputs; otherwise they are disabled
							// when the first pair differs and the structure is not that table
							// entry. The four unit combos below are enabled in both cases.
							if (firstLeft != firstRight && strStructure != StringTable.GetText2(70210) || AutoSizeCheck.Checked)
							{
								HeatCaptionLabel.Text = Labels.InputsDisabledNote;
								BaseValue.ValidState = false;
								BaseValue.ValidationState = false;
								TubeUnitCombo.ValidState = false;
								TubeUnitCombo.ValidationState = false;
								BaseValue.Value = decimal.Zero;
								TubeUnitCombo.Value = decimal.Zero;
							}
							else
							{
								HeatCaptionLabel.Text = Labels.InputsEnabledNote;
								BaseValue.ValidState = true;
								BaseValue.ValidationState = true;
								TubeUnitCombo.ValidState = true;
								TubeUnitCombo.ValidationState = true;
							}

							FlangeUnitCombo.ValidState = true;
							FlangeUnitCombo.ValidationState = true;
							PlateUnitCombo.ValidState = true;
							PlateUnitCombo.ValidationState = true;
							ShellUnitCombo.ValidState = true;
							ShellUnitCombo.ValidationState = true;
							HeadUnitCombo.ValidState = true;
							HeadUnitCombo.ValidationState = true;

							break;
						}
					case Common.RunType.Batch:
					case Common.RunType.Optimization:
						{
							// ApplyAutoSizeState runs first, then all six inputs are disabled and
							// zeroed, overriding what it set for BaseValue and TubeUnitCombo.
							ApplyAutoSizeState();
							HeatCaptionLabel.Text = Labels.InputsDisabledNote;
							BaseValue.ValidState = false;
							BaseValue.ValidationState = false;
							TubeUnitCombo.ValidState = false;
							TubeUnitCombo.ValidationState = false;
							FlangeUnitCombo.ValidState = false;
							FlangeUnitCombo.ValidationState = false;
							PlateUnitCombo.ValidState = false;
							PlateUnitCombo.ValidationState = false;
							ShellUnitCombo.ValidState = false;
							ShellUnitCombo.ValidationState = false;
							HeadUnitCombo.ValidState = false;
							HeadUnitCombo.ValidationState = false;
							BaseValue.Value = decimal.Zero;
							TubeUnitCombo.Value = decimal.Zero;
							FlangeUnitCombo.Value = decimal.Zero;
							PlateUnitCombo.Value = decimal.Zero;
							ShellUnitCombo.Value = decimal.Zero;
							HeadUnitCombo.Value = decimal.Zero;
							break;
						}
				}
			}

			// Right-aligns the caption with LabelMode after its text changes.
			HeatCaptionLabel.Left = LabelMode.Right - HeatCaptionLabel.Width;

			// This channel entry uses fixed label texts instead of the parsed parts.
			if (ChnlPanel.SelectedEntry.ToString() == StringTable.GetText2(70214))
			{
				LabelD.Text = StringTable.GetText2(10219);
				LabelE.Text = StringTable.GetText2(36780);
				LabelF.Text = StringTable.GetText2(10219);
				LabelG.Text = StringTable.GetText2(36780);
			}
			else
			{
				LabelD.Text = firstLeft;
				LabelE.Text = firstRight;
				LabelF.Text = secondLeft;
				LabelG.Text = secondRight;
			}
		}

		ChnlPanel.ValidateChildren();
	}

	/// <summary>
	/// A checked auto-size disables four inputs and sets them to 1, 0, 1 and 0. Unchecking
	/// re-enables them but keeps their current values.
	/// </summary>
	private void ApplyAutoSizeState()
	{
		PlateAreaInput.ValidationState = !AutoSizeCheck.Checked;
		BaseValue.ValidationState = !AutoSizeCheck.Checked;
		NozzleUnitCombo.ValidationState = !AutoSizeCheck.Checked;
		TubeUnitCombo.ValidationState = !AutoSizeCheck.Checked;
		if (AutoSizeCheck.Checked)
		{
			PlateAreaInput.Value = new decimal(1);
			BaseValue.Value = new decimal(0);
			NozzleUnitCombo.Value = new decimal(1);
			TubeUnitCombo.Value = new decimal(0);
		}
	}

	/// <summary>
	/// The status text follows ReadyCheckBox, one table text for each state.
	/// </summary>
	private void WhenCheckingSeedMaterial(object sender, EventArgs e)
	{
		if (ReadyCheckBox.Checked == true)
		{
			StatusTextBox.Text = StringTable.GetText2(70223);
		}
		else
		{
			StatusTextBox.Text = StringTable.GetText2(68333);
		}
	}

	/// <summary>
	/// Rating and BackCalculation need a positive minimum value: zero or below sets the error and
	/// returns early, and every other case clears it.
	/// </summary>
	private void WhenValidatingRvalue(object sender, CancelEventArgs e)
	{
		if (ModeSelector.SelectedItemValue != null)
		{
			Common.RunType mode = (Common.RunType)ModeSelector.SelectedItemValue;

			if ((mode == Common.RunType.Rating || mode == Common.RunType.BackCalculation) && MinimumValueInput.Value <= new decimal(0))
			{
				MinimumValueInput.SetError(StringTable.GetText2(70228));
				return;
			}
		}

		MinimumValueInput.RemoveError(StringTable.GetText2(70228));
	}

	private void ValidateUnit(object sender, CancelEventArgs e)
	{
		RefreshOutputs();
	}

	/// <summary>
	/// Runs on the worker thread and returns without a result when the argument is not a
	/// TabControl. Cancellation is checked only after BuildReportText returns, so a cancelled run
	/// still builds the full text.
	/// </summary>
	private void WhenWorkStartingInBackgroundReportingStatus(object sender, DoWorkEventArgs e)
	{
		var worker = sender as BackgroundWorker;
		var tabs = e.Argument as TabControl;

		if (tabs == null)
		{
			return;
		}

		e.Result = BuildReportText(e.Argument as Control, worker);

		if (worker.CancellationPending)
		{
			e.Cancel = true;
		}
	}

	private void WhenWorkCompletedInBackgroundReportingStatus(object sender, RunWorkerCompletedEventArgs e)
	{
		// Result is read only when the run was not cancelled; reading it after cancellation would
		// throw InvalidOperationException.
		if (e.Cancelled == false)
		{
			ProgressStatusLabel.Text = e.Result.ToString();
		}
	}

	/// <summary>
	/// Acts only while the form holds focus. CancelAsync merely requests cancellation and IsBusy
	/// stays true until the run completes, so a request arriving during a run is dropped rather
	/// than queued.
	/// </summary>
	private void WhenRequestingReport(object sender, EventArgs e)
	{
		if (ContainsFocus == false)
		{
			return;
		}

		if (ConversionWorker.IsBusy == true)
		{
			ConversionWorker.CancelAsync();
		}

		if (ConversionWorker.IsBusy == false)
		{
			if (IsDisposed == true)
			{
				return;
			}

			ConversionWorker.RunWorkerAsync(mainTabs);
		}
	}

	/// <summary>
	/// Only in Rating mode: text parsing to a number above zero sets the threshold message and
	/// skips the clearing step; every other case removes it. The non-short-circuit &amp; gives the
	/// same result as &amp;&amp;, since a failed parse leaves the value at 0.
	/// </summary>
	private void ValidateThreshold(object sender, CancelEventArgs e)
	{
		bool boolCancel = true;

		if (ModeSelector.SelectedItemValue != null && (Common.RunType)ModeSelector.SelectedItemValue == Common.RunType.Rating)
		{
			var shiStructuralOrderNoSqliteTable = default(double);
			if (Double.TryParse(ThresholdInput.Text, out shiStructuralOrderNoSqliteTable) == true & shiStructuralOrderNoSqliteTable > 0)
			{
				ThresholdInput.SetError(Labels.ThresholdMessage);
				boolCancel = false;
			}
		}

		if (boolCancel == true)
		{
			ThresholdInput.RemoveError(Labels.ThresholdMessage);
		}
	}

}
