/*
 * Registers logging with dependency injection: Microsoft logging is routed through Serilog, and
 * ILoggingService resolves to one shared LocalLoggingService.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Serilog;

namespace GALREVAN.Framework.Logging.Business
{
    public static class ServiceConfigurationExtensions
    {
        public static IServiceCollection RegisterLoggingComponents(this IServiceCollection services, IConfiguration configuration)
        {
            //configure logger
            services.AddLogging(loggingBuilder =>
            {
                // Removing the default providers leaves Serilog as the only output. Passing
                // dispose: true disposes the Serilog logger when the logging provider is disposed.
                loggingBuilder.ClearProviders();
                loggingBuilder.AddSerilog(dispose: true);
            });

            services.AddSingleton<ILoggingService, LocalLoggingService>();

            return services;
        }
    }
}
