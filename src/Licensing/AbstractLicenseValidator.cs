namespace AltaRio.Core.Licensing
{
    /// <summary>
    /// Named only by the filler BitmapHelperResourceToken; nothing uses it.
    /// </summary>
    internal class AbstractLicenseValidator
    {
    }
}
