/*
 * Accepts a server certificate only when the reported certificate problem code is zero and rejects
 * every other code.
 */
using System.Net;
using System.Security.Cryptography.X509Certificates;

namespace AltaRio.Core.Scrapers
{
    public class DefaultCertificatePolicy : ICertificatePolicy
    {
       public bool CheckValidationResult
            (ServicePoint srvPoint, X509Certificate certificate, WebRequest request, int certificateProblem)
        {
            return certificateProblem == 0;
        }
    }
}
