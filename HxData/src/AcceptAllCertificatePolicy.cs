/*
 * Accepts a server certificate only when validation reported no problem, both as an
 * ICertificatePolicy and as a static RemoteCertificateValidationCallback-shaped method.
 */
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

public class AcceptAllCertificatePolicy : ICertificatePolicy {
	public AcceptAllCertificatePolicy() {
	}
	public static bool AcceptAnyCertificate(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors) {
		return sslPolicyErrors == SslPolicyErrors.None;
	}
	public bool CheckValidationResult(ServicePoint srvPoint, X509Certificate certificate, WebRequest request, int certificateProblem) {
		// Zero means no problem, so any nonzero problem code rejects the certificate.
		return certificateProblem == 0;
	}
}
