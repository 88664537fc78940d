/*
 * Checks the ILoggingService that RegisterLoggingComponents registers by capturing the Serilog
 * events it writes. It also checks that NullLoggingService writes none. Each test resolves the
 * service from a fresh container and captures into its own SerilogCapture, which Dispose resets.
 */
using GALREVAN.Framework.Business;
using GALREVAN.Framework.Logging.Business;
using GALREVAN.Framework.Logging.Models.Enums;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xunit;

namespace GALREVAN.Framework.Logging.Tests
{
    public class LocalLoggingServiceTests : IDisposable
    {
        private readonly SerilogCapture _capture = new SerilogCapture();
        private readonly Guid _applicationId = Guid.NewGuid();
        private readonly RequestUser _actor = new RequestUser { UserId = Guid.NewGuid(), UserName = "ana", UserType = "Staff", GroupType = "Admins" };
        private readonly ILoggingService _service;

        public LocalLoggingServiceTests()
        {
            var services = new ServiceCollection();
            services.RegisterLoggingComponents(new ConfigurationBuilder().Build());
            // Resolved through the interface, so the test covers whichever implementation the
            // registration chooses.
            _service = services.BuildServiceProvider().GetRequiredService<ILoggingService>();
        }

        public void Dispose()
        {
            _capture.Dispose();
        }

        [Fact]
        public async Task TrackEventAsync_WritesOneSerilogEventWithItsContext()
        {
            await _service.TrackEventAsync(_applicationId, _actor, "Orders", ActionEvent.Delete, "Order", "42",
                "127.0.0.1", "curl/8", "laptop", "Order deleted", DateTime.UtcNow, "{}", "{\"id\":42}");

            var logEvent = Assert.Single(_capture.Events);
            Assert.Equal("Order deleted", logEvent.MessageTemplate.Text);
            // Unlike the bus handler, this path writes groupType and userType in camel case and
            // adds no eventId or eventType; action is the enum member's name.
            Assert.Equal(new Dictionary<string, object>
            {
                ["applicationId"] = _applicationId, ["userId"] = _actor.UserId, ["username"] = "ana", ["groupType"] = "Admins",
                ["userType"] = "Staff", ["module"] = "Orders", ["action"] = "Delete", ["objectType"] = "Order", ["objectId"] = "42",
                ["ipAddress"] = "127.0.0.1", ["userAgent"] = "curl/8", ["userDevice"] = "laptop", ["newEntity"] = "{}", ["oldEntity"] = "{\"id\":42}"
            }, SerilogCapture.Properties(logEvent));
        }

        [Fact]
        public void ShortOverload_ReachesTheFullOneWithoutActionOrObject()
        {
            // Four-argument overload: application, actor, module and message only.
            _service.TrackEvent(_applicationId, _actor, "Orders", "Orders listed");

            var logEvent = Assert.Single(_capture.Events);
            var properties = SerilogCapture.Properties(logEvent);
            Assert.Equal("Orders listed", logEvent.MessageTemplate.Text);
            Assert.Equal("Orders", properties["module"]);
            Assert.Equal("ana", properties["username"]);
            // The missing action and object fields are omitted rather than written with null
            // values.
            Assert.DoesNotContain("action", properties.Keys);
            Assert.DoesNotContain("objectType", properties.Keys);
            Assert.DoesNotContain("objectId", properties.Keys);
        }

        [Fact]
        public async Task NullLoggingService_WritesNothing()
        {
            // The capture stays empty, so this implementation emits no Serilog event even for a
            // call the registered service would log.
            await new NullLoggingService().TrackEventAsync(_applicationId, _actor, "Orders", ActionEvent.View, "Order", "42", "Order viewed");

            Assert.Empty(_capture.Events);
        }
    }
}
