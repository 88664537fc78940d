/*
 * Checks what the bus-based logging services publish by subscribing a collector to an InProcessBus
 * and inspecting the single LogTrackingCreateEvent it receives. xUnit creates a new instance for
 * each test, so the constructor's subscription and _published start fresh every time. Expected
 * shapes are anonymous objects compared with Assert.Equivalent, so only the named properties are
 * checked. The event id and creation time, which the services generate, are asserted separately.
 */
using Convey.MessageBrokers;
using GALREVAN.Framework.Business;
using GALREVAN.Framework.Logging.Models.Enums;
using GALREVAN.Framework.Logging.Models.IntegrationEvents;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xunit;

namespace GALREVAN.Framework.Logging.Tests
{
    public class BusLoggingServiceTests
    {
        private readonly InProcessBus _bus = new InProcessBus();
        /// <summary>
        /// Receives every event that the constructor's subscription sees, in publish order.
        /// </summary>
        private readonly List<LogTrackingCreateEvent> _published = new List<LogTrackingCreateEvent>();
        private readonly Guid _applicationId = Guid.NewGuid();
        private readonly RequestUser _actor = new RequestUser { UserId = Guid.NewGuid(), UserName = "ana", UserType = "Staff", GroupType = "Admins" };

        public BusLoggingServiceTests()
        {
            // The handler returns a completed task, so the event is already recorded by the time
            // PublishAsync finishes.
            _bus.Subscribe<LogTrackingCreateEvent>(e =>
            {
                _published.Add(e);
                return Task.CompletedTask;
            });
        }

        /// <summary>
        /// Expected payload for the long overloads: the actor fields mirror _actor, and the IP,
        /// user agent and device match the values the tests pass in.
        /// </summary>
        private object ClientEvent(string message)
        {
            return new
            {
                ApplicationId = _applicationId, ActorId = _actor.UserId, ActorName = "ana", UserType = "Staff", GroupType = "Admins",
                ModuleName = "Orders", Action = ActionEvent.Modify, ObjectType = "Order", ObjectId = "42",
                IpAddress = "127.0.0.1", UserAgent = "curl/8", UserDevice = "laptop", Message = message
            };
        }

        [Fact]
        public async Task RabbitMQBusLoggingService_PublishesTheWholeEvent()
        {
            // Lower bound for the CreationDate that the service stamps; because the upper bound is
            // UtcNow after the call, the range check passes only for a UTC timestamp taken during
            // the call.
            var before = DateTime.UtcNow;

            await new RabbitMQBusLoggingService(_bus).TrackEventAsync(_applicationId, _actor, "Orders", ActionEvent.Modify, "Order", "42",
                "127.0.0.1", "curl/8", "laptop", "Order changed");

            var e = Assert.Single(_published);
            Assert.Equivalent(ClientEvent("Order changed"), e);
            Assert.NotEqual(Guid.Empty, e.EventId);
            Assert.InRange(e.CreationDate, before, DateTime.UtcNow);
        }

        [Fact]
        public void LoggingService_ShortOverloadPublishesActorModuleAndObject()
        {
            new LoggingService(_bus).TrackEvent(_applicationId, _actor, "Orders", ActionEvent.View, "Order", "42", "Order viewed");

            var e = Assert.Single(_published);
            // A null IpAddress confirms that this short overload leaves client details unset.
            Assert.Equivalent(new
            {
                ApplicationId = _applicationId, ActorId = _actor.UserId, ModuleName = "Orders", Action = ActionEvent.View,
                ObjectType = "Order", ObjectId = "42", Message = "Order viewed", IpAddress = (string)null
            }, e);
            Assert.NotEqual(Guid.Empty, e.EventId);
        }

        [Fact]
        public async Task LoggingService_ClientOverloadCarriesClientAndActor()
        {
            // DateTime.Now is passed as the creation time, but this test checks only the payload
            // and the two entity strings.
            await new LoggingService(_bus).TrackEventAsync(_applicationId, _actor, "Orders", ActionEvent.Modify, "Order", "42",
                "127.0.0.1", "curl/8", "laptop", "Order changed", DateTime.Now, "{}", "{\"id\":42}");

            var e = Assert.Single(_published);
            Assert.Equivalent(ClientEvent("Order changed"), e);
            // Comparing a tuple checks both snapshots in one assertion, including that they were
            // not swapped.
            Assert.Equal(("{}", "{\"id\":42}"), (e.NewEntity, e.OldEntity));
        }

        [Fact]
        public void SyncTrackEvent_WaitsForThePublishAndRaisesItsFailure()
        {
            var failingBus = new InProcessBus();
            // Invoking this handler throws inside PublishAsync, so the publish task faults with
            // this exception.
            failingBus.Subscribe<LogTrackingCreateEvent>(e => throw new InvalidOperationException("bus down"));

            // Assert.Throws demands exactly InvalidOperationException, so the synchronous
            // overloads must let the bus's exception out unwrapped, not inside an
            // AggregateException.
            Assert.Throws<InvalidOperationException>(() => new LoggingService(failingBus).TrackEvent(_applicationId, _actor, "Orders", "Orders listed"));
            Assert.Throws<InvalidOperationException>(() => new RabbitMQBusLoggingService(failingBus).TrackEvent(_applicationId, _actor, "Orders", "Orders listed"));
        }
    }
}
