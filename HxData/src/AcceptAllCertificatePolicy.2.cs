/*
 * Certificate validation callbacks, one for the ICertificatePolicy hook and one with the
 * RemoteCertificateValidationCallback signature; both accept a server certificate only when no
 * problem is reported.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Web.Services;
using System.Security.Cryptography;
using System.Net;

public class AcceptAllCertificatePolicy : ICertificatePolicy
{
    public bool CheckValidationResult(ServicePoint srvPoint, System.Security.Cryptography.X509Certificates.X509Certificate certificate, WebRequest request, int certificateProblem)
    {
        // A zero problem code means no problem; any nonzero code rejects the certificate.
        return certificateProblem == 0;
    }
    public static bool AcceptAnyCertificate(Object sender, System.Security.Cryptography.X509Certificates.X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
    {
        // Any error flag, such as a name mismatch or a chain error, causes rejection.
        return sslPolicyErrors == SslPolicyErrors.None;
    }
}
