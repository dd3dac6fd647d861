/*
 * Builds a multicomponent fluid for the form by sending the mixture to a remote service
 * asynchronously and turning the reply into either a new fluid or an input error message.
 * CreateFluidEnumerator is a hand-written iterator driven by an AsyncEnumerator. Its first
 * MoveNext sets the wait cursor, opens the client, starts the request and shows a ProgressForm
 * that shares the same AsyncEnumerator, so that form can cancel the request. The second MoveNext
 * runs when the reply arrives: it reads the result, then tears down the client, the progress form
 * and the cursor, all of which it shares with the owning form. PhaseOption wraps a single-phase
 * flag that converts to and from bool, and the small static methods and RoundingContext are
 * one-line accessors over components, results and raw properties.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Fluids;
using Measurements;
using IxdeTec;
using IxdeTec.HxMultiCompFluidService;
using CustomForms;
using System.ServiceModel;
using Wintellect.Threading.AsyncProgModel;
using BulkRawProperty = HxRemoting.Input.BulkRawProperty;

public partial class FluidInputForm : CustomInputForm
{
    private static double GetComposition(FluidComponent component)
    {
        return component.Composition;
    }

    private static double GetCompositionValue(FluidComponent component)
    {
        return component.Composition;
    }

    private static string Identity(string text)
    {
        return text;
    }

    private static string EchoText(string text)
    {
        return text;
    }

    private static int CountGroupItems(IGrouping<double, BulkRawProperty> group)
    {
        return group.Count();
    }

    private static double GetTemperatureC(FluidPropertyResult result)
    {
        return result.TempC;
    }

    private static double GetPhaseFraction(FluidPropertyResult result)
    {
        return result.PhFrac;
    }

    #region Nested Classes
    /// <summary>
    /// Carries the digit count so RoundVaporQuality can be passed as a one-argument delegate;
    /// Math.Round rounds half to even, so with Digits 2 a vapor quality of 0.125 becomes 0.12.
    /// </summary>
    private sealed class RoundingContext
    {
        public int Digits;

        public double RoundVaporQuality(BulkRawProperty property)
        {
            return Math.Round(property.VaporQuality, Digits);
        }
    }

    /// <summary>
    /// States: 0 not started, -1 running or finished, 1 cursor set (progress form and cursor need
    /// resetting), 2 client created (client also needs disposing), 3 suspended waiting for the
    /// service reply. Dispose reads the state to undo only what has been set up.
    /// </summary>
    private sealed class CreateFluidEnumerator : IEnumerator<int>
    {
        /// <summary>
        /// Value yielded to the AsyncEnumerator: the number of asynchronous results it must collect
        /// before resuming this enumerator, 1 here for the single create request.
        /// </summary>
        private int currentValue;
        private int state;
        /// <summary>
        /// Owner, Mixture and Async must be set before the first MoveNext; Client is created inside
        /// it.
        /// </summary>
        public FluidInputForm Owner;
        public MultiComponent Mixture;
        public AsyncEnumerator Async;
        public MultiCompFluidClient Client;

        public CreateFluidEnumerator(int state)
        {
            this.state = state;
        }

        public int Current
        {
            get { return currentValue; }
        }

        object IEnumerator.Current
        {
            get { return currentValue; }
        }

        /// <summary>
        /// completed stays false only when an exception escapes, and then the finally calls Dispose
        /// so the client, progress form and cursor are released before the exception propagates.
        /// </summary>
        public bool MoveNext()
        {
            bool completed = false;
            try
            {
                if (state == 0)
                {
                    state = -1;
                    Owner.Cursor = Cursors.WaitCursor;
                    // State moves to 1 right after the cursor change and to 2 right after the
                    // client is built, so an exception at any later point leaves Dispose knowing
                    // exactly what to undo.
                    state = 1;
                    Client = new MultiCompFluidClient(BindingFactory.CreateBinding(AppSettings.UseSecureBinding), new EndpointAddress(string.Format("{0}/MultiCompFluid.svc", MultiCompFluid.Location)));
                    state = 2;
                    Client.Open();
                    Client.BeginCreateRawFluid(Mixture, Async.End(0, new AsyncEnumerator.EndObjectXxx(Client.EndCreateRawFluid)), null);
                    Owner.fluidSettings = new ProgressForm();
                    Owner.fluidSettings.AsyncEnumerator = Async;
                    Owner.fluidSettings.Show(Owner);
                    // Returning true with Current 1 makes the AsyncEnumerator resume this
                    // enumerator once one asynchronous result has been queued, which lands in the
                    // state 3 branch.
                    currentValue = 1;
                    state = 3;
                    completed = true;
                    return true;
                }

                if (state == 3)
                {
                    // Back to 2 while the reply is processed, so an exception here still causes
                    // the client to be disposed.
                    state = 2;
                    // If the user cancelled through the progress form, the reply is never read and
                    // the code goes straight to cleanup.
                    if (!Async.IsCanceled())
                    {
                        try
                        {
                            MultiComponentResultRaw result = Client.EndCreateRawFluid(Async.DequeueAsyncResult());
                            Pressure pressure = Owner.pressure.SelectedItem as Pressure;
                            Temperature minTemp = Owner.minTemperature.SelectedItem as Temperature;
                            Temperature maxTemp = Owner.maxTemperature.SelectedItem as Temperature;

                            // The progress form is closed and cleared before results are handled,
                            // so the later CloseProgressForm finds it null.
                            if (Owner.fluidSettings != null)
                            {
                                Owner.fluidSettings.Close();
                                Owner.fluidSettings = null;
                            }

                            // ErrorNumber 0 builds the fluid from the reply plus the form's name,
                            // pressure, temperature limits, entered temperature and fluid group.
                            // 3, 4 and 5 each show their own message, and any other number shows
                            // nothing.
                            if (result.ErrorNumber == 0)
                            {
                                double temperature = Convert.ToDouble(Owner.temperatureTextBox.Text);
                                MultiCompFluidRaw fluid = MultiCompFluidRaw.CreateFluid(result, Owner.fluidNameBox.Text, pressure, minTemp, maxTemp, Mixture.Components, temperature, Mixture.IsMolar, Mixture.PackageNameLiq, Mixture.PackageNameVap, Mixture.IsSinglePhase, (Owner.fluidGroupSelector.SelectedItem as CeFluidGroupItem).CeFluidGroup);
                                Owner.ApplyFluid(fluid);
                                Owner.tabControl.SelectedTab = Owner.compositionTab;
                            }
                            else if (result.ErrorNumber == 4)
                            {
                                // DewTemp is compared in Celsius. With a maximum of 80 °C and
                                // DewTemp 95, the first message shows 95 converted to the
                                // maximum's unit. With a maximum of 97 °C, the second message asks
                                // for a 5-degree Celsius margin, converted as an interval into the
                                // same unit.
                                if (maxTemp.Convert(TemperatureType.Celsius) < result.DewTemp)
                                {
                                    MessageBox.Show(string.Format("The maximum temperature must be above the dew point temperature of {0}.",
                                        NumberFormat2.FormatNumber(Measurement<TemperatureType, Temperature>.Convert(TemperatureType.Celsius, maxTemp.MeasurementUOM, result.DewTemp), maxTemp.ToString())),
                                        "Input Error");
                                }
                                else
                                {
                                    MessageBox.Show(string.Format("The maximum temperature must be at least {0} above the dew point temperature of {1}.",
                                        NumberFormat2.FormatNumber(Measurement<TemperatureIntervalType, TemperatureInterval>.Convert(TemperatureIntervalType.Celsius, (TemperatureIntervalType)maxTemp.MeasurementUOM, 5d), maxTemp.ToString()),
                                        NumberFormat2.FormatNumber(Measurement<TemperatureType, Temperature>.Convert(TemperatureType.Celsius, maxTemp.MeasurementUOM, result.DewTemp), maxTemp.ToString())),
                                        "Input Error");
                                }
                            }
                            else if (result.ErrorNumber == 3)
                            {
                                // Mirror of the dew point check. With a minimum of 20 °C and
                                // BubTemp 10, the first message applies; with a minimum of 8 °C,
                                // the 5-degree margin message applies.
                                if (minTemp.Convert(TemperatureType.Celsius) > result.BubTemp)
                                {
                                    MessageBox.Show(string.Format("The minimum temperature must be below the bubble point temperature of {0}.",
                                        NumberFormat2.FormatNumber(Measurement<TemperatureType, Temperature>.Convert(TemperatureType.Celsius, minTemp.MeasurementUOM, result.BubTemp), minTemp.ToString())),
                                        "Input Error");
                                }
                                else
                                {
                                    MessageBox.Show(string.Format("The minimum temperature must be at least {0} below the bubble point temperature of {1}.",
                                        NumberFormat2.FormatNumber(Measurement<TemperatureIntervalType, TemperatureInterval>.Convert(TemperatureIntervalType.Celsius, (TemperatureIntervalType)minTemp.MeasurementUOM, 5d), minTemp.ToString()),
                                        NumberFormat2.FormatNumber(Measurement<TemperatureType, Temperature>.Convert(TemperatureType.Celsius, minTemp.MeasurementUOM, result.BubTemp), minTemp.ToString())),
                                        "Input Error");
                                }
                            }
                            else if (result.ErrorNumber == 5)
                            {
                                // The dew temperature is shown in the maximum's unit and the
                                // bubble temperature in the minimum's unit.
                                MessageBox.Show(string.Format("The dew point temperature ({0}) and the bubble point temperature ({1}) lie outside the temperature range.",
                                    NumberFormat2.FormatNumber(Measurement<TemperatureType, Temperature>.Convert(TemperatureType.Celsius, maxTemp.MeasurementUOM, result.DewTemp), maxTemp.ToString()),
                                    NumberFormat2.FormatNumber(Measurement<TemperatureType, Temperature>.Convert(TemperatureType.Celsius, minTemp.MeasurementUOM, result.BubTemp), minTemp.ToString())),
                                    "Input Error");
                            }
                        }
                        catch (Exception ex)
                        {
                            if (Owner.fluidSettings != null)
                            {
                                Owner.fluidSettings.Close();
                                Owner.fluidSettings = null;
                            }
                            // Any failure here, including a bad temperature text, clears the
                            // form's fluid, sends an error report built from the exception and the
                            // mixture, and shows a generic message.
                            Owner.ApplyFluid(null);
                            ErrorReporter.SendErrorEmail("Manual Multicomponent Fluid Error", Owner.BuildErrorText(ex, Mixture));
                            MessageBox.Show("An error occurred while creating the fluid.", "Input Error");
                        }
                        finally
                        {
                            // A faulted WCF channel cannot be closed normally, so it is aborted;
                            // otherwise Close ends it gracefully.
                            if (Client.State == CommunicationState.Faulted)
                                Client.Abort();
                            else
                                Client.Close();
                        }
                    }
                    // Runs whether or not the request was cancelled. CloseProgressForm restores
                    // the cursor and sets state -1, so a later Dispose does nothing.
                    CloseClient();
                    CloseProgressForm();
                }

                completed = true;
                return false;
            }
            finally
            {
                if (!completed)
                    Dispose();
            }
        }

        public void Reset()
        {
            // The state machine runs once only; restarting it is not supported.
            throw new NotSupportedException();
        }

        public void Dispose()
        {
            // States 0 and -1 have nothing to undo.
            if (state == 1 || state == 2 || state == 3)
            {
                try
                {
                    // In state 1 the client was never created, so only the progress form and
                    // cursor are reset.
                    if (state == 2 || state == 3)
                        CloseClient();
                }
                finally
                {
                    // Runs even if disposing the client throws, so the progress form and cursor
                    // are still reset.
                    CloseProgressForm();
                }
            }
        }

        private void CloseProgressForm()
        {
            // Setting -1 first makes any later Dispose a no-op.
            state = -1;
            if (Owner.fluidSettings != null)
            {
                Owner.fluidSettings.Close();
                Owner.fluidSettings = null;
            }
            Owner.Cursor = Cursors.Default;
        }

        private void CloseClient()
        {
            // State 1 leaves only the progress form and cursor for Dispose to reset.
            state = 1;
            if (Client != null)
                ((IDisposable)Client).Dispose();
        }
    }

    /// <summary>
    /// Single-phase flag that converts implicitly to and from bool and compares equal to a bool
    /// with the same value.
    /// </summary>
    private sealed class PhaseOption
    {
        bool flag;

        public PhaseOption(bool isSinglePhase)
        {
            IsSinglePhase = isSinglePhase;
        }

        public bool IsSinglePhase
        {
            get { return flag; }
            set { flag = value; }
        }
        
        /// <summary>
        /// item must not be null, because its property is read directly.
        /// </summary>
        public static implicit operator bool(PhaseOption item)
        {
            return item.IsSinglePhase;
        }

        public static implicit operator PhaseOption(bool isSinglePhase)
        {
            return new PhaseOption(isSinglePhase);
        }
        
        /// <summary>
        /// Anything other than a PhaseOption or a boxed bool, including null, falls to reference
        /// equality and so is never equal.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (obj is PhaseOption)
                return IsSinglePhase == (obj as PhaseOption).IsSinglePhase;

            if (obj is bool)
                return IsSinglePhase == (bool)obj;

            return base.Equals(obj);
        }

        /// <summary>
        /// Hashes the flag alone, so a PhaseOption and another PhaseOption that Equals calls equal
        /// share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            return IsSinglePhase.GetHashCode();
        }

        public override string ToString()
        {
            if (IsSinglePhase == true)
                return "Single Phase";

            return "Two Phase";
        }
    }
    #endregion
}
