/*
 * Checks that the licensing code refuses every licence file it cannot verify, and every
 * licence-server answer that grants nothing, without throwing. LicenceServer puts a Loopback in
 * front of the licence host. It either answers each action with a refusal or leaves the host with
 * no route, and the tests read the recorded requests to see which actions reached the server. All
 * tests share the licence file at LicencePath, so each test that depends on it writes or deletes
 * that file first. Loopback's assembly attribute turns off parallel runs, and these tests rely on
 * that because they share one file.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.Xml;
using System.Text;
using System.Threading;
using System.Globalization;
using System.Xml;
using AltaRio.Core.Licensing;
using Newtonsoft.Json;
using Xunit;

namespace AltaRio.Core.Tests
{
    /// <summary>
    /// Stand-ins for the licence server (LicensingHelper.BaseUrl). None of them ever grants a
    /// licence: the check stays refused in every test.
    /// </summary>
    internal static class LicenceServer
    {
        /// <summary>
        /// Host the Loopback routes are registered for; requests to it over http or https reach the
        /// local server instead of the network.
        /// </summary>
        public const string Host = "authenticate.vendor.example";

        /// <summary>Answers every action with a refusal in the shape the action expects.</summary>
        public static Loopback Refusing()
        {
            return new Loopback(request =>
            {
                // The action is taken from the last path segment of the request URL, so any
                // earlier segments and the query do not affect which refusal is sent.
                switch (request.Url.Segments.Last())
                {
                    case "register":
                        // Registration gets a title and message object; a test then checks that
                        // the text RegisterTrial returns contains that title.
                        return Reply.Text("{\"Title\":\"Registration refused\",\"Message\":\"No trial for this machine.\"}", "application/json");
                    case "canextend":
                    case "deactivate":
                    case "log":
                        // These three actions get the bare word false as plain text.
                        return Reply.Text("false", "text/plain");
                    default:
                        // Every other action, including activate and extend, gets an InValid
                        // response carrying an empty licence document.
                        return Reply.Text("{\"Response\":\"InValid\",\"LicenseXml\":\"\"}", "application/json");
                }
            }).Route(Host);
        }

        /// <summary>Leaves the host routed to nothing, so each request fails as if no server existed.</summary>
        public static void Unreachable()
        {
            // The route is registered and then disposed at once, so the handler never runs.
            // Creator finds no entry and throws a name-resolution WebException for every request
            // to the host, as if no server existed.
            new Loopback(_ => null).Route(Host).Dispose();
        }
    }

    public class LicensingTests
    {
        /// <summary>
        /// The licence file sits in the application directory under the helper's own file name; the
        /// tests write, read and delete it there.
        /// </summary>
        private static string LicencePath => Path.Combine(Utilities.Utilities.AppDirectory(), LicensingHelper.LicenseFileName);

        /// <summary>
        /// A licence document for this machine that expired long ago, signed with a key made here
        /// in memory and dropped at once (and named in KeyInfo, which the check must not trust).
        /// </summary>
        private static string ExpiredLicenceSignedByAnotherKey()
        {
            var doc = new XmlDocument();
            // The document names this machine's id, so a machine mismatch cannot be the reason it
            // is refused.
            doc.LoadXml(LicenceXml(new LicensingHelper().MachineId));
            // PersistKeyInCsp false keeps the key out of the key store, so the key is gone once
            // this block ends.
            using (var rsa = new RSACryptoServiceProvider(2048) { PersistKeyInCsp = false })
            {
                var signed = new SignedXml(doc) { SigningKey = rsa };
                // An empty reference URI with the enveloped transform signs the whole document
                // except the signature element itself.
                var reference = new Reference("");
                reference.AddTransform(new XmlDsigEnvelopedSignatureTransform());
                signed.AddReference(reference);
                signed.KeyInfo = new KeyInfo();
                // The public key travels in KeyInfo, so a check that verified against the embedded
                // key would accept the file; the test requires a refusal anyway.
                signed.KeyInfo.AddClause(new RSAKeyValue(rsa));
                signed.ComputeSignature();
                doc.DocumentElement.AppendChild(doc.ImportNode(signed.GetXml(), true));
            }
            return doc.OuterXml;
        }

        private static string LicenceXml(string machineId)
        {
            // A new Guid per call makes each document distinct. The expiration date lies in 2001
            // and uses the round-trip format with seven fractional digits.
            return "<license><Id>" + Guid.NewGuid() + "</Id><MachineId>" + machineId + "</MachineId><Name>Ann Lee</Name>" +
                   "<LicenseType>Pro</LicenseType><ExpirationDate>2001-02-03T04:05:06.0000000</ExpirationDate>" +
                   "<SerialNumber>SERIAL-1</SerialNumber></license>";
        }

        /// <summary>An old-format licence whose text is padded as the key would pad it, but not encrypted.</summary>
        private static string UnencryptedOldFormatLicence()
        {
            // Builds a 512-byte block with byte 0 set to 0, byte 1 set to 1, 0xFF filler, a single
            // 0 just before the text, and the text filling the end. For a 60-byte text the 0 lands
            // at index 451 and the text fills 452 to 511.
            var text = Encoding.ASCII.GetBytes("SerialNumber=SERIAL-1,MachineId=" + new LicensingHelper().MachineId);
            var block = Enumerable.Repeat((byte)0xFF, 512).ToArray();
            block[0] = 0;
            block[1] = 1;
            block[511 - text.Length] = 0;
            text.CopyTo(block, 512 - text.Length);
            return Convert.ToBase64String(block);
        }

        [Fact]
        public void CheckWithoutALicenceFileIsRefusedWithoutAskingTheServer()
        {
            // Starts with no licence file at all.
            LicensingHelper.DeleteFile();
            using (var server = LicenceServer.Refusing())
            {
                var helper = new LicensingHelper();
                // With no licence the helper allows one URL and one connection.
                Assert.Equal(1, helper.MaximumUrls());
                Assert.Equal(1, helper.MaximumConnections());

                var license = helper.Check(true, true);

                Assert.Equal(LicensingResponse.NotFound, license.LicensingResponse);
                Assert.False(license.IsValid);
                Assert.False(helper.AllowUi());
                Assert.Equal("This serial number or the transaction number are not valid.", helper.ResponseMessage());
                // No request reached the server, so the missing file is decided locally.
                Assert.Empty(server.Requests);
                // The machine id is 32 uppercase hex digits, and a second helper computes the same
                // value.
                Assert.Matches("^[0-9A-F]{32}$", helper.MachineId);
                Assert.Equal(helper.MachineId, new LicensingHelper().MachineId);
            }
        }

        [Fact]
        public void LicenceFilesNotSignedByTheShippedKeyAreRefused()
        {
            using (var server = LicenceServer.Refusing())
            {
                // Each forged content overwrites the same file and is read by a new helper.
                foreach (var content in new[] { ExpiredLicenceSignedByAnotherKey(), UnencryptedOldFormatLicence() })
                {
                    File.WriteAllText(LicencePath, content);
                    var helper = new LicensingHelper();

                    // A refused file counts as not found everywhere: licence version 0, Validate
                    // throws, and settings built from it are not loaded.
                    Assert.Equal(LicensingResponse.NotFound, helper.Check().LicensingResponse);
                    Assert.Equal(0, helper.LicenseVersion());
                    Assert.Throws<LicenseNotFoundException>(() => helper.Validate());
                    Assert.False(helper.CreateSettings(new User.UserSettings(), 10).Loaded);
                }
                // Neither file caused a server request, so the signature is judged locally.
                Assert.Empty(server.Requests);
            }
            LicensingHelper.DeleteFile();
        }

        [Fact]
        public void EveryLicenceServerActionEndsInTheServersRefusal()
        {
            // Any text works here. The last assertion shows that none of the refused actions
            // rewrites the file.
            File.WriteAllText(LicencePath, "left alone");
            using (var server = LicenceServer.Refusing())
            {
                var helper = new LicensingHelper();

                // The serial arrives padded and followed by a second line; the request body below
                // shows only the trimmed first line, SERIAL-1, is sent.
                Assert.Equal(LicensingResponse.InValid, helper.ActivateSerial(" SERIAL-1 " + Environment.NewLine + "order 42", "Ann", "Lee", "ann@example.com"));
                Assert.Equal("Your license information is incorrect, or invalid.", helper.ResponseMessage());
                Assert.False(helper.AllowUi());
                // Single also proves activation made exactly one request.
                dynamic activation = JsonConvert.DeserializeObject(server.Requests.Single().Body);
                Assert.Equal("SERIAL-1", (string)activation.SerialNumber);
                Assert.Equal(helper.MachineId, (string)activation.MachineId);

                Assert.Contains("Registration refused", helper.RegisterTrial("Ann", "Lee", "ann@example.com"));
                Assert.False(helper.CanExtendTrial());
                Assert.Equal(LicensingResponse.InValid, new LicensingHelper().ExtendTrial("More time, please."));
                // Deactivation reports true even though the server answered false.
                Assert.True(new LicensingHelper().Deactiviate());

                // One POST per action, in call order; nothing was sent to the log action.
                Assert.Equal(new[] { "activate", "register", "canextend", "extend", "deactivate" }, server.Requests.Select(r => r.Url.Segments.Last()));
                Assert.All(server.Requests, r => Assert.Equal("POST", r.Method));
                Assert.Equal("left alone", File.ReadAllText(LicencePath));
            }
            LicensingHelper.DeleteFile();
        }

        [Fact]
        public void WithoutALicenceServerEveryActionIsRefusedAndNothingThrows()
        {
            LicensingHelper.DeleteFile();
            LicenceServer.Unreachable();

            // Before any action, a new helper's message is the generic error text.
            Assert.StartsWith("We're sorry, there was an error", new LicensingHelper().ResponseMessage());
            var helper = new LicensingHelper();
            // With no reply, activation and extension give NoData and trial registration gives a
            // contact-failure text instead of an exception.
            Assert.Equal(LicensingResponse.NoData, helper.ActivateSerial("SERIAL-1", "Ann", "Lee", "ann@example.com"));
            Assert.StartsWith("For some reason our server didn't return any data.", helper.ResponseMessage());
            Assert.Contains("Could not contact registration server", helper.RegisterTrial("Ann", "Lee", "ann@example.com"));
            Assert.False(helper.CanExtendTrial());
            Assert.Equal(LicensingResponse.NoData, new LicensingHelper().ExtendTrial("More time, please."));
            Assert.True(new LicensingHelper().Deactiviate());
        }

        [Fact]
        public void TheExpirationDateIsReadTheSameInEveryCulture()
        {
            var previous = Thread.CurrentThread.CurrentCulture;
            // The Thai culture counts years in the Buddhist era, 543 years ahead.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("th-TH");
            try
            {
                var doc = new XmlDocument();
                doc.LoadXml(LicenceXml("machine"));
                // Both validator arguments are null; only the date reading is under test, and
                // ValidateXmlDocumentLicense returns true for this unsigned document.
                var validator = new XmlLicenseValidator(null, null);

                Assert.True(validator.ValidateXmlDocumentLicense(doc));
                // The stored date must come back as the Gregorian year 2001 whatever the thread
                // culture is.
                Assert.Equal(new DateTime(2001, 2, 3, 4, 5, 6), validator.ExpirationDate);
            }
            finally
            {
                // Restores the culture so later tests run under the one they started with.
                Thread.CurrentThread.CurrentCulture = previous;
            }
        }
    }
}
