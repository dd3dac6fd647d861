/*
 * Builds a WCF custom binding that sends binary-encoded messages over HTTP. Reader quotas and the
 * maximum received message size are raised to Int32.MaxValue, and the send timeout is two minutes.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel.Channels;

public class WcfBindingFactory
{
    public static Binding CreateHttpBinding(bool shortConnTimeout)
    {
        // The encoding element is added before the transport because a custom binding's element
        // stack must end with its transport.
        var elements = new List<BindingElement>();

        BinaryMessageEncodingBindingElement encoding = new BinaryMessageEncodingBindingElement();
        encoding.ReaderQuotas.MaxArrayLength = Int32.MaxValue;
        encoding.ReaderQuotas.MaxStringContentLength = Int32.MaxValue;
        elements.Add(encoding);

        HttpTransportBindingElement bet = new HttpTransportBindingElement();
        bet.MaxReceivedMessageSize = Int32.MaxValue;
        elements.Add(bet);

        var binding = new CustomBinding(elements.ToArray());
        binding.SendTimeout = new TimeSpan(0, 2, 0);

        return binding;
    }
}
