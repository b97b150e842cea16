/*
 * Checks the licence library through its public types. Xml and Load build one fixed licence
 * document around a given Limits fragment, and each test asserts on the parsed values, on Validate
 * results and on the InvalidReason text left on the licence. A single limit's Validate reports
 * back to the licence that owns it, so tests read InvalidReason from the licence. Online tests
 * start the refusing loopback server from LicenceServer.Program and expect its failure text back
 * as an ExtendedLicenseException. The time-limit and program-folder tests share files on disk,
 * SecureStorage.FileName and license.lic, and delete them when done.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using TeltaTia.BusinessSolutions.LicenseManager.Protector;
using Xunit;

namespace Pr0ject.Tests
{
    public class LicenseTests
    {
        /// <summary>
        /// Every licence built here has serial SN-1, edition Standard and the same creation date;
        /// only the Limits content varies, and an empty argument gives a licence with no limits.
        /// </summary>
        internal static string Xml(string limits)
        {
            return "<License><SerialNumber>SN-1</SerialNumber><CreatedDate>2026-01-01</CreatedDate><Edition>Standard</Edition><Limits>" + limits + "</Limits></License>";
        }

        internal static ExtendedLicense Load(string limits)
        {
            ExtendedLicense license = new ExtendedLicense();
            license.FromXmlString(Xml(limits));
            return license;
        }

        [Fact]
        public void LicenseFileSavesAndLoadsItsXml()
        {
            string file = Path.GetTempFileName();
            LicenseFile licenseFile = new LicenseFile();
            licenseFile.FromXmlString(Xml(""));
            licenseFile.Save(file);

            LicenseFile loaded = new LicenseFile(file);
            Assert.Equal(Xml(""), loaded.ToXmlString());
            Assert.Equal(file, loaded.Location);
        }

        [Fact]
        public void LicenseFileRefusesMissingMalformedAndEmptyContent()
        {
            // GetTempFileName creates the file, so the .none suffix names a file that does not
            // exist, while the file itself is given an unclosed element.
            string malformed = Path.GetTempFileName();
            File.WriteAllText(malformed, "<License>");
            Assert.Throws<ExtendedLicenseException>(() => new LicenseFile(malformed + ".none"));
            Assert.Throws<ExtendedLicenseException>(() => new LicenseFile(malformed));
            Assert.Throws<ExtendedLicenseException>(() => new LicenseFile().FromXmlString("not xml"));
            // A LicenseFile that never received XML has nothing to serialise and no Location to
            // save to, and both calls are expected to throw.
            Assert.Throws<ExtendedLicenseException>(() => new LicenseFile().ToXmlString());
            Assert.Throws<ExtendedLicenseException>(() => new LicenseFile().Save());
        }

        [Fact]
        public void ManagerGetsTheLicenseFromAFileASearchPathAndTheProgramFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(folder);
            // The name a.lic is arbitrary: the manager is expected to find it by searching the
            // folder given in SearchPaths, and its Trial limit ends far in the future so IsTrial
            // holds.
            File.WriteAllText(Path.Combine(folder, "a.lic"), Xml("<Limit type=\"Trial\"><EndDate>2099-01-01</EndDate></Limit>"));

            ExtendedLicense fromPath = ExtendedLicenseManager.GetLicense(typeof(LicenseTests), this, new LicenseValidationInfo { SearchPaths = new[] { folder } });
            Assert.Equal("SN-1", fromPath.SerialNumber);
            Assert.True(fromPath.IsTrial);

            LicenseFile file = new LicenseFile(Path.Combine(folder, "a.lic"));
            ExtendedLicense fromFile = ExtendedLicenseManager.GetLicense(typeof(LicenseTests), this, new LicenseValidationInfo { LicenseFile = file });
            // A LicenseFile passed in is kept as the same object, and GetProperty finds the
            // Edition element though asked for in lower case.
            Assert.Same(file, fromFile.LicenseFile);
            Assert.Equal("Standard", fromFile.GetProperty("edition"));

            // SaveNewFile writes license.lic into the folder of the library's assembly, which a
            // GetLicense call without validation info then reads; the file is deleted afterwards
            // so it does not stay behind for other runs.
            ExtendedLicenseManager.SaveNewFile(Xml(""));
            string programFolder = Path.GetDirectoryName(typeof(ExtendedLicenseManager).Assembly.Location);
            Assert.True(File.Exists(Path.Combine(programFolder, "license.lic")));
            Assert.Equal("SN-1", ExtendedLicenseManager.GetLicense(typeof(LicenseTests), this).SerialNumber);
            File.Delete(Path.Combine(programFolder, "license.lic"));
        }

        [Fact]
        public void ValidateRefusesWithoutLicenseKeyOrSignature()
        {
            ExtendedLicense empty = new ExtendedLicense();
            // Reasons come in order: no licence, then an unusable public key, then a bad
            // signature, so each case below gets past the step before it.
            Assert.False(empty.Validate());
            Assert.Equal("No license was found", empty.InvalidReason);

            // The test assembly embeds no runtime.lic, so there is no public key.
            ExtendedLicense noKey = ExtendedLicenseManager.GetLicense(typeof(LicenseTests), this, new LicenseValidationInfo());
            noKey.FromXmlString(Xml(""));
            Assert.Null(noKey.PublicKey);
            Assert.False(noKey.Validate());
            Assert.Equal("The public key is invalid", noKey.InvalidReason);

            ExtendedLicense unsigned = Load("");
            unsigned.PublicKey = RSA.Create().ToXmlString(false);
            Assert.False(unsigned.Validate());
            Assert.Equal("The signature is invalid", unsigned.InvalidReason);
        }

        [Fact]
        public void LicenseKindsAndPropertiesComeFromItsXml()
        {
            ExtendedLicense license = Load("<Limit type=\"Beta\"><EndDate>2099-01-01</EndDate></Limit><Limit type=\"Subscription\"><EndDate>2099-01-01</EndDate></Limit>");
            Assert.True(license.IsBeta);
            Assert.True(license.IsSubscription);
            Assert.False(license.IsTrial);
            Assert.False(license.IsActivation);
            Assert.False(license.IsActivated);
            Assert.Null(license.GetTrialLimit());
            Assert.Null(license.GetProperty("missing"));
            Assert.Equal(new DateTime(2026, 1, 1), license.CreatedDate);
            // The hardware ID must be the same for two instances on one machine and not empty,
            // since activation limits compare against it.
            Assert.Equal(license.HardwareID, new ExtendedLicense().HardwareID);
            Assert.NotEmpty(license.HardwareID);
        }

        [Fact]
        public void DateLimitsRefuseOncePassed()
        {
            foreach (string type in new[] { "Trial", "Beta", "Subscription" })
            {
                // Each date-based kind is checked against one past and one far-future end date;
                // null arguments to the limit's Validate are enough for these kinds.
                ExtendedLicense passed = Load("<Limit type=\"" + type + "\"><EndDate>2000-01-01</EndDate></Limit>");
                Assert.False(passed.Limits[0].Validate(null, null));
                Assert.Contains("expired", passed.InvalidReason);
                Assert.True(Load("<Limit type=\"" + type + "\"><EndDate>2099-01-01</EndDate></Limit>").Limits[0].Validate(null, null));
            }
            Assert.Equal(new DateTime(2000, 1, 1), Load("<Limit type=\"Trial\"><EndDate>2000-01-01</EndDate></Limit>").GetTrialLimit().EndDate);
        }

        [Fact]
        public void ActivationHoldsOnlyOnTheActivatedMachine()
        {
            // Writing this machine's own hardware ID into the limit is what makes it count as
            // activated; any other ID, as below, is refused with a fixed reason.
            ExtendedLicense here = Load("<Limit type=\"Activation\"><HardwareId>" + new ExtendedLicense().HardwareID + "</HardwareId></Limit>");
            Assert.True(here.IsActivated);
            Assert.True(here.Limits[0].Validate(null, null));

            ExtendedLicense elsewhere = Load("<Limit type=\"Activation\"><HardwareId>0123456789</HardwareId></Limit>");
            Assert.False(elsewhere.IsActivated);
            Assert.False(elsewhere.Limits[0].Validate(null, null));
            Assert.Equal("The license is not activated on this machine", elsewhere.InvalidReason);
        }

        [Fact]
        public void TimeLimitCountsDaysFromFirstUseAndRefusesAClockSetBack()
        {
            SecureStorage storage = new SecureStorage();
            ExtendedLicense license = Load("<Limit type=\"Time\"><Days>30</Days></Limit>");
            // The limit allows thirty days counted from FirstUse in the state SecureStorage keeps
            // on disk; each SaveState below replaces that state before the next Validate.
            LimitTime limit = (LimitTime)license.Limits[0];

            // Ten of thirty days used passes, and validating leaves the stored use count at 1.
            storage.SaveState(new LicenseState { FirstUse = DateTime.Now.AddDays(-10), LastValidation = DateTime.Now.AddDays(-1), Uses = 1 });
            Assert.True(limit.Validate(null, null));
            Assert.Equal(1, storage.GetState().Uses);

            // Thirty-one days since first use exceeds the thirty allowed.
            storage.SaveState(new LicenseState { FirstUse = DateTime.Now.AddDays(-31), LastValidation = DateTime.Now.AddDays(-1) });
            Assert.False(limit.Validate(null, null));
            Assert.Equal("The time limit has expired", license.InvalidReason);

            // A last validation dated tomorrow means the clock now reads earlier than a past
            // check, which is refused even though the days are not used up.
            storage.SaveState(new LicenseState { FirstUse = DateTime.Now.AddDays(-1), LastValidation = DateTime.Now.AddDays(1) });
            Assert.False(limit.Validate(null, null));
            Assert.Equal("The system clock has been set back", license.InvalidReason);

            // Removing the state file clears the stored state, which the full licence Validate
            // below must write again.
            File.Delete(SecureStorage.FileName);
            Assert.Null(storage.GetState());
            // Validate stores the first use even though the unsigned license is refused.
            Assert.False(license.Validate());
            Assert.NotNull(storage.GetState());
            File.Delete(SecureStorage.FileName);
        }

        internal static int FreePort()
        {
            System.Net.Sockets.TcpListener probe = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        [Fact]
        public void OnlineCallsReachTheServerAndItsRefusalReachesTheCaller()
        {
            int port = FreePort();
            HttpListener server = LicenceServer.Program.Start(port);
            try
            {
                ExtendedLicense license = Load("<Limit type=\"Activation\"><HardwareId>0123456789</HardwareId></Limit>");
                // ApiUrl sends every online call of this licence to the server, which refuses each
                // path; each key is the path its call is expected to request.
                license.ApiUrl = "http://127.0.0.1:" + port + "/";
                var calls = new Dictionary<string, Action>
                {
                    { "/license/activate", () => license.Activate("SN 2") },
                    { "/license/deactivate", () => license.Deactivate() },
                    { "/license/isgenuine", () => license.IsGenuine() },
                    { "/license/issubscriptionactive", () => license.IsSubscriptionActiveSerial("SN-1") },
                    { "/license/heartbeat", () => license.HeartBeat() },
                    { "/license/checkin", () => license.CheckIn() },
                    { "/license/checkout", () => license.CheckOut() },
                };
                foreach (var call in calls)
                {
                    ExtendedLicenseException refusal = Assert.Throws<ExtendedLicenseException>(call.Value);
                    // The server's refusal text becomes both the exception message and the
                    // licence's InvalidReason.
                    Assert.Equal("The licence server refused " + call.Key, refusal.Message);
                    Assert.Equal(refusal.Message, license.InvalidReason);
                }
                // Reading IsSubscriptionActive goes online too, so it throws like the calls above.
                Assert.Throws<ExtendedLicenseException>(() => license.IsSubscriptionActive);
            }
            finally
            {
                server.Stop();
            }

            // The server is stopped by now, so nothing listens on the port and the call fails with
            // the fixed unreachable message instead of a refusal.
            ExtendedLicense unreachable = new ExtendedLicense { ApiUrl = "http://127.0.0.1:" + port + "/" };
            Assert.Equal("The LicenseSpot server cannot be reach at this time", Assert.Throws<ExtendedLicenseException>(() => unreachable.Activate("SN-1")).Message);
        }

        [Fact]
        public void ApiCallsTakeTheirAddressFromTheSettingAndReportTheRefusal()
        {
            // The port is fixed: LicenseSpotAPI is given only a key, so the test passes only if
            // its configured address points at this port.
            HttpListener server = LicenceServer.Program.Start(18765);
            try
            {
                LicenseSpotAPI api = new LicenseSpotAPI("key");
                var calls = new Dictionary<string, Func<string>>
                {
                    { "/customer/getall", () => api.CustomerGetAll() },
                    { "/customer/get", () => api.CustomerGetById(Guid.Empty) },
                    { "/customer/getbyemail", () => api.CustomerGetByEmail("a@b.example") },
                    { "/customer/getlicensesbyemail", () => api.CustomerGetLicensesByEmail("a@b.example") },
                    { "/customer/getlicenses", () => api.CustomerGetLicensesByCustomerId(Guid.Empty) },
                    { "/customer/add", () => api.CustomerAdd("n", "c", "p", "e", "s1", "s2", "ci", "st", "co", "pc") },
                    { "/license/add", () => api.LicenseAdd("c", "t", new Dictionary<string, string> { { "Edition", "Standard" } }) },
                    { "/license/get", () => api.LicenseGet("SN-1") },
                    { "/license/getbyproperty", () => api.LicensesGetByProperty("Edition", "Standard") },
                    { "/license/setproperty", () => api.LicenseSetProperty("SN-1", "Edition", "Standard") },
                    { "/license/cancelsubscription", () => api.LicenseCancelSubscription("SN-1") },
                    { "/license/activatesubscription", () => api.LicenseActivateSubscription("SN-1") },
                    { "/license/issubscriptionactive", () => api.IsSubscriptionActive("SN-1") },
                    { "/license/isgenuine", () => api.IsGenuine("SN-1", "H") },
                    { "/license/activate", () => api.Activate("SN-1", "H") },
                    { "/license/deactivate", () => api.Deactivate("SN-1", "H") },
                };
                foreach (var call in calls)
                {
                    // Every API method is expected to turn the failure envelope into an
                    // ExtendedLicenseException carrying the server's message.
                    Assert.Equal("The licence server refused " + call.Key, Assert.Throws<ExtendedLicenseException>(() => call.Value()).Message);
                }
            }
            finally
            {
                server.Stop();
            }
        }
    }
}
