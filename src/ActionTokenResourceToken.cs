namespace AltaRio.Core
{
    internal sealed class ActionTokenResourceToken
    {
        /// <summary>
        /// Returns the type handle of AltaRio.Core.Scrapers.Location, nothing else.
        /// </summary>
        internal static System.RuntimeTypeHandle TestReference()
        {
            return typeof(AltaRio.Core.Scrapers.Location).TypeHandle;
        }
    }
}
