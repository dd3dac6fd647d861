/*
 * Builds a WCF custom binding that sends binary-encoded messages over an HTTP transport, with the
 * reader quotas and the largest received message raised to int.MaxValue and a send timeout of two
 * minutes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;

public class BindingFactory
{

    public static Binding CreateBinding(bool UseLARGEServer)
    {
        List<BindingElement> bindingelements = new List<BindingElement>();

        BinaryMessageEncodingBindingElement encoding = new BinaryMessageEncodingBindingElement();
        encoding.ReaderQuotas.MaxArrayLength = int.MaxValue;
        encoding.ReaderQuotas.MaxStringContentLength = int.MaxValue;
        bindingelements.Add(encoding);

        HttpTransportBindingElement https = new HttpTransportBindingElement();
        https.MaxReceivedMessageSize = int.MaxValue;

        bindingelements.Add(https);

        // CustomBinding needs the encoder ahead of the transport, and the transport element must
        // be last, so the order of the Add calls matters.
        CustomBinding cb = new CustomBinding(bindingelements.ToArray());
        cb.SendTimeout = new TimeSpan(0, 2, 0);

        return cb;
    }
}
