/*
 * Draws a pressure-versus-temperature plot in a WPF user control. Each StatePoint in DataPoints
 * becomes a vertex of the GraphLine polyline, with temperature on X and pressure on Y, and an
 * optional grid of six vertical and six horizontal labelled lines is drawn into gridCanvas. A
 * change to the collection, a resize, ShowGrid or an axis bound calls Refresh, which remaps every
 * point and then redraws the grid; unit changes redraw only the grid, because units affect only
 * the labels. Axis ranges come from the data's extremes, widened by user bounds and GraphMargin,
 * and ToDataPoint inverts the mapping.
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
		/// The properties are registered without metadata, so value types default to zero
		/// (GraphMargin is a zero Thickness), brushes default to null, and there are no change
		/// callbacks; setting GraphMargin alters the plot only at the next Refresh.
		/// </summary>
		static DataPointGraph ( )
		{
			GraphMarginProperty = DependencyProperty.Register ( "GraphMargin", typeof ( Thickness ), typeof ( DataPointGraph ) );
			CurrentValueInPixelHeightProperty = DependencyProperty.Register ( "CurrentValueInPixelHeight", typeof ( double ), typeof ( DataPointGraph ) );
			GraphLineStrokeProperty = DependencyProperty.Register ( "GraphLineStroke", typeof ( Brush ), typeof ( DataPointGraph ) );
			CurrentValueLineStrokeProperty = DependencyProperty.Register ( "CurrentValueLineStroke", typeof ( Brush ), typeof ( DataPointGraph ) );
			GraphLineThicknessProperty = DependencyProperty.Register ( "GraphLineThickness", typeof ( double ), typeof ( DataPointGraph ) );
			CurrentValueLineThicknessProperty = DependencyProperty.Register ( "CurrentValueLineThickness", typeof ( double ), typeof ( DataPointGraph ) );
		}

		public DataPointGraph ( )
		{
			InitializeComponent ( );
			temperatureUnit = Measurements.TemperatureType.Celsius;
			pressureUnit = Measurements.PressureType.BarGauge;
			// Every add, remove or reset of the collection triggers a full Refresh; the units set
			// above default the grid labels to Celsius and bar gauge.
			dataPoints.CollectionChanged += DataPointsChanged;
		}

		protected override void OnRenderSizeChanged ( SizeChangedInfo sizeInfo )
		{
			// Pixel positions scale with ActualWidth and ActualHeight, so a size change must remap
			// the line and the grid.
			Refresh ( );
			base.OnRenderSizeChanged ( sizeInfo );
		}

		#region DependencyObject Properties

		#region GraphMargin

		/// <summary>
		/// Its sides are read as fractions of the data spread, not pixels: with several points, Top
		/// 0.1 on a 200000 Pa spread adds 20000 Pa of headroom.
		/// </summary>
		public static DependencyProperty GraphMarginProperty;

		public Thickness GraphMargin
		{
			get
			{
				return ( Thickness ) GetValue ( GraphMarginProperty );
			}
			set
			{
				SetValue ( GraphMarginProperty, value );
			}
		}

		#endregion

		#region CurrentValueInPixelHeight

		protected static DependencyProperty CurrentValueInPixelHeightProperty;
		protected double CurrentValueInPixelHeight
		{
			get
			{
				return ( double ) GetValue ( CurrentValueInPixelHeightProperty );
			}
			set
			{
				SetValue ( CurrentValueInPixelHeightProperty, value );
			}
		}

		#endregion

		#region GraphLineStroke

		public static DependencyProperty GraphLineStrokeProperty;

		public Brush GraphLineStroke
		{
			get
			{
				return ( Brush ) GetValue ( GraphLineStrokeProperty );
			}
			set
			{
				SetValue ( GraphLineStrokeProperty, value );
			}
		}

		#endregion

		#region CurrentValueLineStroke

		public static DependencyProperty CurrentValueLineStrokeProperty;

		public Brush CurrentValueLineStroke
		{
			get
			{
				return ( Brush ) GetValue ( CurrentValueLineStrokeProperty );
			}
			set
			{
				SetValue ( CurrentValueLineStrokeProperty, value );
			}
		}

		#endregion

		#region GraphLineThickness

		public static DependencyProperty GraphLineThicknessProperty;

		public double GraphLineThickness
		{
			get
			{
				return ( double ) GetValue ( GraphLineThicknessProperty );
			}
			set
			{
				SetValue ( GraphLineThicknessProperty, value );
			}
		}

		#endregion

		#region CurrentValueLineThickness

		public static DependencyProperty CurrentValueLineThicknessProperty;

		public double CurrentValueLineThickness
		{
			get
			{
				return ( double ) GetValue ( CurrentValueLineThicknessProperty );
			}
			set
			{
				SetValue ( CurrentValueLineThicknessProperty, value );
			}
		}

		#endregion

		#endregion

		#region DataPoints

		/// <summary>
		/// Created once and never replaced, so the CollectionChanged handler attached in the
		/// constructor stays valid for the control's life.
		/// </summary>
		private readonly StatePointCollection dataPoints = new StatePointCollection ( );
		public StatePointCollection DataPoints
		{
			get
			{
				return dataPoints;
			}
		}

		private bool showGrid;
		public bool ShowGrid
		{
			get
			{
				return showGrid;
			}
			set
			{
				if ( showGrid == value ) return;
				showGrid = value;
				Refresh ( );
			}
		}

		private Measurements.PressureType pressureUnit;
		public Measurements.PressureType PressureUnit
		{
			get
			{
				return pressureUnit;
			}
			set
			{
				if ( pressureUnit == value ) return;
				pressureUnit = value;
				// Only grid labels depend on the unit, so the polyline is left as it is.
				RenderGridLines ( );
			}
		}

		private Measurements.Pressure bottomPressure;
		public Measurements.Pressure BottomPressure
		{
			get
			{
				// A user bound is used only when it lies below the data's lowest pressure;
				// otherwise a new Pressure is built from the minimum, so a bound can widen the
				// axis but never cut data off.
				if ( bottomPressure != null && bottomPressure.Convert ( Measurements.PressureType.PascalsGauge ) < dataPoints.MinPressureItem.PascalsAbsolute )
				{
					return bottomPressure;
				}
				return new Measurements.Pressure ( Measurements.PressureType.PascalsGauge, dataPoints.MinPressureItem.PascalsAbsolute );
			}
			set
			{
				if ( bottomPressure != value )
				{
					bottomPressure = value;
					Refresh ( );
				}
			}
		}

		private Measurements.Pressure topPressure;
		public Measurements.Pressure TopPressure
		{
			get
			{
				// Mirror of BottomPressure: the user bound wins only when it lies above the
				// highest data pressure.
				if ( topPressure != null && topPressure.Convert ( Measurements.PressureType.PascalsGauge ) > dataPoints.MaxPressureItem.PascalsAbsolute )
				{
					return topPressure;
				}
				return new Measurements.Pressure ( Measurements.PressureType.PascalsGauge, dataPoints.MaxPressureItem.PascalsAbsolute );
			}
			set
			{
				if ( topPressure != value )
				{
					topPressure = value;
					Refresh ( );
				}
			}
		}

		protected double PressureSpread
		{
			get
			{
				// Range after user bounds but before margins; it is zero when all points share one
				// pressure and no bound widens it, which pressureToPixel uses to centre the line.
				return TopPressure.Convert ( Measurements.PressureType.PascalsGauge ) - BottomPressure.Convert ( Measurements.PressureType.PascalsGauge );
			}
		}

		protected double TopPressureInternal
		{
			get
			{
				// With no points a fixed 100..0 range is returned before any extreme item is read;
				// with one point the range is padded by 1 Pa on each side.
				if ( dataPoints.Count == 0 )
				{
					return 100d;
				}
				else if ( dataPoints.Count == 1 )
				{
					// Graph needs a bit of space.
					return TopPressure.Convert ( Measurements.PressureType.PascalsGauge ) + 1;
				}
				else
				{
					// Example: top 300000 Pa, spread 200000, GraphMargin.Top 0.1 gives 320000.
					return TopPressure.Convert ( Measurements.PressureType.PascalsGauge ) + ( PressureSpread * GraphMargin.Top );
				}
			}
		}

		protected double BottomPressureInternal
		{
			get
			{
				if ( dataPoints.Count == 0 )
				{
					return 0d;
				}
				else if ( dataPoints.Count == 1 )
				{
					// Graph needs a bit of space.
					return BottomPressure.Convert ( Measurements.PressureType.PascalsGauge ) - 1;
				}
				else
				{
					// Example: bottom 100000 Pa, spread 200000, GraphMargin.Bottom 0.1 gives
					// 80000.
					return BottomPressure.Convert ( Measurements.PressureType.PascalsGauge ) - ( PressureSpread * GraphMargin.Bottom );
				}
			}
		}

		protected double TotalPressureSpread
		{
			get
			{
				// With the examples above this is 320000 - 80000 = 240000 Pa, the height of the
				// whole plot area.
				return TopPressureInternal - BottomPressureInternal;
			}
		}

		/// <summary>
		/// Controls the temperature type for the bottom of the graph.
		/// </summary>
		private Measurements.TemperatureType temperatureUnit;
		public Measurements.TemperatureType TemperatureUnit
		{
			get
			{
				return temperatureUnit;
			}
			set
			{
				if ( temperatureUnit == value ) return;
				temperatureUnit = value;
				RenderGridLines ( );
			}
		}


		private Measurements.Temperature rightTemperature;
		public Measurements.Temperature RightTemperature
		{
			get
			{
				// Temperature rises to the right, so this is the upper bound; a user value wins
				// only above the hottest data point.
				if ( rightTemperature != null && rightTemperature.Convert ( Measurements.TemperatureType.Kelvin ) > dataPoints.MaxTemperatureItem.Kelvin )
				{
					return rightTemperature;
				}
				return new Measurements.Temperature ( Measurements.TemperatureType.Kelvin, dataPoints.MaxTemperatureItem.Kelvin );
			}
			set
			{
				if ( rightTemperature != value )
				{
					rightTemperature = value;
					Refresh ( );
				}
			}
		}

		private Measurements.Temperature leftTemperature;
		public Measurements.Temperature LeftTemperature
		{
			get
			{
				// Lower bound; a user value wins only below the coldest data point.
				if ( leftTemperature != null && leftTemperature.Convert ( Measurements.TemperatureType.Kelvin ) < dataPoints.MinTemperatureItem.Kelvin )
				{
					return leftTemperature;
				}
				return new Measurements.Temperature ( Measurements.TemperatureType.Kelvin, dataPoints.MinTemperatureItem.Kelvin );
			}
			set
			{
				if ( leftTemperature != value )
				{
					leftTemperature = value;
					Refresh ( );
				}
			}
		}

		protected double TemperatureSpread
		{
			get
			{
				// Positive whenever both bounds come from data, since the right bound is never
				// below the left.
				return RightTemperature.Convert ( Measurements.TemperatureType.Kelvin ) - LeftTemperature.Convert ( Measurements.TemperatureType.Kelvin );
			}
		}

		protected double LeftTemperatureInternal
		{
			get
			{
				if ( dataPoints.Count == 0 )
				{
					// With no points the left end is 100 and the right end 0, the reverse of the
					// data case, where the left end is the colder one.
					return 100d;
				}
				else if ( dataPoints.Count == 1 )
				{
					// Graph needs a bit of space.
					return LeftTemperature.Convert ( Measurements.TemperatureType.Kelvin ) - 1;
				}
				else
				{
					// Example: left 280 K, right 320 K, spread 40, GraphMargin.Left 0.25 gives 270
					// K; Right 0.25 gives 330 K.
					return LeftTemperature.Convert ( Measurements.TemperatureType.Kelvin ) - ( TemperatureSpread * GraphMargin.Left );
				}
			}
		}

		protected double RightTemperatureInternal
		{
			get
			{
				if ( dataPoints.Count == 0 )
				{
					return 0d;
				}
				else if ( dataPoints.Count == 1 )
				{
					// Graph needs a bit of space.
					return RightTemperature.Convert ( Measurements.TemperatureType.Kelvin ) + 1;
				}
				else
				{
					return RightTemperature.Convert ( Measurements.TemperatureType.Kelvin ) + ( TemperatureSpread * GraphMargin.Right );
				}
			}
		}

		protected double TotalTemperatureSpread
		{
			get
			{
				// Left minus right, so with data this is negative (270 - 330 = -60);
				// temperatureToPixel and pixelToTemperature divide by it and the sign cancels, so
				// X grows with temperature.
				return LeftTemperatureInternal - RightTemperatureInternal;
			}
		}

		#endregion

		private void DataPointsChanged ( object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs args )
		{
			Refresh ( );
		}

		private void Refresh ( )
		{
			// The polyline's width is set to three times the control's width.
			GraphLine.Width = this.ActualWidth * 3;

			// Calculate the points for the Polyline.
			var polylinePoints = new PointCollection ( );
			// Vertices follow collection order, not temperature order, so the line joins points as
			// they are stored.
			foreach ( StatePoint dp in dataPoints )
			{
				polylinePoints.Add ( dataPointToPoint ( dp ) );
			}

			GraphLine.SetValue ( Canvas.LeftProperty, 0d );
			GraphLine.Points = polylinePoints;

			RenderGridLines ( );
		}

		private void RenderGridLines ( )
		{
			// Draw grid lines.
			double steps, pressureGap;
			if ( !ShowGrid )
			{
				// Hide lines if the grid is switched off.
				gridCanvas.Children.Clear ( );
				return;
			}
			steps = 5;
			pressureGap = PressureSpread / steps;
			// Left minus right gives a negative gap, so the vertical lines step from the right
			// bound back to the left: 320 K and 280 K give a gap of -8 and lines at 320, 312, ...,
			// 280.
			double temperatureGap = ( LeftTemperature.Convert ( Measurements.TemperatureType.Kelvin ) - RightTemperature.Convert ( Measurements.TemperatureType.Kelvin ) ) / steps;

			// Clear old lines.
			gridCanvas.Children.Clear ( );

			// Five steps with an inclusive end give six lines per axis; they span the bounds
			// without GraphMargin, leaving the margin areas free of grid.
			for ( int stepCounter = 0; stepCounter < steps + 1; stepCounter++ )
			{
				// Render temperature line.
				StatePoint p1 = new StatePoint ( RightTemperature.Convert ( Measurements.TemperatureType.Kelvin ) + ( temperatureGap * stepCounter ), TopPressure.Convert ( Measurements.PressureType.PascalsGauge ) );
				StatePoint p2 = new StatePoint ( RightTemperature.Convert ( Measurements.TemperatureType.Kelvin ) + ( temperatureGap * stepCounter ), BottomPressure.Convert ( Measurements.PressureType.PascalsGauge ) );
				double temperature = Math.Round ( Measurements.Measurement<Measurements.TemperatureType, Measurements.Temperature>.Convert ( Measurements.TemperatureType.Kelvin, TemperatureUnit, p1.Kelvin ), 1 );
				// Each vertical line runs from top to bottom pressure; its label is the Kelvin
				// value converted to TemperatureUnit, rounded to one decimal and placed below the
				// lower end.
				renderGridLine ( p1, p2, false, temperature.ToString ( ) );

				// Render pressure line.
				p1 = new StatePoint ( LeftTemperature.Convert ( Measurements.TemperatureType.Kelvin ), BottomPressure.Convert ( Measurements.PressureType.PascalsGauge ) + ( pressureGap * stepCounter ) );
				p2 = new StatePoint ( RightTemperature.Convert ( Measurements.TemperatureType.Kelvin ), BottomPressure.Convert ( Measurements.PressureType.PascalsGauge ) + ( pressureGap * stepCounter ) );
				double pressure = Math.Round ( Measurements.Measurement<Measurements.PressureType, Measurements.Pressure>.Convert ( Measurements.PressureType.PascalsGauge, PressureUnit, p1.PascalsAbsolute ), 1 );
				// Each horizontal line runs from the left to the right bound, for example at
				// 100000, 140000, ..., 300000 Pa; its label is converted to PressureUnit and
				// placed left of the line.
				renderGridLine ( p1, p2, true, pressure.ToString ( ) );
			}
		}

		/// <summary>
		/// Draws a single grid line with its label.
		/// </summary>
		/// <param name="start">Start of the line in data values.</param>
		/// <param name="end">End of the line in data values.</param>
		/// <param name="labelAtStart">Places the label left of the start instead of below the end.</param>
		/// <param name="text">The label text.</param>
		private void renderGridLine ( StatePoint start, StatePoint end, bool labelAtStart, string text )
		{
			// Prepare coords.
			Point p1 = dataPointToPoint ( start );
			// Both ends use the same mapping as the data points, so the grid and the polyline stay
			// aligned.
			Point p2 = dataPointToPoint ( end );

			// Create grid line.
			var line = new System.Windows.Shapes.Polyline ( );
			// Grid lines use a fixed black 0.5 stroke, independent of GraphLineStroke.
			line.Stroke = System.Windows.Media.Brushes.Black;
			line.StrokeThickness = 0.5d;
			line.Points = new PointCollection ( new Point[] { p1, p2 } );
			gridCanvas.Children.Add ( line );


			// Create label.
			var label = new System.Windows.Controls.TextBlock ( );
			label.Text = text;
			label.Foreground = System.Windows.Media.Brushes.Black;

			// Measuring with unlimited space gives the text's natural size before layout, which
			// the offsets below need.
			label.Measure ( new Size ( double.PositiveInfinity, double.PositiveInfinity ) );
			Size labelSize = label.DesiredSize;
			if ( labelAtStart )
			{
				// Ends the label 4 px left of the line and centres it vertically; a label wider
				// than p1.X - 4 is clamped to margin 0. Example: p1.X 50 and width 30 give 16;
				// p1.X 30 gives 0.
				label.Margin = new Thickness ( labelSize.Width > p1.X - 4 ? 0 : p1.X - labelSize.Width - 4, p1.Y - ( labelSize.Height / 2 ), 0, 0 );
			}
			else
			{
				// Centres the label horizontally on the end point, 2 px below it.
				label.Margin = new Thickness ( p2.X - labelSize.Width / 2, p2.Y + 2, 0, 0 );
			}
			gridCanvas.Children.Add ( label );
		}

		/// <summary>
		/// Converts a data point to a canvas point.
		/// </summary>
		/// <returns>Canvas point which matches the given data point.</returns>
		private Point dataPointToPoint ( StatePoint dataPoint )
		{
			return new Point ( temperatureToPixel ( dataPoint.Kelvin ), pressureToPixel ( dataPoint.PascalsAbsolute ) );
		}

		/// <summary>
		/// Converts a pressure to a Canvas Y coordinates.
		/// </summary>
		/// <returns>A value in pixels relative to the canvas.</returns>
		private double pressureToPixel ( double value )
		{
			// This test uses the spread without padding, so one point or equal pressures put every
			// point at half height and the 1 Pa padding never takes effect here.
			if ( PressureSpread == 0 )
			{
				return ActualHeight / 2;
			}
			double moveUp = ( ActualHeight / TotalPressureSpread );
			// TopPressureInternal maps to Y 0 and BottomPressureInternal to ActualHeight. Example:
			// 320000..80000 Pa on 480 px is 0.002 px/Pa, so 200000 Pa lands at 240.
			return ( TopPressureInternal - value ) * ( moveUp );
		}

		private double temperatureToPixel ( double value )
		{
			// This test uses the padded spread; with one point it is -2 K, and the formula still
			// puts the point at half width.
			if ( TotalTemperatureSpread == 0 )
			{
				return ActualWidth / 2;
			}
			double moveLeft = ActualWidth / TotalTemperatureSpread;
			// Example: 270..330 K on 600 px gives moveLeft -10, so 300 K lands at (270 - 300) *
			// -10 = 300 px.
			return ( LeftTemperatureInternal - value ) * moveLeft;
		}

		/// <summary>
		/// Converts a point to a datapoint.
		/// </summary>
		/// <param name="point">A point which is relative to the graph.</param>
		/// <returns>A datapoint in the graph's value range.</returns>
		public StatePoint ToDataPoint ( Point point )
		{
			// The position is taken relative to the control, the same space the forward mapping
			// produces.
			return new StatePoint ( pixelToTemperature ( point.X ), pixelToPressure ( point.Y ) );
		}

		private double pixelToPressure ( double value )
		{
			double increment = TotalPressureSpread / ( ActualHeight );
			// Inverse of pressureToPixel without its zero-spread branch: Y 240 with 240000 Pa over
			// 480 px gives 320000 - 240 * 500 = 200000 Pa.
			return TopPressureInternal - ( value ) * increment;
		}

		private double pixelToTemperature ( double value )
		{
			// Note that temperature is stored in Kelvin.
			double increment = TotalTemperatureSpread / ( ActualWidth );
			// The increment is negative when data is present, so temperature grows with X: X 300
			// with -0.1 K/px gives 270 + 30 = 300 K.
			return LeftTemperatureInternal - ( value ) * increment;
		}
	}
}
