/// <summary>
/// Internal sealed class that declares no members, fields or methods.
/// </summary>
internal sealed class EmptyHelper
{
}
