/*
 * Immutable record of one tracked action: the application and module, the actor, the action taken
 * on an object, the client it came from, a message, a creation time and optional new and old
 * entity snapshots. Properties have only getters, so every value comes in through a constructor
 * and a handler reads exactly what the publisher built. HandlerTests shows that the handler leaves
 * null action and object fields off its log entry.
 */
using GALREVAN.Framework.Logging.Models.Enums;
using System;

namespace GALREVAN.Framework.Logging.Models.IntegrationEvents
{
    public class LogTrackingCreateEvent
    {
        /// <summary>
        /// Short form for events without client details or snapshots: actor name, user type, group
        /// type, IP address, user agent, device, new entity and old entity all become null.
        /// </summary>
        public LogTrackingCreateEvent(Guid applicationId, Guid eventId, string eventType, Guid actorId, string moduleName,
            ActionEvent? action, string objectType, string objectId, string message, DateTime creationDate)
            : this(applicationId, eventId, eventType, actorId, null, null, null, moduleName, action, objectType, objectId,
                null, null, null, message, creationDate, null, null)
        {
        }

        public LogTrackingCreateEvent(Guid applicationId, Guid eventId, string eventType, Guid actorId, string actorName,
            string userType, string groupType, string moduleName, ActionEvent? action, string objectType, string objectId,
            string ipAddress, string userAgent, string userDevice, string message, DateTime creationDate, string newEntity, string oldEntity)
        {
            ApplicationId = applicationId;
            EventId = eventId;
            EventType = eventType;
            ActorId = actorId;
            ActorName = actorName;
            UserType = userType;
            GroupType = groupType;
            ModuleName = moduleName;
            // Nullable, so an event can carry no action at all.
            Action = action;
            ObjectType = objectType;
            ObjectId = objectId;
            IpAddress = ipAddress;
            UserAgent = userAgent;
            UserDevice = userDevice;
            Message = message;
            CreationDate = creationDate;
            NewEntity = newEntity;
            OldEntity = oldEntity;
        }

        public Guid ApplicationId { get; }
        public Guid EventId { get; }
        public string EventType { get; }
        public Guid ActorId { get; }
        public string ActorName { get; }
        public string UserType { get; }
        public string GroupType { get; }
        public string ModuleName { get; }
        public ActionEvent? Action { get; }
        public string ObjectType { get; }
        public string ObjectId { get; }
        public string IpAddress { get; }
        public string UserAgent { get; }
        public string UserDevice { get; }
        public string Message { get; }
        public DateTime CreationDate { get; }
        public string NewEntity { get; }
        public string OldEntity { get; }
    }
}
