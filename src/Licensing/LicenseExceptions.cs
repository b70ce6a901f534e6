using System;

namespace AltaRio.Core.Licensing
{
    /// <summary>No signed, complete licence could be read.</summary>
    public class LicenseNotFoundException : Exception
    {
    }

    /// <summary>The licence file itself is missing.</summary>
    public class LicenseFileNotFoundException : Exception
    {
    }

    /// <summary>The licence is signed and complete, but its expiration date has passed.</summary>
    public class LicenseExpiredException : Exception
    {
        public LicenseExpiredException(string message) : base(message)
        {
        }
    }
}
