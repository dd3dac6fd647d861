/// <summary>A pricing tab that shows the quote's price and cost amounts (AmountEntryPanel).</summary>
public interface IAmountView
{
}
