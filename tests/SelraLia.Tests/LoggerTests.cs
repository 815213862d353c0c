/*
 * Checks that Logger turns messages sent on a MessageBus into calls on its ILogHandler, filtered
 * by level and gated both by IsEnabled and by having a handler, and that FileLogger truncates only
 * once when Reset is set. RecordingHandler turns each call into a prefixed string so the tests can
 * compare the exact sequence.
 */
using System;
using System.Collections.Generic;
using System.IO;
using SelraLia.Common.Log;
using SelraLia.Core.Common;
using SelraLia.Core.Messages;
using Xunit;

namespace SelraLia.Tests
{
    public class LoggerTests
    {
        private class RecordingHandler : ILogHandler
        {
            public List<string> Lines { get; } = new List<string>();
            public void WriteInfo(string message) => Lines.Add("info " + message);
            public void WriteDebug(string message) => Lines.Add("debug " + message);
            public void WriteError(string message) => Lines.Add("error " + message);
            public void WriteException(Exception exception) => Lines.Add("exception " + exception.Message);
        }

        /// <summary>
        /// Sends one event of each level, in the order info, debug, error.
        /// </summary>
        private static void sendAll(IMessageBus bus)
        {
            bus.Send(new LogEvent(LogEventType.Information, "i"));
            bus.Send(LogEvent.DebugEvent("d"));
            bus.Send(LogEvent.ErrorEvent("e"));
        }

        [Fact]
        public void Logger_WritesOnlyTheLevelsThatAreSet()
        {
            var bus = new MessageBus();
            var handler = new RecordingHandler();
            // With these flags the debug event is dropped while info and error pass; the
            // unhandled-exception message is expected to reach WriteError with its Description,
            // not WriteException.
            new Logger(bus).SetLogLevel(Logger.ParseLogLevel(true, false, true)).Handler(handler).IsEnabled(true);

            sendAll(bus);
            bus.Send(new UnhandledExceptionMessage { Description = "fallo" });

            Assert.Equal(new[] { "info i", "error e", "error fallo" }, handler.Lines);
        }

        [Fact]
        public void Logger_DisabledOrWithoutHandler_WritesNothing()
        {
            var bus = new MessageBus();
            var handler = new RecordingHandler();
            ILogger disabled = new Logger(bus).SetLogLevel(Logger.ParseLogLevel(true, true, true)).Handler(handler);
            // This second logger on the same bus is enabled but has no handler, so it must write
            // nothing and not fail; the first has a handler but stays disabled until it is enabled
            // below.
            new Logger(bus).SetLogLevel(Logger.ParseLogLevel(true, true, true)).IsEnabled(true);

            sendAll(bus);
            Assert.Empty(handler.Lines);

            disabled.IsEnabled(true);
            sendAll(bus);
            Assert.Equal(3, handler.Lines.Count);
        }

        [Fact]
        public void FileLogger_ResetTruncatesOnlyTheFirstWrite()
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, "anterior" + Environment.NewLine);

            // Reset clears the earlier content on the first write only, so the second write
            // appends; a new FileLogger without Reset then appends a third line.
            var logger = new FileLogger(file) { Reset = true };
            logger.WriteInfo("uno");
            logger.WriteError("dos");

            string[] lines = File.ReadAllLines(file);
            Assert.Equal(2, lines.Length);
            Assert.EndsWith("Info - uno", lines[0]);
            Assert.EndsWith("Error - dos", lines[1]);

            new FileLogger(file).WriteDebug("tres");
            Assert.Equal(3, File.ReadAllLines(file).Length);
        }
    }
}
