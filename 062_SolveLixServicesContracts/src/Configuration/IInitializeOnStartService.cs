namespace SolveLix.Services.Contracts.Configuration
{
    /// <summary>
    /// A service initialized once at application start; ConfigurationIndex gives the order.
    /// </summary>
    public interface IInitializeOnStartService
    {
        int ConfigurationIndex { get; }

        void Initialize();
    }
}
