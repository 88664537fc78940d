// Stand-in for Convey.MessageBrokers' IBusPublisher, with only the member this library calls.
using System.Threading.Tasks;

namespace Convey.MessageBrokers
{
    public interface IBusPublisher
    {
        Task PublishAsync<T>(T message) where T : class;
    }
}
