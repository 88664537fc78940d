/*
 * Gives ILoggingService a do-nothing base in which every overload forwards to the next wider one,
 * ending in the widest TrackEventAsync, which just returns a completed task. For example,
 * TrackEvent(app, actor, "Orders", msg) runs as the 7-argument TrackEvent, then the 7-argument
 * TrackEventAsync (which adds DateTime.UtcNow), then the dated overload (which adds empty
 * strings), and finally the 13-argument overload. Because all methods are virtual, a subclass can
 * override that last method alone and still receive calls made through every overload.
 */
using GALREVAN.Framework.Business;
using GALREVAN.Framework.Logging.Models.Enums;
using System;
using System.Threading.Tasks;

namespace GALREVAN.Framework.Logging
{
    public class NullLoggingService : ILoggingService
    {
        #region Logged

        /// <summary>
        /// Absent arguments are passed as null, and forwarding always moves to a wider overload, so
        /// the chain cannot loop.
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
            // Blocks the caller until the async chain completes. GetResult rethrows a failure as
            // its own exception, not wrapped in an AggregateException.
            TrackEventAsync(applicationId, actor, moduleName, action, objectType, objectId, message).ConfigureAwait(false).GetAwaiter().GetResult();
        }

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

        public virtual Task TrackEventAsync(Guid applicationId, RequestUser actor, string moduleName, ActionEvent? action, string objectType, string objectId, string message)
        {
            // The timestamp is taken here in UTC, at the moment of the call, not when the event is
            // written.
            return TrackEventAsync(applicationId, actor, moduleName, action, objectType, objectId, message, DateTime.UtcNow);
        }

        public virtual Task TrackEventAsync(Guid applicationId, RequestUser actor, string moduleName, ActionEvent? action, string objectType, string objectId, string message, DateTime creationDate)
        {
            // Module, action and object arguments stay null if the caller left them out. The
            // client and entity slots become string.Empty instead.
            return TrackEventAsync(applicationId, actor, moduleName, action, objectType, objectId, string.Empty, string.Empty, string.Empty, message, creationDate, string.Empty, string.Empty);
        }

        public virtual Task TrackEventAsync(Guid applicationId, RequestUser actor, string moduleName, ActionEvent? action, string objectType, string objectId, string ipAddress, string userAgent, string userDevice, string message)
        {
            // Unlike the overload above, this one keeps the caller's client details and fills only
            // the date and the entity snapshots.
            return TrackEventAsync(applicationId, actor, moduleName, action, objectType, objectId, ipAddress, userAgent, userDevice, message, DateTime.UtcNow, string.Empty, string.Empty);
        }

        public virtual Task TrackEventAsync(Guid applicationId, RequestUser actor, string moduleName, ActionEvent? action, string objectType, string objectId, string message, string newEntity, string oldEntity)
        {
            return TrackEventAsync(applicationId, actor, moduleName, action, objectType, objectId, string.Empty, string.Empty, string.Empty, message, DateTime.UtcNow, newEntity, oldEntity);
        }

        /// <summary>
        /// The chain ends here. This base writes nothing, so every overload above is a no-op unless
        /// this method is overridden.
        /// </summary>
        public virtual Task TrackEventAsync(Guid applicationId, RequestUser actor, string moduleName, ActionEvent? action, string objectType, string objectId, string ipAddress, string userAgent, string userDevice, string message, DateTime creationDate, string newEntity, string oldEntity)
        {
            return Task.CompletedTask;
        }

        #endregion
    }
}
