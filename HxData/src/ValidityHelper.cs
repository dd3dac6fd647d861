/// <summary>
/// True only for items implementing IValidatable whose IsValid is true; null gives false.
/// </summary>
internal static class ValidityHelper
{
	internal static bool IsValidItem<T>(T t)
	{
		return t is IValidatable && (t as IValidatable).IsValid;
	}
}
