/*
 * Creates a Type array of the given length, all null; negatives throw OverflowException.
 */
using System;
namespace AltaRio.Core
{
    internal sealed class ActivityTokenResourceToken
    {
        internal static Type[] TestReference(int dataPosition)
        {
            return new System.Type[dataPosition];
        }
    }
}
