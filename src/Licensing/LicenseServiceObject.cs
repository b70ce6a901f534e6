namespace AltaRio.Core.Licensing
{
    /// <summary>
    /// The JSON body LicensingHelper posts to each licence server action; only the fields an
    /// action needs are set, the rest go out as null or false.
    /// </summary>
    public class LicenseServiceObject
    {
        public string MachineId { get; set; }
        public string SerialNumber { get; set; }
        public string Version { get; set; }
        public string MachineName { get; set; }
        public bool Windows { get; set; }
        public bool Profile { get; set; }
        public string Feedback { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EmailAddress { get; set; }
        public bool Optin { get; set; }
    }
}
