/*
 * Base for asynchronous event handlers: a subclass passes its logger to the constructor, reads it
 * back through Logger, and implements HandleAsync for one event type.
 */
using Microsoft.Extensions.Logging;
using System.Threading;
using System.Threading.Tasks;

namespace GALREVAN.Framework.Messaging
{
    public abstract class BaseIntegrationEventHandler<T>
    {
        protected BaseIntegrationEventHandler(ILogger logger)
        {
            Logger = logger;
        }

        protected ILogger Logger { get; }

        public abstract Task HandleAsync(T e, CancellationToken cancellationToken = default);
    }
}
