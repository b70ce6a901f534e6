namespace AltaRio.Core.Properties
{
    /// <summary>
    /// Named only by the filler ImageResolverResourceToken; nothing uses it.
    /// </summary>
    internal class Resources
    {
    }
}
