using System.Net.Http;
using BusinessFramework.Contracts;

namespace BusinessFramework.Client.Contracts.Connection
{
    /// <summary>
    ///     Данные для взаимодействия с информационной базой.
    /// </summary>
    public interface ISession
    {
        /// <summary>
        ///     Данные о сервере.
        /// </summary>
        ServerMetadata ServerMetadata { get; }

        /// <summary>
        ///     Корневой URI сервера.
        /// </summary>
        string RootUri { get; }

        /// <summary>
        ///     URI для обращения к серверу через Web API.
        /// </summary>
        string ApiUri { get; }

        /// <summary>
        ///     Проверяет, была ли выполнена аутентификация.
        /// </summary>
        bool IsAuthenticated { get; }

        /// <summary>
        ///     Возвращает экземпляр HttpClient, аутентифицированный на сервере.
        /// </summary>
        HttpClient AuthenticatedClient { get; }

        /// <summary>
        ///     Возвращает экземпляр IODataReader, аутентифицированный на сервере.
        /// </summary>
        IODataReader AuthenticatedODataReader { get; }

        /// <summary>
        ///     Возвращает логин текущего подключения, если CredentialsKind = ClientAccount;
        ///     иначе - null.
        /// </summary>
        string LoginName { get; }

        /// <summary>
        ///     Выполняет подключение к базе с логином и паролем.
        /// </summary>
        /// <param name="loginName">Логин.</param>
        /// <param name="password">Пароль.</param>
        /// <param name="errorMessage">Сообщение об ошибке.</param>
        /// <returns>true, если подключение успешно. Иначе - false.</returns>
        bool Authenticate(string loginName, string password, out string errorMessage);

        /// <summary>
        ///     Пытается получить URL дашборда.
        /// </summary>
        /// <param name="dashboardUrl">URL дашборда.</param>
        /// <returns>Значение, указывающее удалось ли получить URL дашборда.</returns>
        bool TryBuildDashboardUrl(out string dashboardUrl);

        /// <summary>
        ///     Проверяет можно ли выполнить подключение к базе.
        /// </summary>
        /// <param name="errorMessage">Сообщение об ошибке.</param>
        /// <returns>true - можно подключиться. Иначе - false.</returns>
        bool CanConnect(out string errorMessage);

        /// <summary>
        ///     Сбрасывает данные о текущих подключении и текущей сессии.
        /// </summary>
        void Reset();
    }
}
