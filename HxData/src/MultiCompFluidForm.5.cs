/*
 * Creates a multi-component fluid on the fluid service without blocking the form, using an
 * AsyncEnumerator iterator that starts the service call, shows a cancellable wait dialog and
 * resumes when the call completes. When the service returns error number 0, the result is built
 * into a fluid and loaded. Error numbers 3, 4 and 5 report dew point and bubble point problems in
 * the temperature units the user selected. A progress dialog shares the enumerator, so its cancel
 * button and its closing both cancel the same pending call. Small helpers give selectors, a
 * rounding target and a bool wrapper that can be shown in a list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Fluids;
using Measurements;
using System.ComponentModel;
using System.ServiceModel;
using Wintellect.Threading.AsyncProgModel;
using CustomForms;
using IxdeTec;
using IxdeTec.HxMultiCompFluidService;

/// <summary>
/// Form used to create a multi component fluid on the fluid service and to
/// show the user the dew point/bubble point problems of the calculation.
/// </summary>
public partial class MultiCompFluidForm : CustomInputForm
{
    private static double ReadComposition(FluidComponent component)
    {
        return component.Composition;
    }

    private static double ReadCompositionValue(FluidComponent component)
    {
        return component.Composition;
    }

    private static string PassThroughText(string text)
    {
        return text;
    }

    private static string ReturnText(string text)
    {
        return text;
    }

    /// <summary>
    /// Counts the properties that share one double key in a grouping.
    /// </summary>
    private static int CountGroupProperties(IGrouping<double, BulkRawProperty> group)
    {
        return group.Count();
    }

    private static double GetTempC(FluidPropertyResult result)
    {
        return result.TempC;
    }

    private static double GetPhaseFraction(FluidPropertyResult result)
    {
        return result.PhFrac;
    }

    /// <summary>
    /// Creates the raw fluid on the service, shows the wait dialog while the
    /// call runs and loads the new fluid when the call has completed.
    /// </summary>
    private IEnumerator<int> SaveFluidAsync(MultiComponent multicomp, AsyncEnumerator ae)
    {
        // The cursor is set before the try so that the outer finally always puts it back,
        // including on cancel.
        this.Cursor = Cursors.WaitCursor;

        try
        {
            // The endpoint is built by formatting the service location into a text-table pattern,
            // and the using block disposes the client on every way out of the iterator.
            using (MultiCompFluidClient proxy = new MultiCompFluidClient(
                WcfBindingFactory.CreateHttpBinding(AppSettings2.UseSecureBinding),
                new EndpointAddress(string.Format(StringTable.GetText2(39068), Fluids.MultiCompFluid.Location))))
            {
                proxy.Open();

                // ae.End wraps the end method so the enumerator is told when the call completes,
                // and the iterator can then pick up the result from its queue.
                proxy.BeginCreateRawFluid(multicomp,
                   ae.End(0, new AsyncEnumerator.EndObjectXxx(proxy.EndCreateRawFluid)), null);

                // The dialog is given the enumerator so that its cancel button and its closing
                // cancel this call.
                sourceAdapter = new ProgressDialog();
                sourceAdapter.Worker = ae;
                sourceAdapter.Show(this);

                // Suspends the iterator until one pending operation has completed or the
                // enumerator is cancelled.
                yield return 1;

                // On cancel, no result is dequeued; only the using block and the outer finally
                // clean up.
                if (!ae.IsCanceled())
                {
                    try
                    {
                        try
                        {
                            // A fault raised by the service call is rethrown here and handled by
                            // the catch below.
                            MultiComponentResultRaw raw = proxy.EndCreateRawFluid(ae.DequeueAsyncResult());

                            // The casts give null when no item of that type is selected.
                            Pressure pressure = pressureInput.SelectedItem as Pressure;
                            Temperature fluidtemp = maxTempControl.SelectedItem as Temperature;
                            Temperature dewpoint = maxTemperatureInput.SelectedItem as Temperature;

                            // The dialog is closed before any message box appears so that it does
                            // not stay over the message.
                            if (sourceAdapter != null)
                            {
                                sourceAdapter.Close();
                                sourceAdapter = null;
                            }

                            // Only 0, 3, 4 and 5 are handled, so any other error number loads
                            // nothing and shows no message.
                            if (raw.ErrorNumber == 0)
                            {
                                // A flow entry that is not numeric throws here and ends up in the
                                // catch, which reports the error.
                                double flow = System.Convert.ToDouble(inputTextBox.Text);

                                MultiCompFluidRaw multicompfluid = MultiCompFluidRaw.CreateFluid(raw,
                                   fluidNameBox.Text,
                                   pressure,
                                   fluidtemp,
                                   dewpoint,
                                   multicomp.Components,
                                   flow,
                                   multicomp.IsMolar,
                                   multicomp.PackageNameLiq,
                                   multicomp.PackageNameVap,
                                   multicomp.IsSinglePhase,
                                   (ceGroupSource.tym as CeFluidGroupItem).CeFluidGroup);

                                LoadFluid2(multicompfluid);

                                tabs.SelectedTab = propertyTab;
                            }
                            else if (raw.ErrorNumber == 4)
                            {
                                // Dew point problem: the selected dew point is converted to
                                // Celsius and compared with the service's dew temperature, which
                                // this code treats as Celsius.
                                if (dewpoint.Convert(TemperatureType.Celsius) < raw.DewTemp)
                                {
                                    MessageBox.Show(string.Format(StringTable.GetText2(41299),
                                        FormatHelper.ezo(Measurement<TemperatureType, Temperature>.Convert(TemperatureType.Celsius, dewpoint.MeasurementUOM, raw.DewTemp), dewpoint.ToString())),
                                        StringTable.GetText2(39176));
                                }
                                else
                                {
                                    // Also shows a 5 degree interval in the user's unit; in
                                    // Fahrenheit, 5 °C becomes 9 °F.
                                    MessageBox.Show(string.Format(StringTable.GetText2(41389),
                                        FormatHelper.ezo(Measurement<TemperatureIntervalType, TemperatureInterval>.Convert(TemperatureIntervalType.Celsius, (TemperatureIntervalType)dewpoint.MeasurementUOM, 5d), dewpoint.ToString()),
                                        FormatHelper.ezo(Measurement<TemperatureType, Temperature>.Convert(TemperatureType.Celsius, dewpoint.MeasurementUOM, raw.DewTemp), dewpoint.ToString())),
                                        StringTable.GetText2(39176));
                                }
                            }
                            else if (raw.ErrorNumber == 3)
                            {
                                // Bubble point problem, handled like the dew point case but with
                                // the fluid temperature and the comparison reversed.
                                if (fluidtemp.Convert(TemperatureType.Celsius) > raw.BubTemp)
                                {
                                    MessageBox.Show(string.Format(StringTable.GetText2(41491),
                                        FormatHelper.ezo(Measurement<TemperatureType, Temperature>.Convert(TemperatureType.Celsius, fluidtemp.MeasurementUOM, raw.BubTemp), fluidtemp.ToString())),
                                        StringTable.GetText2(39176));
                                }
                                else
                                {
                                    MessageBox.Show(string.Format(StringTable.GetText2(41587),
                                        FormatHelper.ezo(Measurement<TemperatureIntervalType, TemperatureInterval>.Convert(TemperatureIntervalType.Celsius, (TemperatureIntervalType)fluidtemp.MeasurementUOM, 5d), fluidtemp.ToString()),
                                        FormatHelper.ezo(Measurement<TemperatureType, Temperature>.Convert(TemperatureType.Celsius, fluidtemp.MeasurementUOM, raw.BubTemp), fluidtemp.ToString())),
                                        StringTable.GetText2(39176));
                                }
                            }
                            else if (raw.ErrorNumber == 5)
                            {
                                // Both limits failed, so both the dew and the bubble temperatures
                                // are shown.
                                MessageBox.Show(string.Format(StringTable.GetText2(41690),
                                    FormatHelper.ezo(Measurement<TemperatureType, Temperature>.Convert(TemperatureType.Celsius, dewpoint.MeasurementUOM, raw.DewTemp), dewpoint.ToString()),
                                    FormatHelper.ezo(Measurement<TemperatureType, Temperature>.Convert(TemperatureType.Celsius, fluidtemp.MeasurementUOM, raw.BubTemp), fluidtemp.ToString())),
                                    StringTable.GetText2(39176));
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any failure while reading or using the result clears the loaded
                            // fluid, sends an error report built from the exception and the input,
                            // and tells the user.
                            if (sourceAdapter != null)
                            {
                                sourceAdapter.Close();
                                sourceAdapter = null;
                            }

                            LoadFluid2(null);
                            ErrorReporter.Report(SerializeErrorReport(ex, multicomp), StringTable.GetText2(41920));
                            MessageBox.Show(StringTable.GetText2(41966), StringTable.GetText2(39176));
                        }
                    }
                    finally
                    {
                        // Close throws on a faulted channel, so Abort is used there instead.
                        if (proxy.State == CommunicationState.Faulted)
                            proxy.Abort();
                        else
                            proxy.Close();
                    }
                }
            }
        }
        finally
        {
            // Also covers the cancel path and failures before the yield. Setting the field to null
            // keeps the dialog from being closed twice.
            if (sourceAdapter != null)
            {
                sourceAdapter.Close();
                sourceAdapter = null;
            }

            this.Cursor = Cursors.Default;
        }
    }

    /// <summary>
    /// Holds the number of decimal places for rounding vapor quality. Math.Round rounds halves to
    /// the even digit, so 0.125 with 2 places gives 0.12 and 0.4567 gives 0.46.
    /// </summary>
    private sealed class RoundingContext
    {
        public int DecimalPlaces;

        public double RoundVaporQuality(BulkRawProperty property)
        {
            return Math.Round(property.VaporQuality, DecimalPlaces);
        }
    }

    /// <summary>
    /// Wraps the single phase flag so that it can be shown in a list.
    /// </summary>
    private sealed class FluidTypeItem
    {
        /// <summary>
        /// Implicit conversions in both directions let a bool be used wherever this item is
        /// expected, and the other way round.
        /// </summary>
        public FluidTypeItem(bool isSinglePhase)
        {
            SinglePhase = isSinglePhase;
        }

        public bool SinglePhase { get; set; }

        public static implicit operator bool(FluidTypeItem item)
        {
            return item.SinglePhase;
        }

        public static implicit operator FluidTypeItem(bool isSinglePhase)
        {
            return new FluidTypeItem(isSinglePhase);
        }

        /// <summary>
        /// An item equals another item or a boxed bool with the same flag, so
        /// item(true).Equals(true) is true. Any other object falls back to reference equality.
        /// </summary>
        public override bool Equals(object obj)
        {
            FluidTypeItem other = obj as FluidTypeItem;

            if (other != null)
            {
                return SinglePhase == other.SinglePhase;
            }

            if (obj is bool)
            {
                return SinglePhase == (bool)obj;
            }

            return base.Equals(obj);
        }

        /// <summary>
        /// The hash comes from the flag, so items that compare equal also hash equal.
        /// </summary>
        public override int GetHashCode()
        {
            return SinglePhase.GetHashCode();
        }

        /// <summary>
        /// The text shown depends on the flag, with a separate text-table entry for each value.
        /// </summary>
        public override string ToString()
        {
            if (!SinglePhase)
            {
                return StringTable.GetText2(18406);
            }

            return StringTable.GetText2(42039);
        }
    }

    #region class ProgressDialog :
    /// <summary>
    /// A wait dialog with a marquee bar and a cancel button, tied to the enumerator running the
    /// service call.
    /// </summary>
    public class ProgressDialog : PersistStateForm
    {
        public Wintellect.Threading.AsyncProgModel.AsyncEnumerator Worker
        {
            get { return asyncWorker; }
            set { asyncWorker = value; }
        }

        #region ProgressDialog() constructor

        /// <summary>
        /// The button is disabled and the title changed after the first click, so the cancel is not
        /// sent twice.
        /// </summary>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            if(asyncWorker != null)
            {
                asyncWorker.Cancel("User Cancelled");
            }

            cancelButton.Enabled = false;
            this.Text = StringTable.GetText2(42062);
        }

        /// <summary>
        /// Closing the dialog by any route cancels the worker, unless it has already been
        /// cancelled.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            if(asyncWorker != null && !asyncWorker.IsCanceled())
            {
                asyncWorker.Cancel("User Cancelled");
            }

            base.OnClosing(e);
        }

        public ProgressDialog()
        {
            InitializeComponent();
        }
        #endregion


        #region Dispose(bool disposing)
        /// <summary>
        /// Releases the tooltip container before the base form is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion


        #region InitializeComponent()
        /// <summary>
        /// The progress bar stays a local, because only the layout refers to it. It uses the
        /// marquee style because the call reports no progress.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgressDialog));
            System.Windows.Forms.ProgressBar progressBar1 = new System.Windows.Forms.ProgressBar();

            cancelButton = new System.Windows.Forms.Button();
            toolTip = new System.Windows.Forms.ToolTip(components);

            this.SaveSize = false;

            SuspendLayout();

            cancelButton.Click += new System.EventHandler(btnCancel_Click);

            progressBar1.Location = new System.Drawing.Point(11, 13);
            progressBar1.Name = "progressBar1";
            progressBar1.Size = new System.Drawing.Size(459, 20);
            progressBar1.Style = ProgressBarStyle.Marquee;
            progressBar1.TabIndex = 0;
            // 
            // cancelButton
            // 
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new System.Drawing.Point(395, 39);
            this.cancelButton.Name = "btnCancel";
            this.cancelButton.Size = new System.Drawing.Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Cancel";
            this.cancelButton.UseVisualStyleBackColor = true;
            // 
            // toolTip
            // 
            this.toolTip.SetToolTip(this.cancelButton, "Stop Creating the Fluid");
            // 
            // ProgressDialog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(485, 73);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(progressBar1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FluidWaitProgressForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Creating Fluid";
            this.ResumeLayout(false);
        }
        #endregion 

        #region private data

        /// <summary>
        /// Stays null until Worker is set, so both cancel paths check it before use.
        /// </summary>
        private Wintellect.Threading.AsyncProgModel.AsyncEnumerator asyncWorker = null;

        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.ToolTip toolTip;
        private System.ComponentModel.IContainer components;
        #endregion
    }
    #endregion
}
