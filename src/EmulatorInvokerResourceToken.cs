/*
 * Returns the runtime type handle of System.Guid, with no input or state.
 */
using System;
namespace AltaRio.Core
{
    internal sealed class EmulatorInvokerResourceToken
    {
        internal static System.RuntimeTypeHandle TestReference()
        {
            return typeof(Guid).TypeHandle;
        }
    }
}
