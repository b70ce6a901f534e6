/*
 * Sets the referenced InsightData to its default: null for a class, zeroed for a struct.
 */
using AltaRio.Core.PageSpeed;
namespace AltaRio.Core
{
    internal sealed class DeploymentTreeResourceToken
    {
        internal static void TestReference(ref InsightData dataPosition)
        {
            dataPosition = default(AltaRio.Core.PageSpeed.InsightData);
        }
    }
}
