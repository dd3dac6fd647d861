using System;

/// <summary>
/// The application-type bits of a sizing input (ExchangerSpecification.ApplicationTypeBit), as the
/// results window reads them.
/// </summary>
[Flags]
internal enum LayoutConfig
{
    None = 0
}
