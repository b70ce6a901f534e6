/*
 * Reads a license file from disk, verifies its XML digital signature with an RSA public key, and
 * copies the signed fields into public properties. AssertValidLicense drives this:
 * HasExistingLicense loads through TryLoadingLicenseValuesFromValidatedXml, which checks the
 * signature before ValidateXmlDocumentLicense reads fields, then compares ExpirationDate with UTC
 * now. Expiry surfaces as LicenseExpiredException, any other failure as LicenseNotFoundException.
 * GetOldLicenseSerial separately decrypts an older base64 format with a second key.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Xml;

namespace AltaRio.Core.Licensing
{
	// ReSharper disable InconsistentNaming
	public class XmlLicenseValidator
	{

		public DateTime ExpirationDate { get; private set; }
		public LicenseType LicenseType { get; private set; }
		public Guid UserId { get; private set; }
		public string Name { get; private set; }
		public DateTime Date { get; private set; }
		public string SerialNumber { get; private set; }
		public string MachineId { get; private set; }
		public int Version { get; private set; }
		public bool UpdateAvailable { get; private set; }

		public IDictionary<string, string> LicenseAttributes { get; private set; }
		protected readonly string[] TimeServers =
		{
			      "time.nist.gov", "time-nw.nist.gov", "time-a.nist.gov", "time-b.nist.gov", "time-a.timefreq.bldrdoc.gov", "time-b.timefreq.bldrdoc.gov", "time-c.timefreq.bldrdoc.gov", "utcnist.colorado.edu", "nist1.datum.com", "nist1.dc.certifiedtime.com", "nist1.nyc.certifiedtime.com", "nist1.sjc.certifiedtime.com"
		};

		/// <summary>
		/// Each get rereads the file, returning an empty string when the path is empty or the file
		/// is absent; the setter swallows write errors.
		/// </summary>
		protected string License
		{
			get
			{
				return !String.IsNullOrEmpty(licensePath) && File.Exists(licensePath) ? File.ReadAllText(licensePath) : String.Empty;
			}
			set
			{
				try
				{
					File.WriteAllText(licensePath, value);
				}
				catch
				{
				}
			}
		}

		private readonly string licensePath;

		private readonly string publicKey;
		private readonly string oldPublicKey;

		public XmlLicenseValidator(string publicKey, string licensePath, string oldPublicKey = null)
		{
			LicenseAttributes = new Dictionary<string, string>();
			this.publicKey = publicKey;
			this.oldPublicKey = oldPublicKey;
			this.licensePath = licensePath;
		}

		/// <summary>
		/// Checks the first xmldsig Signature element anywhere in the document against publicKey;
		/// with no such element the result is false.
		/// </summary>
		internal bool ValidateLicense(XmlDocument encryptedXml)
		{
			using (var rsaProvider = new RSACryptoServiceProvider())
			{
				rsaProvider.FromXmlString(publicKey);
				var nmgr = new XmlNamespaceManager(encryptedXml.NameTable);
				nmgr.AddNamespace("sig", "http://www.w3.org/2000/09/xmldsig#");
				var signedXml = new SignedXml(encryptedXml);
				var sig = (XmlElement)encryptedXml.SelectSingleNode("//sig:Signature", nmgr);
				if (sig == null)
				{
					return false;
				}

				signedXml.LoadXml(sig);
				return signedXml.CheckSignature(rsaProvider);
			}
		}

		private bool IsOnline()
		{
			try
			{
				Dns.GetHostEntry("www.google.com");

				return true;
			}
			catch
			{
				return false;
			}
		}

		public virtual void AssertValidLicense()
		{
			if (HasExistingLicense())
			{
				return;
			}
			throw new LicenseNotFoundException();
		}

		private bool HasExistingLicense()
		{
			try
			{
				if (!TryLoadingLicenseValuesFromValidatedXml())
				{
					return false;
				}
				// If the date text did not parse, ExpirationDate keeps its earlier value, MinValue
				// on a fresh instance, so the license counts as expired.
				if (DateTime.UtcNow >= ExpirationDate)
				{
					throw new LicenseExpiredException("Expiration Date : " + ExpirationDate);
				}
				return true;
			}
			catch (LicenseExpiredException)
			{
				throw;
			}
			catch (Exception)
			{
				return false;
			}
		}

		public virtual void RemoveExistingLicense()
		{
		}

		/// <summary>
		/// Any exception, such as malformed XML, a bad Id Guid or an unknown LicenseType name,
		/// gives false, but properties set before the failing field keep their values.
		/// </summary>
		public bool TryLoadingLicenseValuesFromValidatedXml()
		{

			try
			{
				if (String.IsNullOrEmpty(License))
				{
					return false;
				}

				var doc = new XmlDocument();
				// A null resolver keeps the parser from fetching external DTDs or entities.
				doc.XmlResolver = null;
				doc.LoadXml(License);
				// Signature is verified before any field is read, so unsigned content never
				// reaches the properties.
				if (!TryGetValidDocument(publicKey, doc))
				{
					return false;
				}

				if (doc.FirstChild == null)
				{
					return false;
				}

				return ValidateXmlDocumentLicense(doc);
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Reads Id, MachineId, Name, LicenseType, ExpirationDate and SerialNumber under the root
		/// license element in that order, returning false at the first missing one.
		/// </summary>
		internal bool ValidateXmlDocumentLicense(XmlDocument doc)
		{
			// Retrieve UserId
			var ID = doc.SelectSingleNode("/license/Id/text()");
			if (ID == null)
			{
				return false;
			}
			UserId = new Guid(ID.Value);

			var license = new License();

			// Retrieve MachineId
			var MachineID = doc.SelectSingleNode("/license/MachineId/text()");
			if (MachineID == null)
			{
				return false;
			}
			MachineId = MachineID.Value;
			license.MachineId = MachineId;

			// Retrieve Name
			var node = doc.SelectSingleNode("/license/Name/text()");
			if (node == null)
			{
				return false;
			}
			Name = node.Value;
			license.Name = Name;

			// Retrieve Type
			node = doc.SelectSingleNode("/license/LicenseType/text()");
			if (node == null)
			{
				return false;
			}

			var licenseStr = node.Value;
			// Standard is read as Server; Enum.Parse is case-sensitive and also accepts numeric
			// text, so "4" gives Pro.
			if (licenseStr == "Standard")
			{
				licenseStr = "Server";
			}

			LicenseType = (LicenseType)Enum.Parse(typeof(LicenseType), licenseStr);
			
			license.LicenseType = LicenseType;

			// Retrieve Expiration Date
			node = doc.SelectSingleNode("/license/ExpirationDate/text()");
			if (node == null)
			{
				return false;
			}

			var expirationDateValue = node.Value;
			// Needs exactly seven fractional digits; a trailing Z or fewer digits fails the match,
			// leaving ExpirationDate unchanged while reading continues.
			if (DateTime.TryParseExact(expirationDateValue, "yyyy-MM-ddTHH:mm:ss.fffffff", CultureInfo.InvariantCulture,
				DateTimeStyles.AssumeUniversal, out _))
			{
				// Stored as the written clock time, without zone conversion, and later compared
				// directly with UtcNow.
				ExpirationDate = DateTime.ParseExact(expirationDateValue, "yyyy-MM-ddTHH:mm:ss.fffffff",
				CultureInfo.InvariantCulture);
				license.Expires = ExpirationDate.ToString("dddd d MMM yyyy");
			}
			
			
			// Retrieve SerialNumber
			node = doc.SelectSingleNode("/license/SerialNumber/text()");
			if (node == null)
			{
				return false;
			}
			SerialNumber = node.Value;
			license.SerialNumber = SerialNumber;

			return true;
		}

		private bool TryGetValidDocument(string licensePublicKey, XmlDocument doc)
		{
			var rsaProvider = new RSACryptoServiceProvider();
			rsaProvider.FromXmlString(licensePublicKey);
			var nmgr = new XmlNamespaceManager(doc.NameTable);
			nmgr.AddNamespace("sig", "http://www.w3.org/2000/09/xmldsig#");
			var signedXml = new SignedXml(doc);
			var sig = (XmlElement)doc.SelectSingleNode("//sig:Signature", nmgr);
			if (sig == null)
			{
				return false;
			}
			signedXml.LoadXml(sig);
			return signedXml.CheckSignature(rsaProvider);
		}

		/// <summary>
		/// Response stays NotFound even on success. A missing key throws on dynamic access, so
		/// without SerialNumber neither field is set; without MachineId only SerialNumber is.
		/// </summary>
		internal License GetOldLicenseSerial()
		{
			var license = new License { LicensingResponse = LicensingResponse.NotFound };
			if (String.IsNullOrEmpty(License))
			{
				return license;
			}

			try
			{
				dynamic existingLicense = ParseOldLicense(DecryptOldLicense(License));
				license.SerialNumber = existingLicense.SerialNumber;
				license.MachineId = existingLicense.MachineId;
			}
			catch
			{
			}
			return license;
		}

		/// <summary>
		/// Bad base64, a null oldPublicKey or any other failure yields an empty string; ASCII
		/// decoding turns bytes above 127 into question marks.
		/// </summary>
		internal string DecryptOldLicense(string encryptedString)
		{
			var decryptedString = String.Empty;
			if (!String.IsNullOrEmpty(encryptedString))
			{
				try
				{
					using (var rsaProvider = new RSACryptoServiceProvider((int)RsaKeyLengths.Bit4096))
					{
						rsaProvider.FromXmlString(oldPublicKey);
						var encryptedData = Convert.FromBase64String(encryptedString);

						var decryptedBytes = RSAPrivateEncryption.PublicDecryption(rsaProvider, encryptedData);
						decryptedString = Encoding.ASCII.GetString(decryptedBytes);
					}
				}
				catch
				{
				}
			}

			return decryptedString;
		}

		/// <summary>
		/// "SerialNumber=S1,MachineId=M1" gives two members. A piece without '=' or a repeated key
		/// throws inside the loop and is skipped, so the first occurrence wins; "a=b=c" keeps b.
		/// </summary>
		private static dynamic ParseOldLicense(string str)
		{
			IDictionary<string, dynamic> expando = new System.Dynamic.ExpandoObject();

			var keyValues = str.Split(new[] { ',' });
			foreach (var keyValue in keyValues)
			{
				try
				{
					var split = keyValue.Split(new[] { '=' });
					expando.Add(split[0], split[1]);
				}
				catch
				{ 
				}
			}
			return expando;
		}
	}
}
