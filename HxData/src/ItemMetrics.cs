/*
 * Turns platecoil costing rows into metric records holding rounded sizes, quantity, total area and
 * a rounded value. BuildMetrics fills each record through the setters in a single pass. The class
 * otherwise only stores numbers and applies no checks to them.
 */
using System;
using System.Collections.Generic;
using System.Text;
using HxData.Model;
using Measurements;

sealed class ItemMetrics
{
    private double length;
    private double width;
    private double area;
    private int quantity;
    private double totalArea;
    private double exchangeRate;

    public ItemMetrics()
    {
    }

    public double Length
    {
        get
        {
            return length;
        }
        set
        {
            this.length = value;
        }
    }

    public double Width
    {
        get
        {
            return width;
        }
        set
        {
            this.width = value;
        }
    }

    public double Area
    {
        get
        {
            return area;
        }
        set
        {
            this.area = value;
        }
    }

    public int Quantity
    {
        get
        {
            return quantity;
        }
        set
        {
            this.quantity = value;
        }
    }

    public double TotalArea
    {
        get
        {
            return totalArea;
        }
        set
        {
            this.totalArea = value;
        }
    }

    public double ExchangeRate
    {
        get
        {
            return exchangeRate;
        }
        set
        {
            this.exchangeRate = value;
        }
    }

    /// <summary>
    /// Returns one record per input row, in the same order; an empty list gives an empty result.
    /// </summary>
    public static List<ItemMetrics> BuildMetrics( List<PlatecoilCosting> aObjects )
    {
        var _nominalDiameterPipeSizes = new List<ItemMetrics>();

        for ( int i = 0; i < aObjects.Count; i++ )
        {
            var pipeSizingItem = new ItemMetrics();
            {
                pipeSizingItem.Area = Math.Round( aObjects[i].Area.Convert( PlatecoilForm.CurrentUnitSystem.DefaultArea ), 2 );
                // Width comes from the source Height and Length from the source Width, both in the
                // current default length unit.
                pipeSizingItem.Width = Math.Round( aObjects[i].Height.Convert( PlatecoilForm.CurrentUnitSystem.DefaultLength ), 2 );
                pipeSizingItem.Quantity = aObjects[i].PlatecoilCount;
                pipeSizingItem.Length = Math.Round( aObjects[i].Width.Convert( PlatecoilForm.CurrentUnitSystem.DefaultLength ), 2 );
                // Multiplies before rounding, so TotalArea need not equal Area times Quantity:
                // 1.234 × 3 = 3.702 rounds to 3.70, while the rounded Area 1.23 × 3 gives 3.69.
                pipeSizingItem.TotalArea = Math.Round( aObjects[i].Area.Convert( PlatecoilForm.CurrentUnitSystem.DefaultArea ) * aObjects[i].PlatecoilCount, 2 );
                // Rounds to a whole number with the default to-even rule, so 2.5 becomes 2 and 3.5
                // becomes 4. No currency conversion is applied here.
                pipeSizingItem.ExchangeRate = Math.Round( aObjects[i].Platecoil.Value );
            }

            _nominalDiameterPipeSizes.Add( pipeSizingItem );
        }

        return _nominalDiameterPipeSizes;
    }
}
