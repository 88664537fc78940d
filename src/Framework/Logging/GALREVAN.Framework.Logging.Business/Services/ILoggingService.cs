/*
 * Declares event tracking as overloads that grow from just an application, an actor and a message
 * up to a module, an action, an object type and id, client ip, agent and device, a creation date
 * and new and old entity snapshots. The same shapes exist as blocking TrackEvent and as
 * Task-returning TrackEventAsync, with only TrackEventAsync offering the date, client and entity
 * variants.
 */
using GALREVAN.Framework.Business;
using GALREVAN.Framework.Logging.Models.Enums;
using System;
using System.Threading.Tasks;

namespace GALREVAN.Framework.Logging
{
    public interface ILoggingService
    {
        void TrackEvent(Guid applicationId, RequestUser actor, string message);
        void TrackEvent(Guid applicationId, RequestUser actor, string moduleName, string message);
        /// <summary>
        /// The action is nullable, so a caller can leave it out and still pass the object type, the
        /// id and the message after it.
        /// </summary>
        void TrackEvent(Guid applicationId, RequestUser actor, string moduleName, ActionEvent? action, string message);
        void TrackEvent(Guid applicationId, RequestUser actor, string moduleName, ActionEvent? action, string objectType, string message);
        void TrackEvent(Guid applicationId, RequestUser actor, string moduleName, ActionEvent? action, string objectType, string objectId, string message);
        Task TrackEventAsync(Guid applicationId, RequestUser actor, string message);
        Task TrackEventAsync(Guid applicationId, RequestUser actor, string moduleName, string message);
        Task TrackEventAsync(Guid applicationId, RequestUser actor, string moduleName, ActionEvent? action, string message);
        Task TrackEventAsync(Guid applicationId, RequestUser actor, string moduleName, ActionEvent? action, string objectType, string message);
        Task TrackEventAsync(Guid applicationId, RequestUser actor, string moduleName, ActionEvent? action, string objectType, string objectId, string message);
        Task TrackEventAsync(Guid applicationId, RequestUser actor, string moduleName, ActionEvent? action, string objectType, string objectId, string message, string newEntity, string oldEntity);
        Task TrackEventAsync(Guid applicationId, RequestUser actor, string moduleName, ActionEvent? action, string objectType, string objectId, string message, DateTime creationDate);
        Task TrackEventAsync(Guid applicationId, RequestUser actor, string moduleName, ActionEvent? action, string objectType, string objectId, string ipAddress, string userAgent, string userDevice, string message);
        /// <summary>
        /// The widest overload, and the only one that takes every value. In NullLoggingService each
        /// narrower overload ends up here, so a subclass that overrides just this one receives
        /// every tracked event.
        /// </summary>
        Task TrackEventAsync(Guid applicationId, RequestUser actor, string moduleName, ActionEvent? action, string objectType, string objectId, string ipAddress, string userAgent, string userDevice, string message, DateTime creationDate, string newEntity, string oldEntity);
    }
}
