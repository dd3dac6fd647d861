/*
 * Converts platecoil costing rows into cargo items with rounded dimensions in the current unit
 * system, a link back to the source row and a price in the working currency. ToCargoItems fills
 * every field through the public setters. Apart from Id, which the constructor sets, the class
 * only stores values. Target units are read from PlatecoilForm.CurrentUnitSystem for each item, so
 * items built before and after a unit-system change hold numbers in different units.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using HxData.Model;
using Measurements;

sealed class CargoItem
{
    #region Public Fields

    public Money Price;
    #endregion

    #region Private Fields

    private Length weight;
    private double length;
    private double width;
    private double height;
    private int quantity;
    private double area;
    private PlatecoilCosting source;
    private Guid iD;
    #endregion

    #region Constructors

    public CargoItem()
    {
        // Id gets a fresh Guid per instance, and its setter is private, so nothing outside the
        // class can change it after construction.
        this.Id = Guid.NewGuid();
    }
    #endregion

    #region Public Properties

    public Length Weight
    {
        get
        {
            return weight;
        }
        set
        {
            this.weight = value;
        }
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

    public double Height
    {
        get
        {
            return height;
        }
        set
        {
            this.height = value;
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

    public PlatecoilCosting Source
    {
        get
        {
            return source;
        }
        set
        {
            this.source = value;
        }
    }

    public Guid Id
    {
        get
        {
            return iD;
        }
        private set
        {
            this.iD = value;
        }
    }
    #endregion

    #region Public Methods

    public static List<CargoItem> ToCargoItems( List<PlatecoilCosting> aObjects )
    {
        CargoItem s1 = default( CargoItem );

        var result = new List<CargoItem>();
        var aCurrency = new CurrencyCatalog();

        // Where builds a deferred query, so the catalog is filtered again at each First call
        // below. If no currency's description equals AppSettings.vwo, First throws
        // InvalidOperationException, but only once the input list has at least one row.
        var aWorkingCurrency = aCurrency.Currencies.Where( cC => cC.description == AppSettings.vwo );

        for ( int i = 0; i < aObjects.Count; i++ )
        {
            // Fields are taken crosswise: Height gets the per-coil area, Width the source Height,
            // Length the source Width and Weight the Thickness. The doubles are rounded to two
            // decimals, so 1.2345 becomes 1.23. Price converts the platecoil value from its own
            // currency into the working one.
            CargoItem a = new CargoItem()
            {
                Height = Math.Round( aObjects[i].AreaPerCoil.Convert( PlatecoilForm.CurrentUnitSystem.DefaultArea ), 2 ),
                Width = Math.Round( aObjects[i].Height.Convert( PlatecoilForm.CurrentUnitSystem.DefaultLength ), 2 ),
                Quantity = aObjects[i].PlatecoilCount,
                Length = Math.Round( aObjects[i].Width.Convert( PlatecoilForm.CurrentUnitSystem.DefaultLength ), 2 ),
                Area = Math.Round( aObjects[i].Area.Convert( PlatecoilForm.CurrentUnitSystem.DefaultArea ), 2 ),
                Weight = aObjects[i].Thickness,
                Source = aObjects[i],
                Price = new Money( aWorkingCurrency.First(), Currency.Convert( aObjects[i].Platecoil.Currency, aWorkingCurrency.First(), aObjects[i].Platecoil.Value ) )
            };

            s1 = a;
            result.Add( s1 );
        }

        return result;
    }
    #endregion
}
