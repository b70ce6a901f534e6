/*
 * Exposes one error-reporting entry point whose body returns at once, so its exception, license,
 * tags and data are ignored.
 */
using System;
using System.Collections.Generic;

namespace AltaRio.Core.Utilities
{
    public static class ErrorReportingClient
    {
        public static void SendError(Exception exception,
            Licensing.License license = null,
            List<string> tags = null,
            Dictionary<string, string> customData = null)
        {
            return;
        }
        
    }

}
