// Stand-in for the RabbitMQ broker behind Convey's IBusPublisher: an in-process bus that hands
// each published message to every handler subscribed to its type.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Convey.MessageBrokers
{
    public class InProcessBus : IBusPublisher
    {
        private readonly Dictionary<Type, List<Delegate>> _handlers = new Dictionary<Type, List<Delegate>>();

        public void Subscribe<T>(Func<T, Task> handler) where T : class
        {
            if (!_handlers.TryGetValue(typeof(T), out var handlers))
            {
                handlers = new List<Delegate>();
                _handlers[typeof(T)] = handlers;
            }

            handlers.Add(handler);
        }

        public async Task PublishAsync<T>(T message) where T : class
        {
            if (!_handlers.TryGetValue(typeof(T), out var handlers))
            {
                return;
            }

            // Handlers run inline; their exceptions reach the publisher, unlike RabbitMQ.
            foreach (Func<T, Task> handler in handlers)
            {
                await handler(message);
            }
        }
    }
}
