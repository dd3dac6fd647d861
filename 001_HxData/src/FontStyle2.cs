/// <summary>
/// The performance factor of a sizing request as the results windows read it (its bit, cast): the
/// factors that choose a cost scheme of their own when prices are worked out by cost
/// (ExchangerDataForm.GetPricingSchema, FittingFilterForm.GetPricingSchema). Each is named by its
/// number.
/// </summary>
public enum FontStyle2
{
    Tema_93 = 93,
    Tema_94 = 94,
    Tema_97 = 97,
    Tema_99 = 99
}
