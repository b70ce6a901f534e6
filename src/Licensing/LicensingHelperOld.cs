/*
 * Manages the local license file and the calls to the licensing server for activation, trial
 * registration, trial extension, validation, deactivation and upgrade. A LicenseValidator reads
 * and checks the signed license file against a public key embedded as a resource.
 * BuildLicenseFromFile copies the validator's fields into the shared _license instance, which most
 * methods then read or replace. Server calls go through WebScraper as form fields; in each JSON
 * reply, the Response field is mapped to a LicensingResponse and any LicenseXml is written to
 * disk. Since _license starts null, callers should run Check or ActivateSerial before relying on
 * members that read it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Collections.Specialized;
using System.Reflection;
using System.Threading;
using Newtonsoft.Json;
using AltaRio.Core.Scrapers;

namespace AltaRio.Core.Licensing
{
    public class LicensingHelperOld
    {
        #region Static Fields

        /// <summary>
        /// Static and mutable: the constructor joins it to the app directory once, while DeleteFile
        /// reads its current value on each call.
        /// </summary>
        public static string LicenseFileName   = "license.lic";
        public const string  BaseUrl           = "http://localhost:50447/5";
        private bool         _windows;
        private License      _license;
        /// <summary>
        /// Static, so every instance shares one path and one key, and each new instance overwrites
        /// them with the same values.
        /// </summary>
        private static       string         _licenseFilePath;
        private static       string         _publicKey;
        private              LicenseValidator _validator;

        #endregion Fields

        #region Properties

        public License License { get { return _license; } }
        public string MachineId { get; private set; }
        public List<string> Errors { get; set; }
        public IStrings Strings { get; set; }
        internal string Version { get; private set; }
       
        #endregion Properties

        #region Methods

        public LicensingHelperOld()
        {
            Version         = Assembly.GetAssembly(typeof(LicensingHelperOld)).GetName().Version.ToString(2);
            _licenseFilePath = Path.Combine(Utilities.Utilities.AppDirectory(), LicenseFileName);
        
            // Reads the embedded public key XML in full; every LicenseValidator created here and
            // in Check2 verifies license files against it.
            using (StreamReader reader = new StreamReader(typeof(LicensingHelper).Assembly.GetManifestResourceStream("AltaRio.Core.Licensing.Public.xml")))
                _publicKey = reader.ReadToEnd();

            // Computed once per instance. Check2 compares it with the machine id signed into the
            // license to detect a license copied from another machine.
            MachineId       = GenerateMachineId();
            _validator      = new LicenseValidator(_publicKey, _licenseFilePath);
            Errors          = new List<string>();
            _windows        = !Utilities.Utilities.IsMonoRuntime();

            if(String.IsNullOrEmpty(_publicKey))
                throw new Exception("No license public key available.");

            Strings = new StringsValues();
        }

        /// <summary>
        /// Static, so it can run without a helper instance; it does nothing when no license file
        /// exists.
        /// </summary>
        public static void DeleteFile()
        {
            string lic = Path.Combine(Utilities.Utilities.AppDirectory(), LicenseFileName);
            
            if(File.Exists(lic))
                File.Delete(lic);
        }
        /// <summary>
        /// Any exception from reading or validating the file gives 0, so 0 also covers a missing or
        /// unreadable license file.
        /// </summary>
        public int LicenseVersion()
        {
            try
            {
                LicenseValidator validator = new LicenseValidator(_publicKey, _licenseFilePath);
                return validator.LicenseVersion();
            }
            catch { }
            return 0;
        }

        /// <summary>
        /// The match ignores case, so "trialactivated" parses to TrialActivated. Enum.Parse also
        /// accepts numeric text. Unknown names and null make Enum.Parse throw, which maps to None.
        /// </summary>
        public LicensingResponse ConvertLicensingResponse(string response)
        {
            try
            {
                return (LicensingResponse)Enum.Parse(typeof(LicensingResponse), response, true);
            }
            catch 
            {
                return LicensingResponse.None;
            }
        }

        // Trial extension methods
        //========================
        public bool CanExtendTrial()
        {
            // Reloads serial number and machine id from the license file. If loading fails,
            // _license stays as it was.
            BuildLicenseFromFile();
            NameValueCollection data = new NameValueCollection();
            data.Add("SerialNumber", _license.SerialNumber);
            data.Add("MachineId", _license.MachineId);
             
            bool can;
            // Any reply that is not boolean text, including null, leaves can at false.
            Boolean.TryParse(WebScraper.Get(BaseUrl + "/CanExtend.aspx", data), out can);
            return can;
        }

        public LicensingResponse ExtendTrial(string feedback)
        {
            // Uses the serial number and machine id of the currently loaded _license. Any
            // exception, including a failed post or unreadable reply, ends in Error.
            try
            {
                GenerateMachineId();

                Dictionary<string, string> data = new Dictionary<string, string>();
                data.Add("Feedback", feedback);
                data.Add("SerialNumber", _license.SerialNumber);
                data.Add("MachineId", _license.MachineId);

                string jString = WebScraper.Post(BaseUrl + "/ExtendTrial.aspx", data);
                dynamic jsonData = JsonConvert.DeserializeObject(jString);
                _license.LicensingResponse = ConvertLicensingResponse(jsonData.Response.ToString());

                // With no license XML in the reply, the server's response is returned and the file
                // on disk is left unchanged.
                if (String.IsNullOrEmpty(jsonData.LicenseXml.ToString()))
                    return _license.LicensingResponse;

                CreateLicenseFile(jsonData.LicenseXml.ToString()); // writes license to disk
                // Check(false) re-reads the new file and asks the server again, so the returned
                // value is the server's validity verdict rather than the extension reply.
                _license = Check(false);

                return _license.LicensingResponse;
            }
            catch { }

            return LicensingResponse.Error;
        }

        // Registration
        //=============
        public string RegisterTrial(string firstName, string lastName, string email, bool option = false)
        {
            try
            {
                // Returns the server's raw reply body. On any failure it returns a fixed JSON
                // object with Title and Message fields, so the caller can parse both outcomes the
                // same way.
                string machineId = GenerateMachineId();

                Dictionary<string, string> data = new Dictionary<string, string>();
                data.Add("LastName", lastName);
                data.Add("FirstName", firstName);
                data.Add("Email", email);
                data.Add("MachineId", machineId);
                // bool.ToString gives "True" or "False", so it is lower-cased to "true" or
                // "false".
                data.Add("Optin", option.ToString().ToLower());
                data.Add("Windows", IsWindowsValue());
               
                string response = WebScraper.Post(BaseUrl + "/Register.aspx", data);

                return response;
            }
            catch { }

            return "{\"Title\":\"Registration Error\",\"Message\":\"Could not contact registration server, please try again later!\"}";
        }

        public int MaximumConnections()
        {
            // With no license loaded, the limit falls back to 1.
            if (_license == null)
                return 1;

            return _license.MaximumConnections;
        }

        public int MaximumUrls()
        {
            // With no license loaded, the limit falls back to 1.
            if (_license == null)
                return 1;

            return _license.MaximumUrls;
        }

        public LicensingResponse ActivateSerial(string serialNumber, string firstName, string lastName, string emailAddress)
        {
            // Starts from a fresh License, so a failure returns either the response already set
            // from the reply or the new object's initial value.
            _license = new License();

            try
            {
                string machineId = GenerateMachineId();

                Dictionary<string, string> data = new Dictionary<string, string>();
                data.Add("SerialNumber", serialNumber);
                data.Add("MachineId", machineId);
                data.Add("Version", Version);
                data.Add("FirstName", firstName);
                data.Add("LastName", lastName);
                data.Add("EmailAddress", emailAddress);
                data.Add("MachineName", System.Environment.MachineName);
                data.Add("Windows", IsWindowsValue());

                string                        jString  = WebScraper.Post(BaseUrl + "/Activate.aspx", data);
                dynamic                       jsonData = JsonConvert.DeserializeObject(jString);

                _license.LicensingResponse = ConvertLicensingResponse(jsonData.Response.ToString());

                if (String.IsNullOrEmpty(jsonData.LicenseXml.ToString()))
                    return _license.LicensingResponse;

                CreateLicenseFile(jsonData.LicenseXml.ToString()); // writes license to disk
         
                LicensingResponse response = _license.LicensingResponse;

                // Only these success responses are re-checked through Check2. For any other
                // response, the license XML is still written to disk, but the server's activation
                // response is returned as is.
                if (response == LicensingResponse.Valid || response == LicensingResponse.Activated || response == LicensingResponse.ReActivated || response == LicensingResponse.TrialActivated || response == LicensingResponse.TrialExtended)
                      _license = Check(false);

                return _license.LicensingResponse;
            }
            catch {}

            return _license.LicensingResponse;
        }

        internal void CreateLicenseFile(string xml)
        {
            // Null or empty XML is ignored, so an existing license file survives a reply without a
            // license.
            if (String.IsNullOrEmpty(xml))
                return;
            
            // Deletes the old file and waits 200 ms between attempts until it is gone, then writes
            // the new XML to the same path.
            while (File.Exists(_licenseFilePath))
            {
                File.Delete(_licenseFilePath);
                Thread.Sleep(200);
            }

            File.WriteAllText(_licenseFilePath, xml);
        }

        internal bool Validate()
        {
            LicenseValidator validator = new LicenseValidator(_publicKey, _licenseFilePath);
            // Exceptions from AssertValidLicense reach the caller. Otherwise the result tells
            // whether the signed machine id matches this machine.
            validator.AssertValidLicense();

            return this.MachineId == validator.MachineId;
        }

        public bool Deactiviate()
        {
            return Deactiviate(_license);
        }

        public bool Deactiviate(License license)
        {
            NameValueCollection data = new NameValueCollection();
            data.Add("SerialNumber", license.SerialNumber);
            data.Add("MachineId", license.MachineId);

            string response = WebScraper.Get(BaseUrl + "/DeActivate.aspx", data);
            // The server confirms removal with the text "true" in any case.
            bool removed    = response.Equals("true", StringComparison.OrdinalIgnoreCase);

            // The local file is deleted only when the server confirms removal and the file exists.
            if (removed && File.Exists(license.FilePath))
                File.Delete(license.FilePath);
            
            return true;
        }

        public License Check(bool connectToServer = true, bool running = false)
        {
            // Forwards running to Check2, which sends it to the server as the r field.
            return Check2(running);
        }

        private void BuildLicenseFromFile()
        {
            try
            {
                _validator.GetFromXml();
                LicensingResponse current = LicensingResponse.None;
                // Keeps the previous LicensingResponse across the rebuild, so only the fields
                // taken from the file are refreshed.
                if (_license != null)
                    current = _license.LicensingResponse;

                // MachineId here is this machine's id, not the id stored in the file. Check2 later
                // replaces it with the file's id.
                _license = new License
                {
                    MachineId    = MachineId,
                    FilePath     = _licenseFilePath,
                    Name         = _validator.Name,
                    SerialNumber = _validator.SerialNumber,
                    LicenseType  = _validator.LicenseType,
                    Date         = _validator.Date,
                    Expires      = _validator.ExpirationDate.ToString("dddd d MMM yyyy"),
                    IsTrial      = false
                };

                _license.IsTrial = _validator.LicenseType == LicenseType.Trial;
                _license.LicensingResponse = current;
            }
            catch { }
        }

        public License Check2(bool running = false)
        {
            // If reading the file throws, the exception is swallowed and _license keeps its
            // previous value, which may be null.
            BuildLicenseFromFile();

            // Without a loaded license or serial number, the server is not contacted and NotFound
            // is returned.
            if (_license == null || String.IsNullOrEmpty(_license.SerialNumber))
            {
                _license = new License { LicensingResponse = LicensingResponse.NotFound };
                return _license;
            }

            try
            {
                var nv = new NameValueCollection();

                nv.Add("SerialNumber", _license.SerialNumber);
                nv.Add("MachineId",    _license.MachineId);
                nv.Add("Windows",      IsWindowsValue());
                nv.Add("Version",      Version);
                nv.Add("MachineName",  Environment.MachineName);
                
                // r=1 is sent only when the caller passes running as true.
                if (running)
                    nv.Add("r", "1");

                string                   jsonString = WebScraper.Get(BaseUrl + "/IsValid.aspx", nv);
                // An empty reply is treated as no connection and is caught below as
                // ConnectionFailed.
                if (String.IsNullOrEmpty(jsonString))
                    throw new LicenseServerConnectionException();

                dynamic                  jsonData   = JsonConvert.DeserializeObject(jsonString);
                LicensingResponse        response   = ConvertLicensingResponse(jsonData.Response.ToString());
                
                // A verdict other than Valid is returned on the file-derived license, and the file
                // on disk is not rewritten.
                if (response != LicensingResponse.Valid)
                {
                    _license.LicensingResponse = response;
                    return _license;
                }

                if (String.IsNullOrEmpty(jsonData.LicenseXml.ToString()))
                {
                    _license.LicensingResponse = LicensingResponse.NotFound;
                    return _license;
                }

                // Each Valid check replaces the local file with the server's copy, then validates
                // it again from disk with a new validator.
                CreateLicenseFile(jsonData.LicenseXml.ToString());

                _validator        = new LicenseValidator(_publicKey, _licenseFilePath);
                _validator.AssertValidLicense();

                _license = new License
                {
                    LicensingResponse = response,
                    MachineId = _validator.MachineId,
                    FilePath     = _licenseFilePath,
                    Name         = _validator.Name,
                    SerialNumber = _validator.SerialNumber,
                    LicenseType  = _validator.LicenseType,
                    Date         = _validator.Date,
                    Expires      = _validator.ExpirationDate.ToString("dddd d MMM yyyy"),
                    IsTrial      = false
                };

                _license.IsTrial = _validator.LicenseType == LicenseType.Trial;
                
                // This machine's id is compared with the id signed into the file. On a mismatch,
                // the license details are kept but the response becomes WrongMachine.
                if (MachineId != _validator.MachineId)
                {
                    _license.LicensingResponse = LicensingResponse.WrongMachine;
                    return _license;       
                }

                return _license;
            }
            catch (LicenseServerConnectionException)
            {
                // The license keeps its file-derived fields; only the response changes.
                _license.LicensingResponse = LicensingResponse.ConnectionFailed;
                return _license;        
            }
            catch (LicenseExpiredException)
            {
                // An expired trial gets TrialExpired and the name "Trial Expired". An expired
                // license of any other type gets Expired.
                if (_validator != null && _validator.LicenseType == LicenseType.Trial)
                {
                    _license.IsTrial = true;
                    _license.Name = "Trial Expired";
                    _license.LicensingResponse = LicensingResponse.TrialExpired;
                    return _license;
                }

                _license.LicensingResponse = LicensingResponse.Expired;
            }
            catch (LicenseFileNotFoundException)
            {
                _license.LicensingResponse = LicensingResponse.FileNotFound;
            }
            catch (LicenseNotFoundException)
            {
                _license.LicensingResponse = LicensingResponse.NotFound;
            }
            catch
            {
                // Any other exception sets Error, and the license object built so far is returned.
                _license.LicensingResponse = LicensingResponse.Error;
            }

            return _license;
        }

        private string IsWindowsValue()
        {
            // Sent to the server as lower-case text: "true" unless running on Mono.
            if (!Utilities.Utilities.IsMonoRuntime())
                return "true";

            return "false";
        }

        public bool AllowUi()
        {
            // Without a loaded license, the UI is not allowed.
            if (_license == null)
                return false;

            LicensingResponse response = _license.LicensingResponse;

            // These are the same success responses for which ActivateSerial re-checks the license
            // through Check2.
            return (response == LicensingResponse.Activated ||
                response == LicensingResponse.ReActivated ||
                response == LicensingResponse.Valid ||
                response == LicensingResponse.TrialActivated ||
                response == LicensingResponse.TrialExtended);
        }

        #endregion Methods
   
        #region Helpers

        private static string GenerateMachineId()
        {
            // The fingerprint source depends on the runtime: MacFingerPrint on Mono,
            // WindowsFingerPrint otherwise.
            if (Utilities.Utilities.IsMonoRuntime())
                return MacFingerPrint.Id();

            return AltaRio.Core.Licensing.WindowsFingerPrint.Id();
        }

        public string ResponseMessage()
        {
            // Requires a loaded _license; it reports the last stored response and trial flag.
            return ResponseMessage(_license.LicensingResponse, _license.IsTrial);
        }

        public string ResponseMessage(LicensingResponse response, bool isTrial)
        {
            string s = String.Empty;

            // TrialExpiredCanExtend shares the TrialExpired text. Any value without a case, such
            // as None, Error or ConnectionFailed, gets the server-access message.
            switch (response)
            {
                case LicensingResponse.Valid:
                    if (isTrial)
                        s = "Your license is valid, thank you for trying AltaRio.";
                    else
                        s = "Your license is valid, thank you for purchasing AltaRio.";

                    break;
                case LicensingResponse.Activated:
                    s = "Your license has been activated.";
                    break;
                case LicensingResponse.ReActivated:
                    s = "Your license has been re-activated.";
                    break;
                case LicensingResponse.FileNotFound:
                    s = "No license was found, please activate your purchase.";
                    break;
                case LicensingResponse.WrongMachine:
                    s = "License is not for this machine, please purchase a license.";
                    break;
                case LicensingResponse.InValid:
                    s = "Your license information is incorrect, or invalid.";
                    break;
                case LicensingResponse.AlreadyActivated:
                    s = "This serial number is already activated on another machine. Please enter another serial number, or de-activate the other machine.";
                    break;
                case LicensingResponse.AllMachinesActivated:
                    s = "This serial number is already at it's maximum allowed machines. Please enter another serial number, or de-activate one of your other registered machines.";
                    break;
                case LicensingResponse.NotFound:
                    s = "This serial number or the transaction number are not valid.";
                    break;
                case LicensingResponse.Expired:
                    s = "Your subscription has expired, please purchase a new license.";
                    break;
                case LicensingResponse.OutOfDate:
                    s = "Your license file is out of date, please restart AltaRio.";
                    break;
                case LicensingResponse.TrialExpired:
                    s = "Your trial has expired, please purchase a license.";
                    break;
                case LicensingResponse.TrialExpiredCanExtend:
                    s = "Your trial has expired, please purchase a license.";
                    break;
                case LicensingResponse.TrialExtended:
                    s = "Your trial has been extended, thank you for your feedback.";
                    break;
                case LicensingResponse.TrialActivated:
                    s = "Your trial has been activated.";
                    break;
                default:
                    s = "There was an error trying to access the licensing server. Please check your firewall or anti-virus software is not blocking https://licensing.vendor.example.";
                    break;
            }

            return s;
        }

        public void Upgrade(string serialNumber)
        {
            try
            {
                // Only the serial number is sent, with no machine id or version.
                Dictionary<string, string> data = new Dictionary<string, string>();
                data.Add("SerialNumber", serialNumber);

                string jString = WebScraper.Post(BaseUrl + "/Upgrade.aspx", data);
                dynamic jsonData = JsonConvert.DeserializeObject(jString);

                // New license XML is written to disk, but _license is not reloaded, so a later
                // Check is needed to see the upgraded license. Any exception is swallowed.
                if (String.IsNullOrEmpty(jsonData.LicenseXml.ToString()))
                    return;

                CreateLicenseFile(jsonData.LicenseXml.ToString()); // writes license to disk
            }
            catch { }
        }
        #endregion Helpers
    }
}
