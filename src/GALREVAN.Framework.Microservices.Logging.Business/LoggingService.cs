/*
 * Turns tracking calls into LogTrackingCreateEvent messages and publishes them through an
 * IBusPublisher instead of writing logs itself. The shorter overloads fill missing fields with
 * null and pass down to one of three publishing methods: the seven-argument one stamps
 * DateTime.Now, the next takes an explicit creation date, and the thirteen-argument one also
 * carries actor details, client information and entity snapshots. The synchronous overloads block
 * on the seven-argument async path. Every event gets a fresh Guid and the literal "eventType", and
 * actor must not be null because its UserId is always read.
 */
using Convey.MessageBrokers;
using GALREVAN.Framework.Business;
using GALREVAN.Framework.Logging.Models.Enums;
using GALREVAN.Framework.Logging.Models.IntegrationEvents;
using System;
using System.Threading.Tasks;

namespace GALREVAN.Framework.Logging
{
    public class LoggingService : ILoggingService
    {
        /// <summary>
        /// The only state. It is shared by every overload, so calls keep no data between them.
        /// </summary>
        private readonly IBusPublisher _publisher;

        public LoggingService(IBusPublisher publisher)
        {
            _publisher = publisher;
        }

        #region Sync

        /// <summary>
        /// Each synchronous overload passes null for the fields it lacks, so all of them end up at
        /// the seven-argument TrackEvent.
        /// </summary>
        public virtual void TrackEvent(Guid applicationId, RequestUser actor, string message)
        {
            TrackEvent(applicationId, actor, null, null, null, null, message);
        }

        public virtual void TrackEvent(Guid applicationId, RequestUser actor, string moduleName, string message)
        {
            TrackEvent(applicationId, actor, moduleName, null, null, null, message);
        }

        public virtual void TrackEvent(Guid applicationId, RequestUser actor, string moduleName, ActionEvent? action, string message)
        {
            TrackEvent(applicationId, actor, moduleName, action, null, null, message);
        }

        public virtual void TrackEvent(Guid applicationId, RequestUser actor, string moduleName, ActionEvent? action, string objectType, string message)
        {
            TrackEvent(applicationId, actor, moduleName, action, objectType, null, message);
        }

        public virtual void TrackEvent(Guid applicationId, RequestUser actor, string moduleName, ActionEvent? action, string objectType, string objectId, string message)
        {
            // Blocks the calling thread until publishing finishes. GetResult rethrows a publish
            // failure as the original exception rather than wrapping it in an AggregateException.
            TrackEventAsync(applicationId, actor, moduleName, action, objectType, objectId, message).ConfigureAwait(false).GetAwaiter().GetResult();
        }

        #endregion

        #region Async

        public virtual Task TrackEventAsync(Guid applicationId, RequestUser actor, string message)
        {
            return TrackEventAsync(applicationId, actor, null, null, null, null, message);
        }

        public virtual Task TrackEventAsync(Guid applicationId, RequestUser actor, string moduleName, string message)
        {
            return TrackEventAsync(applicationId, actor, moduleName, null, null, null, message);
        }

        public virtual Task TrackEventAsync(Guid applicationId, RequestUser actor, string moduleName, ActionEvent? action, string message)
        {
            return TrackEventAsync(applicationId, actor, moduleName, action, null, null, message);
        }

        public virtual Task TrackEventAsync(Guid applicationId, RequestUser actor, string moduleName, ActionEvent? action, string objectType, string message)
        {
            return TrackEventAsync(applicationId, actor, moduleName, action, objectType, null, message);
        }

        public virtual async Task TrackEventAsync(Guid applicationId, RequestUser actor, string moduleName, ActionEvent? action, string objectType, string objectId, string message)
        {
            // Uses the shorter event constructor, so the actor's name, user type and group type,
            // the IP address, user agent, device and entity snapshots are not sent. The timestamp
            // is local time.
            await _publisher.PublishAsync(new LogTrackingCreateEvent(applicationId, Guid.NewGuid(),  "eventType", actor.UserId, moduleName, action, objectType, objectId, message, DateTime.Now));
        }

        public virtual async Task TrackEventAsync(Guid applicationId, RequestUser actor, string moduleName, ActionEvent? action, string objectType, string objectId, string message, DateTime creationDate)
        {
            // Same as the overload above, except that the caller's creationDate replaces
            // DateTime.Now.
            await _publisher.PublishAsync(new LogTrackingCreateEvent(applicationId, Guid.NewGuid(), "eventType", actor.UserId, moduleName, action, objectType, objectId, message, creationDate));
        }

        /// <summary>
        /// Sends entity snapshots without client information: ipAddress, userAgent and userDevice
        /// go to the full overload as null, and the time is DateTime.Now.
        /// </summary>
        public virtual Task TrackEventAsync(Guid applicationId, RequestUser actor, string moduleName, ActionEvent? action, string objectType, string objectId, string message, string newEntity, string oldEntity)
        {
            return TrackEventAsync(applicationId, actor, moduleName, action, objectType, objectId, null, null, null, message, DateTime.Now, newEntity, oldEntity);
        }

        /// <summary>
        /// The reverse of the overload above: it sends client information, with newEntity and
        /// oldEntity passed as null.
        /// </summary>
        public virtual Task TrackEventAsync(Guid applicationId, RequestUser actor, string moduleName, ActionEvent? action, string objectType, string objectId, string ipAddress, string userAgent, string userDevice, string message)
        {
            return TrackEventAsync(applicationId, actor, moduleName, action, objectType, objectId, ipAddress, userAgent, userDevice, message, DateTime.Now, null, null);
        }

        public virtual async Task TrackEventAsync(Guid applicationId, RequestUser actor, string moduleName, ActionEvent? action, string objectType, string objectId, string ipAddress, string userAgent, string userDevice, string message, DateTime creationDate, string newEntity, string oldEntity)
        {
            // The only publishing path that copies UserName, UserType and GroupType from actor
            // into the event.
            await _publisher.PublishAsync(new LogTrackingCreateEvent(applicationId, Guid.NewGuid(), "eventType", actor.UserId, actor.UserName, actor.UserType, actor.GroupType, moduleName, action, objectType, objectId, ipAddress, userAgent, userDevice, message, creationDate, newEntity, oldEntity));
        }
        #endregion
    }

}
