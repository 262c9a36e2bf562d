// Business-layer rules (StoreManApp.BusinessLayer) that run without a database.
using System;
using LORROLIO.Support.Tools;
using StoreManApp.BusinessLayer;
using Xunit;

namespace StoreMan.Tests.Business
{
    /// <summary>
    /// xUnit never runs two test classes from the same named collection in parallel, so the
    /// registry reads made here cannot overlap the App Paths changes made by the other classes in
    /// "App Paths registry".
    /// </summary>
    [Collection("App Paths registry")] // the terminal check reads App Paths, which the FendelorConfig tests change
    public class BusinessRuleTests
    {
        // ordered, processed (received/shipped/requested), corrected: valid when all are >= 0 and the
        // correction fits in what is still open (ordered - processed, at least 0). Six copies of the rule.
        [Theory]
        [InlineData(10, 4, 6, true)]
        [InlineData(10, 4, 7, false)]
        [InlineData(5, 8, 0, true)]
        [InlineData(5, 8, 1, false)]
        [InlineData(-1, 0, 0, false)]
        [InlineData(3, -1, 0, false)]
        [InlineData(3, 0, -1, false)]
        public void AmountsAreValidWhenTheCorrectionFitsWhatIsStillOpen(int ordered, int processed, int corrected, bool valid)
        {
            // Traced: with 10 ordered and 4 processed, 6 is still open, so a correction of 6 fits
            // and 7 does not; with 5 ordered and 8 processed, the open amount is held at 0, so
            // only a correction of 0 passes.
            Assert.Equal(valid, BlReceipt.CheckAmounts(ordered, processed, corrected));
            Assert.Equal(valid, BlShipment.CheckAmounts(ordered, processed, corrected));
            Assert.Equal(valid, BlTransferRequest.CheckAmounts(ordered, processed, corrected));
            Assert.Equal(valid, BlRental.CheckAmounts(ordered, processed, corrected));
            Assert.Equal(valid, BlRentalContract.CheckAmounts(ordered, processed, corrected));
            Assert.Equal(valid, BlRentalReturn.CheckAmounts(ordered, processed, corrected));
        }

        [Fact]
        public void SelectionFormulaSubstitutesEachParameterMarker()
        {
            // The test expects Parameter to be the name between the two @@ markers, here
            // LanguageId.
            var language = new BlRepSelCrit { SelCritPart = "{T.LanguageId} = @@LanguageId@@" };
            Assert.Equal("LanguageId", language.Parameter);
            Assert.Equal("{T.LanguageId} = @@LanguageId@@", language.GetExpanded());   // no value: fragment unchanged
            language.Value = 1043;
            Assert.Equal("{T.LanguageId} = 1043", language.GetExpanded());

            // The fragment keeps its own quotes around the marker, so the value "12" comes out as
            // '12' once it is substituted.
            var store = new BlRepSelCrit { SelCritPart = "{T.StoreNumber} = '@@Store@@'", Value = "12" };
            // The criteria are keyed by parameter name; the assertions check that each expanded
            // fragment is present and that " and " joins them, but not in which order.
            var crits = new BlRepSelCrits();
            crits.Add(language.Parameter, language);
            crits.Add(store.Parameter, store);
            string formula = crits.GetSelectionFormula();
            Assert.Contains("{T.LanguageId} = 1043", formula);
            Assert.Contains("{T.StoreNumber} = '12'", formula);
            Assert.Contains(" and ", formula);
        }

        [Fact]
        public void OesiXSystemParameterNamesTheExternalSystem()
        {
            var param = new BlSI_Param_OESI_XSystem();
            Assert.Equal(GlobalSettings.ExternalSystems.Unknown, param.ExternalSystem);   // no value
            // Expected mapping: the short codes MSS and SPC and the full names each give a system,
            // and surrounding spaces are ignored, but matching is case-sensitive, so "mss" gives
            // Unknown.
            foreach (var (value, system) in new[] {
                ("MSS", GlobalSettings.ExternalSystems.GarranixClassic),
                (" GarranixClassic ", GlobalSettings.ExternalSystems.GarranixClassic),
                ("SPC", GlobalSettings.ExternalSystems.GarranixWinStore),
                ("GarranixWinStore", GlobalSettings.ExternalSystems.GarranixWinStore),
                ("GarranixEnterprise", GlobalSettings.ExternalSystems.GarranixEnterprise),
                ("mss", GlobalSettings.ExternalSystems.Unknown) })
            {
                // One instance is reused, so each new ParamValue must replace the system derived
                // from the one before it.
                param.ParamValue = value;
                Assert.Equal(system, param.ExternalSystem);
            }
        }

        [Fact]
        public void ScannedNumbersLoseTheirPrefixWhateverItsCase()
        {
            // The prefixes are static and shared by every caller, so the test saves them here and
            // restores them in finally, even when an assertion fails.
            string doc = BlBarcode.DocPrefix, fil = BlBarcode.FilPrefix;
            try
            {
                BlBarcode.DocPrefix = "DOC";
                BlBarcode.FilPrefix = "F";
                // Prefix matching ignores case; text that does not start with the prefix,
                // including text shorter than it such as "DO", comes back unchanged, and the
                // prefix on its own leaves an empty string.
                Assert.Equal("12345", BlBarcode.HandleDoc("DOC12345"));
                Assert.Equal("12345", BlBarcode.HandleDoc("doc12345"));
                Assert.Equal("X12345", BlBarcode.HandleDoc("X12345"));
                Assert.Equal("DO", BlBarcode.HandleDoc("DO"));
                Assert.Equal("", BlBarcode.HandleDoc("DOC"));
                Assert.Equal("007", BlBarcode.HandleFil("f007"));
                Assert.Equal("007", BlBarcode.HandleFil("007"));
            }
            finally
            {
                BlBarcode.DocPrefix = doc;
                BlBarcode.FilPrefix = fil;
            }
        }

        [Fact]
        public void AMobileOverrideOtherThanTrueLeavesTheTerminalsToTheRegistry()
        {
            // MobileOverride false: the registry decides, and this machine has none of the terminals'
            // programs, so TelxonAvailable in the same config makes no terminal available. App Paths
            // itself is there, as on every Windows machine.
            Microsoft.Win32.Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\App Paths").Close();
            // A GUID in the name keeps repeated or concurrent runs from sharing a file.
            string config = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "terminals-" + Guid.NewGuid().ToString("N") + ".config");
            System.IO.File.WriteAllText(config, "<?xml version=\"1.0\"?><configuration><appSettings><add key=\"MobileOverride\" value=\"false\" />"
                + "<add key=\"TelxonAvailable\" value=\"true\" /></appSettings></configuration>");
            // ConfigurationFile makes the new domain read its appSettings from the file just
            // written instead of the test host's configuration, and ApplicationBase lets that
            // domain load this test assembly.
            AppDomain domain = AppDomain.CreateDomain("terminals", null, new AppDomainSetup { ApplicationBase = AppDomain.CurrentDomain.BaseDirectory, ConfigurationFile = config });
            try
            {
                // Because TerminalProbe derives from MarshalByRefObject, Available runs inside the
                // new domain under its configuration, and only the returned string comes back.
                var probe = (TerminalProbe)domain.CreateInstanceAndUnwrap(typeof(TerminalProbe).Assembly.FullName, typeof(TerminalProbe).FullName);
                Assert.Equal("False False False False", probe.Available());
            }
            finally
            {
                // Unloading and deleting both happen in finally, so a failed assertion leaves
                // neither the domain nor the temporary file behind.
                AppDomain.Unload(domain);
                System.IO.File.Delete(config);
            }
        }

        /// <summary>The terminals that Fendelor's Terminal menu asks, in its order.</summary>
        public class TerminalProbe : MarshalByRefObject
        {
            public string Available()
            {
                // The four results are joined by single spaces in this fixed order, so "False
                // False False False" means that none of the four terminals is available.
                return string.Join(" ", Array.ConvertAll(new BlHandheldTerminal[] { new BlTelxon(), new BlMobileScan(), new BlMobileStore(), new BlNavScan() },
                    terminal => terminal.IsAvailable().ToString()));
            }
        }
    }
}
