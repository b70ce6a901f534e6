/*
 * Three named modes for allow-rule handling in robots parsing.
 */
namespace AltaRio.Core.Robots
{
    namespace Enums
    {
        internal enum AllowRuleImplementation
        {
            Standard,
            AllowOverrides,
            MoreSpecific
        }
    }
}
