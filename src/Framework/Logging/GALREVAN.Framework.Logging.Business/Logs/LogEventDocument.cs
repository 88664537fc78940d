/*
 * Stored form of one log event: an id, a timestamp, a Serilog level, the rendered message and its
 * template, and a free-form dictionary of extra fields.
 */
using Serilog.Events;
using System;
using System.Collections.Generic;

namespace GALREVAN.Framework.Logging.Business
{
    public class LogEventDocument
    {
        public string Id { get; set; }
        public virtual DateTimeOffset Timestamp { get; set; }
        public virtual LogEventLevel Level { get; set; }
        public virtual string Message { get; set; }
        public virtual string MessageTemplate { get; set; }
        public virtual Dictionary<string, object> Fields { get; set; }
    }
}
