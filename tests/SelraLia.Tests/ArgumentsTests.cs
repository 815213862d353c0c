/*
 * Tests how the command line is split into switch groups, along with the rules and effects of the
 * debug and SHA-512 switches, using xUnit facts.
 */
using System.IO;
using System.Linq;
using SelraLia.Common.Arguments;
using SelraLia.Common.Log;
using SelraLia.Core.Common;
using SelraLia.Core.Common.Arguments;
using SelraLia.Core.Messages;
using Xunit;

namespace SelraLia.Tests
{
    public class ArgumentsTests
    {
        /// <summary>
        /// Single throws unless the arguments form exactly one group, so each call has to start
        /// with a switch.
        /// </summary>
        private static NormalizedArguments group(params string[] args) => NormalizedArguments.Parse(args).Single();

        [Fact]
        public void Parse_SplitsTheCommandLineIntoOneGroupPerSwitch()
        {
            // "suelto" comes before any switch, so it forms no group. Each switch takes the
            // non-switch values that follow it, so --sha512 gets a.txt and b.txt.
            var groups = NormalizedArguments.Parse(new[] { "suelto", "-d", "--sha512", "a.txt", "b.txt", "--debug" });

            Assert.Equal(new[] { "-d", "--sha512", "--debug" }, groups.Select(g => g.Command));
            Assert.Empty(groups[0].Args);
            Assert.Equal(new[] { "a.txt", "b.txt" }, groups[1].Args);
            Assert.Empty(groups[2].Args);
        }

        [Fact]
        public void DebugCommand_AcceptsBothSwitchesAndTurnsOnTheConfiguredLogger()
        {
            var command = new DebugCommand(null);
            Assert.True(command.ConfiguredRules.IsValid(group("-d")));
            // The switch is matched case-insensitively, while a trailing argument or an unknown
            // spelling fails.
            Assert.True(command.ConfiguredRules.IsValid(group("--DEBUG")));
            Assert.False(command.ConfiguredRules.IsValid(group("-d", "extra")));
            Assert.False(command.ConfiguredRules.IsValid(group("--dbg")));

            string file = Path.GetTempFileName();
            var bus = new MessageBus();
            var logger = new Logger(bus);
            // The logger starts disabled, so the first debug event must not reach the file.
            // Execute then turns the logger on.
            logger.SetLogLevel(Logger.ParseLogLevel(true, true, true)).Handler(new FileLogger(file)).IsEnabled(false);
            bus.Send(LogEvent.DebugEvent("antes"));

            new DebugCommand(logger).Execute(group("--debug"));
            bus.Send(LogEvent.DebugEvent("después"));

            string log = File.ReadAllText(file);
            Assert.DoesNotContain("antes", log);
            Assert.Contains("Debug - después", log);
        }

        [Fact]
        public void Sha512Command_AcceptsOnlyOneExistingFile()
        {
            // GetTempFileName creates the file, so the path exists when the rule is checked.
            string file = Path.GetTempFileName();
            CommandRules rules = new SHA512Command().ConfiguredRules;

            Assert.True(rules.IsValid(group("-sha", file)));
            Assert.True(rules.IsValid(group("--sha512", file)));
            Assert.False(rules.IsValid(group("--sha512", file + ".no")));
            // Exactly one existing path is required, so a second copy of the path or no path at
            // all fails.
            Assert.False(rules.IsValid(group("--sha512", file, file)));
            Assert.False(rules.IsValid(group("--sha512")));
        }
    }
}
