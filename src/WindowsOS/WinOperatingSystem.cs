using System;
using System.Management;

namespace AltaRio.Core.WindowsOS
{
    public static class WinOperatingSystem
    {
        /// <summary>
        /// True on a Windows Server edition (Win32_OperatingSystem.ProductType 2, domain
        /// controller, or 3, server; 1 is a workstation); false when it cannot be read.
        /// </summary>
        public static bool IsServer()
        {
            try
            {
                using (var searcher = new ManagementObjectSearcher("SELECT ProductType FROM Win32_OperatingSystem"))
                using (var results = searcher.Get())
                {
                    foreach (var os in results)
                        using (os)
                            return Convert.ToUInt32(os["ProductType"]) != 1;
                }
            }
            catch (Exception)
            {
            }
            return false;
        }
    }
}
