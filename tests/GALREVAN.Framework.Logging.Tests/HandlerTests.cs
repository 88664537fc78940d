/*
 * Runs both event handlers, either directly or through an InProcessBus, and inspects the Serilog
 * events they write into a per-test SerilogCapture that Dispose releases. The provider comes from
 * RegisterLoggingComponents with an empty configuration and supplies the typed ILogger each
 * handler needs. The assertions pin the exact property names, casing included, and show which
 * unset fields are left off. They also show that an event with a null or empty message produces no
 * entry.
 */
using Convey.MessageBrokers;
using GALREVAN.Framework.Business;
using GALREVAN.Framework.Logging.Business;
using GALREVAN.Framework.Logging.Business.IntegrationEvents;
using GALREVAN.Framework.Logging.Business.IntegrationEvents.EventHandling;
using GALREVAN.Framework.Logging.Models.Enums;
using GALREVAN.Framework.Logging.Models.IntegrationEvents;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xunit;

namespace GALREVAN.Framework.Logging.Tests
{
    public class HandlerTests : IDisposable
    {
        /// <summary>
        /// Field initialisers run before the constructor body, so capturing is already active when
        /// the provider is built.
        /// </summary>
        private readonly SerilogCapture _capture = new SerilogCapture();
        private readonly ServiceProvider _provider;

        public HandlerTests()
        {
            var services = new ServiceCollection();
            services.RegisterLoggingComponents(new ConfigurationBuilder().Build());
            _provider = services.BuildServiceProvider();
        }

        public void Dispose()
        {
            _capture.Dispose();
        }

        private LogTrackingCreateEventHandler CreateEventHandler()
        {
            // Builds the handler by hand with the container's typed logger instead of resolving
            // the handler from the container.
            return new LogTrackingCreateEventHandler(_provider.GetRequiredService<ILogger<LogTrackingCreateEventHandler>>());
        }

        [Fact]
        public async Task LogTrackingCreateEventHandler_WritesWhatTheBusCarries()
        {
            var bus = new InProcessBus();
            var handler = CreateEventHandler();
            // The lambda adapts HandleAsync to the bus's Func<T, Task> shape, leaving its
            // cancellation token at the default.
            bus.Subscribe<LogTrackingCreateEvent>(e => handler.HandleAsync(e));
            var applicationId = Guid.NewGuid();
            var actor = new RequestUser { UserId = Guid.NewGuid(), UserName = "ana", UserType = "Staff", GroupType = "Admins" };

            await new RabbitMQBusLoggingService(bus).TrackEventAsync(applicationId, actor, "Orders", ActionEvent.Modify, "Order", "42",
                "127.0.0.1", "curl/8", "laptop", "Order changed", DateTime.UtcNow, "{}", "{\"id\":42}");

            var logEvent = Assert.Single(_capture.Events);
            var properties = SerilogCapture.Properties(logEvent);
            // The event's message is used as the template text itself.
            Assert.Equal("Order changed", logEvent.MessageTemplate.Text);
            // The publishing service generates EventId, so only its type is checked before it is
            // dropped from the comparison.
            Assert.IsType<Guid>(properties["eventId"]);
            properties.Remove("eventId");
            // This handler writes lower-case grouptype and usertype, unlike the local service's
            // groupType and userType. eventType holds the literal string the service sets, and
            // action is the enum member's name as a string.
            Assert.Equal(new Dictionary<string, object>
            {
                ["applicationId"] = applicationId, ["eventType"] = "eventType", ["userId"] = actor.UserId, ["username"] = "ana",
                ["grouptype"] = "Admins", ["usertype"] = "Staff", ["module"] = "Orders", ["action"] = "Modify", ["objectType"] = "Order",
                ["objectId"] = "42", ["ipAddress"] = "127.0.0.1", ["userAgent"] = "curl/8", ["userDevice"] = "laptop",
                ["newEntity"] = "{}", ["oldEntity"] = "{\"id\":42}"
            }, properties);
        }

        [Fact]
        public async Task LogTrackingCreateEventHandler_SkipsUnsetFieldsAndEmptyMessages()
        {
            var handler = CreateEventHandler();

            // Has a message but no action, object type or object id, so it should log without
            // those three properties.
            await handler.HandleAsync(new LogTrackingCreateEvent(Guid.NewGuid(), Guid.NewGuid(), "eventType", Guid.NewGuid(), "Orders", null, null, null, "Orders listed", DateTime.UtcNow));
            // Has an action but an empty message, and is expected to produce no entry at all.
            await handler.HandleAsync(new LogTrackingCreateEvent(Guid.NewGuid(), Guid.NewGuid(), "eventType", Guid.NewGuid(), "Orders", ActionEvent.List, null, null, "", DateTime.UtcNow));

            var logEvent = Assert.Single(_capture.Events);
            Assert.Equal("Orders listed", logEvent.MessageTemplate.Text);
            // With strict set, the keys must match exactly. Username, grouptype and usertype are
            // written even though the short constructor leaves their values null, while the null
            // action, object, client and snapshot fields are absent.
            Assert.Equivalent(new[] { "applicationId", "eventId", "eventType", "userId", "username", "grouptype", "usertype", "module" },
                logEvent.Properties.Keys, strict: true);
        }

        [Fact]
        public async Task LogTrackingCreatedIntegrationEventHandler_WritesTheEvent()
        {
            var handler = new LogTrackingCreatedIntegrationEventHandler(_provider.GetRequiredService<ILogger<LogTrackingCreatedIntegrationEventHandler>>());
            var e = new LogTrackingCreatedIntegrationEvent
            {
                ApplicationId = Guid.NewGuid(), ActorId = Guid.NewGuid(), ModuleName = "Orders", Action = ActionEvent.Read,
                ObjectType = "Order", ObjectId = "42", Message = "Order read"
            };

            // This handler is invoked through Handle, not HandleAsync.
            await handler.Handle(e);

            var logEvent = Assert.Single(_capture.Events);
            Assert.Equal("Order read", logEvent.MessageTemplate.Text);
            // Here userId is written as the Guid's string form while applicationId stays a Guid,
            // and no eventId, actor name or client properties appear.
            Assert.Equal(new Dictionary<string, object>
            {
                ["applicationId"] = e.ApplicationId, ["userId"] = e.ActorId.ToString(), ["module"] = "Orders",
                ["action"] = "Read", ["objectType"] = "Order", ["objectId"] = "42"
            }, SerilogCapture.Properties(logEvent));
        }

        [Fact]
        public async Task LogTrackingCreatedIntegrationEventHandler_SkipsUnsetFieldsAndNullMessages()
        {
            var handler = new LogTrackingCreatedIntegrationEventHandler(_provider.GetRequiredService<ILogger<LogTrackingCreatedIntegrationEventHandler>>());

            // The default ApplicationId and ActorId still appear as properties, while the unset
            // action and object fields do not.
            await handler.Handle(new LogTrackingCreatedIntegrationEvent { ModuleName = "Orders", Message = "Orders listed" });
            // Null message: expected to write nothing.
            await handler.Handle(new LogTrackingCreatedIntegrationEvent { ModuleName = "Orders", Action = ActionEvent.List });

            var logEvent = Assert.Single(_capture.Events);
            Assert.Equal("Orders listed", logEvent.MessageTemplate.Text);
            Assert.Equivalent(new[] { "applicationId", "userId", "module" }, logEvent.Properties.Keys, strict: true);
        }
    }
}
