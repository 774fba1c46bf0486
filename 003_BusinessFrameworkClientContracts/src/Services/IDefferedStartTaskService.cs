using BusinessFramework.Utils.Tasks;

namespace BusinessFramework.Client.Contracts.Services
{
    /// <summary>
    /// Сервис для отложенного запуска задач (идеологи, истории, важные сообщения, и другая информация, не влияющая на работоспособность клиента)
    /// </summary>
    public interface IDefferedStartTaskService
    {
        /// <summary>
        /// The task is started late, for work the client does not need in order to run.
        /// </summary>
        DeferredTask DefferedTask { get; }
    }
}
