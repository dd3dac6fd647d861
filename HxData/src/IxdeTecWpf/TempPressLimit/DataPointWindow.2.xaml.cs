/*
 * Lets a user browse temperature and pressure rating curves, one small graph per rating. The model
 * list is built from the repository on a worker thread, and picking a model fills filter
 * collections held in the window's resources. A filter change selects matching rating items,
 * summarizes their points on a worker thread, and then switches back to the dispatcher to draw one
 * MiniDataPointGraph per rating. ratingItems, filled by GetModels, is the shared source that both
 * the plate and frame tabs filter. isUpdatingFilters stops filter selection events from rebinding
 * while a model change rewrites the filter collections, and the unit combo boxes only change the
 * units of graphs already shown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Remoting.Messaging;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using CustomCommon.Conversion;
using Measurements;
using HxData.Model;

namespace IxdeTecWpf.TempPressLimit
{
    public partial class DataPointWindow : Window
    {
        /// <summary>
        /// Rating items for every model, appended by GetModels on a worker thread and later read by
        /// BindPlateRatings and BindFrameRatings, which pick items by their concrete type
        /// (PlateAssemblyItem or FrameRatingItem) and by model id.
        /// </summary>
        private List<RatingItemBase> ratingItems = new List<RatingItemBase>();
        private CurrencyRepository repository;

        public PressureType SelectedPressureType
        {
            get { return selectedPressureType; }
            set { selectedPressureType = value; }
        }

        public TemperatureType SelectedTemperatureType
        {
            get { return selectedTemperatureType; }
            set { selectedTemperatureType = value; }
        }

        /// <summary>
        /// The min and max bounds are only starting values: SummarizeRatings reads them on the
        /// worker thread and widens them to fit the data.
        /// </summary>
        public Pressure MinPressure
        {
            get { return minPressure; }
            set { minPressure = value; }
        }

        public Pressure MaxPressure
        {
            get { return maxPressure; }
            set { maxPressure = value; }
        }

        public Temperature MinTemperature
        {
            get { return minTemperature; }
            set { minTemperature = value; }
        }

        public Temperature MaxTemperature
        {
            get { return maxTemperature; }
            set { maxTemperature = value; }
        }

        /// <summary>
        /// Defaults that Window_Loaded uses to preselect the unit combo boxes.
        /// </summary>
        private TemperatureType selectedTemperatureType = TemperatureType.Fahrenheit;
        private PressureType selectedPressureType = PressureType.PoundPerSquareInchGauge;
        /// <summary>
        /// Starting range for SummarizeRatings: 6 barg is 600,000 Pa gauge and 25 barg is 2,500,000
        /// Pa gauge; -50 °C is 223.15 K and 200 °C is 473.15 K.
        /// </summary>
        private Pressure minPressure = new Pressure(PressureType.BarGauge, 6);
        private Pressure maxPressure = new Pressure(PressureType.BarGauge, 25);
        private Temperature minTemperature = new Temperature(TemperatureType.Celsius, -50);
        private Temperature maxTemperature = new Temperature(TemperatureType.Celsius, 200);
        /// <summary>
        /// Set while a model selection rewrites the filter collections. BindPlateRatings and
        /// BindFrameRatings return at once while it is true, so filter events raised during that
        /// rewrite don't start a query on a half-updated filter set.
        /// </summary>
        private bool isUpdatingFilters;

        /// <summary>
        /// Turns the details into ThermalState values sorted by y, then by x, both ascending. At
        /// least one detail is required, because the last element is read whatever the count.
        /// </summary>
        private List<ThermalState> GetDataPoints(DataPoint dataPoint)
        {
            var ratings = new List<ThermalState>();


            foreach (
                var d in
                    dataPoint.DataPointDetails.OrderBy(detail => detail.y).ThenBy(detail => detail.x))
            {
                ratings.Add(new ThermalState(d.y, d.x));
            }

            // With four or more points, the last two swap if they share a Kelvin value and the
            // final one has the higher PascalsAbsolute, so the sequence ends on the lower
            // pressure. Example: an ending of (473 K, 2.0e6 Pa), (473 K, 2.5e6 Pa) becomes (473 K,
            // 2.5e6 Pa), (473 K, 2.0e6 Pa). With three or fewer points the order is left as
            // sorted.
            var middlePoint = ratings[ratings.Count - 1];
            if (ratings.Count > 3)
            {
                var p2 = ratings[ratings.Count - 2];
                if (p2.Kelvin == middlePoint.Kelvin)
                {
                    if (middlePoint.PascalsAbsolute > ratings[ratings.Count - 2].PascalsAbsolute)
                    {
                        ratings[ratings.Count - 1] = ratings[ratings.Count - 2];
                        ratings[ratings.Count - 2] = middlePoint;
                    }
                }
            }

            return ratings;
        }

        /// <summary>
        /// Get-or-create keyed on modelId, so every rating of one model accumulates into the same
        /// ModelOptions. It is called from GetModels with a dictionary local to that call.
        /// </summary>
        private static ModelOptions GetModel(Dictionary<int, ModelOptions> models, HxData.Model.Model dbModel)
        {
            ModelOptions model;

            if (models.ContainsKey(dbModel.modelId))
            {
                model = models[dbModel.modelId];
            }
            else
            {
                model = new ModelOptions(dbModel);
                models.Add(dbModel.modelId, model);
            }

            return model;
        }

        public DataPointWindow()
        {
            InitializeComponent();

            repository = new CurrencyRepository();
        }

        /// <summary>
        /// Fills both unit combo boxes and preselects SelectedTemperatureType and
        /// SelectedPressureType. It then starts GetModels through the delegate's BeginInvoke so the
        /// repository query runs off the UI thread. The wait cursor set here is cleared by
        /// GetModelsCallback.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            var temperatures = new List<ConversionControlHelper>();
            var pressures = new List<ConversionControlHelper>();

            temperatures.Add(new ConversionControlHelper(new Temperature(TemperatureType.Celsius)));
            temperatures.Add(new ConversionControlHelper(new Temperature(TemperatureType.Fahrenheit)));
            temperatures.Add(new ConversionControlHelper(new Temperature(TemperatureType.Kelvin)));
            temperatures.Add(new ConversionControlHelper(new Temperature(TemperatureType.Rankine)));

            temperatureComboBox.ItemsSource = temperatures;
            temperatureComboBox.SelectedValue = SelectedTemperatureType;

            pressures.Add(new ConversionControlHelper(new Pressure(PressureType.PoundPerSquareInchGauge)));
            pressures.Add(new ConversionControlHelper(new Pressure(PressureType.BarGauge)));
            pressures.Add(new ConversionControlHelper(new Pressure(PressureType.KilopascalsGauge)));
            pressures.Add(new ConversionControlHelper(new Pressure(PressureType.PascalsGauge)));
            pressures.Add(new ConversionControlHelper(new Pressure(PressureType.KilogramsPerSquareCentimeterGauge)));
            pressures.Add(new ConversionControlHelper(new Pressure(PressureType.MegapascalsGauge)));
            pressures.Add(new ConversionControlHelper(new Pressure(PressureType.MetersOfWaterColumnGauge)));
            pressures.Add(new ConversionControlHelper(new Pressure(PressureType.FeetHeadGauge)));
            pressures.Add(new ConversionControlHelper(new Pressure(PressureType.TorrGauge)));
            pressures.Add(new ConversionControlHelper(new Pressure(PressureType.MilimeterOfMercuryGauge)));

            pressureComboBox.ItemsSource = pressures;
            pressureComboBox.SelectedValue = SelectedPressureType;

            Cursor = Cursors.Wait;

            var c = new ModelsQuery(GetModels);
            c.BeginInvoke(new AsyncCallback(GetModelsCallback), null);
        }

        /// <summary>
        /// Builds one ModelOptions per model id and fills ratingItems. Plate assembly ratings are
        /// read first, then model-frame links, each sorted by family code and then model. Each
        /// frame rating adds one FrameRatingItem per engineering standard it maps to.
        /// </summary>
        private Dictionary<int, ModelOptions> GetModels()
        {
            HxData.Model.EngineeringStandard[] analyticalEngineeringStandards;
            ModelOptions m = null;

            var models = new Dictionary<int, ModelOptions>();

            foreach (var pr in repository.PlateAssemblyRatings.OrderBy(pr => pr.Model.FamilyCode.code).ThenBy(pr => pr.Model.model))
            {
                m = GetModel(models, pr.Model);

                // The Contains checks keep each value once per model, so these lists hold the
                // distinct choices offered as filters when the model is selected.
                if (!m.PlateMaterials.Contains(pr.PlateMatlCode)) m.PlateMaterials.Add(pr.PlateMatlCode);
                if (!m.GasketMaterials.Contains(pr.GasketMatlCode)) m.GasketMaterials.Add(pr.GasketMatlCode);
                if (!m.PlateThicknesses.Contains(pr.PlateThickness)) m.PlateThicknesses.Add(pr.PlateThickness);

                // One PlateAssemblyItem is added per engineering standard the rating maps to; a
                // rating with three standards yields three items that share the same data point.
                analyticalEngineeringStandards = pr.GetEngineeringStandards(repository.EngineeringStandards);


                foreach (var ets in analyticalEngineeringStandards)
                {
                    if (!m.EngineeringStandards.Contains(ets)) m.EngineeringStandards.Add(ets);

                    ratingItems.Add(new PlateAssemblyItem(pr, ets));
                }
            }

            // Frame links reuse any ModelOptions already created for the same id. A model with
            // both plate and frame ratings therefore has one entry and one combined
            // EngineeringStandards list.
            foreach (var mfl in repository.ModelFrameLinks.OrderBy(mfl => mfl.Model.FamilyCode.code).ThenBy(mfl => mfl.Model.model))
            {
                m = GetModel(models, mfl.Model);

                foreach (var fr in mfl.Frame.FrameRatings)
                {
                    analyticalEngineeringStandards = fr.GetEngineeringStandards(repository.EngineeringStandards);

                    for (int i = 0; i < analyticalEngineeringStandards.Length; i++)
                    {
                        var aes = analyticalEngineeringStandards[i];
                        if (!m.EngineeringStandards.Contains(aes)) m.EngineeringStandards.Add(aes);

                        ratingItems.Add(new FrameRatingItem(fr, m, aes));
                    }
                }
            }

            return models;
        }
        

        /// <summary>
        /// These delegates let BeginInvoke and EndInvoke run GetModels and SummarizeRatings
        /// asynchronously and hand UI work to the Dispatcher.
        /// </summary>
        private delegate Dictionary<int, ModelOptions> ModelsQuery();

        private delegate StateTable RatingsQuery<T>(IEnumerable<T> ratings) where T : RatingItemBase;

        private delegate void UiRefreshAction();

        /// <summary>
        /// Runs on the worker thread when GetModels finishes. The AsyncResult cast recovers the
        /// invoked delegate, so EndInvoke can return the dictionary or rethrow whatever GetModels
        /// threw.
        /// </summary>
        protected void GetModelsCallback(System.IAsyncResult ar)
        {
            AsyncResult result = (AsyncResult)ar;
            var caller = (ModelsQuery)result.AsyncDelegate;

            var models = caller.EndInvoke(ar);

            // The bound resource collections are changed only inside this dispatcher delegate.
            // Duplicates are checked against md alone, and each new model is added to both md and
            // mdp.
            var doUpdateItemsSource = new UiRefreshAction(delegate
            {
                var md = Resources["md"] as ModelCollection;
                var mdp = Resources["mdp"] as ModelCollection;

                foreach (var m in models.Values)
                {
                    if (!md.Contains(m))
                    {
                        md.Add(m);
                        mdp.Add(m);
                    }
                }

                Cursor = null;
            });

            // Dispatcher.Invoke blocks the worker thread until the UI update has run.
            Dispatcher.Invoke(doUpdateItemsSource, DispatcherPriority.Normal);
        }

        /// <summary>
        /// Changes the temperature unit on graphs already in the panel and skips children that
        /// aren't MiniDataPointGraph. Nothing changes when the selection yields no Temperature.
        /// </summary>
        private void temperatureComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var t = GetSelectedTemperature(e);
            if (t != null)
            {
                foreach (var c in dataPointsWrapPanel.Children)
                {
                    var pdpg = c as MiniDataPointGraph;

                    if (pdpg == null) continue;

                    pdpg.TemperatureType = t.MeasurementUOM;
                }
            }
        }

        /// <summary>
        /// Returns the Temperature of the combo box's selected item, but when the event args carry
        /// exactly one added item, that item is used instead. Returns null when there is no
        /// ConversionControlHelper or its Measurement is not a Temperature. BindRatingsCallback
        /// calls it without args.
        /// </summary>
        private Temperature GetSelectedTemperature(SelectionChangedEventArgs e = null)
        {
            var h = temperatureComboBox.SelectedItem as ConversionControlHelper;

            if (e != null && e.AddedItems.Count == 1)
            {
                h = e.AddedItems[0] as ConversionControlHelper;
            }

            if (h != null) return h.Measurement as Temperature;

            return null;
        }

        /// <summary>
        /// Pressure counterpart of the temperature handler: it updates PressureType on each graph
        /// shown.
        /// </summary>
        private void pressureComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var p = GetSelectedPressure(e);
            if (p != null)
            {
                foreach (var c in dataPointsWrapPanel.Children)
                {
                    var pdpg = c as MiniDataPointGraph;

                    if (pdpg == null) continue;

                    pdpg.PressureType = p.MeasurementUOM;
                }
            }
        }

        /// <summary>
        /// Same selection rule as GetSelectedTemperature, applied to the pressure combo box.
        /// </summary>
        private Pressure GetSelectedPressure(SelectionChangedEventArgs e = null)
        {
            var h = pressureComboBox.SelectedItem as ConversionControlHelper;

            if (e != null && e.AddedItems.Count == 1)
            {
                h = e.AddedItems[0] as ConversionControlHelper;
            }

            if (h != null) return h.Measurement as Pressure;

            return null;
        }

        /// <summary>
        /// Keeps the plate filter collections in step with the chosen models: values of removed
        /// models are taken out, and values of added models are put in if absent. Removals run
        /// first so a value shared by both survives; switching from a model with materials X and Y
        /// to one with Y and Z leaves Y and Z. The panel is cleared because any graphs shown
        /// belonged to the earlier selection.
        /// </summary>
        private void PlateModelListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            isUpdatingFilters = true;

            CodeCollection plateMaterials;
            CodeCollection gasketMaterials;
            PlateThicknessCollection plateThicknesses;
            EngineeringStandardCollection engineeringStandards;

            plateMaterials = Resources["pcl"] as CodeCollection;
            gasketMaterials = Resources["gcl"] as CodeCollection;
            plateThicknesses = Resources["ptl"] as PlateThicknessCollection;
            engineeringStandards = Resources["es"] as EngineeringStandardCollection;

            if (plateMaterials != null && gasketMaterials != null && plateThicknesses != null)
            {
                for (int i = 0; i < e.RemovedItems.Count; i++)
                {
                    var m = e.RemovedItems[i] as ModelOptions;

                    for (int c = 0; c < m.PlateMaterials.Count; c++)
                    {
                        if (plateMaterials.Contains(m.PlateMaterials[c])) plateMaterials.Remove(m.PlateMaterials[c]);
                    }

                    for (int c = 0; c < m.GasketMaterials.Count; c++)
                    {
                        if (gasketMaterials.Contains(m.GasketMaterials[c])) gasketMaterials.Remove(m.GasketMaterials[c]);
                    }

                    for (int pt = 0; pt < m.PlateThicknesses.Count; pt++)
                    {
                        if (plateThicknesses.Contains(m.PlateThicknesses[pt])) plateThicknesses.Remove(m.PlateThicknesses[pt]);
                    }

                    for (int eng = 0; eng < m.EngineeringStandards.Count; eng++)
                    {
                        if (engineeringStandards.Contains(m.EngineeringStandards[eng])) engineeringStandards.Remove(m.EngineeringStandards[eng]);
                    }
                }

                for (int z = 0; z < e.AddedItems.Count; z++)
                {
                    var m = e.AddedItems[z] as ModelOptions;

                    for (int c = 0; c < m.PlateMaterials.Count; c++)
                    {
                        if (!plateMaterials.Contains(m.PlateMaterials[c])) plateMaterials.Add(m.PlateMaterials[c]);
                    }

                    for (int c = 0; c < m.GasketMaterials.Count; c++)
                    {
                        if (!gasketMaterials.Contains(m.GasketMaterials[c])) gasketMaterials.Add(m.GasketMaterials[c]);
                    }

                    for (int pt = 0; pt < m.PlateThicknesses.Count; pt++)
                    {
                        if (!plateThicknesses.Contains(m.PlateThicknesses[pt])) plateThicknesses.Add(m.PlateThicknesses[pt]);
                    }

                    for (int eng = 0; eng < m.EngineeringStandards.Count; eng++)
                    {
                        if (!engineeringStandards.Contains(m.EngineeringStandards[eng])) engineeringStandards.Add(m.EngineeringStandards[eng]);
                    }
                }
            }

            dataPointsWrapPanel.Children.Clear();

            isUpdatingFilters = false;
        }

        private void GasketMaterialListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BindPlateRatings();
        }

        private void PlateMaterialListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BindPlateRatings();
        }

        private void PlateThicknessListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BindPlateRatings();
        }

        private void PlateEngineeringStandardListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BindPlateRatings();
        }

        /// <summary>
        /// Reads the four filter selections as id lists, and only the first selected model is used.
        /// Each non-empty list narrows the items: ids within one list are alternatives, the lists
        /// combine as AND, and an empty list imposes nothing. Example: gaskets {1, 2} with
        /// thickness {5} keep items with gasket 1 or 2 and thickness 5.
        /// </summary>
        private void BindPlateRatings()
        {
            if (isUpdatingFilters) return;

            var gasketMaterialIds = new List<int>();
            var plateMaterialIds = new List<int>();
            var plateThicknessIds = new List<int>();
            var engineeringStandardIds = new List<int>();

            foreach (Code gasketMaterial in GasketMaterialListBox.SelectedItems)
            {
                gasketMaterialIds.Add(gasketMaterial.codeId);
            }

            foreach (Code plateMaterial in PlateMaterialListBox.SelectedItems)
            {
                plateMaterialIds.Add(plateMaterial.codeId);
            }

            foreach (PlateThickness plateThickness in PlateThicknessListBox.SelectedItems)
            {
                plateThicknessIds.Add(plateThickness.plateThicknessId);
            }

            foreach (EngineeringStandard engineeringStandard in PlateEngineeringStandardListBox.SelectedItems)
            {
                engineeringStandardIds.Add(engineeringStandard.engineeringStandardId);
            }

            // Nothing is drawn unless a model and at least one filter value are selected;
            // otherwise the panel is emptied.
            if (PlateModelListBox.SelectedItems.Count <= 0 ||
                (gasketMaterialIds.Count <= 0 && plateMaterialIds.Count <= 0 && plateThicknessIds.Count <= 0 && engineeringStandardIds.Count <= 0))
            {
                dataPointsWrapPanel.Children.Clear();
                return;
            }

            var selectedModel = PlateModelListBox.SelectedItems[0] as ModelOptions;

            // The query is deferred, so the filtering actually runs inside SummarizeRatings on the
            // worker thread, over ratingItems and the id lists captured here.
            IEnumerable<PlateAssemblyItem> items = ratingItems
                .Where(r => r is PlateAssemblyItem && (r as PlateAssemblyItem).ModelOptions.ModelId == selectedModel.ModelId)
                .Select(r => r as PlateAssemblyItem);

            if (gasketMaterialIds.Count > 0)
                items = items.Where(i => gasketMaterialIds.Contains(i.GasketMaterial.codeId));
            if (plateMaterialIds.Count > 0)
                items = items.Where(i => plateMaterialIds.Contains(i.PlateMaterial.codeId));
            if (plateThicknessIds.Count > 0)
                items = items.Where(i => plateThicknessIds.Contains(i.PlateThickness.plateThicknessId));
            if (engineeringStandardIds.Count > 0)
                items = items.Where(i => engineeringStandardIds.Contains(i.EngineeringStandard.engineeringStandardId));

            // BindRatingsCallback clears this wait cursor once the graphs are built.
            Cursor = Cursors.Wait;

            var query = new RatingsQuery<PlateAssemblyItem>(SummarizeRatings<PlateAssemblyItem>);
            query.BeginInvoke(items, new AsyncCallback(BindRatingsCallback<PlateAssemblyItem>), null);
        }

        /// <summary>
        /// Frame counterpart of the plate model handler: it keeps the pressure classes in fpcl and
        /// the standards in fes in step, with the same remove-then-add order, the same flag and the
        /// same panel clearing.
        /// </summary>
        private void FrameModelListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            isUpdatingFilters = true;

            CodeCollection pressureClasses;
            EngineeringStandardCollection engineeringStandards;

            pressureClasses = Resources["fpcl"] as CodeCollection;
            engineeringStandards = Resources["fes"] as EngineeringStandardCollection;

            if (pressureClasses != null && engineeringStandards != null)
            {
                for (int i = 0; i < e.RemovedItems.Count; i++)
                {
                    var m = e.RemovedItems[i] as ModelOptions;

                    for (int c = 0; c < m.PressureClasses.Count; c++)
                    {
                        if (pressureClasses.Contains(m.PressureClasses[c])) pressureClasses.Remove(m.PressureClasses[c]);
                    }

                    for (int eng = 0; eng < m.EngineeringStandards.Count; eng++)
                    {
                        if (engineeringStandards.Contains(m.EngineeringStandards[eng])) engineeringStandards.Remove(m.EngineeringStandards[eng]);
                    }
                }

                for (int z = 0; z < e.AddedItems.Count; z++)
                {
                    var m = e.AddedItems[z] as ModelOptions;

                    for (int c = 0; c < m.PressureClasses.Count; c++)
                    {
                        if (!pressureClasses.Contains(m.PressureClasses[c])) pressureClasses.Add(m.PressureClasses[c]);
                    }

                    for (int eng = 0; eng < m.EngineeringStandards.Count; eng++)
                    {
                        if (!engineeringStandards.Contains(m.EngineeringStandards[eng])) engineeringStandards.Add(m.EngineeringStandards[eng]);
                    }
                }
            }

            dataPointsWrapPanel.Children.Clear();

            isUpdatingFilters = false;
        }

        private void FrameFilterListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BindFrameRatings();
        }

        /// <summary>
        /// Frame counterpart of BindPlateRatings with two filters, standards and pressure classes.
        /// It uses the first selected frame model, and it draws nothing unless a model and at least
        /// one filter value are chosen.
        /// </summary>
        private void BindFrameRatings()
        {
            if (isUpdatingFilters) return;

            var standardIds = new List<int>();
            var pressureClassIds = new List<int>();

            foreach (EngineeringStandard engineeringStandard in EngineeringStandardListBox.SelectedItems)
            {
                standardIds.Add(engineeringStandard.engineeringStandardId);
            }

            foreach (Code pressureClass in PressureClassListBox.SelectedItems)
            {
                pressureClassIds.Add(pressureClass.codeId);
            }

            if (FrameModelListBox.SelectedItems.Count <= 0 ||
                (standardIds.Count <= 0 && pressureClassIds.Count <= 0))
            {
                dataPointsWrapPanel.Children.Clear();
                return;
            }

            var selectedFrameModel = FrameModelListBox.SelectedItems[0] as ModelOptions;

            IEnumerable<FrameRatingItem> items = ratingItems
                .Where(r => r is FrameRatingItem && (r as FrameRatingItem).Model.ModelId == selectedFrameModel.ModelId)
                .Select(r => r as FrameRatingItem);

            if (standardIds.Count > 0)
                items = items.Where(i => standardIds.Contains(i.EngineeringStandard.engineeringStandardId));
            if (pressureClassIds.Count > 0)
                items = items.Where(i => pressureClassIds.Contains(i.PressureClass.codeId));

            Cursor = Cursors.Wait;

            var query = new RatingsQuery<FrameRatingItem>(SummarizeRatings<FrameRatingItem>);
            query.BeginInvoke(items, new AsyncCallback(BindRatingsCallback<FrameRatingItem>), null);
        }

        /// <summary>
        /// Redraws for whichever tab is now selected. The frame tab is checked first, and any other
        /// tab draws nothing.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (frameTabItem.IsSelected)
            {
                BindFrameRatings();
                return;
            }

            if (plateGasketTabItem.IsSelected) BindPlateRatings();
        }

        /// <summary>
        /// Collects each rating's points under rating.ToString() and computes one range shared by
        /// all of them. Rating names must be distinct, since Dictionary.Add throws
        /// ArgumentException on a duplicate key.
        /// </summary>
        private StateTable SummarizeRatings<T>(IEnumerable<T> ratings) where T : RatingItemBase
        {
            // Bounds start at the configured limits in Pa gauge and Kelvin and only widen,
            // compared against each point's PascalsAbsolute and Kelvin. A point at 523.15 K raises
            // the upper temperature from 473.15 K, while one at 300 K changes neither bound.
            double lowestPressure = MinPressure.Convert(PressureType.PascalsGauge);
            double highestPressure = MaxPressure.Convert(PressureType.PascalsGauge);
            double highestTemperature = MaxTemperature.Convert(TemperatureType.Kelvin);
            double lowestTemperature = MinTemperature.Convert(TemperatureType.Kelvin);

            var table = new StateTable();
            var groups = new Dictionary<string, List<ThermalState>>();

            foreach (var rating in ratings)
            {
                var name = rating.ToString();
                var points = GetDataPoints(rating.DataPoint);

                foreach (var point in points)
                {
                    if (point.PascalsAbsolute < lowestPressure) lowestPressure = point.PascalsAbsolute;
                    if (point.Kelvin < lowestTemperature) lowestTemperature = point.Kelvin;
                    if (point.PascalsAbsolute > highestPressure) highestPressure = point.PascalsAbsolute;
                    if (point.Kelvin > highestTemperature) highestTemperature = point.Kelvin;
                }

                groups.Add(name, points);
            }

            // The lower bounds are stored as DesignTemperature and DesignPressure, and the upper
            // bounds as the Max values.
            table.DesignTemperature = new Temperature(TemperatureType.Kelvin, lowestTemperature);
            table.MaxTemperature = new Temperature(TemperatureType.Kelvin, highestTemperature);
            table.MaxPressure = new Pressure(PressureType.PascalsGauge, highestPressure);
            table.DesignPressure = new Pressure(PressureType.PascalsGauge, lowestPressure);
            table.StatesByGroup = groups;

            return table;
        }

        /// <summary>
        /// Runs on the worker thread; EndInvoke returns the summary or rethrows. On the dispatcher
        /// it replaces the panel's contents with one graph per group. Each graph gets the units
        /// chosen in the combo boxes and the same range from the summary, so all graphs share one
        /// scale.
        /// </summary>
        protected void BindRatingsCallback<T>(IAsyncResult ar) where T : RatingItemBase
        {
            var result = (AsyncResult)ar;
            var caller = (RatingsQuery<T>)result.AsyncDelegate;

            var summary = caller.EndInvoke(ar);

            var charts = summary.StatesByGroup;

            var doUpdateItemsSource = new UiRefreshAction(delegate
            {
                // Both combo boxes need a selection here, because the units are read from them
                // without a null check.
                var temperature = GetSelectedTemperature();
                var pressure = GetSelectedPressure();

                dataPointsWrapPanel.Children.Clear();

                foreach (var c in charts)
                {
                    var pdpg = new MiniDataPointGraph();
                    pdpg.Title = c.Key;
                    pdpg.TemperatureType = temperature.MeasurementUOM;
                    pdpg.PressureType = pressure.MeasurementUOM;
                    pdpg.MinPressure = summary.DesignPressure;
                    pdpg.MaxPressure = summary.MaxPressure;
                    pdpg.MinTemperature = summary.DesignTemperature;
                    pdpg.MaxTemperature = summary.MaxTemperature;
                    foreach (var cp in c.Value)
                    {
                        pdpg.DataPoints.Add(cp);
                    }

                    dataPointsWrapPanel.Children.Add(pdpg);
                }

                Cursor = null;
            });

            Dispatcher.Invoke(doUpdateItemsSource, DispatcherPriority.Normal);
        }
    }
}
