/*
 * Sends a bug report built from the user's name, email and description plus the full settings as
 * indented JSON, adds a machine id and a Windows flag, and passes the data to WebScraper.Get.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Reflection;
using Newtonsoft.Json;
using AltaRio.Core.Licensing;
using AltaRio.Core.Scrapers;
using AltaRio.Core.User;

namespace AltaRio.Core.Utilities
{
    public class BugReporter
    {
        public static void Report(string name, string email, string bug, UserSettings settings)
        {
            var settingsJson = JsonConvert.SerializeObject(settings, Formatting.Indented);
            var version = Assembly.GetExecutingAssembly().GetName().Version;
            
            var data = new Dictionary<string, string>
            {
                { "Name", name },
                { "Email", email },
                { "Bug", bug },
                { "Settings", settingsJson }

            };

            // The Mono check picks the fingerprint source, MacFingerPrint on Mono and
            // WindowsFingerPrint otherwise, and sets "Windows" to No or Yes to match.
            if (Utilities.IsMonoRuntime())
            {
                data.Add("MachineId", MacFingerPrint.Id());
                data.Add("Windows", "No");
            }
            else
            {
                data.Add("MachineId", WindowsFingerPrint.Id());
                data.Add("Windows", "Yes");
            }

            WebScraper.Get("https://licensing.altario.example/SubmitBug.aspx", data);
        }
    }
    
}
