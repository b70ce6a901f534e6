/*
 * Has no state and does nothing beyond construction.
 */
namespace AltaRio.Core.Licensing
{
    internal class FreeTrialMessager
    {
        public FreeTrialMessager()
        {
        }
    }
}
