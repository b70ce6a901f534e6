namespace AltaRio.Core.LinkAnaylzer
{
    /// <summary>
    /// Unknown is 0, so an unset value reads as unknown. None ranks below Low.
    /// </summary>
    public enum DomainTrust
    {
        Unknown = 0,
        None = 1, // Spam domains that should also not be linked to
        Low = 2,
        Normal = 3,
    }
}
