/*
 * Tracks the same kind of event in two ways: once through the ILoggingService that
 * RegisterLoggingComponents puts in the container, and once by publishing a LogTrackingCreateEvent
 * on an InProcessBus whose subscriber passes it to LogTrackingCreateEventHandler. Serilog's static
 * Log.Logger is set first, so output from both paths reaches the console, and it is flushed at the
 * end.
 */
using Convey.MessageBrokers;
using GALREVAN.Framework.Business;
using GALREVAN.Framework.Logging.Business;
using GALREVAN.Framework.Logging.Business.IntegrationEvents;
using GALREVAN.Framework.Logging.Models.Enums;
using GALREVAN.Framework.Logging.Models.IntegrationEvents;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Serilog;
using System;
using System.Threading.Tasks;

namespace GALREVAN.Framework.Logging.Example
{
    public static class Program
    {
        public static async Task Main()
        {
            // The {Properties} token prints every property that the message itself does not use,
            // so the context fields that the services attach appear on each console line.
            Log.Logger = new LoggerConfiguration()
                .WriteTo.Console(outputTemplate: "[{Level:u3}] {Message:lj} {Properties}{NewLine}")
                .CreateLogger();

            var services = new ServiceCollection();
            services.RegisterLoggingComponents(new ConfigurationBuilder().Build());
            var provider = services.BuildServiceProvider();

            var applicationId = Guid.NewGuid();
            var actor = new RequestUser { UserId = Guid.NewGuid(), UserName = "ana", UserType = "Staff", GroupType = "Admins" };

            // Local tracking: the registered LocalLoggingService writes straight to Serilog.
            var loggingService = provider.GetRequiredService<ILoggingService>();
            await loggingService.TrackEventAsync(applicationId, actor, "Orders", ActionEvent.Modify, "Order", "42", "Order 42 changed locally");

            // Tracking over the bus: the logging service's handler writes what arrives.
            var bus = new InProcessBus();
            var handler = new LogTrackingCreateEventHandler(provider.GetRequiredService<ILogger<LogTrackingCreateEventHandler>>());
            // Subscribing has to happen before the publish, because InProcessBus.PublishAsync
            // returns without doing anything when no handler is registered for the type.
            bus.Subscribe<LogTrackingCreateEvent>(e => handler.HandleAsync(e));
            await new RabbitMQBusLoggingService(bus).TrackEventAsync(applicationId, actor, "Orders", ActionEvent.Delete, "Order", "42",
                "127.0.0.1", "curl/8", "laptop", "Order 42 deleted over the bus");

            // Flushes buffered console output before the process exits.
            Log.CloseAndFlush();
        }
    }
}
