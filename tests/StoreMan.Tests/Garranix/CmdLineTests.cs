// Garranix.Classes command-line parsing (CmdParams, CmdLineToClass) and the SafeParser
// conversions that the feature list and the version checks rest on.
using System;
using Garranix.Classes;
using Xunit;

namespace StoreMan.Tests.Garranix
{
    public class CmdLineTests
    {
        /// <summary>
        /// Binds three properties of different types to a long and a short switch name.
        /// </summary>
        private class Options : ICmdLineClass
        {
            [Argument("count", "c")]
            public int Count { get; set; }

            [Argument("force", "f")]
            public bool Forced { get; set; }

            [Argument("name", "n")]
            public string Name { get; set; }

            public string GetHelpDescription()
            {
                return "";
            }
        }

        [Fact]
        public void CmdParamsReadsEverySwitchFormAndDropsAStrayWord()
        {
            // "stray" precedes any switch and is dropped. Switches without a value read as "true",
            // quotes around a separate value are removed, both = and : separate a value, and
            // lookups ignore case, so five switches remain.
            var cmd = new CmdParams(new[] { "stray", "-p={A}", "/F", "--feature", "\"A,B\"", "-x:1", "-v" });

            Assert.Equal("{A}", cmd["p"]);
            Assert.Equal("true", cmd["f"]);
            Assert.Equal("A,B", cmd["FEATURE"]);
            Assert.Equal("1", cmd["x"]);
            Assert.Equal("true", cmd["v"]);
            Assert.Null(cmd["q"]);
            Assert.Equal(5, cmd.Count);
        }

        [Fact]
        public void CmdParamsKeepsTheFirstOccurrence()
        {
            // The later -p with its separate value {B} is ignored.
            var cmd = new CmdParams(new[] { "-p={A}", "-p", "{B}" });

            Assert.Equal("{A}", cmd["p"]);
            Assert.Equal(1, cmd.Count);
        }

        [Fact]
        public void ParseArgumentsFillsTypedPropertiesAndTheLaterAliasWins()
        {
            // -c takes the next word as its value and converts it to int. When both aliases of
            // name are given, the later one wins.
            var options = CmdLineToClass.ParseArguments(new[] { "-c", "3", "/f", "--name=a", "-n=b" }, new Options());

            Assert.Equal(3, options.Count);
            Assert.True(options.Forced);
            Assert.Equal("b", options.Name);
        }

        [Fact]
        public void ParseArgumentsThrowsOnAValueItCannotConvert()
        {
            // "yes" does not convert to bool, so the FormatException escapes.
            Assert.Throws<FormatException>(() => CmdLineToClass.ParseArguments(new[] { "-f", "yes" }, new Options()));
        }

        [Fact]
        public void SafeParserConvertsWmiValuesAndFallsBack()
        {
            Assert.Equal(2, SafeParser.ToInt((object)2u, 4));
            // uint.MaxValue does not fit an int, so the fallback 4 is returned.
            Assert.Equal(4, SafeParser.ToInt((object)uint.MaxValue, 4));
            Assert.Equal(4, SafeParser.ToInt((object)null, 4));
            // A non-string value gives the fallback, not its text.
            Assert.Equal("", SafeParser.ToString((object)42, ""));
            Assert.Equal((uint?)7, SafeParser.ToUInt32("7"));
            Assert.Null(SafeParser.ToUInt32("x"));
        }

        [Fact]
        public void SafeParserReadsVersionsAndFormattedText()
        {
            // Trailing text after the numbers is ignored and the missing fourth part becomes 0. An
            // all-zero version gives null.
            Assert.Equal(new Version(2, 2, 2, 0), SafeParser.ToVersion("2.2.2beta", null));
            Assert.Null(SafeParser.ToVersion("0.0", null));

            // Each {name} in the pattern captures the text at that place in the input.
            var values = SafeParser.ScanFormatted("Feature NetFx3 is Enabled", "Feature {name} is {state}");
            Assert.Equal("NetFx3", values["name"]);
            Assert.Equal("Enabled", values["state"]);
        }
    }
}
