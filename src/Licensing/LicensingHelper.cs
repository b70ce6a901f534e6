/*
 * Manages the local license for the application and keeps it in step with a remote licensing
 * service. One helper instance holds the current License: BuildLicenseFromFile fills it from the
 * validated XML file, Check2 and CreateSettings fall back to an older serial, and the service
 * calls (check, activate, extend, deactivate, register, settings, log) post this machine's details
 * as JSON and read back a status and sometimes new license XML. Whenever a good status comes back
 * with XML, the file is rewritten and the license is rebuilt from it. AllowUi and ResponseMessage
 * then read the LicensingResponse stored on that license.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using AltaRio.Core.Scrapers;
using AltaRio.Core.User;
using Newtonsoft.Json.Converters;
using AltaRio.Core.Utilities;

namespace AltaRio.Core.Licensing
{
    /// <summary>
    /// Builds the machine identity and validators once in its constructor, then keeps the current
    /// License in _license, which most public methods read and replace.
    /// </summary>
    public class LicensingHelper
    {

        private bool _windows;
        /// <summary>
        /// Current license state; null until a build, check or activation sets it, and replaced
        /// wholesale rather than edited by most of those paths.
        /// </summary>
        private License _license;
        /// <summary>
        /// Static, so every instance shares the path and key; each constructor call overwrites them
        /// with the same values.
        /// </summary>
        private static string _licenseFilePath;
        private static string _publicKey;
        /// <summary>
        /// Reads license values and the older serial; Check2 replaces it after writing a new file,
        /// so later reads use the replacement.
        /// </summary>
        private XmlLicenseValidator _validator;
               
        public const string BaseUrl = "https://authenticate.vendor.example/license";
        /// <summary>
        /// Used both for the instance path and by the static DeleteFile, which rebuilds the full
        /// path itself.
        /// </summary>
        public static string LicenseFileName = "license.lic";
        

        public License License
        {
            get
            {
                return _license;
            }
        }

        /// <summary>
        /// Fingerprint of this computer, computed once at construction and compared against the
        /// machine id inside a downloaded license.
        /// </summary>
        public string MachineId { get; private set; }
        public List<string> Errors { get; set; }
        public IStrings Strings { get; set; }
        public string Version { get; private set; }
      
        /// <summary>
        /// Needs the two embedded XML keys to be present; a missing resource makes
        /// GetManifestResourceStream return null and the StreamReader throws before the helper
        /// exists.
        /// </summary>
        public LicensingHelper()
        {
            Version v = Assembly.GetAssembly(typeof(LicensingHelper)).GetName().Version;
            Version = string.Format("{0}.{1}", v.Major, v.Minor);
            _licenseFilePath = Path.Combine(Utilities.Utilities.AppDirectory(), LicenseFileName);

            using (StreamReader sr = new StreamReader(typeof(LicensingHelper).Assembly.GetManifestResourceStream("AltaRio.Core.Licensing.PublicKey.xml")))
            {
                _publicKey = sr.ReadToEnd();
            }

            MachineId = GenerateMachineId();
            string _oldPublicKey = string.Empty;

            using (StreamReader sr = new StreamReader(typeof(LicensingHelper).Assembly.GetManifestResourceStream("AltaRio.Core.Licensing.Public.xml")))
            {
                _oldPublicKey = sr.ReadToEnd();
            }

            // The validator takes both keys so it can also read licenses made under the older key
            // through GetOldLicenseSerial.
            _validator = new XmlLicenseValidator(_publicKey, _licenseFilePath, _oldPublicKey);
            

            Errors = new List<string>();

            _windows = !Utilities.Utilities.IsMonoRuntime();
            

            // This runs after the validator is already built, so an empty key still fails
            // construction rather than yielding a helper without a key.
            if(string.IsNullOrEmpty(_publicKey))
            {
                throw(new Exception("No license public key available."));
            }
           
            Strings = new StringsValues();
        }

        /// <summary>
        /// Static so it can remove the license file without constructing a helper; a missing file
        /// is simply ignored.
        /// </summary>
        public static void DeleteFile()
        {
            string file = Path.Combine(Utilities.Utilities.AppDirectory(), LicenseFileName);

            if(File.Exists(file))
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Returns 0 when the file cannot be read or validated, since every exception is swallowed.
        /// </summary>
        public int LicenseVersion()
        {
            try
            {
                LicenseValidator _liceseValidator = new LicenseValidator(_publicKey, _licenseFilePath);
                return _liceseValidator.LicenseVersion();
            }
            catch { }

            return 0;
        }

        /// <summary>
        /// Posts the JSON body to BaseUrl plus "/" plus action, for example "check" gives the check
        /// endpoint, and decodes the reply as UTF-8 text. Any failure, network errors included,
        /// returns null, which callers treat as NoData or false.
        /// </summary>
        private string GetServiceJsonValue(string action, string json)
        {
            try
            {
                string url = string.Format("{0}/{1}", BaseUrl, action);

                using (var wc = new System.Net.WebClient())
                {
                    wc.Headers.Add("content-type", "application/json");
                    return Encoding.UTF8.GetString(wc.UploadData(url, "POST", Encoding.UTF8.GetBytes(json)));
                }
            }
            catch (WebException)
            {
                
            }
            catch { }

            return null;
        }

        /// <summary>
        /// Parses the service's status text case-insensitively, so "trialextended" gives
        /// TrialExtended; unknown or null text gives None instead of throwing.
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

        /// <summary>
        /// Reloads from the file first so the serial and machine id sent are the ones on disk. The
        /// reply must be the text "true" or "false" (any case); anything else, including null from
        /// a failed call, leaves the result false.
        /// </summary>
        public bool CanExtendTrial()
        {
            BuildLicenseFromFile();

            LicenseServiceObject lso = new LicenseServiceObject();
            lso.MachineId = _license.MachineId;
            lso.SerialNumber = _license.SerialNumber;
            lso.Windows = IsWindowsValue();
            lso.Version = Version;
            lso.MachineName = Environment.MachineName;

            string json = JsonConvert.SerializeObject(lso);
            string response = GetServiceJsonValue("canextend", json);

            bool extendable = false;

            try
            {
                Boolean.TryParse(response, out extendable);
            }
            catch { }

            return extendable;
        }

        /// <summary>
        /// Dates are written in JavaScript constructor form by JavaScriptDateTimeConverter, and the
        /// JSON is sent as the single form field "data" through WebScraper rather than
        /// GetServiceJsonValue; the reply is not read.
        /// </summary>
        public void Log(Usages usages)
        {
            string json = JsonConvert.SerializeObject(usages, Formatting.None, new JavaScriptDateTimeConverter());
            var data = new Dictionary<string, string>();
            data.Add("data", json);

            var response = WebScraper.Post(string.Format("{0}/{1}", BaseUrl, "log"), data);
        }

        /// <summary>
        /// Sends only the serial and machine id and returns the raw reply text, or null when the
        /// call fails.
        /// </summary>
        internal string GetApiKey(string serialNumber, string machineId)
        {
            LicenseServiceObject lso = new LicenseServiceObject();
            lso.MachineId = machineId;
            lso.SerialNumber = serialNumber;

            string json = JsonConvert.SerializeObject(lso);
            return GetServiceJsonValue("fuckoffsnooping", json);
        }

        /// <summary>
        /// Only loads from the file when nothing is held yet, so an already checked license keeps
        /// its serial and id.
        /// </summary>
        public LicensingResponse ExtendTrial(string feedback)
        {            
            if (_license == null) BuildLicenseFromFile();
            try
            {
                LicenseServiceObject lso = new LicenseServiceObject();
                lso.MachineId = _license.MachineId;
                lso.SerialNumber = _license.SerialNumber;
                lso.Feedback = feedback;
                lso.Windows = IsWindowsValue();
                lso.Version = Version;
                lso.MachineName = Environment.MachineName;

                string json = JsonConvert.SerializeObject(lso);
                string response = GetServiceJsonValue("extend", json);

                // An empty reply keeps the file's values and records NoData so ResponseMessage can
                // explain it.
                if (string.IsNullOrEmpty(response))
                {
                    _license.LicensingResponse = LicensingResponse.NoData;
                    return _license.LicensingResponse;
                }

                dynamic parsedJson = JsonConvert.DeserializeObject(response);                            
                _license.LicensingResponse = ConvertLicensingResponse(parsedJson.Response.ToString());

                // store trial license file locally if successful
                if (_license.LicensingResponse == LicensingResponse.TrialExtended)
                {
                    if (!string.IsNullOrEmpty(parsedJson.LicenseXml.ToString()))
                    {
                        // Reloading goes through Check, which makes a second check call to the
                        // service and rebuilds the license from the new file; if writing fails,
                        // CreateLicenseFile has already set the status.
                        if (CreateLicenseFile(parsedJson.LicenseXml.ToString(), _license))
                        {
                            // forcefully reload license file                                
                            _license = Check(); 
                        }
                    }
                    else
                    {
                        _license.LicensingResponse = LicensingResponse.NoLicenseData;
                    }
                }

                return _license.LicensingResponse;
            }
            catch (Exception ex)
            {                
                // The serial, machine id and feedback go with the error report to help trace the
                // failed extension.
                Dictionary<string, string> data = new Dictionary<string, string>
                {
                    {"SerialNumber", _license.SerialNumber},
                    {"MachineId", _license.MachineId},
                    {"Feedback", feedback}
                };

                ErrorReportingClient.SendError(ex, null, null, data);
            }

            return LicensingResponse.Error;
        }

        /// <summary>
        /// Uses the constructor's MachineId, since no license exists yet, and returns the service's
        /// reply text unchanged for the caller to parse.
        /// </summary>
        public string RegisterTrial(string firstName, string lastName, string email, bool option = false)
        {
            try
            {
                LicenseServiceObject lso = new LicenseServiceObject();
                lso.MachineId = MachineId;
                lso.LastName = lastName;
                lso.FirstName = firstName;
                lso.EmailAddress = email;
                lso.Optin = option;
                lso.Windows = IsWindowsValue();
                lso.Version = Version;
                lso.MachineName = Environment.MachineName;

                string json = JsonConvert.SerializeObject(lso);
                string response = GetServiceJsonValue("register", json);
                if (!string.IsNullOrEmpty(response))
                    return response;
            }
            catch (Exception ex)
            {
                Dictionary<string, string> data = new Dictionary<string, string>
                {
                    {"FirstName", firstName},
                    {"LastName", lastName},
                    {"Email", email},
                    {"MachineId", MachineId}
                };

                ErrorReportingClient.SendError(ex, null, null, data);
            }

            // Fallback JSON in the same Title/Message shape the caller parses from the service,
            // for no reply or an exception.
            return "{\"Title\":\"Registration Error\",\"Message\":\"Could not contact registration server, please try again later!\"}";
        }

        /// <summary>
        /// Without a loaded license one connection is allowed; otherwise the license's own limit is
        /// used.
        /// </summary>
        public int MaximumConnections()
        {
            if (_license == null)
            {
                return 1;
            }

            return _license.MaximumConnections;
        }

        /// <summary>
        /// Same rule as MaximumConnections: 1 until a license is loaded.
        /// </summary>
        public int MaximumUrls()
        {
            if (_license == null)
            {
                return 1;
            }

            return _license.MaximumUrls;
        }

        public LicensingResponse ActivateSerial(string serialNumber, string firstName, string lastName, string emailAddress)
        {
            // Starting from a fresh License drops any status left by an earlier check, so the
            // returned status comes only from this activation.
            _license = new License();
            
            // first term is either license code or trial registration number, so should be the first value before a linebreak
            string essentialNumber = serialNumber;

            try
            {
                // The first non-empty line is taken, for example "ABC-123" followed by a newline
                // and a name gives "ABC-123". Input with no non-empty line makes indexing throw,
                // and the whole input is kept; null input also throws here and is kept as null, so
                // Trim below fails and the outer catch reports it.
                essentialNumber = serialNumber.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries)[0];
            }
            catch {}

            try
            {                
                LicenseServiceObject lso = new LicenseServiceObject();
                lso.MachineId = MachineId;
                lso.SerialNumber = essentialNumber.Trim();
                lso.LastName = lastName;
                lso.Version = Version;
                lso.FirstName = firstName;
                lso.EmailAddress = emailAddress;
                lso.MachineName = Environment.MachineName;
                lso.Windows = IsWindowsValue();

                string json = JsonConvert.SerializeObject(lso);
                string response = GetServiceJsonValue("activate", json);

                if (string.IsNullOrEmpty(response))
                {
                    _license.LicensingResponse = LicensingResponse.NoData;
                    return _license.LicensingResponse;
                }

                dynamic parsedJson = JsonConvert.DeserializeObject(response);
                _license.LicensingResponse = ConvertLicensingResponse(parsedJson.Response.ToString());
                

                // All five good statuses expect license XML in the reply; other statuses are
                // returned without touching the file.
                switch(_license.LicensingResponse)
                {
                    case LicensingResponse.Valid:
                    case LicensingResponse.Activated:
                    case LicensingResponse.ReActivated:
                    case LicensingResponse.TrialActivated:
                    case LicensingResponse.TrialExtended:
                        if (!string.IsNullOrEmpty(parsedJson.LicenseXml.ToString()))
                        {
                            if (CreateLicenseFile(parsedJson.LicenseXml.ToString(), _license))
                            {
                                // forcefully reload license file                                
                                _license = Check(); 
                            }
                        }
                        else
                        {
                            _license.LicensingResponse = LicensingResponse.NoLicenseData;
                        }
                        break;
                }

                return _license.LicensingResponse;
            }
            catch(Exception ex)
            {
                Dictionary<string, string> data = new Dictionary<string, string>
                {
                    {"First Name", firstName},
                    {"Last Name", lastName},
                    {"Email Address", emailAddress},
                    {"MachineId", MachineId},
                    {"Serial Number", serialNumber}
                };

                ErrorReportingClient.SendError(ex, null, null, data);
            }

            // Reached only after an exception, returning whatever status the fresh License held at
            // that point.
            return _license.LicensingResponse;
        }

        /// <summary>
        /// Writes the service's XML over the license file. On failure the status on the held
        /// license becomes IncorrectPermissions or ErrorCreatingFile and false is returned, so
        /// callers skip the reload and return that status.
        /// </summary>
        internal bool CreateLicenseFile(string xml, License license)
        {
            try
            {
                System.IO.File.WriteAllText(_licenseFilePath, xml);
                return true;
            }
            catch(UnauthorizedAccessException unauthEx)
            {
                _license.LicensingResponse = LicensingResponse.IncorrectPermissions;
                ErrorReportingClient.SendError(unauthEx, _license, null, null);
            }
            catch(Exception ex)
            {
                _license.LicensingResponse = LicensingResponse.ErrorCreatingFile;
                ErrorReportingClient.SendError(ex, _license, null, null);
            }

            return false;
        }

        /// <summary>
        /// AssertValidLicense is expected to throw for an invalid file, and that exception reaches
        /// the caller; otherwise the result is whether the file belongs to this machine.
        /// </summary>
        internal bool Validate()
        { 
            LicenseValidator _licenseValidator = new LicenseValidator(_publicKey, _licenseFilePath);
            _licenseValidator.AssertValidLicense();
            return MachineId == _licenseValidator.MachineId;
        }

        public bool Deactiviate()
        {
            // Loads from the file only when nothing is held, so the serial and machine id sent are
            // those of the current license.
            if (_license == null) BuildLicenseFromFile();
            return Deactiviate(_license);
        }

        /// <summary>
        /// The local file at the license's FilePath is removed only when the service answers "true"
        /// (any case).
        /// </summary>
        public bool Deactiviate(License license)
        {
            LicenseServiceObject lso = new LicenseServiceObject();
            lso.MachineId = license.MachineId;
            lso.SerialNumber = license.SerialNumber;
            lso.Windows = IsWindowsValue();
            lso.Version = Version;
            lso.MachineName = Environment.MachineName;

            string json = JsonConvert.SerializeObject(lso);
            string response = GetServiceJsonValue("deactivate", json);

            if (string.Equals(response, "true", StringComparison.OrdinalIgnoreCase))
            {
                if(File.Exists(license.FilePath))
                {
                    File.Delete(license.FilePath);
                }
            }

            return true;
        }

        /// <summary>
        /// Forwards to Check2 with the running flag, which goes to the service as Profile.
        /// </summary>
        public License Check(bool connectToServer = true, bool running = false)
        {
            return Check2(running);
        }

        /// <summary>
        /// Rebuilds _license from the validated file while carrying over the previous
        /// LicensingResponse, so a status set by an earlier call survives the reload. If loading
        /// throws, for example because there is no file, _license is left as it was, which may
        /// still be null.
        /// </summary>
        private void BuildLicenseFromFile()
        {
            LicensingResponse response = LicensingResponse.None;
            
            try
            {
                if(_license != null)
                {
                    response = _license.LicensingResponse;
                }

                _validator.TryLoadingLicenseValuesFromValidatedXml();

                if(_license != null)
                {
                    response = _license.LicensingResponse;
                }

                // parse values
                _license = new License
                {
                    MachineId = MachineId,
                    FilePath = _licenseFilePath,
                    Name = _validator.Name,
                    SerialNumber = _validator.SerialNumber,
                    LicenseType = _validator.LicenseType,
                    Date = _validator.Date,
                    Expires = _validator.ExpirationDate.ToString("dddd d MMM yyyy"),
                    IsTrial = false
                };
                
                _license.IsTrial = _validator.LicenseType == LicenseType.Trial;
                _license.LicensingResponse = response;
            }
            catch
            {
                // if there's no file
            }
        }

        /// <summary>
        /// Reads the local file and falls back to an older serial, then asks the service; the
        /// returned License always carries the resulting LicensingResponse, and a good answer
        /// rewrites the file.
        /// </summary>
        public License Check2(bool running = false)
        {            
            BuildLicenseFromFile();

            // When the current file gives no serial, a license readable under the older key is
            // tried before giving up with NotFound.
            if(_license == null || string.IsNullOrEmpty(_license.SerialNumber))
            {
                _license = _validator.GetOldLicenseSerial();

                if(_license == null || string.IsNullOrEmpty(_license.SerialNumber))
                {
                    _license = new License();
                    _license.LicensingResponse = LicensingResponse.NotFound;
                    return _license;
                }
            }
            
            try
            {
                LicenseServiceObject lso = new LicenseServiceObject();
                lso.MachineId = _license.MachineId;
                lso.SerialNumber = _license.SerialNumber;
                lso.Version = Version;
                lso.MachineName = Environment.MachineName;
                lso.Windows = IsWindowsValue();
                // Profile tells the service whether the check happens while the application is
                // running.
                lso.Profile = running;

                string json = JsonConvert.SerializeObject(lso);
                string response = GetServiceJsonValue("check", json);
                
                // An empty reply still returns the values from the file, tagged NoData.
                if (string.IsNullOrEmpty(response))
                {
                    _license.LicensingResponse = LicensingResponse.NoData;
                    return _license;
                }
                
                dynamic parsedJson = JsonConvert.DeserializeObject(response);                
                LicensingResponse licensingResponse = ConvertLicensingResponse(parsedJson.Response.ToString());

                // Only a good answer from the service replaces the file; any other answer is
                // returned as it is.
                switch (licensingResponse)
                {
                    case LicensingResponse.Valid:
                    case LicensingResponse.Activated:
                    case LicensingResponse.ReActivated:
                    case LicensingResponse.TrialActivated:
                    case LicensingResponse.TrialExtended:
                        break;
                    default:
                        _license.LicensingResponse = licensingResponse;
                        return _license;
                }

                // replace file with new file, and overwrite old values
                string jsonLicenseXml = parsedJson.LicenseXml.ToString();
                // A good status without license XML cannot refresh the file, so NoLicenseData is
                // returned with the old values.
                if (string.IsNullOrEmpty(jsonLicenseXml))
                {
                    _license.LicensingResponse = LicensingResponse.NoLicenseData;
                    return _license;
                }

                if (!CreateLicenseFile(parsedJson.LicenseXml.ToString(), _license))
                {
                    return _license;
                }
                
                // The new validator gets no older key and becomes the one later reads use;
                // AssertValidLicense rejects a file that does not validate before any values are
                // read.
                _validator = new XmlLicenseValidator(_publicKey, _licenseFilePath, null);
                _validator.AssertValidLicense();

                _license = new License
                {
                    LicensingResponse = licensingResponse,
                    MachineId = _validator.MachineId,
                    FilePath = _licenseFilePath,
                    Name = _validator.Name,
                    SerialNumber = _validator.SerialNumber,
                    LicenseType = _validator.LicenseType,
                    Date = _validator.Date,
                    Expires = _validator.ExpirationDate.ToString("dddd d MMM yyyy"),
                    IsTrial = false,
                };
                
                _license.IsTrial = _validator.LicenseType == LicenseType.Trial;

                // The license came from the service but must name this machine's fingerprint;
                // otherwise the values are kept and the status becomes WrongMachine.
                if(MachineId != _validator.MachineId)
                {
                    _license.LicensingResponse = LicensingResponse.WrongMachine;
                    return _license;
                }

                return _license;
            }
            catch (LicenseServerConnectionException)
            {
                _license.LicensingResponse = LicensingResponse.ConnectionFailed;
                return _license;
            }            
            catch (LicenseExpiredException)
            {
                // A trial is told apart from a paid license by the validator's license type, and
                // gets a fixed display name and TrialExpired.
                if(_validator != null && _validator.LicenseType == LicenseType.Trial)
                {
                    _license.IsTrial = true;
                    _license.Name = "Trial Expired";
                    _license.LicensingResponse = LicensingResponse.TrialExpired;
                    return _license;
                }

                _license.LicensingResponse = LicensingResponse.Expired;
                return _license;
            }
            catch (LicenseFileNotFoundException)
            {
                _license.LicensingResponse = LicensingResponse.FileNotFound;
            }
            catch (LicenseNotFoundException)
            {
                _license.LicensingResponse = LicensingResponse.NotFound;
            }            
            catch (Exception ex)
            {
                _license.LicensingResponse = LicensingResponse.Error;
                Dictionary<string, string> data = new Dictionary<string, string>
                {
                    {"MachineId", MachineId}
                };

                // The serial is only added when a license object exists.
                if(_license != null)
                {
                    data.Add("Serial Number", _license.SerialNumber);
                    data.Add("Machine Name", Environment.MachineName);
                }

                ErrorReportingClient.SendError(ex, null, null, data);
            }

            return _license;
        }


        /// <summary>
        /// Follows the same serial lookup as Check2, then sends the user settings, license details
        /// and URL count to the service for collector settings. When no serial is found, the status
        /// is set to NotFound and a new, unloaded settings object comes back.
        /// </summary>
        public DataCollectorSettings CreateSettings(UserSettings userSetting, int urls)
        {
            BuildLicenseFromFile();

            if (string.IsNullOrEmpty(_license?.SerialNumber))
            {
                _license = _validator.GetOldLicenseSerial();

                if (string.IsNullOrEmpty(_license?.SerialNumber))
                {
                    _license = new License();
                    _license.LicensingResponse = LicensingResponse.NotFound;
                    return new DataCollectorSettings();
                }
            }

            try
            {
                LicenseServiceObject lso = new LicenseServiceObject();
                lso.MachineId = _license.MachineId;
                lso.SerialNumber = _license.SerialNumber;
                lso.Version = Version;
                lso.MachineName = Environment.MachineName;
                lso.Windows = IsWindowsValue();
                // Profile is always true here, unlike Check2 where it follows the running flag.
                lso.Profile = true;

                LicensedUserSettings lus = new LicensedUserSettings
                {
                    UserSettings = userSetting,
                    License = lso,
                    Urls = urls
                };

                var json = JsonConvert.SerializeObject(lus);
                var response = GetServiceJsonValue("settings", json);

                if (!string.IsNullOrEmpty(response))
                {
                    DataCollectorSettings dcs = JsonConvert.DeserializeObject<DataCollectorSettings>(response);
                    // Loaded marks settings that came from the service; every failure path returns
                    // a new DataCollectorSettings that this method has not marked.
                    dcs.Loaded = true;
                    return dcs;
                }
            }
            catch (Exception ex)
            {
                Dictionary<string, string> data = new Dictionary<string, string>
                {
                    { "MachineId", MachineId }
                };

                if (_license != null)
                {
                    data.Add("Serial Number", _license.SerialNumber);
                    data.Add("Machine Name", Environment.MachineName);
                }
                
                ErrorReportingClient.SendError(ex, null, null, data);
            }

            return new DataCollectorSettings();
        }

        /// <summary>
        /// Reported to the service as the Windows flag: true on any runtime other than Mono.
        /// </summary>
        private bool IsWindowsValue()
        {
            if(!Utilities.Utilities.IsMonoRuntime())
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// The UI is allowed only for the five good statuses that also trigger a file refresh; no
        /// license, or any other status, returns false.
        /// </summary>
        public bool AllowUi()
        {
            if(_license == null)
            { return false; }

            switch (_license.LicensingResponse)
            {
                case LicensingResponse.Valid:
                case LicensingResponse.Activated:
                case LicensingResponse.ReActivated:
                case LicensingResponse.TrialActivated:
                case LicensingResponse.TrialExtended:
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Mono is taken as the Mac runtime and uses MacFingerPrint; every other runtime uses
        /// WindowsFingerPrint.
        /// </summary>
        private static string GenerateMachineId()
        {
            if(Utilities.Utilities.IsMonoRuntime())
            {
                return MacFingerPrint.Id();
            }
            else
            {
                return WindowsFingerPrint.Id();
            }
        }

        /// <summary>
        /// With no license this passes None and not-trial, which falls to the general error
        /// message.
        /// </summary>
        public string ResponseMessage()
        {
            return ResponseMessage(_license?.LicensingResponse ?? LicensingResponse.None, _license?.IsTrial ?? false);
        }

        /// <summary>
        /// Maps a status to the text shown to the user; Valid alone depends on isTrial,
        /// TrialExpired and TrialExpiredCanExtend share one message, and statuses not listed, such
        /// as None or Error, get the default text.
        /// </summary>
        public string ResponseMessage(LicensingResponse response, bool isTrial)
        {
            string returnString = string.Empty;

            switch (response)
            {
                case LicensingResponse.Valid:
                    if (isTrial)
                        returnString = "Your license is valid, thank you for trying AltaRio.";
                    else
                        returnString = "Your license is valid, thank you for purchasing AltaRio.";
                    break;
                case LicensingResponse.Activated:
                    returnString = "Your license has been activated.";
                    break;
                case LicensingResponse.ReActivated:
                    returnString = "Your license has been re-activated.";
                    break;
                case LicensingResponse.FileNotFound:
                    returnString = "No license was found, please activate your purchase.";
                    break;
                case LicensingResponse.WrongMachine:
                    returnString = "License is not for this machine, please purchase a license.";
                    break;
                case LicensingResponse.InValid:
                    returnString = "Your license information is incorrect, or invalid.";
                    break;
                case LicensingResponse.AlreadyActivated:
                    returnString = "This serial number is already activated on another machine. Please enter another serial number, or de-activate the other machine.";
                    break;
                case LicensingResponse.AllMachinesActivated:
                    returnString = "This serial number is already at it's maximum allowed machines. Please enter another serial number, or de-activate one of your other registered machines.";
                    break;
                case LicensingResponse.NotFound:
                    returnString = "This serial number or the transaction number are not valid.";
                    break;
                case LicensingResponse.Expired:
                    returnString = "Your subscription has expired, please purchase a new license.";
                    break;
                case LicensingResponse.OutOfDate:
                    returnString = "Your license file is out of date, please restart AltaRio.";
                    break;
                case LicensingResponse.TrialExpired:
                case LicensingResponse.TrialExpiredCanExtend:
                    returnString = "Your trial has expired, please purchase a license.";
                    break;
                case LicensingResponse.TrialExtended:
                    returnString = "Your trial has been extended, thank you for your feedback.";
                    break;
                case LicensingResponse.TrialActivated:
                    returnString = "Your trial has been activated.";
                    break;
                case LicensingResponse.IncorrectPermissions:
                    returnString = "Your User Account does not have permission to create the license file. Please try running as Admin.";
                    break;
                case LicensingResponse.ErrorCreatingFile:
                    returnString = "There was an error creating your license file. Please contact support@vendor.example.";
                    break;
                case LicensingResponse.NoLicenseData:
                    returnString = "For some reason our license server didn't return any data. Please contact support@vendor.example.";
                    break;
                case LicensingResponse.NoData:
                    returnString = "For some reason our server didn't return any data. Please contact support@vendor.example.";
                    break;
                case LicensingResponse.ConnectionFailed:
                    // The message is split into two paragraphs by two platform newlines.
                    returnString = "There was an error trying to access the licensing server. Please check you are connected to the internet, and that your firewall or anti-virus software is not blocking https://authenticate.vendor.example.\t" + Environment.NewLine + Environment.NewLine + "Please try restarting AltaRio once you've resolved the issue."; 
                    break;
                default:
                    returnString = "We're sorry, there was an error whilst checking your license. Please contact us using support@vendor.example";
                    break;
            }

            return returnString;
        }
    }
}
