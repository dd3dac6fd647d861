/*
 * A small WPF graph control that wraps a GraphLine element, forwarding its data points, axis
 * limits and units. A button click toggles it between a 120×80 and a 360×240 size and turns
 * GraphLine's AutoRedraw on only in the large size. While AutoRedraw is off, moving the mouse over
 * the line shows a tooltip near the cursor with the temperature and pressure under it. The text is
 * black when that pressure lies at or below the limit curve from DataPoints and red otherwise.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace IxdeTecWpf.TempPressLimit
{
    /// <summary>
    /// Interaction logic for MiniDataPointGraph.xaml
    /// </summary>
    public partial class MiniDataPointGraph : UserControl
    {
        private enum GraphSize
        {
            Small,
            Large
        }

        public ThermalStateCollection DataPoints { get { return this.GraphLine.DataPoints; } }
        /// <summary>
        /// Tracks the current size so ContainerButton_Click knows which size to switch to.
        /// </summary>
        private GraphSize WindowState = GraphSize.Small;
        private readonly Size smallSize = new Size(120, 80);
        private readonly Size bigSize = new Size(360, 240);

        /// <summary>
        /// The tooltip's PlacementTarget is set to GraphLine so that the offsets in OnMouseMove,
        /// measured in GraphLine coordinates, place it beside the cursor.
        /// </summary>
        public MiniDataPointGraph()
        {
            this.InitializeComponent();
            this.WindowState = GraphSize.Small;
            this.Width = this.smallSize.Width;
            this.Height = this.smallSize.Height;
            this.temperatureType = Measurements.TemperatureType.Celsius;
            this.pressureType = Measurements.PressureType.BarGauge;
            (this.GraphLine.ToolTip as ToolTip).PlacementTarget = this.GraphLine;
        }

        /// <summary>
        /// A dependency property so Title can be bound or styled from XAML.
        /// </summary>
        public static DependencyProperty TitleProperty = DependencyProperty.Register("Title", typeof(string), typeof(MiniDataPointGraph)); 
        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        Measurements.PressureType pressureType = Measurements.PressureType.BarGauge;
        /// <summary>
        /// The setter also pushes the unit to GraphLine; the tooltip text uses this same unit.
        /// </summary>
        public Measurements.PressureType PressureType
        {
            get { return this.pressureType; }
            set
            {
                this.pressureType = value;
                this.GraphLine.PressureUnit = this.pressureType;
            }
        }

        Measurements.TemperatureType temperatureType = Measurements.TemperatureType.Celsius;
        public Measurements.TemperatureType TemperatureType
        {
            get { return this.temperatureType; }
            set
            {
                this.temperatureType = value;
                this.GraphLine.TemperatureUnit = this.temperatureType;
            }
        }

        /// <summary>
        /// These four limits live on GraphLine; this control keeps no copy.
        /// </summary>
        public Measurements.Pressure MinPressure
        {
            get { return this.GraphLine.MinPressure; }
            set { this.GraphLine.MinPressure = value; }
        }
        public Measurements.Pressure MaxPressure
        {
            get { return this.GraphLine.MaxPressure; }
            set { this.GraphLine.MaxPressure = value; }
        }
        public Measurements.Temperature MinTemperature
        {
            get { return this.GraphLine.MinTemperature; }
            set { this.GraphLine.MinTemperature = value; }
        }
        public Measurements.Temperature MaxTemperature
        {
            get { return this.GraphLine.MaxTemperature; }
            set { this.GraphLine.MaxTemperature = value; }
        }

        private void ContainerButton_Click(object s, RoutedEventArgs e)
        {
            if (this.WindowState == GraphSize.Small)
            {
                this.WindowState = GraphSize.Large;
                this.Width = this.bigSize.Width;
                this.Height = this.bigSize.Height;
            }
            else
            {
                this.WindowState = GraphSize.Small;
                this.Width = this.smallSize.Width;
                this.Height = this.smallSize.Height;
            }

            // Redraw is on only in the large size; the tooltip in OnMouseMove shows only while it
            // is off.
            this.GraphLine.AutoRedraw = this.WindowState == GraphSize.Large;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            Rect bounds = VisualTreeHelper.GetDescendantBounds(this.GraphLine);
            ToolTip t = this.GraphLine.ToolTip as ToolTip;
            // The tooltip needs both conditions: the cursor inside GraphLine's drawn bounds and
            // AutoRedraw off.
            if (bounds.Contains(e.GetPosition(this.GraphLine)) && !this.GraphLine.AutoRedraw)
            {
                Point mousePoint = e.GetPosition(this.GraphLine);
                // Shifting the tooltip 15 pixels right and down keeps it from sitting under the
                // cursor.
                t.HorizontalOffset = mousePoint.X + 15;
                t.VerticalOffset = mousePoint.Y + 15;

                // Converts the screen position into a temperature and pressure through GraphLine's
                // axis mapping.
                ThermalState point = this.GraphLine.ToDataPoint(mousePoint);
                (t.Content as TextBlock).Text = point.FormatWithUnits(this.TemperatureType, this.PressureType);
                (t.Content as TextBlock).Foreground = this.OnDemandPointCheck(point) ? Brushes.Black : Brushes.Red;
                t.IsOpen = true;
                this.Cursor = Cursors.Cross;
            }
            else
            {
                t.IsOpen = false;
                this.Cursor = null;
            }
            base.OnMouseMove(e);
        }

        /// <summary>
        /// A point colder or hotter than every data point counts as outside the limit. Otherwise
        /// the first consecutive pair with left.Kelvin ≤ p.Kelvin ≤ right.Kelvin is checked, which
        /// expects DataPoints in rising temperature order. When no pair brackets the point,
        /// including when there are fewer than two points, it counts as inside.
        /// </summary>
        private bool OnDemandPointCheck(ThermalState p)
        {
            // These are the temperature bounds of the DataPoints collection, not GraphLine's axis
            // MinTemperature and MaxTemperature.
            if (p.Kelvin < this.GraphLine.DataPoints.MinTemperature.Kelvin)
            {
                return false;
            }
            if (p.Kelvin > this.GraphLine.DataPoints.MaxTemperature.Kelvin)
            {
                return false;
            }
            for (int i = 0; i < this.GraphLine.DataPoints.Count - 1; i++)
            {
                ThermalState left = this.GraphLine.DataPoints[i];
                ThermalState right = this.GraphLine.DataPoints[i + 1];
                if (p.Kelvin >= left.Kelvin && p.Kelvin <= right.Kelvin)
                {
                    return this.OnSlopeCheck(p, left, right);
                }
            }
            return true;
        }

        /// <summary>
        /// Interpolates the limit pressure linearly at p's temperature and accepts p when its
        /// pressure is at or below it. For example, with left at 300 K and 1,000,000 Pa, right at
        /// 400 K and 500,000 Pa, and p at 350 K, the limit is 1,000,000 − 0.5 × 500,000 = 750,000
        /// Pa, so a point at 700,000 Pa passes.
        /// </summary>
        private bool OnSlopeCheck(ThermalState p, ThermalState left, ThermalState right)
        {
            // The rounded temperature is used only in the interpolation, not in the
            // equal-temperature branch.
            double tP = Math.Round(p.Kelvin, 6);
            // Equal temperatures would make the interpolation divide by zero, so a vertical
            // segment is compared against the left point's pressure alone.
            if(left.Kelvin == right.Kelvin)
            {
                if (left.PascalsAbsolute >= p.PascalsAbsolute)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            if (left.PascalsAbsolute - ((tP - left.Kelvin) / (right.Kelvin - left.Kelvin)) * (left.PascalsAbsolute - right.PascalsAbsolute) >= p.PascalsAbsolute)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Mouse-move events stop once the cursor leaves, so the tooltip and cross cursor must be
        /// cleared here.
        /// </summary>
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            (this.GraphLine.ToolTip as ToolTip).IsOpen = false;
            this.Cursor = null;
            base.OnMouseLeave(e);
        }
    }
}
