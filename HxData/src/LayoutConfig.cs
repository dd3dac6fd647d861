using System;

/// <summary>
/// The application-type bits of a sizing input (ExchangerSpecification.ApplicationTypeBit), as the
/// results window reads them.
/// </summary>
[Flags]
internal enum LayoutConfig
{
    None = 0,
    Tema_93 = 1,
    Tema_94 = 2,
    Tema_97 = 4,
    Tema_99 = 8
}
