/*
 * Handler contract with a single Handle method per event type, returning a task.
 */
using System.Threading.Tasks;

namespace GALREVAN.Framework.Messaging
{
    public interface IIntegrationEventHandler<T>
    {
        Task Handle(T e);
    }
}
