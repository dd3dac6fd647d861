using System;

/// <summary>
/// The pricing tab of the results window (FittingFilterForm.GetPricingTab): it is given the
/// converted list price and shroud price of the shown model and gives back the totals the form
/// shows per unit.
/// </summary>
public interface IAmountInput
{
    /// <summary>The list price, converted into the configured currency.</summary>
    double Price { get; set; }

    /// <summary>The shroud price of all channels, converted into the configured currency.</summary>
    double Surface { get; set; }

    /// <summary>The price total the tab works out from Price.</summary>
    double TotalPrice { get; }

    /// <summary>The shroud total the tab works out from Surface.</summary>
    double TotalSurface { get; }

    /// <summary>Raised when TotalPrice changes.</summary>
    event EventHandler ListPriceChanged;

    /// <summary>Raised when TotalSurface changes.</summary>
    event EventHandler TotalChanged;
}
