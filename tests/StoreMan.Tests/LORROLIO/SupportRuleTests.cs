// LORROLIO.Support rules that need no database: the numeric-prefix sort, the password codec, the
// settings-driven window-state service and the connection string from the program's config.
using System;
using System.Collections;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using LORROLIO.Support.Tools;
using LORROLIO.Support.Tools.Licensing;
using Xunit;

namespace StoreMan.Tests.LORROLIO
{
    public class SupportRuleTests
    {
        /// <summary>
        /// The list mixes DBNull, zero-padded numbers, numbers followed by text and strings with no
        /// leading digit, so one sort reaches every kind of comparison; ArrayList.Sort hands the
        /// elements to the comparer as plain objects.
        /// </summary>
        [Fact]
        public void NumericStringComparerSortsByLeadingNumberThenText()
        {
            var list = new ArrayList { "10B", "9A", "B2", DBNull.Value, "007x", "7a", "A1" };
            list.Sort(new NumericStringComparer());

            // DBNull sorts first and strings with a leading number come before those without.
            // "007x" and "7a" both read as 7, and the expected order puts "007x" first, as a text
            // comparison of the whole strings would. "10B" follows "9A" because 10 > 9, even
            // though "1" sorts before "9" as text.
            Assert.Equal(new object[] { DBNull.Value, "007x", "7a", "9A", "10B", "A1", "B2" }, list.ToArray());
            // The cast to IComparer makes the object overload the one called; an int against a
            // string must throw ArgumentException.
            Assert.Throws<ArgumentException>(() => ((IComparer)new NumericStringComparer()).Compare(1, "1"));
        }

        [Theory]
        [InlineData("adm", "geheim")]        // key shorter than 5: padded with "acaaca"
        [InlineData("jansen", "x")]          // key of 5-7: padded with "mve"
        [InlineData("Pietersen", "Welkom01")] // longer key, used as is (case ignored)
        public void UserEncryptionDecodesWhatItEncodedWithTheSameKeyOnly(string key, string text)
        {
            string hex = new UserEncryption().WWWEncrypt(key, text);

            // Two hex digits per character of the text plus the six-character "vanons". For
            // example, "geheim" gives 2 * (6 + 6) = 24 digits.
            Assert.Equal(2 * (text.Length + "vanons".Length), hex.Length);
            // Decoding with the upper-cased key must give the text back, so the key's case does
            // not matter.
            Assert.Equal(text, new UserEncryption().WWWDecrypt(key.ToUpper(), hex));
            // One extra character makes a different key, and that key must not recover the text.
            Assert.NotEqual(text, new UserEncryption().WWWDecrypt(key + "z", hex));
        }

        [Fact]
        public void UserEncryptionEmptyAndTooShortInput()
        {
            var enc = new UserEncryption();
            // Empty input gives empty output both ways and does not throw.
            Assert.Equal("", enc.WWWEncrypt("key", ""));
            Assert.Equal("", enc.WWWDecrypt("key", ""));
            // Four hex digits, fewer than the suffix needs, still decode without throwing; the
            // test pins the exact string that comes back.
            Assert.Equal("MVE131064", enc.WWWDecrypt("key", "0A0B"));
            // The one-argument Encrypt is expected to refuse with the business-logic exception.
            Assert.Throws<global::LORROLIO.Support.BusinessLayer.LORROLIOBusinessLogicException>(() => new UserEncryption().Encrypt("x"));
        }

        [Fact]
        public void WindowStateIsOffWithoutTheSaveWindowStateSetting()
        {
            // The test domain's config has no SaveWindowState key, so the service here runs with
            // the setting off.
            using (var form = new Form())
            using (var svc = new LORROLIOWinStateSVC(new Container()))
            {
                svc.Parent = form;
                svc.HasState = true;

                // With the setting off, assignments are ignored: Parent reads back null and
                // HasState reads back false.
                Assert.Null(svc.Parent);
                Assert.False(svc.HasState);
            }
        }

        [Fact]
        public void SettingsFromTheConfigTurnOnWindowStateAndMakeTheDsn()
        {
            string config = Path.GetTempFileName();
            File.WriteAllText(config, "<configuration><appSettings>"
                + "<add key=\"SaveWindowState\" value=\"True\"/>"
                + "<add key=\"ServerName\" value=\"127.0.0.1,1433\"/><add key=\"Database\" value=\"storeman\"/>"
                + "<add key=\"UseEmbeddedCredentials\" value=\"false\"/><add key=\"DsnTrustedConnection\" value=\"false\"/>"
                + "<add key=\"DsnUserId\" value=\"storeman\"/><add key=\"DsnPassword\" value=\"pw\"/>"
                + "</appSettings></configuration>");
            // appSettings come from the config file of the current application domain, so a
            // separate domain is pointed at the temporary file. ApplicationBase stays the test
            // directory so the test and library assemblies still load.
            var setup = new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config };
            AppDomain domain = AppDomain.CreateDomain("lorrolio-config", null, setup);
            try
            {
                // ConfigProbe derives from MarshalByRefObject, so this returns a proxy and its
                // methods run inside the new domain, against the temporary config.
                var probe = (ConfigProbe)domain.CreateInstanceAndUnwrap(typeof(ConfigProbe).Assembly.FullName, typeof(ConfigProbe).FullName);

                // Designer-made service (IContainer constructor) honours SaveWindowState.
                Assert.Equal("True True", probe.WindowState());
                // With embedded credentials and trusted connection both off, the DSN is built from
                // ServerName, Database, DsnUserId and DsnPassword.
                Assert.Equal("Data Source=127.0.0.1,1433;Initial Catalog=storeman;User ID=storeman;Password=pw", probe.Dsn());
            }
            finally
            {
                // The domain is unloaded before the file is deleted, and this runs even when an
                // assertion fails.
                AppDomain.Unload(domain);
                File.Delete(config);
            }
        }

        public class ConfigProbe : MarshalByRefObject
        {
            public string WindowState()
            {
                using (var form = new Form())
                using (var svc = new LORROLIOWinStateSVC(new Container()))
                {
                    svc.Parent = form;
                    svc.HasState = true;
                    // This gives "True True" only when both assignments stick, which needs
                    // SaveWindowState on.
                    return (svc.Parent == form) + " " + svc.HasState;
                }
            }

            public string Dsn()
            {
                return EmbeddedCredentials.DSN;
            }
        }

        [Fact]
        public void NoLicenceKeyIsAccepted()
        {
            // Neither a short base64 string nor an empty string is accepted as a licence key.
            var key = new LicenseKeyCheck();
            Assert.False(key.FromBase64String("AAAAAQAAAAEAAAAB"));
            Assert.False(key.FromBase64String(""));
        }
    }
}
