/*
 * Writes each received tracking event as one Serilog information entry, attaching the event's
 * identifiers as structured properties.
 */
namespace GALREVAN.Framework.Logging.Business.IntegrationEvents.EventHandling;

using Microsoft.Extensions.Logging;

using Models.IntegrationEvents;

using Serilog;

using System;
using System.Threading.Tasks;

using Framework.Messaging;

public class LogTrackingCreatedIntegrationEventHandler : IIntegrationEventHandler<LogTrackingCreatedIntegrationEvent>
{
  private readonly ILogger<LogTrackingCreatedIntegrationEventHandler> _logger;

  public LogTrackingCreatedIntegrationEventHandler(
    ILogger<LogTrackingCreatedIntegrationEventHandler> logger)
  {
    _logger = logger ?? throw new ArgumentNullException(nameof(logger));
  }

  public Task Handle(LogTrackingCreatedIntegrationEvent e)
  {
    // ForContext returns a new enriched logger and leaves the old one unchanged, so each optional
    // property below must reassign the variable.
    Serilog.ILogger logger = Log.ForContext("applicationId", e.ApplicationId)
      .ForContext("userId", e.ActorId.ToString())
      .ForContext("module", e.ModuleName);

    if (e.Action.HasValue)
    {
      logger = logger.ForContext("action", e.Action.ToString());
    }

    if (e.ObjectType != null)
    {
      logger = logger.ForContext("objectType", e.ObjectType);
    }

    if (e.ObjectId != null)
    {
      logger = logger.ForContext("objectId", e.ObjectId);
    }

    // Events without a message produce no entry at all. The text is passed as a message template,
    // so any braces in it are read as placeholders.
    if (e.Message != null)
    {
      logger.Information(e.Message);
    }

    return Task.CompletedTask;
  }
}
