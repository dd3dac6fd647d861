/*
 * Holds a heat exchanger side together with a volume and a time as settable properties.
 */
using System;
using Common;
using HxData.Model;
using Wintellect.Threading.AsyncProgModel;
using Environment = System.Environment;
using Measurements;
using System.ServiceModel;
using System.Windows.Forms;

public class ExchangerParameters
{
    public Common.HeatExchangerSide Side { get; set; }
    public Measurements.Volume Volume { get; set; }
    public Measurements.Time Time { get; set; }
}
