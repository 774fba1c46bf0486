namespace BusinessFramework.Client.Contracts.Services
{
    using VelveLia.Extensions.DependencyInjection;

    /// <summary>
    /// Singleton: one shared instance for the whole container, unlike the scoped services beside
    /// it.
    /// </summary>
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencySingleton)]
    public interface IShellService
    {
        /// <summary>
        /// Создаёт shortcut.
        /// </summary>
        /// <param name="description">Название shortcut.</param>
        /// <param name="targetFolder">Путь к исполнительному файлу.</param>
        void CreateShortcut(string description, string targetFolder);
    }
}
