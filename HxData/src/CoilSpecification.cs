/*
 * Holds one coil's specification values: thickness limits and nominal thickness, layer count,
 * pressure, material, label and a Guid identifier. Every field is a plain get/set property except
 * the identifier.
 */
using System;

internal sealed class CoilSpecification
{
	private double minThickness;
	private double maxThickness;
	private double nominalThickness;
	private int layerCount;
	private double pressure;
	private Money material;
	private string label;
	private Guid identifier;
	/// <summary>
	/// Each new instance gets a fresh random Guid. The private setter means code outside this class
	/// cannot change it later.
	/// </summary>
	public CoilSpecification()
	{
		Identifier = System.Guid.NewGuid();
	}
	public double MinThickness { get { return minThickness; } set { minThickness = value; } }
	public double MaxThickness { get { return maxThickness; } set { maxThickness = value; } }
	public double NominalThickness { get { return nominalThickness; } set { nominalThickness = value; } }
	public int LayerCount { get { return layerCount; } set { layerCount = value; } }
	public double Pressure { get { return pressure; } set { pressure = value; } }
	public Money Material { get { return material; } set { material = value; } }
	public string Label { get { return label; } set { label = value; } }
	public Guid Identifier { get { return identifier; } private set { identifier = value; } }
}
