/*
 * Declares an empty public class with no members or behaviour.
 */
namespace AltaRio.Core.Proxies
{
    public class ProxyHarvester
    {
    }
}
