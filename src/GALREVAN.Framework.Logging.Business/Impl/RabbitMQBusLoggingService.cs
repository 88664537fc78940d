/*
 * Turns a tracking call into a LogTrackingCreateEvent and publishes it on the message bus, so the
 * record is written by whichever consumer handles that event rather than here. Only
 * TrackEventAsync is overridden, and the other members come from LocalLoggingService.
 */
using System;
using System.Threading.Tasks;
using Convey.MessageBrokers;
using GALREVAN.Framework.Business;
using GALREVAN.Framework.Logging.Models.Enums;
using GALREVAN.Framework.Logging.Models.IntegrationEvents;

namespace GALREVAN.Framework.Logging
{
    public class RabbitMQBusLoggingService : LocalLoggingService, ILoggingService {
        private readonly IBusPublisher _publisher;

        public RabbitMQBusLoggingService(IBusPublisher publisher)
        {
            _publisher = publisher;
        }

        /// <summary>
        /// actor must be non-null because four of its identity fields are read. A fresh Guid
        /// becomes the event id, and every other argument is copied into the event in the same
        /// order.
        /// </summary>
        public override async Task TrackEventAsync(Guid applicationId, RequestUser actor, string moduleName,
            ActionEvent? action, string objectType, string objectId,
            string ipAddress, string userAgent, string userDevice, string message, DateTime creationDate, string newEntity, string oldEntity)
        {
            LogTrackingCreateEvent logTrackingEvent = new LogTrackingCreateEvent(
                applicationId,
                Guid.NewGuid(), eventType: "eventType",
                actor.UserId, 
                actor.UserName, 
                actor.UserType, 
                actor.GroupType, 
                moduleName,
                action,
                objectType,
                objectId,
                ipAddress,
                userAgent,
                userDevice,
                message,
                creationDate,
                newEntity,
                oldEntity);

            await _publisher.PublishAsync(logTrackingEvent);
        }
    }
}
