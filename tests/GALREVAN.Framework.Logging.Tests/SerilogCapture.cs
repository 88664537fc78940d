/*
 * Collects Serilog events in memory for assertions. It replaces the process-wide static logger, so
 * test parallelisation is switched off for the assembly, which keeps two tests from overwriting
 * each other's capture.
 */
using Serilog;
using Serilog.Core;
using Serilog.Events;
using System;
using System.Collections.Generic;
using System.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GALREVAN.Framework.Logging.Tests
{
    // Points Serilog's static Log.Logger at a list for the length of one test.
    public class SerilogCapture : ILogEventSink, IDisposable
    {
        public SerilogCapture()
        {
            Log.Logger = new LoggerConfiguration().WriteTo.Sink(this).CreateLogger();
        }

        public List<LogEvent> Events { get; } = new List<LogEvent>();

        public void Emit(LogEvent logEvent)
        {
            Events.Add(logEvent);
        }

        public static Dictionary<string, object> Properties(LogEvent logEvent)
        {
            // The cast assumes every property is a scalar; a structured or sequence value would
            // throw InvalidCastException.
            return logEvent.Properties.ToDictionary(p => p.Key, p => ((ScalarValue)p.Value).Value);
        }

        public void Dispose()
        {
            // Resets to a logger that discards everything, not to whatever logger was set before.
            Log.Logger = Logger.None;
        }
    }
}
