/*
 * Returns the runtime type handle of DateTime, with no input or state.
 */
using System;
namespace AltaRio.Core
{
    internal sealed class AddinSettingsResourceToken
    {
        internal static System.RuntimeTypeHandle TestReference()
        {
            return typeof(DateTime).TypeHandle;
        }
    }
}
