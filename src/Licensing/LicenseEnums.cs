/*
 * Declares the license tiers, the result codes a licensing step can report, and RSA key sizes
 * whose values equal their bit lengths. LicensingResponse members are numbered from 0 in
 * declaration order, so inserting one shifts every later value.
 */
using System.Diagnostics.CodeAnalysis;

namespace AltaRio.Core.Licensing
{
	public enum LicenseType
	{
		None = 0,
		Trial = 1,
		Server = 2,
		Solo = 3,
		Pro = 4,
		Agency = 5
	}

	public enum LicensingResponse
	{
		None,
		Error,
		InValid,
		FileNotFound,
		FileExists,
		NotFound,
		AlreadyActivated,
		ReActivated,
		Activated,
		Valid,
		Expired,
		TrialExpired,
		TrialExpiredCanExtend,
		TrialActivated,
		WrongMachine,
		LicenseUpgradeRequired,
		TrialExtended,
		TrialAlreadyExtended,
		OutOfDate,
		AllMachinesActivated,
		ConnectionFailed,
		NoLicenseData,
		IncorrectPermissions,
		ErrorCreatingFile,
		NoData
	}

	// ReSharper disable InconsistentNaming
	internal enum RsaKeyLengths
	{
		/// <summary>
		/// XmlLicenseValidator casts Bit4096 to int to size its RSA provider.
		/// </summary>
		Bit1024 = 1024,
		Bit2048 = 2048,
		Bit4096 = 4096
	}

}
