using System.Net.Http;
using System.Text;
using System.Text.Json;
using BusinessFramework.Contracts.Http;

namespace BusinessFramework.Client.Contracts.Connection
{
    public static class ContentHelper
    {
        /// <summary>
        /// The object as a JSON request body (same JSON options as RequestHelper reads with).
        /// </summary>
        public static HttpContent ToContent(this object obj)
        {
            var json = JsonSerializer.Serialize(obj, obj?.GetType() ?? typeof(object), RequestHelper.DefaultOptions);
            return new StringContent(json, Encoding.UTF8, "application/json");
        }
    }
}
