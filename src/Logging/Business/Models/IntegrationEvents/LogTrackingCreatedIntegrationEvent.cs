/*
 * Settable event with fewer fields than LogTrackingCreateEvent: it has no event id, actor name or
 * types, client data, timestamp or entity snapshots, and its Action is nullable.
 */
using GALREVAN.Framework.Logging.Models.Enums;
using System;

namespace GALREVAN.Framework.Logging.Models.IntegrationEvents
{
    public class LogTrackingCreatedIntegrationEvent
    {
        public Guid ApplicationId { get; set; }
        public Guid ActorId { get; set; }
        public string ModuleName { get; set; }
        public ActionEvent? Action { get; set; }
        public string ObjectType { get; set; }
        public string ObjectId { get; set; }
        public string Message { get; set; }
    }
}
