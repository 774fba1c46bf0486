/*
 * Base class for OData v4 readers. Subclasses supply the EDM model and the mapping between type
 * names and CLR types, and GetAll builds a query on a new DataServiceContext for every call. The
 * token stored by SetBearerToken is added as a Bearer Authorization header to each outgoing
 * request, and a 403 response becomes ForbiddenException. Contexts use MergeOption.NoTracking, so
 * entities are not kept in the context after materialization.
 */
using System;
using System.Linq;
using System.Net.Http.Headers;
using BusinessFramework.Client.Connection.Properties;
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.Exceptions;
using Microsoft.OData.Client;
using Microsoft.OData.Edm;


namespace BusinessFramework.Client.Connection
{
    public abstract class ODataClient : IODataClient
    {
        private string _token;
        private readonly Uri _rootUri;
        private readonly int _timeout;

        protected abstract IEdmModel GetEdmModel();
        protected abstract Type ResolveTypeFromName(string arg);
        protected abstract string ResolveNameFromType(Type arg);

        protected ODataClient(Uri rootUri, int timeout)
        {
            _rootUri = rootUri;
            _timeout = timeout;
        }

        /// <summary>
        /// The entity set name is the simple type name, so GetAll&lt;Customer&gt; queries
        /// "Customer". The filter is added as the "filter" query option only when it is not blank.
        /// </summary>
        public IQueryable<T> GetAll<T>(string filter = null)
        {
            var context = GetDataServiceContext<T>();
            // Both handlers are attached to each new context. The token is read when a request is
            // sent, not when the query is built, so a later SetBearerToken still affects queries
            // that have not yet run.
            context.SendingRequest2 += Context_SendingRequest2;
            context.ReceivingResponse += Context_ReceivingResponse;

            var query = context.CreateQuery<T>(typeof(T).Name, true);

            if (!string.IsNullOrWhiteSpace(filter))
            {
                query = query.AddQueryOption("filter", filter);
            }

            return query;
        }

        /// <summary>
        /// Only status 403 is handled here; other statuses are left to the OData client. The
        /// exception message is the response's status description, which may be null.
        /// </summary>
        private void Context_ReceivingResponse(object sender, ReceivingResponseEventArgs e)
        {
            if (e?.ResponseMessage == null) return;

            if (e.ResponseMessage.StatusCode != 403) return;

            var httpWebResponseMessage = e.ResponseMessage;

            var message = string.Empty;

            if (httpWebResponseMessage != null)
            {
                message = httpWebResponseMessage.Response?.StatusDescription;
            }

            throw new ForbiddenException(message);
        }

        /// <summary>
        /// This is virtual, so a subclass can change context settings. LoadServiceModel lets the
        /// client use the subclass's EDM model instead of fetching service metadata.
        /// </summary>
        protected virtual DataServiceContext GetDataServiceContext<T>()
        {
            var context = new DataServiceContext(_rootUri, ODataProtocolVersion.V4)
            {
                MergeOption = MergeOption.NoTracking,
                ResolveName = ResolveNameFromType,
                ResolveType = ResolveTypeFromName,
                DisableInstanceAnnotationMaterialization = true,
                Timeout = _timeout,
                Format =
                {
                    LoadServiceModel = GetEdmModel
                }
            };

            context.Format.UseJson();

            return context;
        }

        protected void Context_SendingRequest2(object sender, SendingRequest2EventArgs e)
        {
            var authtoken = new AuthenticationHeaderValue("Bearer", _token);
            e.RequestMessage.SetHeader("Authorization", authtoken.ToString());
        }

        public void SetBearerToken(string token)
        {
            _token = token;
        }

        public void Dispose()
        {
        }
    }
}
