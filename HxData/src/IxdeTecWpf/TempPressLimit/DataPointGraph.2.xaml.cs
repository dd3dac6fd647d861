/*
 * Plots a collection of thermal states as a temperature against pressure line on a WPF user
 * control, with temperature along the horizontal axis and pressure up the vertical axis, and draws
 * a labelled grid behind it. A change to DataPoints, to a range bound or to the control's size
 * runs drawGraph, which maps every point to canvas pixels through dataPointToCanvasPoint and then
 * calls drawLabels to rebuild the grid. Axis ranges come from the data's own extremes, widened by
 * an explicitly set bound only when that bound lies further out, and then padded by GraphMargin
 * fractions. ToDataPoint runs the same linear mapping backwards, turning a pixel into a
 * temperature and pressure.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace IxdeTecWpf.TempPressLimit
{
    /// <summary>
    /// Interaction logic for DataPointGraph.xaml
    /// </summary>
    public partial class DataPointGraph : UserControl
    {
        /// <summary>
        /// Backing store for DataPoints; readonly and created once in the constructor, so the
        /// CollectionChanged handler attached there stays on the same collection for the control's
        /// lifetime.
        /// </summary>
        private readonly ThermalStateCollection dataPointGraphDatum;

        /// <summary>
        /// Backs AutoRedraw and starts false. While false, drawLabels clears the grid and draws
        /// nothing, but drawGraph still updates the data line.
        /// </summary>
        private bool drawingInProgress;
        
        public DataPointGraph()
        {
            dataPointGraphDatum = new ThermalStateCollection();
            
            this.InitializeComponent();

            // Assigned to the fields directly, which skips the drawLabels call that the
            // PressureUnit and TemperatureUnit setters would make.
            temperatureType = Measurements.TemperatureType.Celsius;
            pressureType = Measurements.PressureType.BarGauge;

            // Every change to the collection triggers a full redraw of line and grid, so adding
            // points one at a time redraws once per point.
            DataPoints.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(DataPoints_CollectionChanged);
        }

        void DataPoints_CollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            drawGraph();
        }

        /// <summary>
        /// Read as fractions of the data spread, not pixels: a Top of 0.1 with pressures spanning
        /// 100000 Pa adds 10000 Pa above the highest point.
        /// </summary>
        public static DependencyProperty GraphMarginProperty;
        public Thickness GraphMargin
        {
            get { return (Thickness)GetValue(GraphMarginProperty); }
            set { SetValue(GraphMarginProperty, value); }
        }

        protected static DependencyProperty CurrentValueInPixelHeightProperty;
        protected double CurrentValueInPixelHeight
        {
            get { return (double)GetValue(CurrentValueInPixelHeightProperty); }
            set { SetValue(CurrentValueInPixelHeightProperty, value); }
        }

        /// <summary>
        /// Registered with no metadata, so each property starts at its type's default (a zero
        /// Thickness, 0.0, a null brush) and setting one triggers no redraw by itself. With the
        /// zero default margin the axis edges sit exactly on the data extremes.
        /// </summary>
        static DataPointGraph()
        {
            
            GraphMarginProperty = DependencyProperty.Register("GraphMargin", typeof(Thickness), typeof(DataPointGraph));
            CurrentValueInPixelHeightProperty = DependencyProperty.Register("CurrentValueInPixelHeight", typeof(double), typeof(DataPointGraph));
            GraphLineStrokeProperty = DependencyProperty.Register("GraphLineStroke", typeof(Brush), typeof(DataPointGraph));
            CurrentValueLineStrokeProperty = DependencyProperty.Register("CurrentValueLineStroke", typeof(Brush), typeof(DataPointGraph));
            GraphLineThicknessProperty = DependencyProperty.Register("GraphLineThickness", typeof(double), typeof(DataPointGraph));
            CurrentValueLineThicknessProperty = DependencyProperty.Register("CurrentValueLineThickness", typeof(double), typeof(DataPointGraph));
        }
        
        /// <summary>
        /// Pixel positions scale with ActualWidth and ActualHeight, so every resize remaps the
        /// points and rebuilds the grid.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            drawGraph();
            base.OnRenderSizeChanged(sizeInfo);
        }

        public static DependencyProperty GraphLineStrokeProperty;
        public Brush GraphLineStroke
        {
            get { return (Brush)GetValue(GraphLineStrokeProperty); }
            set { SetValue(GraphLineStrokeProperty, value); }
        }

        public static DependencyProperty CurrentValueLineStrokeProperty;
        public Brush CurrentValueLineStroke
        {
            get { return (Brush)GetValue(CurrentValueLineStrokeProperty); }
            set { SetValue(CurrentValueLineStrokeProperty, value); }
        }
        
        public static DependencyProperty GraphLineThicknessProperty;
        public double GraphLineThickness
        {
            get { return (double)GetValue(GraphLineThicknessProperty); }
            set { SetValue(GraphLineThicknessProperty, value); }
        }
        
        public static DependencyProperty CurrentValueLineThicknessProperty;
        public double CurrentValueLineThickness
        {
            get { return (double)GetValue(CurrentValueLineThicknessProperty); }
            set { SetValue(CurrentValueLineThicknessProperty, value); }
        }

        public ThermalStateCollection DataPoints
        {
            get { return dataPointGraphDatum; }
        }

        /// <summary>
        /// Setting a new value calls drawGraph; with false, drawLabels clears the grid and returns,
        /// so only the data line remains.
        /// </summary>
        public bool AutoRedraw
        {
            get { return drawingInProgress; }
            set
            {
                if (drawingInProgress != value)
                {
                    drawingInProgress = value;
                    drawGraph();
                }
            }
        }
                
        private Measurements.PressureType pressureType;
        /// <summary>
        /// Only the label text depends on this unit, since positions are computed in Pascals, so a
        /// change redraws the labels alone.
        /// </summary>
        public Measurements.PressureType PressureUnit
        {
            get { return pressureType; }
            set
            {
                if (pressureType != value)
                {
                    pressureType = value;
                    drawLabels();
                }
            }
        }

        private Measurements.Pressure minPressure;
        /// <summary>
        /// Returns the set bound only when it lies below the data's lowest pressure; otherwise,
        /// including when none is set, a new Pressure built from the data's minimum. A set bound
        /// can widen the axis but never narrows it past the data.
        /// </summary>
        public Measurements.Pressure MinPressure
        {
            get
            {
                if (minPressure != null && minPressure.Convert(Measurements.PressureType.PascalsGauge) < dataPointGraphDatum.MinPressure.PascalsAbsolute)
                    return minPressure;
                return new Measurements.Pressure(Measurements.PressureType.PascalsGauge, dataPointGraphDatum.MinPressure.PascalsAbsolute);
            }
            set
            {
                if (minPressure != value)
                {
                    minPressure = value;
                    drawGraph();
                }
            }
        }

        private Measurements.Pressure maxPressure;
        /// <summary>
        /// Same rule as MinPressure on the other side: the set bound is used only when it is above
        /// the data's highest pressure.
        /// </summary>
        public Measurements.Pressure MaxPressure
        {
            get
            {
                if (maxPressure != null && maxPressure.Convert(Measurements.PressureType.PascalsGauge) > dataPointGraphDatum.MaxPressure.PascalsAbsolute)
                    return maxPressure;
                return new Measurements.Pressure(Measurements.PressureType.PascalsGauge, dataPointGraphDatum.MaxPressure.PascalsAbsolute);
            }
            set
            {
                if (maxPressure != value)
                {
                    maxPressure = value;
                    drawGraph();
                }
            }
        }

        // This returns the difference between MaxPressure and MinPressure in Pascals
        protected double PressureSpread
        {
            get { return MaxPressure.Convert(Measurements.PressureType.PascalsGauge) - MinPressure.Convert(Measurements.PressureType.PascalsGauge); }
        }

        /// <summary>
        /// Pressure at the top edge, pixel row 0. Example: max 200000, min 100000 and Top margin
        /// 0.1 give 200000 + 100000 * 0.1 = 210000 Pa. With one point the range is padded by 1 Pa
        /// each way; with none a fixed 0 to 100 range is used.
        /// </summary>
        protected double TopPressureInternal
        {
            get
            {
                if (DataPoints.Count == 0) return 100.0;

                if (DataPoints.Count == 1) return MaxPressure.Convert(Measurements.PressureType.PascalsGauge) + 1.0;

                return MaxPressure.Convert(Measurements.PressureType.PascalsGauge) + (PressureSpread * GraphMargin.Top);
            }
        }

        /// <summary>
        /// Padded by the Bottom margin fraction the same way; with the numbers above and Bottom 0.1
        /// it is 100000 - 10000 = 90000 Pa.
        /// </summary>
        protected double BottomPressureInternal
        {
            get
            {
                if (DataPoints.Count == 0) return 0.0;

                if (DataPoints.Count == 1) return MinPressure.Convert(Measurements.PressureType.PascalsGauge) - 1.0;

                return MinPressure.Convert(Measurements.PressureType.PascalsGauge) - (PressureSpread * GraphMargin.Bottom);
            }
        }

        /// <summary>
        /// Pressure covered by the full height, 120000 Pa in that example.
        /// </summary>
        protected double TotalPressureSpread
        {
            get { return TopPressureInternal - BottomPressureInternal; }
        }

        private Measurements.TemperatureType temperatureType;
        /// <summary>
        /// Like PressureUnit, a change redraws only the labels because positions are computed in
        /// Kelvin.
        /// </summary>
        public Measurements.TemperatureType TemperatureUnit
        {
            get { return temperatureType; }
            set
            {
                if (temperatureType != value)
                {
                    temperatureType = value;
                    drawLabels();
                }
            }
        }

        private Measurements.Temperature minTemperature;
        /// <summary>
        /// Same rule as MinPressure in Kelvin: a set bound replaces the data's coldest temperature
        /// only when it is colder.
        /// </summary>
        public Measurements.Temperature MinTemperature
        {
            get
            {
                if (minTemperature != null && minTemperature.Convert(Measurements.TemperatureType.Kelvin) < dataPointGraphDatum.MinTemperature.Kelvin)
                    return minTemperature;
                return new Measurements.Temperature(Measurements.TemperatureType.Kelvin, dataPointGraphDatum.MinTemperature.Kelvin);
            }
            set
            {
                if (minTemperature != value)
                {
                    minTemperature = value;
                    drawGraph();
                }
            }
        }

        private Measurements.Temperature maxTemperature;
        /// <summary>
        /// A set bound is used only when it is hotter than the data's hottest temperature.
        /// </summary>
        public Measurements.Temperature MaxTemperature
        {
            get
            {
                if (maxTemperature != null && maxTemperature.Convert(Measurements.TemperatureType.Kelvin) > dataPointGraphDatum.MaxTemperature.Kelvin)
                    return maxTemperature;
                return new Measurements.Temperature(Measurements.TemperatureType.Kelvin, dataPointGraphDatum.MaxTemperature.Kelvin);
            }
            set
            {
                if (maxTemperature != value)
                {
                    maxTemperature = value;
                    drawGraph();
                }
            }
        }

        // This returns the difference between MaxTemperature and MinTemperature in Kelvin
        protected double TemperatureSpread
        {
            get { return MaxTemperature.Convert(Measurements.TemperatureType.Kelvin) - MinTemperature.Convert(Measurements.TemperatureType.Kelvin); }
        }

        /// <summary>
        /// Temperature at the left edge, x = 0. Example: min 300 K, max 400 K and Left margin 0.1
        /// give 300 - 100 * 0.1 = 290 K. With one point it is 1 K below that point; with none it is
        /// 100, above the empty right edge of 0.
        /// </summary>
        protected double LeftTemperatureInternal
        {
            get
            {
                if (DataPoints.Count == 0) return 100.0;

                if (DataPoints.Count == 1) return MinTemperature.Convert(Measurements.TemperatureType.Kelvin) - 1.0;

                return MinTemperature.Convert(Measurements.TemperatureType.Kelvin) - (TemperatureSpread * GraphMargin.Left);
            }
        }

        /// <summary>
        /// With the numbers above and Right 0.1 this is 400 + 10 = 410 K.
        /// </summary>
        protected double RightTemperatureInternal
        {
            get
            {
                if (DataPoints.Count == 0) return 0.0;

                if (DataPoints.Count == 1) return MaxTemperature.Convert(Measurements.TemperatureType.Kelvin) + 1.0;

                return MaxTemperature.Convert(Measurements.TemperatureType.Kelvin) + (TemperatureSpread * GraphMargin.Right);
            }
        }

        /// <summary>
        /// Left minus right, so negative whenever the left edge is colder (290 - 410 = -120);
        /// pixelFromKelvin and kelvinFromPixel rely on that sign to put colder temperatures at
        /// smaller x.
        /// </summary>
        protected double TotalTemperatureSpread
        {
            get { return LeftTemperatureInternal - RightTemperatureInternal; }
        }
        
        /// <summary>
        /// Rebuilds the data line from scratch, joining points in the collection's enumeration
        /// order.
        /// </summary>
        private void drawGraph()
        {
            PointCollection points = new PointCollection();
            foreach (ThermalState graphDataPoint in dataPointGraphDatum)
            {
                points.Add(dataPointToCanvasPoint(graphDataPoint));
            }

            GraphLine.Width = this.ActualWidth * 3;
            GraphLine.SetValue(Canvas.LeftProperty, 0D);
            GraphLine.Points = points;

            // drawLabels checks the drawing switch itself, so the line above is updated even when
            // the grid is not drawn.
            drawLabels();
        }

        /// <summary>
        /// Rebuilds the grid: six vertical lines at evenly spaced temperatures labelled below, and
        /// six horizontal lines at evenly spaced pressures labelled on the left. The grid spans
        /// only MinTemperature to MaxTemperature and MinPressure to MaxPressure, so the GraphMargin
        /// padding stays outside it.
        /// </summary>
        private void drawLabels()
        {
            // Cleared before the switch check so that turning drawing off also removes an existing
            // grid.
            gridCanvas.Children.Clear();
            
            // Do not draw if drawing is disabled
            if (!drawingInProgress)
            {
                return;
            }

            // The loop runs i = 0 to 5, giving five intervals and six lines per axis.
            const double labelCount = 5.0; // Display n+1 labels per axis (including top-most label)
            double spacingY = PressureSpread / labelCount;
            // Min minus max, so negative: vertical lines step from the hottest temperature down to
            // the coldest. Example: 300 K to 400 K gives -20 K, lines at 400, 380 and so on down
            // to 300.
            double spacingX = (MinTemperature.Convert(Measurements.TemperatureType.Kelvin) -
                MaxTemperature.Convert(Measurements.TemperatureType.Kelvin)) / labelCount;

            double displayAxisTemperature, displayAxisPressure;
            
            for (int i = 0; i < labelCount + 1; i++)
            {
                // Top and bottom ends of the vertical line at this step's temperature, built from
                // a Kelvin value and a Pascal value.
                ThermalState pointTop = new ThermalState(
                            MaxTemperature.Convert(Measurements.TemperatureType.Kelvin) + (spacingX * i),
                            MaxPressure.Convert(Measurements.PressureType.PascalsGauge)
                            );

                ThermalState pointBottom = new ThermalState(
                            MaxTemperature.Convert(Measurements.TemperatureType.Kelvin) + (spacingX * i),
                            MinPressure.Convert(Measurements.PressureType.PascalsGauge)
                            );

                // Bottom Axis Labels, Temperature
                displayAxisTemperature = Math.Round(
                        Measurements.Temperature.Convert(
                            Measurements.TemperatureType.Kelvin,
                            temperatureType,
                            pointTop.Kelvin
                        ),
                1);
                // Label text is the temperature converted from Kelvin to the chosen unit and
                // rounded to one decimal; false puts it under the bottom end.
                drawLine(pointTop, pointBottom, false, displayAxisTemperature.ToString());

                // Horizontal line at MinPressure plus i steps, running from the coldest to the
                // hottest temperature; the label goes left of its cold end.
                ThermalState pointLeft = new ThermalState(
                            MinTemperature.Convert(Measurements.TemperatureType.Kelvin),
                            MinPressure.Convert(Measurements.PressureType.PascalsGauge) + (spacingY * i)
                            );

                ThermalState pointRight = new ThermalState(
                            MaxTemperature.Convert(Measurements.TemperatureType.Kelvin),
                            MinPressure.Convert(Measurements.PressureType.PascalsGauge) + (spacingY * i)
                            );

                // Left Axis Labels, Pressure
                displayAxisPressure = Math.Round(
                        Measurements.Pressure.Convert(
                            Measurements.PressureType.PascalsGauge,
                            PressureUnit,
                            pointLeft.PascalsAbsolute
                        ),
                1);
                drawLine(pointLeft, pointRight, true, displayAxisPressure.ToString());
            }
        }
        
        /// <summary>
        /// Adds one black 0.5-thick grid segment and its label to gridCanvas. Both branches build
        /// the same two-point line; drawTrailingLabel only decides where the label goes.
        /// </summary>
        private void drawLine(ThermalState rootPoint, ThermalState terminatingPoint, bool drawTrailingLabel, string labelText)
        {
            Point firstPoint = dataPointToCanvasPoint(rootPoint);

            Polyline newLine = new Polyline();
            newLine.StrokeThickness = 0.5;
            Point endGridpoint = dataPointToCanvasPoint(terminatingPoint);
            newLine.Stroke = (Brush)Brushes.Black;
            gridCanvas.Children.Add(newLine);

            TextBlock newLabel = new TextBlock();
            SolidColorBrush brush = Brushes.Black;
            newLabel.Foreground = brush;

            newLabel.Text = labelText;
            // Measured with unlimited space so DesiredSize holds the text's natural size, which
            // the margins below use for alignment.
            newLabel.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            Size textSize = newLabel.DesiredSize;

            if (drawTrailingLabel)
            {
                newLine.Points = new PointCollection(new Point[] {
                    firstPoint,
                    endGridpoint
                });
                // Pressure labels end 4 px left of the line's start and are vertically centred on
                // it. Example: a line at x 60 with a 30 px wide label gives a left margin of 26;
                // when the label is wider than x - 4 it is pinned to 0.
                newLabel.Margin = new Thickness(
                    (textSize.Width > firstPoint.X - 4) ? 
                        (0) :
                        (firstPoint.X - textSize.Width - 4), 
                    firstPoint.Y - (textSize.Height / 2), 
                    0, 
                    0
                );
            }
            else
            {
                newLine.Points = new PointCollection(new Point[] {
                    firstPoint,
                    endGridpoint
                });
                // Temperature labels are centred horizontally on the line's lower end and sit 2 px
                // below it.
                newLabel.Margin = new Thickness(
                    endGridpoint.X - (textSize.Width / 2), 
                    endGridpoint.Y + 2, 
                    0, 
                    0
                );
            }
            
            gridCanvas.Children.Add(newLabel);
        }

        /// <summary>
        /// Positions use Kelvin and PascalsAbsolute, so the display units never affect where a
        /// point is drawn.
        /// </summary>
        private Point dataPointToCanvasPoint(ThermalState dataPoint)
        {
            Point canvasPoint = new Point(
                    pixelFromKelvin(dataPoint.Kelvin),
                    pixelHeightFromPascals(dataPoint.PascalsAbsolute)
            );

            return canvasPoint;
        }

        /// <summary>
        /// Maps TopPressureInternal to 0 and BottomPressureInternal to ActualHeight, so higher
        /// pressure sits higher on screen. Example: top 210000, total 120000 and height 300 give
        /// 0.0025 px per Pa, so 150000 Pa lands at 60000 * 0.0025 = 150 px. When the data spread
        /// itself is zero every point is drawn at mid-height, even though the padded range is not
        /// zero.
        /// </summary>
        private double pixelHeightFromPascals(double value)
        {
            double differenceDivisor = PressureSpread;

            if (differenceDivisor == 0)
                return ActualHeight / 2;

            double heightRatio = ActualHeight / TotalPressureSpread;
            return (TopPressureInternal - value) * heightRatio;
        }

        private double pixelFromKelvin(double value)
        {
            // Maps LeftTemperatureInternal to 0 and RightTemperatureInternal to ActualWidth.
            // Example: left 290 K, right 410 K, width 600 gives ratio 600 / -120 = -5, so 330 K
            // lands at (290 - 330) * -5 = 200 px.
            // With two or more points at one temperature the total spread is zero; the line is
            // centred instead of dividing by it.
            if (TotalTemperatureSpread == 0)
                return ActualWidth / 2;

            double widthRatio = ActualWidth / TotalTemperatureSpread;
            return (LeftTemperatureInternal - value) * widthRatio;
        }

        /// <summary>
        /// Inverts dataPointToCanvasPoint for a pixel in this control's coordinates; it has no
        /// zero-spread branch, so it always applies the linear mapping.
        /// </summary>
        public ThermalState ToDataPoint(Point pixel)
        {
            ThermalState newPoint = new ThermalState(
                kelvinFromPixel(pixel.X),
                pascalHeightFromPixel(pixel.Y)
            );

            return newPoint;
        }

        private double pascalHeightFromPixel(double value)
        {
            // Example: top 210000, total 120000 and height 300 give 400 Pa per pixel, so y 150
            // returns 210000 - 60000 = 150000 Pa, undoing the forward example.
            double pascalsPerPixel = TotalPressureSpread / ActualHeight;
            return TopPressureInternal - (value * pascalsPerPixel);
        }

        private double kelvinFromPixel(double value)
        {
            // The negative total temperature spread makes kelvinPerPixel negative, so moving right
            // raises the temperature: left 290 K, total -120 and width 600 give -0.2, and x 200
            // returns 290 - 200 * -0.2 = 330 K.
            double kelvinPerPixel = TotalTemperatureSpread / ActualWidth;
            return LeftTemperatureInternal - (value * kelvinPerPixel);
        }
    }
}
