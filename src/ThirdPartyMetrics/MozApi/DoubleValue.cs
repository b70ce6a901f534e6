/*
 * Holds one metric as two numbers, points and raw, read from a pair of response fields.
 */
namespace AltaRio.Core.ThirdPartyMetrics.MozApi
{
    public class DoubleValue
    {
        public double Points { get; set; }
        public double Raw { get; set; }
    }
}
