using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using BusinessFramework.Contracts;
using VelveLia.Extensions.DependencyInjection;

namespace BusinessFramework.Client.Contracts.Connection
{
    /// <summary>
    /// This interface has no ResolveDependency attribute, so instances come from
    /// IControllerClientFactory.Create rather than straight from the container. The RequestUri
    /// overloads only build strings. Requests go out through the Http methods that take a uri.
    /// HttpResponseMessage and Stream results are IDisposable, and nothing here takes them back, so
    /// the caller disposes them. Only HttpGet&lt;TResult&gt; and HttpPost&lt;TResult&gt; accept
    /// JsonSerializerOptions. HttpPut&lt;TResult&gt; and HttpDelete&lt;TResult&gt; have no options
    /// parameter. Every parameter of HttpPost&lt;TResult&gt; is optional, so it can be called with
    /// no arguments. HttpPost(HttpContent) takes no uri at all.
    /// </summary>
    public interface IControllerClient
    {
        /// <summary>
        ///     Имя контроллера.
        /// </summary>
        string ControllerUri { get; }

        /// <summary>
        ///     Создает строку, которая описывает объект запроса к серверу.
        /// </summary>
        /// <param name="parts">Части URI запроса.</param>
        /// <returns>Строку запроса.</returns>
        string RequestUri(params string[] parts);

        /// <summary>
        ///     Создает строку, которая описывает объект запроса к серверу.
        /// </summary>
        /// <param name="parameters">Параметры, определяющие строку запроса.</param>
        /// <returns>Строку запроса.</returns>
        string RequestUri(RequestParameter[] parameters);

        /// <summary>
        ///     Создает строку, которая описывает объект запроса к серверу.
        /// </summary>
        /// <param name="parameters">Параметры запроса.</param>
        /// <param name="parts">Части URI запроса.</param>
        /// <returns>Строка запроса.</returns>
        string RequestUri(RequestParameter[] parameters, params string[] parts);

        /// <summary>
        ///     Создает объект URI для запроса.
        /// </summary>
        /// <returns>Объект URI.</returns>
        RequestUri CreateUri();

        /// <summary>
        ///     Выполняет GET запрос по указанной строке запроса.
        /// </summary>
        /// <param name="uri">Строка запроса.</param>
        /// <returns>Ответ.</returns>
        HttpResponseMessage HttpGet(string uri);

        /// <summary>
        ///     Выполняет GET запрос по указанной строке запроса и десериализует результат в объект.
        /// </summary>
        /// <typeparam name="TResult">Тип результата.</typeparam>
        /// <param name="uri">Строка запроса.</param>
        /// <param name="settings">Настройки парсинга JSON</param>
        /// <returns>Объект, загруженный с сервера.</returns>
        TResult HttpGet<TResult>(string uri, JsonSerializerOptions settings = null);

        /// <summary>
        ///     Получает запрос к OData, путь которого начинается с имени контроллера.
        /// </summary>
        /// <typeparam name="T">Тип объекта</typeparam>
        /// <param name="filter">Фильтр OData запроса (не обязательный параметр).</param>
        IQueryable<T> GetODataQuery<T>(string filter = null);

        /// <summary>
        ///     Выполняет GET запрос по указанной строке запроса.
        /// </summary>
        /// <param name="uri">Строка запроса.</param>
        /// <returns>Поток ответа.</returns>
        Stream HttpGetStream(string uri);

        /// <summary>
        ///     Выполняет PUT запрос по указанной строке запроса.
        /// </summary>
        /// <param name="uri">Строка запроса.</param>
        /// <param name="obj">Отправляемый объект.</param>
        /// <returns>Объект, загруженный с сервера.</returns>
        TResult HttpPut<TResult>(string uri, object obj);

        /// <summary>
        ///     Выполняет POST запрос.
        /// </summary>
        /// <param name="content">Контент для отправки по POST запросу.</param>
        /// <returns>Ответ.</returns>
        HttpResponseMessage HttpPost(HttpContent content);

        /// <summary>
        ///     Выполняет POST запрос по указанной строке запроса.
        /// </summary>
        /// <param name="uri">Строка запроса.</param>
        /// <param name="content">Контент для отправки по POST запросу.</param>
        /// <returns>Поток ответа.</returns>
        Stream HttpPostStream(string uri, HttpContent content);

        /// <summary>
        ///     Выполняет POST запрос по указанной строке запроса.
        /// </summary>
        /// <param name="uri">Строка запроса.</param>
        /// <param name="content">Контент для отправки по POST запросу.</param>
        /// <returns>Ответ.</returns>
        TResult HttpPost<TResult>(string uri = null, HttpContent content = null, JsonSerializerOptions settings = null);

        /// <summary>
        ///     Выполняет DELETE запрос по указанной строке запроса.
        /// </summary>
        /// <param name="requestUri">Строка запроса.</param>
        /// <returns>Ответ.</returns>
        HttpResponseMessage HttpDelete(string requestUri);

        /// <summary>
        ///     Выполняет DELETE запрос по указанной строке запроса.
        /// </summary>
        /// <param name="requestUri">Строка запроса.</param>
        /// <returns>Ответ.</returns>
        TResult HttpDelete<TResult>(string requestUri);

        /// <summary>
        ///     Выполняет запрос с заданными настройками отправки http запроса.
        /// </summary>
        /// <param name="request">Параметры HTTP запроса.</param>
        /// <returns>Ответ.</returns>
        HttpResponseMessage HttpSend(HttpRequestMessage request);
    }

    /// <summary>
    /// Scoped lifetime: each scope resolves its own factory, so clients it creates belong to that
    /// scope.
    /// </summary>
    [ResolveDependency(ResolveDependencyLifetime.ResolveDependencyScoped)]
    public interface IControllerClientFactory
    {
        /// <summary>
        /// Each call returns a client bound to the one controller name it was given.
        /// </summary>
        IControllerClient Create(string controllerName);
    }
}
