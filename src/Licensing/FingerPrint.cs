using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Win32;

namespace AltaRio.Core.Licensing
{
    /// <summary>
    /// The machine id under Mono, which LicensingHelper takes on every OS Mono runs on: the
    /// machine id of systemd/dbus on Linux, the hardware UUID on macOS, else the machine name.
    /// </summary>
    public static class MacFingerPrint
    {
        public static string Id()
        {
            return Hash(MachineIdFile() ?? PlatformUuid() ?? Environment.MachineName);
        }

        private static string MachineIdFile()
        {
            foreach (var file in new[] { "/etc/machine-id", "/var/lib/dbus/machine-id" })
            {
                try
                {
                    var id = File.Exists(file) ? File.ReadAllText(file).Trim() : null;
                    if (!string.IsNullOrEmpty(id))
                        return id;
                }
                catch { }
            }

            return null;
        }

        private static string PlatformUuid()
        {
            try
            {
                var start = new ProcessStartInfo("ioreg", "-rd1 -c IOPlatformExpertDevice")
                {
                    UseShellExecute = false,
                    RedirectStandardOutput = true,
                    CreateNoWindow = true
                };
                using (var process = Process.Start(start))
                {
                    var output = process.StandardOutput.ReadToEnd();
                    process.WaitForExit();
                    var match = Regex.Match(output, "\"IOPlatformUUID\"\\s*=\\s*\"([^\"]+)\"");
                    return match.Success ? match.Groups[1].Value : null;
                }
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// The source id is hashed, so it is never sent as it is.
        /// </summary>
        internal static string Hash(string source)
        {
            using (var sha = SHA256.Create())
            {
                var bytes = sha.ComputeHash(Encoding.UTF8.GetBytes("AltaRio:" + source));
                return BitConverter.ToString(bytes, 0, 16).Replace("-", string.Empty);
            }
        }
    }

    /// <summary>
    /// The machine id under the .NET Framework: the MachineGuid Windows sets at install, else the
    /// machine name.
    /// </summary>
    public static class WindowsFingerPrint
    {
        public static string Id()
        {
            string guid = null;
            try
            {
                using (var hive = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry64))
                using (var key = hive.OpenSubKey(@"SOFTWARE\Microsoft\Cryptography"))
                {
                    guid = key?.GetValue("MachineGuid") as string;
                }
            }
            catch { }

            return MacFingerPrint.Hash(string.IsNullOrEmpty(guid) ? Environment.MachineName : guid);
        }
    }
}
