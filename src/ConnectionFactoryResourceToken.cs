/*
 * Casts the argument with as, giving null unless it implements IDisposable.
 */
using System;
namespace AltaRio.Core
{
    internal sealed class ConnectionFactoryResourceToken
    {
        internal static IDisposable TestReference(object dataPosition)
        {
            return dataPosition as System.IDisposable;
        }
    }
}
