/*
 * Returns the runtime type handle of DataCollector, with no input or state.
 */
using System;
namespace AltaRio.Core
{
    internal sealed class NodeSerializerResourceToken
    {
        internal static System.RuntimeTypeHandle TestReference()
        {
            return typeof(DataCollector).TypeHandle;
        }
    }
}
