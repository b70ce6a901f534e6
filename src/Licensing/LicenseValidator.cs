namespace AltaRio.Core.Licensing
{
    /// <summary>
    /// The older name of XmlLicenseValidator, kept for the callers that still use it, with its two
    /// older members expressed through the newer ones.
    /// </summary>
    public class LicenseValidator : XmlLicenseValidator
    {
        public LicenseValidator(string publicKey, string licensePath) : base(publicKey, licensePath)
        {
        }

        /// <summary>
        /// Loads the values of a signed licence file; throws LicenseNotFoundException when the
        /// file is missing, unsigned or incomplete.
        /// </summary>
        public void GetFromXml()
        {
            if (!TryLoadingLicenseValuesFromValidatedXml())
            {
                throw new LicenseNotFoundException();
            }
        }

        public int LicenseVersion()
        {
            GetFromXml();
            return Version;
        }
    }
}
