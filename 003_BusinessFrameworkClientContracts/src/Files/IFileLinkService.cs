using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Contracts.Files
{
    /// <summary>
    ///     Сервис предоставляющий операции над файлами, доступными по ссылкам.
    /// </summary>
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public interface IFileLinkService
    {
        /// <summary>
        ///     Скачиает в директорию загрузок.
        /// </summary>
        /// <param name="link">Ссылка на файл,</param>
        /// <returns>
        ///     True - успешно, false - нет.
        /// </returns>
        bool Download(FileLink link);

        /// <summary>
        ///     Выполняет предварительный просмотр файла во вьюере ОС.
        /// </summary>
        /// <param name="link">Ссылка на файл.</param>
        void Preview(FileLink link);

        /// <summary>
        ///     Выполняет скачивание файла во временную директорию И предлагает сохранить файл.
        /// </summary>
        /// <param name="link">Ссылка на файл.</param>
        /// <returns>
        ///     Путь к файлу.
        /// </returns>
        string SaveAs(FileLink link);
    }
}
