/*
 * Bundles an int Urls count with license and user settings objects.
 */
namespace AltaRio.Core.Licensing
{
	public class LicensedUserSettings
	{
		public int Urls { get; set; }

		public LicenseServiceObject License { get; set; }
		public User.UserSettings UserSettings { get; set; }
	}
}
