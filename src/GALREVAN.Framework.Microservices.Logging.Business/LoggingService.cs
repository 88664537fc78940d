using Convey.MessageBrokers;
using GALREVAN.Framework.ApiUtils.Authentication;
using GALREVAN.Framework.Logging.Models.Enums;
using GALREVAN.Framework.Logging.Models.IntegrationEvents;
using System;
using System.Threading.Tasks;

namespace GALREVAN.Framework.Logging
{
    public class LoggingService : ILoggingService
    {
        private readonly IBusPublisher _publisher;

        public LoggingService(IBusPublisher publisher)
        {
            _publisher = publisher;
        }

        #region Sync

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
            TrackEventAsync(applicationId, actor, moduleName, action, objectType, objectId, message).ConfigureAwait(false).GetAwaiter();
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
            await _publisher.PublishAsync(new LogTrackingCreateEvent(applicationId, Guid.NewGuid(),  "eventType", actor.UserId, moduleName, action, objectType, objectId, message, DateTime.Now));
        }

        public virtual async Task TrackEventAsync(Guid applicationId, RequestUser actor, string moduleName, ActionEvent? action, string objectType, string objectId, string message, DateTime creationDate)
        {
            await _publisher.PublishAsync(new LogTrackingCreateEvent(applicationId, Guid.NewGuid(), "eventType", actor.UserId, moduleName, action, objectType, objectId, message, creationDate));
        }
        #endregion
    }

}
