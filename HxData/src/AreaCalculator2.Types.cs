/*
 * Nested types for AreaCalculator2: two label holders that pair an enum kind with its integer code
 * and a display text, a mutable record of four nozzle sizes, and a nine-value size row with a
 * shared static list. The holders get their kind, code and text only at construction and return
 * the text from ToString. DesignSize creates its shared list and calls PopulateNominalPipeSizes
 * once, in its static constructor, before any of its members is first used.
 */
using System.Collections.Generic;
using HxData.Model;

public partial class AreaCalculator2 : CalculatorBase<ExchangerSpecification, CalculationResult3>
{
	public enum EntryKind
	{
		Primary = 1,
		Secondary = 2
	}

	public partial class ConfigurationHolder
	{
		/// <summary>
		/// Kind, Label2 and Code read and write Config, Label and Limit; their setters are private,
		/// so only the constructor assigns them.
		/// </summary>
		public EntryKind Kind
		{
			get { return Config; }
			private set { Config = value; }
		}

		public string Label2
		{
			get { return Label; }
			private set { Label = value; }
		}

		public int Code
		{
			get { return Limit; }
			private set { Limit = value; }
		}

		public ConfigurationHolder(EntryKind type, string description)
		{
			Kind = type;
			// Code is the enum's numeric value, so Primary gives 1 and Secondary gives 2.
			Code = (int)type;
			Label2 = description;
		}

		/// <summary>
		/// Returning the description means string conversion shows that text instead of the enum
		/// name.
		/// </summary>
		public override string ToString()
		{
			return Label2;
		}
	}

	public enum DetailKind
	{
		Size1 = 1,
		Size2 = 2,
		Size3 = 3,
		Size4 = 4,
		Size5 = 5,
		Size6 = 6,
		Size7 = 7,
		Size8 = 8,
		Size9 = 9,
		Size10 = 10,
		Size11 = 11,
		Size12 = 12,
		Size13 = 13,
		Size14 = 14,
		Size15 = 15
	}

	public class DetailItem
	{
		private DetailKind kind;

		private string label;

		private int code;

		public DetailKind Kind
		{
			get { return kind; }
			private set { kind = value; }
		}

		public string Label
		{
			get { return label; }
			private set { label = value; }
		}

		public int Code
		{
			get { return code; }
			private set { code = value; }
		}

		public DetailItem(DetailKind type, string description)
		{
			Kind = type;
			// Each DetailKind value equals its number, so Size7 gives a Code of 7.
			Code = (int)type;
			Label = description;
		}

		public override string ToString()
		{
			return Label;
		}
	}

	/// <summary>
	/// Holds one nominal size for the inlet and the outlet on each of the two sides; all setters
	/// are public.
	/// </summary>
	private sealed class PortSizes
	{
		public ScheduleNominalSize Side1Inlet
		{
			get;
			set;
		}

		public ScheduleNominalSize Side1Outlet
		{
			get;
			set;
		}

		public ScheduleNominalSize Side2Inlet
		{
			get;
			set;
		}

		public ScheduleNominalSize Side2Outlet
		{
			get;
			set;
		}
	}

	public class DesignSize
	{
		public static List<DesignSize> AllDimensions;

		private double dimension1;

		private double dimension2;

		private double dimension3;

		private double dimension4;

		private double dimension5;

		private double dimension6;

		private double dimension7;

		private double dimension8;

		private double dimension9;

		public double Dimension1
		{
			get { return dimension1; }
			private set { dimension1 = value; }
		}

		public double Dimension2
		{
			get { return dimension2; }
			private set { dimension2 = value; }
		}

		public double Dimension3
		{
			get { return dimension3; }
			private set { dimension3 = value; }
		}

		public double Dimension4
		{
			get { return dimension4; }
			private set { dimension4 = value; }
		}

		public double Dimension5
		{
			get { return dimension5; }
			private set { dimension5 = value; }
		}

		public double Dimension6
		{
			get { return dimension6; }
			private set { dimension6 = value; }
		}

		public double Dimension7
		{
			get { return dimension7; }
			private set { dimension7 = value; }
		}

		public double Dimension8
		{
			get { return dimension8; }
			private set { dimension8 = value; }
		}

		public double Dimension9
		{
			get { return dimension9; }
			private set { dimension9 = value; }
		}

		public DesignSize(double startingpointX, double distanceBetweenNozzles, double side1InletNozzleRunLength, double side2InletNozzleRunLength, double side1OutletNozzleRunLength, double side2OutletNozzleRunLength, double side1InletNozzleRunLengthReccommendedMin, double side1OutletNozzleRunLengthReccommendedMin, double side2InletNozzleRunLengthReccommendedMin)
		{
			// Arguments are stored in parameter order, so the side 2 inlet run length becomes
			// Dimension4 and the side 1 outlet run length becomes Dimension5.
			Dimension1 = startingpointX;
			Dimension2 = distanceBetweenNozzles;
			Dimension3 = side1InletNozzleRunLength;
			Dimension4 = side2InletNozzleRunLength;
			Dimension5 = side1OutletNozzleRunLength;
			Dimension6 = side2OutletNozzleRunLength;
			Dimension7 = side1InletNozzleRunLengthReccommendedMin;
			Dimension8 = side1OutletNozzleRunLengthReccommendedMin;
			Dimension9 = side2InletNozzleRunLengthReccommendedMin;
		}

		static DesignSize()
		{
			// The list is created before PopulateNominalPipeSizes is called, so that call sees an
			// empty, non-null list.
			AllDimensions = new List<DesignSize>();
			PopulateNominalPipeSizes();
		}
	}
}
