/*
 * Consumes LogTrackingCreateEvent messages and writes each one as a single Serilog information
 * entry, with the event's identity, actor and module data attached as context properties. Events
 * whose message is null or empty are dropped without logging. Entries go through Serilog's static
 * Log rather than the injected logger, which is only null-checked and passed to the base handler.
 */
using Microsoft.Extensions.Logging;
using Serilog;
using System;
using System.Threading;
using System.Threading.Tasks;
using GALREVAN.Framework.Messaging;
using GALREVAN.Framework.Logging.Models.IntegrationEvents;

namespace GALREVAN.Framework.Logging.Business.IntegrationEvents
{
    public class LogTrackingCreateEventHandler : BaseIntegrationEventHandler<LogTrackingCreateEvent>
    {
        private readonly ILogger<LogTrackingCreateEventHandler> _logger;

        public LogTrackingCreateEventHandler(ILogger<LogTrackingCreateEventHandler> logger) : base(logger)
        {
            _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        }

        public override Task HandleAsync(LogTrackingCreateEvent e, CancellationToken cancellationToken = default)
        {
            if (string.IsNullOrEmpty(e.Message))
            {
                return Task.CompletedTask;
            }

            // Each ForContext call returns a new logger carrying one more property. These eight
            // properties are attached even when their values are null.
            var logger = Log.ForContext("applicationId", e.ApplicationId)
                        .ForContext("eventId", e.EventId)
                        .ForContext("eventType", e.EventType)
                        .ForContext("userId", e.ActorId)
                        .ForContext("username", e.ActorName)
                        .ForContext("grouptype", e.GroupType)
                        .ForContext("usertype", e.UserType)
                        .ForContext("module", e.ModuleName);

            // Action is nullable, so HasValue guards it, and the property stores the enum's name
            // as text.
            if (e.Action.HasValue)
            {
                logger = logger.ForContext("action", e.Action.ToString());
            }

            // Optional fields are attached only when non-null, so a missing value adds no property
            // at all rather than a null one.
            if (e.ObjectType != null)
            {
                logger = logger.ForContext("objectType", e.ObjectType);
            }

            if (e.ObjectId != null)
            {
                logger = logger.ForContext("objectId", e.ObjectId);
            }

            if (e.IpAddress != null)
            {
                logger = logger.ForContext("ipAddress", e.IpAddress);
            }

            if (e.UserAgent != null)
            {
                logger = logger.ForContext("userAgent", e.UserAgent);
            }

            if (e.UserDevice != null)
            {
                logger = logger.ForContext("userDevice", e.UserDevice);
            }

            if (e.NewEntity != null)
            {
                logger = logger.ForContext("newEntity", e.NewEntity);
            }

            if (e.OldEntity != null)
            {
                logger = logger.ForContext("oldEntity", e.OldEntity);
            }

            if (e.Message != null)
            {
                // The message is passed as a Serilog message template, so any braces in its text
                // are read as property placeholders.
                logger.Information(e.Message);
            }

            return Task.CompletedTask;
        }
    }
}
