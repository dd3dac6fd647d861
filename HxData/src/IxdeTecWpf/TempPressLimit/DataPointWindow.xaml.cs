/*
 * Displays rating data points as a wrap panel of small graphs, one per rating, filtered by model
 * and option selections. On load the window fills the unit combo boxes and fetches models on a
 * thread-pool thread through GetModels; GetModelsCallback then adds them to window resources on
 * the UI thread. Changing the chosen models (OnFormChanged, OnFrameModelChanged) rebuilds the
 * option lists, and the suspendSelectionChangedEvents flag stops Filter and FrameFilter from
 * running meanwhile. Option selections run Filter or FrameFilter, which narrow baseRatings and
 * send them to GetRatings in the background, and BindRatingsCallback draws the results through the
 * Dispatcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CustomCommon.Conversion;
using HxData;
using HxData.Model;
using Measurements;

namespace IxdeTecWpf.TempPressLimit
{
    public partial class DataPointWindow : Window
    {
        /// <summary>
        /// Rating items shared between the model load and the filters: the list is passed to
        /// PressureLimitModels.GetModels and later queried by Filter and FrameFilter, and nothing
        /// in this class adds to it directly.
        /// </summary>
        private List<RatingItemBase> baseRatings;

        /// <summary>
        /// Catalog passed to PressureLimitModels.GetModels along with baseRatings, and not
        /// otherwise used here.
        /// </summary>
        private CurrencyCatalog HxSizing;

        public DataPointWindow()
        {
            // Created before InitializeComponent so the list exists before any XAML-wired handler
            // can read it.
            this.baseRatings = new List<RatingItemBase>();

            this.InitializeComponent();

            // Temperature choices
            this.TemperatureUnit = TemperatureType.Fahrenheit;

            // Pressure choices
            this.PressureUnit = PressureType.PoundPerSquareInchGauge;

            // Limits
            this.MinPressure = new Pressure(PressureType.BarGauge, 6);
            // The four limits are only starting bounds for GetRatings, which widens them to cover
            // every plotted point, so graphs never clip data outside these values.
            this.MaxPressure = new Pressure(PressureType.BarGauge, 25);
            this.MinTemperature = new Temperature(TemperatureType.Celsius, -50);
            this.MaxTemperature = new Temperature(TemperatureType.Celsius, 200);

            // Created in the constructor so it exists before dataPointWindow_Loaded starts the
            // background GetModels call that reads it.
            this.HxSizing = new CurrencyCatalog();
        }

        /// <summary>
        /// Read once in dataPointWindow_Loaded to preselect the pressure combo box; setting it
        /// after the window has loaded changes nothing on screen.
        /// </summary>
        public PressureType PressureUnit { get; set; }

        /// <summary>
        /// Read once in dataPointWindow_Loaded to preselect the temperature combo box.
        /// </summary>
        public TemperatureType TemperatureUnit { get; set; }

        /// <summary>
        /// Lower pressure bound that GetRatings starts from, converted to pascals gauge before
        /// comparison with the points.
        /// </summary>
        public Pressure MinPressure { get; set; }

        public Pressure MaxPressure { get; set; }

        /// <summary>
        /// Starting temperature bound for GetRatings, converted to kelvin before points can only
        /// lower it further.
        /// </summary>
        public Temperature MinTemperature { get; set; }

        public Temperature MaxTemperature { get; set; }

        /// <summary>
        /// Builds the plotted series for one rating from its detail rows, sorted ascending by y and
        /// then by x so each graph draws its curve in order.
        /// </summary>
        private List<StatePoint> GetDataPoints(DataPoint dataPoint)
        {

            List<StatePoint> points = new List<StatePoint>();


            foreach (DataPointDetail dpd in dataPoint.DataPointDetails.OrderBy(d => d.y).ThenBy(d => d.x))
            {
                // Each StatePoint is built from y first and x second, matching the sort order
                // above.
                points.Add(new StatePoint(dpd.y, dpd.x));
            }

            // Get last point
            StatePoint lastPoint = points[(points.Count) - 1];


            // The end swap applies only when there are at least four points. Example: if the last
            // two points are both at 400 K with 1,000,000 and 1,500,000 Pa absolute, they swap so
            // the series ends on the 1,000,000 Pa point. Reading lastPoint above requires at least
            // one detail row.
            if (points.Count > 3)
            {
                StatePoint lastSecondPoint = points[(points.Count) - 2];
                if (lastSecondPoint.Kelvin == lastPoint.Kelvin)
                {
                    if(lastPoint.PascalsAbsolute > points[points.Count -2].PascalsAbsolute)
                    {
                        points[points.Count - 1] = points[points.Count - 2];
                        points[points.Count - 2] = lastPoint;
                    }
                }
            }

            return points;
        }

        /// <summary>
        /// Runs when the window loads: binds the unit choices, then starts the model fetch without
        /// blocking the UI thread, showing a wait cursor until GetModelsCallback clears it.
        /// </summary>
        private void dataPointWindow_Loaded(object sender, RoutedEventArgs e)
        {
            #region pressure and temperature

            // Temperature comboboxes
            List<ConversionControlHelper> convTemp = new List<ConversionControlHelper>();
            convTemp.Add(new ConversionControlHelper(new Temperature(TemperatureType.Celsius)));
            convTemp.Add(new ConversionControlHelper(new Temperature(TemperatureType.Fahrenheit)));
            convTemp.Add(new ConversionControlHelper(new Temperature(TemperatureType.Kelvin)));
            convTemp.Add(new ConversionControlHelper(new Temperature(TemperatureType.Rankine)));

            this.temperatureComboBox.ItemsSource = convTemp;
            // SelectedValue is set from TemperatureUnit, so the combo box's selected-value binding
            // must resolve to the unit enum for a match.
            this.temperatureComboBox.SelectedValue = this.TemperatureUnit;

            // Pressure comboboxes
            List<ConversionControlHelper> convPress = new List<ConversionControlHelper>();
            convPress.Add(new ConversionControlHelper(new Pressure(PressureType.PoundPerSquareInchGauge)));
            convPress.Add(new ConversionControlHelper(new Pressure(PressureType.BarGauge)));
            convPress.Add(new ConversionControlHelper(new Pressure(PressureType.KilopascalsGauge)));
            convPress.Add(new ConversionControlHelper(new Pressure(PressureType.PascalsGauge)));
            convPress.Add(new ConversionControlHelper(new Pressure(PressureType.KilogramsPerSquareCentimeterGauge)));
            convPress.Add(new ConversionControlHelper(new Pressure(PressureType.MegapascalsGauge)));
            convPress.Add(new ConversionControlHelper(new Pressure(PressureType.MetersOfWaterColumnGauge)));
            convPress.Add(new ConversionControlHelper(new Pressure(PressureType.FeetHeadGauge)));
            convPress.Add(new ConversionControlHelper(new Pressure(PressureType.TorrGauge)));
            convPress.Add(new ConversionControlHelper(new Pressure(PressureType.MilimeterOfMercuryGauge)));

            this.pressureComboBox.ItemsSource = convPress;
            this.pressureComboBox.SelectedValue = this.PressureUnit;

            #endregion

            // Reset to null in GetModelsCallback once the models have been bound.
            this.Cursor = Cursors.Wait;

            LoadModelsDelegate d = new LoadModelsDelegate(this.GetModels);
            // Delegate BeginInvoke runs GetModels on a thread-pool thread; GetModelsCallback is
            // called there when it finishes and must marshal any UI work itself.
            d.BeginInvoke(new AsyncCallback(this.GetModelsCallback), null);
        }

        /// <summary>
        /// Runs on a thread-pool thread through BeginInvoke. Its result is consumed in GetModelsCallback.
        /// </summary>
        private Dictionary<int, ModelOptions> GetModels()
        {
            return PressureLimitModels.GetModels(this.HxSizing, this.baseRatings);
        }

        /// <summary>
        /// Maps the codes 30 to 35 to fixed green shades and returns the passed-in color unchanged
        /// for any other code. Example: GetColor(33, "#000000") returns "#00FF00", while
        /// GetColor(40, "#000000") returns "#000000".
        /// </summary>
        private static string GetColor(int c, string color)
        {

            switch (c)
            {
                case 30:
                    color = "#006600";
                    break;
                case 31:
                    color = "#009900";
                    break;
                case 32:
                    color = "#00CC00";
                    break;
                case 33:
                    color = "#00FF00";
                    break;
                case 34:
                    color = "#99FF33";
                    break;
                case 35:
                    color = "#CCFF66";
                    break;
                default:
                    break;
            }
            return color;
        }

        /// <summary>
        /// Completes the background model load and, on the UI thread, adds each model not already
        /// in the availableModels resource to both availableModels and allModels.
        /// </summary>
        protected void GetModelsCallback(IAsyncResult ar)
        {
            System.Runtime.Remoting.Messaging.AsyncResult result = (System.Runtime.Remoting.Messaging.AsyncResult)ar;
            LoadModelsDelegate del = (LoadModelsDelegate)result.AsyncDelegate;
            // EndInvoke returns GetModels' result and rethrows any exception it raised, here on
            // the thread-pool thread.
            Dictionary<int, ModelOptions> models = del.EndInvoke(ar);

            UiActionDelegate bindCallback = delegate()
            {
                ModelCollection resourceModels = this.Resources["availableModels"] as ModelCollection;
                ModelCollection models1 = this.Resources["allModels"] as ModelCollection;

                foreach (ModelOptions model in models.Values)
                {
                    // Only availableModels is checked, so a model is added to allModels only when
                    // it is also new to availableModels, which keeps the two collections in step.
                    if (!resourceModels.Contains(model))
                    {
                        resourceModels.Add(model);
                        models1.Add(model);
                    }
                }

                this.Cursor = null;
            };
            // Dispatcher.Invoke runs the binding synchronously on the UI thread, because the
            // resource collections and Cursor belong to that thread.
            this.Dispatcher.Invoke(bindCallback, System.Windows.Threading.DispatcherPriority.Normal, null);
        }

        /// <summary>
        /// Completes a GetRatings call and, on the UI thread, replaces every graph with one
        /// MiniDataPointGraph per rating group. All graphs share the same axis limits from
        /// ConditionLimits, so their curves can be compared by eye.
        /// </summary>
        protected void BindRatingsCallback<T>(IAsyncResult ar) where T : RatingItemBase
        {
            System.Runtime.Remoting.Messaging.AsyncResult result = (System.Runtime.Remoting.Messaging.AsyncResult)ar;
            BuildRatingsDelegate<T> del = (BuildRatingsDelegate<T>)result.AsyncDelegate;
            // GetRatings runs on the worker thread, and so does the enumeration of the lazy filter
            // query built in Filter or FrameFilter.
            ConditionLimits ratings = del.EndInvoke(ar);

            Dictionary<string, List<StatePoint>> itemsSource = ratings.Groups;

            UiActionDelegate bindCallback = delegate()
            {
                MiniDataPointGraph pi;

                // Get the selected temperature and pressure UOMs
                Temperature temperature = this.GetSelectedTemperature();
                // Units are read at bind time, so new graphs match the current combo box choices
                // even if those changed while GetRatings ran.
                Pressure pressure = this.GetSelectedPressure();

                // clear out datapoints
                this.dataPointsWrapPanel.Children.Clear();

                foreach (KeyValuePair<string, List<StatePoint>> kvp in itemsSource)
                {
                    pi = new MiniDataPointGraph();
                    pi.Title = kvp.Key;
                    pi.TemperatureUnit = temperature.MeasurementUOM;
                    pi.PressureUnit = pressure.MeasurementUOM;
                    pi.TemperatureMaximum = ratings.MaxTemperature;
                    pi.TemperatureMinimum = ratings.MinTemperature;
                    pi.PressureMaximum = ratings.MaxPressure;
                    pi.PressureMinimum = ratings.MinPressure;
                    foreach (StatePoint dataPoint in kvp.Value)
                    {
                        pi.Series.Add(dataPoint);
                    }
                    this.dataPointsWrapPanel.Children.Add(pi);
                }

                // Clears the wait cursor set in Filter or FrameFilter.
                this.Cursor = null;
            };
            this.Dispatcher.Invoke(bindCallback, System.Windows.Threading.DispatcherPriority.Normal, null);
        }

        /// <summary>
        /// Groups each rating's points under its ToString text and works out axis bounds covering
        /// both the window limits and every point. The rating strings must be unique, because
        /// Dictionary.Add throws on a duplicate key.
        /// </summary>
        private ConditionLimits GetRatings<T>(IEnumerable<T> ratings) where T : RatingItemBase
        {

            double pressureMin = MinPressure.Convert(Measurements.PressureType.PascalsGauge);
            // Despite its name, temperatureMax holds the lowest temperature in kelvin and
            // temperatureMin the highest; both start from the window limits and are only widened.
            // Example: MinTemperature of -50 °C starts the lower bound at 223.15 K, and a point at
            // 200 K lowers it to 200.
            double temperatureMax = MinTemperature.Convert(Measurements.TemperatureType.Kelvin);
            
            double pressureMax = MaxPressure.Convert(Measurements.PressureType.PascalsGauge);
            double temperatureMin = MaxTemperature.Convert(Measurements.TemperatureType.Kelvin);

            ConditionLimits itemsSource = new ConditionLimits();
            Dictionary<string, List<StatePoint>> items = new Dictionary<string, List<StatePoint>>();

            foreach (T pr in ratings)
            {
                string gSize = pr.ToString();
                List<StatePoint> points = GetDataPoints(pr.DataPoint);
                foreach (StatePoint p in points)
                {
                    // Point pressures are compared in pascals absolute against bounds that started
                    // from pascals gauge conversions.
                    if (p.PascalsAbsolute < pressureMin)
                    {
                        pressureMin = p.PascalsAbsolute;
                    }
                    if (p.Kelvin < temperatureMax)
                    {
                        temperatureMax = p.Kelvin;
                    }

                    if (p.PascalsAbsolute > pressureMax)
                    {
                        pressureMax = p.PascalsAbsolute;
                    }
                    if (p.Kelvin > temperatureMin)
                    {
                        temperatureMin = p.Kelvin;
                    }
                }
                // An empty filtered sequence yields no groups, and the bounds stay at the window
                // limits.
                items.Add(gSize, points);
            }

            // Results are stored in kelvin and pascals gauge; MiniDataPointGraph receives the
            // display units separately in BindRatingsCallback.
            itemsSource.MinTemperature = new Temperature(TemperatureType.Kelvin, temperatureMax);
            itemsSource.MinPressure = new Pressure(PressureType.PascalsGauge, pressureMin);

            itemsSource.MaxTemperature = new Temperature(TemperatureType.Kelvin, temperatureMin);
            itemsSource.MaxPressure = new Pressure(PressureType.PascalsGauge, pressureMax);
            
            itemsSource.Groups = items;

            return itemsSource;
        }

        /// <summary>
        /// Switches every existing graph to the newly chosen temperature unit without rebuilding
        /// its data; nothing changes if no temperature could be read from the selection.
        /// </summary>
        private void OnBaseUnitTemperatureSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Temperature selectedTemp = this.GetSelectedTemperature(e);
            if (selectedTemp != null)
            {

                //uom
                foreach (MiniDataPointGraph pi in this.dataPointsWrapPanel.Children)
                {
                    if (pi != null)
                    {
                        pi.TemperatureUnit = selectedTemp.MeasurementUOM;
                    }

                }

            }
        }

        /// <summary>
        /// Returns the temperature of the chosen unit. When event args are passed and carry exactly
        /// one newly added item, that item takes precedence over the combo box's SelectedItem;
        /// otherwise null is returned if nothing is selected.
        /// </summary>
        private Temperature GetSelectedTemperature(SelectionChangedEventArgs e = null)
        {
            ConversionControlHelper conv = this.temperatureComboBox.SelectedItem as ConversionControlHelper;
            if (e != null && e.AddedItems.Count == 1)
            {
                conv = e.AddedItems[0] as ConversionControlHelper;
            }

            if (conv != null)
            {
                return conv.Measurement as Temperature;
            }

            return null;
        }

        /// <summary>
        /// Pressure counterpart of OnBaseUnitTemperatureSelectionChanged: relabels existing graphs
        /// with the chosen pressure unit.
        /// </summary>
        private void OnBaseUnitPressureSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Pressure selectedPressure = this.GetSelectedPressure(e);
            if (selectedPressure != null)
            {
                //uom
                foreach (MiniDataPointGraph pi in this.dataPointsWrapPanel.Children)
                {
                    if (pi != null)
                    {
                        pi.PressureUnit = selectedPressure.MeasurementUOM;
                    }
                    
                }
            }
            
        }

        /// <summary>
        /// Same precedence as GetSelectedTemperature: the event's single added item, then
        /// SelectedItem, then null.
        /// </summary>
        private Pressure GetSelectedPressure(SelectionChangedEventArgs e = null)
        {
            ConversionControlHelper conv = this.pressureComboBox.SelectedItem as ConversionControlHelper;
            if (e != null && e.AddedItems.Count == 1)
            {
                conv = e.AddedItems[0] as ConversionControlHelper;
            }

            if (conv != null)
            {
                return conv.Measurement as Pressure;
            }

            return null;
        }

        /// <summary>
        /// Set while a model change rebuilds the option lists, so the selection events those edits
        /// raise don't start Filter or FrameFilter on partly rebuilt lists.
        /// </summary>
        private bool suspendSelectionChangedEvents = false;

        /// <summary>
        /// Keeps the plate option lists in step with the chosen plate models: options of deselected
        /// models are removed first, then options of newly selected models are added, skipping any
        /// already present. The graphs are then cleared, so fresh option selections are needed
        /// before anything is drawn again.
        /// </summary>
        private void OnFormChanged(object sender, SelectionChangedEventArgs e)
        {
            CodeCollection materials;
            CodeCollection ConStyles;
            EngineeringStandardCollection engineeringStandards;
            PlateThicknessCollection thicknesses;

            // Set before any collection is edited, since removing a selected entry raises a
            // selection change that would otherwise call Filter.
            this.suspendSelectionChangedEvents= true;

            materials = this.Resources["Materials"] as CodeCollection;
            // Each model's gasket materials populate the ConnectionStyles resource.
            ConStyles = this.Resources["ConnectionStyles"] as CodeCollection;
            thicknesses = this.Resources["Thicknesses"] as PlateThicknessCollection;
            engineeringStandards = this.Resources["EngineeringStandards"] as EngineeringStandardCollection;
            
            // If any of these three resources is missing, the lists stay unchanged, but the graphs
            // are still cleared and the flag is still reset below.
            if (materials != null && ConStyles != null && thicknesses != null)
            {
                for (int i = 0; i < e.RemovedItems.Count; i++)
                {
                    ModelOptions m = e.RemovedItems[i] as ModelOptions;
                    for (int j = 0; j < m.PlateMaterials.Count; j++)
                    {
                        if (materials.Contains((HxData.Model.Code)m.PlateMaterials[j]))
                        {
                            materials.Remove((HxData.Model.Code)m.PlateMaterials[j]);
                        }
                    }

                    for (int j = 0; j < m.GasketMaterials.Count; j++)
                    {
                        if (ConStyles.Contains((HxData.Model.Code)m.GasketMaterials[j]))
                        {
                            ConStyles.Remove((HxData.Model.Code)m.GasketMaterials[j]);
                        }
                    }

                    for (int j = 0; j < m.PlateThicknesses.Count; j++)
                    {
                        if (thicknesses.Contains(m.PlateThicknesses[j]))
                        {
                            thicknesses.Remove(m.PlateThicknesses[j]);
                        }
                    }

                    for (int j = 0; j < m.EngineeringStandards.Count; j++)
                    {
                        if (engineeringStandards.Contains(m.EngineeringStandards[j]))
                        {
                            engineeringStandards.Remove(m.EngineeringStandards[j]);
                        }
                    }
                }

                for (int i = 0; i < e.AddedItems.Count; i++)
                {

                    ModelOptions m = e.AddedItems[i] as ModelOptions;

                    for (int j = 0; j < m.PlateMaterials.Count; j++)
                    {
                        if (!materials.Contains((HxData.Model.Code)m.PlateMaterials[j]))
                        {
                            materials.Add((HxData.Model.Code)m.PlateMaterials[j]);
                        }
                    }

                    for (int j = 0; j < m.GasketMaterials.Count; j++)
                    {
                        if (!ConStyles.Contains((HxData.Model.Code)m.GasketMaterials[j]))
                        {
                            ConStyles.Add((HxData.Model.Code)m.GasketMaterials[j]);
                        }
                    }

                    for (int j = 0; j < m.PlateThicknesses.Count; j++)
                    {
                        if (!thicknesses.Contains(m.PlateThicknesses[j]))
                        {
                            thicknesses.Add(m.PlateThicknesses[j]);
                        }
                    }

                    for (int j = 0; j < m.EngineeringStandards.Count; j++)
                    {
                        if (!engineeringStandards.Contains(m.EngineeringStandards[j]))
                        {
                            engineeringStandards.Add(m.EngineeringStandards[j]);
                        }
                    }
                }

            }
            // The flag is reset only after the clear, so the edits above never trigger a rebuild.
            this.dataPointsWrapPanel.Children.Clear();
            this.suspendSelectionChangedEvents= false;
        }
        
        /// <summary>
        /// Shared handler for the plate option lists; each selection change rebuilds the graphs
        /// from scratch.
        /// </summary>
        private void FilterSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Filter();
        }

        /// <summary>
        /// Builds the plate graphs for the first selected plate model and the chosen options.
        /// Options of the same kind combine with OR and different kinds with AND. Example: gaskets
        /// {3, 5} with thickness {2} keeps items whose gasket is 3 or 5 and whose thickness is 2.
        /// With no model, or no option of any kind chosen, the graphs are just cleared.
        /// </summary>
        private void Filter()
        {
            if (this.suspendSelectionChangedEvents)
            {
                return;
            }

            // find selected dims
            List<int> gcodes = new List<int>();
            List<int> pmcodes = new List<int>();
            List<int> ptcodes = new List<int>();
            List<int> estcodes = new List<int>();
            foreach (HxData.Model.Code c in this.GasketMaterialListBox.SelectedItems)
            {
                gcodes.Add(c.codeId);
            }
            foreach (HxData.Model.Code c in this.PlateMaterialListBox.SelectedItems)
            {
                pmcodes.Add(c.codeId);
            }
            foreach (HxData.Model.PlateThickness c in this.PlateThicknessListBox.SelectedItems)
            {
                ptcodes.Add(c.plateThicknessId);
            }
            foreach (HxData.Model.EngineeringStandard e in this.PlateEngineeringStandardListBox.SelectedItems)
            {
                estcodes.Add(e.engineeringStandardId);
            }

            if (this.PlateModelListBox.SelectedItems.Count > 0 && (gcodes.Count > 0 || pmcodes.Count > 0 || ptcodes.Count > 0 || estcodes.Count > 0))
            {

                // Only the first selected model is used, even when several are selected.
                ModelOptions model = this.PlateModelListBox.SelectedItems[0] as ModelOptions;

                // The query is lazy; it is enumerated inside GetRatings on the worker thread, not
                // here.
                IEnumerable<PlateAssemblyItem> filteredRatings = this.baseRatings.Where(r => r is PlateAssemblyItem && (r as PlateAssemblyItem).ModelOptions.ModelId == model.ModelId).Select(r => (r as PlateAssemblyItem));

                if (gcodes.Count > 0)
                {
                    filteredRatings = filteredRatings.Where(a => gcodes.Contains(a.GasketMaterial.codeId));

                }
                if (pmcodes.Count > 0)
                {
                    filteredRatings = filteredRatings.Where(a => pmcodes.Contains(a.PlateMaterial.codeId));

                }
                if (ptcodes.Count > 0)
                {
                    filteredRatings = filteredRatings.Where(a => ptcodes.Contains(a.PlateThickness.plateThicknessId));
                }
                if (estcodes.Count > 0)
                {
                    filteredRatings = filteredRatings.Where(a => estcodes.Contains(a.EngineeringStandard.engineeringStandardId));
                }

                this.Cursor = Cursors.Wait;

                // Runs GetRatings in the background, and BindRatingsCallback with the same type
                // argument binds the result.
                BuildRatingsDelegate<PlateAssemblyItem> d = new BuildRatingsDelegate<PlateAssemblyItem>(this.GetRatings<PlateAssemblyItem>);

                d.BeginInvoke(filteredRatings, new AsyncCallback(this.BindRatingsCallback<PlateAssemblyItem>), null);
           }
            else
            {
                this.dataPointsWrapPanel.Children.Clear();
            }
        }

        /// <summary>
        /// Frame counterpart of OnFormChanged: keeps the pressure class and frame engineering
        /// standard lists in step with the chosen frame models, under the same suspend flag, then
        /// clears the graphs.
        /// </summary>
        private void OnFrameModelChanged(object sender, SelectionChangedEventArgs e)
        {
            CodeCollection pressureClasses;
            EngineeringStandardCollection engineeringStandards;

            this.suspendSelectionChangedEvents = true;

            pressureClasses = this.Resources["PressureClasses"] as CodeCollection;
            engineeringStandards = this.Resources["FrameEngineeringStandards"] as EngineeringStandardCollection;

            // Both resources must exist for the lists to change; the graphs are cleared
            // regardless.
            if (pressureClasses != null && engineeringStandards != null)
            {
                for (int i = 0; i < e.RemovedItems.Count; i++)
                {
                    ModelOptions m = e.RemovedItems[i] as ModelOptions;
                    for (int j = 0; j < m.PressureClasses.Count; j++)
                    {
                        if (pressureClasses.Contains((HxData.Model.Code)m.PressureClasses[j]))
                        {
                            pressureClasses.Remove((HxData.Model.Code)m.PressureClasses[j]);
                        }
                    }

                    for (int j = 0; j < m.EngineeringStandards.Count; j++)
                    {
                        if (engineeringStandards.Contains(m.EngineeringStandards[j]))
                        {
                            engineeringStandards.Remove(m.EngineeringStandards[j]);
                        }
                    }
                }

                for (int i = 0; i < e.AddedItems.Count; i++)
                {
                    ModelOptions m = e.AddedItems[i] as ModelOptions;

                    for (int j = 0; j < m.PressureClasses.Count; j++)
                    {
                        if (!pressureClasses.Contains((HxData.Model.Code)m.PressureClasses[j]))
                        {
                            pressureClasses.Add((HxData.Model.Code)m.PressureClasses[j]);
                        }
                    }

                    for (int j = 0; j < m.EngineeringStandards.Count; j++)
                    {
                        if (!engineeringStandards.Contains(m.EngineeringStandards[j]))
                        {
                            engineeringStandards.Add(m.EngineeringStandards[j]);
                        }
                    }
                }
            }
            this.dataPointsWrapPanel.Children.Clear();
            this.suspendSelectionChangedEvents = false;
        }

        private void FrameFilterSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            FrameFilter();
        }

        /// <summary>
        /// Builds the frame graphs for the first selected frame model, keeping items that match any
        /// chosen engineering standard and any chosen pressure class, each condition applied only
        /// when its list has a choice. With no model or no choices, the graphs are cleared.
        /// </summary>
        private void FrameFilter()
        {
            if (this.suspendSelectionChangedEvents)
            {
                return;
            }

            // find selected dims
            List<int> estcodes = new List<int>();
            List<int> pccodes = new List<int>();
            foreach (HxData.Model.EngineeringStandard e in this.EngineeringStandardListBox.SelectedItems)
            {
                estcodes.Add(e.engineeringStandardId);
            }
            foreach (HxData.Model.Code c in this.PressureClassListBox.SelectedItems)
            {
                pccodes.Add(c.codeId);
            }

            if (this.FrameModelListBox.SelectedItems.Count > 0 && (estcodes.Count > 0 || pccodes.Count > 0))
            {
                ModelOptions model = this.FrameModelListBox.SelectedItems[0] as ModelOptions;

                // Frame ratings are matched through their Model property, whereas plate items use
                // ModelOptions.
                IEnumerable<FrameRatingItem> filteredRatings = this.baseRatings.Where(r => r is FrameRatingItem && (r as FrameRatingItem).Model.ModelId == model.ModelId).Select(r => (r as FrameRatingItem));

                if (estcodes.Count > 0)
                {
                    filteredRatings = filteredRatings.Where(a => estcodes.Contains(a.EngineeringStandard.engineeringStandardId));
                }
                if (pccodes.Count > 0)
                {
                    filteredRatings = filteredRatings.Where(a => pccodes.Contains(a.PressureClass.codeId));
                }

                this.Cursor = Cursors.Wait;

                BuildRatingsDelegate<FrameRatingItem> d = new BuildRatingsDelegate<FrameRatingItem>(this.GetRatings<FrameRatingItem>);

                // Same background path as Filter, typed for frame ratings.
                d.BeginInvoke(filteredRatings, new AsyncCallback(this.BindRatingsCallback<FrameRatingItem>), null);
            }
            else
            {
                this.dataPointsWrapPanel.Children.Clear();
            }
        }

        /// <summary>
        /// Rebuilds the graphs for whichever tab is now active, so switching tabs replaces the
        /// previous tab's graphs; if neither tab is selected, nothing happens.
        /// </summary>
        private void PlateFrameTabPicker_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            bool frameSelected = this.frameTabItem.IsSelected;
            if (frameSelected)
            {
                FrameFilter();
            }
            else
            {
                if (!this.plateGasketTabItem.IsSelected)
                    return;

                Filter();
            }

        }

        /// <summary>
        /// Signature of GetRatings&lt;T&gt;, invoked asynchronously through BeginInvoke by Filter
        /// and FrameFilter.
        /// </summary>
        private delegate ConditionLimits BuildRatingsDelegate<T>(IEnumerable<T> ratings) where T : RatingItemBase;

        /// <summary>
        /// Signature of GetModels, invoked asynchronously from dataPointWindow_Loaded.
        /// </summary>
        private delegate Dictionary<int, ModelOptions> LoadModelsDelegate();

        /// <summary>
        /// Parameterless action passed to Dispatcher.Invoke so the binding work runs on the UI
        /// thread.
        /// </summary>
        private delegate void UiActionDelegate();

    }
}
