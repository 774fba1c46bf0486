using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Contracts.Files
{
    /// <summary>
    ///     Сервис для вызова диалоговых окон с выбором файлов в ОС.
    /// </summary>
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public interface IFileDialogService
    {
        /// <summary>
        ///     Вызывает диалог выбора файла, который нужно открыть.
        /// </summary>
        /// <returns>
        ///     Путь к файлу или null, если файл не выбран
        /// </returns>
        string OpenFileDialog();

        /// <summary>
        ///     Вызывает диалог выбора файла, предназначенного для сохранения.
        /// </summary>
        /// <returns>
        ///     Путь к файлу или null, если файл не выбран
        /// </returns>
        string SaveAsFileDialog(string filter = null, string defaultFileName = null);
    }
}
