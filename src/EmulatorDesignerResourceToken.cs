/*
 * Casts the argument to RemoteCertificateValidationCallback; null passes through and any other
 * type throws InvalidCastException.
 */
using System.Net.Security;
namespace AltaRio.Core
{
    internal sealed class EmulatorDesignerResourceToken
    {
        internal static RemoteCertificateValidationCallback TestReference(object dataPosition)
        {
            return (System.Net.Security.RemoteCertificateValidationCallback)dataPosition;
        }
    }
}
