/*
 * Returns the runtime type handle of TextWiseClient, with no input or state.
 */
namespace AltaRio.Core
{
    internal sealed class ClientCollectionResourceToken
    {
        internal static System.RuntimeTypeHandle TestReference()
        {
            return typeof(AltaRio.Core.TextWise.TextWiseClient).TypeHandle;
        }
    }
}
