/*
 * Writes tracked events to the static Serilog logger as Information entries, with each event
 * detail attached as a named property. It overrides only the widest TrackEventAsync and inherits
 * all the other overloads from NullLoggingService, which fill in defaults and forward here.
 */
using GALREVAN.Framework.Business;
using GALREVAN.Framework.Logging.Models.Enums;
using Serilog;
using System;
using System.Threading.Tasks;

namespace GALREVAN.Framework.Logging
{
    public class LocalLoggingService : NullLoggingService, ILoggingService
    {
        public override Task TrackEventAsync(Guid applicationId, RequestUser actor, string moduleName, ActionEvent? action, string objectType, string objectId, string ipAddress, string userAgent, string userDevice, string message, DateTime creationDate, string newEntity, string oldEntity)
        {
            // The actor must be non-null, because its four properties are read with no check. The
            // application, user and module properties are attached even when their values are
            // null.
            var logger = Log.ForContext("applicationId", applicationId)
                .ForContext("userId", actor.UserId)
                .ForContext("username", actor.UserName)
                .ForContext("groupType", actor.GroupType)
                .ForContext("userType", actor.UserType)
                .ForContext("module", moduleName);

            // Each optional value below is attached only when it is non-null. The narrower
            // overloads pass string.Empty rather than null for ip, agent, device and entities, so
            // those properties still appear, with empty values.
            if (action.HasValue)
                logger = logger.ForContext("action", action.ToString());
            if (objectType != null)
                logger = logger.ForContext("objectType", objectType);
            if (objectId != null)
                logger = logger.ForContext("objectId", objectId);
            if (ipAddress != null)
                logger = logger.ForContext("ipAddress", ipAddress);
            if (userAgent != null)
                logger = logger.ForContext("userAgent", userAgent);
            if (userDevice != null)
                logger = logger.ForContext("userDevice", userDevice);
            if (newEntity != null)
                logger = logger.ForContext("newEntity", newEntity);
            if (oldEntity != null)
                logger = logger.ForContext("oldEntity", oldEntity);

            // The message goes in as the message template, so any braces inside it are parsed as
            // template placeholders.
            logger.Information(message);

            return Task.CompletedTask;
        }
    }
}
