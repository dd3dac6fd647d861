/*
 * User control showing a small temperature–pressure graph (GraphLine, declared in XAML) that a
 * button click switches between 120x80 and 360x240. Unit and limit properties pass through to
 * GraphLine, and the unit fields also format tooltip text. When expanded, the grid shows, and
 * moving the mouse opens a tooltip near the cursor describing the state point under it, black if
 * the point lies inside the series and red otherwise. Inside means within the series' temperature
 * span and at or below the pressure interpolated on the segment that brackets the point's
 * temperature.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Measurements;

namespace IxdeTecWpf.TempPressLimit
{
    /// <summary>
    /// Interaction logic for MiniDataPointGraph.xaml
    /// </summary>
    public partial class MiniDataPointGraph : UserControl
    {
        /// <summary>
        /// Registered without metadata, so Title starts as null.
        /// </summary>
        public static DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(MiniDataPointGraph));

        public string Title
        {
            get { return (string)GetValue(MiniDataPointGraph.TitleProperty); }
            set { SetValue(MiniDataPointGraph.TitleProperty, value); }
        }

        /// <summary>
        /// Hovered is set by the button click, not by hovering, and stands for the expanded size.
        /// </summary>
        private enum HoverState { Idle, Hovered }
        private readonly Size sizeMini = new Size(120, 80.0);
        private readonly Size sizeExpanded = new Size(360, 240);
        private HoverState mode;
        private PressureType pressType;
        private TemperatureType temperatureType;

        public MiniDataPointGraph()
        {
            InitializeComponent();
            mode = HoverState.Idle;
            Width = sizeMini.Width;
            Height = sizeMini.Height;
            // These defaults stay in the fields only; GraphLine gets a unit only when a unit
            // property setter runs.
            temperatureType = TemperatureType.Celsius;
            pressType = PressureType.BarGauge;
            (GraphLine.ToolTip as ToolTip).PlacementTarget = GraphLine;
        }

        /// <summary>
        /// Read-only property handing out GraphLine.DataPoints; points are added to that
        /// collection, not replaced.
        /// </summary>
        public StatePointCollection Series
        {
            get
            {
                return GraphLine.DataPoints;
            }
        }

        public PressureType PressureUnit
        {
            get { return pressType; }
            set
            {
                // Kept in the field so OnMouseMove formats the tooltip in the unit GraphLine
                // plots.
                pressType = value;
                GraphLine.PressureUnit = pressType;
            }
        }

        public TemperatureType TemperatureUnit
        {
            get { return temperatureType; }
            set
            {
                temperatureType = value;
                GraphLine.TemperatureUnit = temperatureType;
            }
        }

        public Pressure PressureMaximum
        {
            get { return GraphLine.TopPressure; }
            set { GraphLine.TopPressure = value; }
        }

        public Pressure PressureMinimum
        {
            get { return GraphLine.BottomPressure; }
            set { GraphLine.BottomPressure = value; }
        }

        public Temperature TemperatureMaximum
        {
            get { return GraphLine.RightTemperature; }
            set { GraphLine.RightTemperature = value; }
        }

        public Temperature TemperatureMinimum
        {
            get { return GraphLine.LeftTemperature; }
            set { GraphLine.LeftTemperature = value; }
        }

        /// <summary>
        /// Toggles size and mode together; ShowGrid follows mode, so tooltips appear only when
        /// expanded.
        /// </summary>
        private void ContainerButton_Click(object sender, RoutedEventArgs e)
        {
            if (mode == HoverState.Idle)
            {
                Width = sizeExpanded.Width;
                Height = sizeExpanded.Height;
                mode = HoverState.Hovered;
            }
            else
            {
                Width = sizeMini.Width;
                Height = sizeMini.Height;
                mode = HoverState.Idle;
            }
            GraphLine.ShowGrid = mode == HoverState.Hovered;
        }

        protected override void OnMouseMove(System.Windows.Input.MouseEventArgs e)
        {
            // Bounds and cursor position are both in GraphLine's coordinates, so Contains compares
            // like with like.
            Rect rect = VisualTreeHelper.GetDescendantBounds(GraphLine);
            Point pos = e.GetPosition(GraphLine);
            if (rect.Contains(pos))
            {
                ToolTip toolTip = GraphLine.ToolTip as ToolTip;
                if (GraphLine.ShowGrid)
                {
                    // The tooltip sits 15 units right of and below the cursor.
                    toolTip.HorizontalOffset = pos.X + 15;
                    // Converts the cursor position back into a temperature–pressure point.
                    StatePoint point = GraphLine.ToDataPoint(pos);
                    if (DataPointInSeries(point))
                        (toolTip.Content as TextBlock).Foreground = Brushes.Black;
                    else
                        (toolTip.Content as TextBlock).Foreground = Brushes.Red;
                    (toolTip.Content as TextBlock).Text = point.Describe(temperatureType, pressType);
                    toolTip.VerticalOffset = pos.Y + 15;
                    toolTip.IsOpen = true;
                    this.Cursor = Cursors.Cross;
                }
                else
                {
                    toolTip.IsOpen = false;
                    this.Cursor = null;
                }
            }
            else
            {
                (GraphLine.ToolTip as ToolTip).IsOpen = false;
                this.Cursor = null;
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// Returns false outside the series' temperature span, then uses the first adjacent pair in
        /// list order whose temperatures bracket the point and lets the three-argument overload
        /// decide.
        /// </summary>
        private bool DataPointInSeries(StatePoint point)
        {
            StatePoint previousPoint;
            StatePoint nextPoint;

            double x = point.Kelvin;
            if (x < GraphLine.DataPoints.MinTemperatureItem.Kelvin)
                return false;
            if (point.Kelvin > GraphLine.DataPoints.MaxTemperatureItem.Kelvin)
                return false;
            for (int i = 0; i < GraphLine.DataPoints.Count - 1; i++)
            {
                previousPoint = GraphLine.DataPoints[i];
                if (point.Kelvin >= previousPoint.Kelvin)
                {
                    nextPoint = GraphLine.DataPoints[i + 1];
                    if (point.Kelvin <= nextPoint.Kelvin)
                    {
                        return DataPointInSeries(point, previousPoint, nextPoint);
                    }
                }
            }
            // Reached only when no adjacent pair brackets the temperature; the point then counts
            // as inside.
            return true;
        }

        /// <summary>
        /// Inside means the point's pressure is at or below the segment's pressure at that
        /// temperature.
        /// </summary>
        private bool DataPointInSeries(StatePoint dataPoint, StatePoint dataPoint0, StatePoint dataPoint1)
        {
            double x = dataPoint.Kelvin;
            // Only the rounded temperature enters the interpolation.
            double xp = Math.Round(x, 6);
           // Equal temperatures would divide by zero below, so only dataPoint0's pressure is
           // compared.
           if (dataPoint0.Kelvin == dataPoint1.Kelvin)
            {
                if (dataPoint0.PascalsAbsolute >= dataPoint.PascalsAbsolute)
                    return true;
                else
                    return false;
            }
            // Linear interpolation for the pressure between the two bounding points
            double y = dataPoint0.PascalsAbsolute - (xp - dataPoint0.Kelvin) / (dataPoint1.Kelvin - dataPoint0.Kelvin) * (dataPoint0.PascalsAbsolute - dataPoint1.PascalsAbsolute);
            // Example: ends (300 K, 200000 Pa) and (400 K, 400000 Pa), x = 350 gives y = 200000 -
            // 0.5 * (-200000) = 300000; a point at 250000 Pa is inside, one at 350000 Pa is not.
            if (y >= dataPoint.PascalsAbsolute)
                return true;
            else
                return false;
        }

        /// <summary>
        /// Once the mouse leaves, OnMouseMove no longer runs, so the tooltip and cursor are reset
        /// here.
        /// </summary>
        protected override void OnMouseLeave(System.Windows.Input.MouseEventArgs e)
        {
            (GraphLine.ToolTip as ToolTip).IsOpen = false;
            this.Cursor = null;
            base.OnMouseLeave(e);
        }
    }
}
