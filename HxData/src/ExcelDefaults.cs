using System;

using HxData.Model;

/// <summary>
/// The default names the nozzle and flange selection (NozzleFlangeSelector) compares against:
/// the plate side's channel-name suffix, as the flange choice tells a PW plate side by
/// (StringTable 10208), and the connection-code types by name, whose first (NA) stands in a
/// flange shortfall's message when no frame side is named.
/// </summary>
internal static class ExcelDefaults
{
    internal static string[] PlateSideChannelNames
    {
        get { return new[] { StringTable.tne(10208) }; }
    }

    internal static string[] ConnectionCodeTypes
    {
        get { return Enum.GetNames(typeof(ConnectionCodes)); }
    }
}
