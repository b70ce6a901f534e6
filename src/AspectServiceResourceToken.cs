/*
 * Returns the runtime type handle of System.Uri, with no input or state.
 */
using System;
namespace AltaRio.Core
{
    internal sealed class AspectServiceResourceToken
    {
        internal static System.RuntimeTypeHandle TestReference()
        {
            return typeof(Uri).TypeHandle;
        }
    }
}
