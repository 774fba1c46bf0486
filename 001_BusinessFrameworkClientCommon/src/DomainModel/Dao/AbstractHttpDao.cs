/*
 * Implements the data-access base over one HTTP controller client. Reads go through OData queries
 * or a GET by key. Create, update and delete send POST, PUT and DELETE and unwrap a
 * DomainActionResult that wraps an ObjectOperationResult. All three writes pass that result to
 * InsureInActionResult, so a Fail or Canceled reply becomes a dialog plus null or false, and any
 * other result type throws.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using BusinessFramework.Client.Common.Properties;
using BusinessFramework.Client.Contracts.Connection;
using BusinessFramework.Client.Contracts.Services.Dialogs;
using BusinessFramework.Contracts;
using BusinessFramework.Contracts.Actions;
using BusinessFramework.Contracts.DataObjects;
using BusinessFramework.Contracts.Http;

namespace BusinessFramework.Client.Common.DomainModel.Dao
{
	/// <summary>
	/// Data-access base that talks to one web-service controller; create, update and delete show a
	/// message box on Fail or Canceled and then return null or false.
	/// </summary>
	public abstract class AbstractHttpDao<T, TKey> : AbstractDao<T, TKey>
		where T : class, IHasKey<TKey>
	{
		protected AbstractHttpDao(IControllerClientFactory clientFactory, IMessageBoxService messageBoxService, string controllerName = null)
		{
			// Without an explicit name the controller is the entity's type name, e.g. T = Order
			// gives Order; the client is created once here and reused by every call.
			var controller = controllerName ?? typeof(T).Name;
			Client = clientFactory.Create(controller);
			MessageBoxService = messageBoxService;
		}

		protected IControllerClient Client { get; }
		protected IMessageBoxService MessageBoxService { get; set; }

		public override IQueryable<T> GetAllObjects()
		{
			return Client.GetODataQuery<T>();
		}

		public override IQueryable<T> GetObjects(string filter)
		{
			return Client.GetODataQuery<T>(filter);
		}

		public override T GetByKey(TKey key)
		{
			// The key goes into the URI through ToString, so its text form must match what the
			// controller expects.
			var requestUri = Client.RequestUri(key.ToString());
			var response = Client.HttpGet(requestUri);
			// Only 404 becomes null; every other status is handed to the deserializer.
			if (response.StatusCode == HttpStatusCode.NotFound)
			{
				return null;
			}

			return RequestHelper.Deserialize<T>(response);
		}

		public override IEnumerable<T> GetByKeys(TKey[] keys)
		{
			// Select is lazy: nothing is fetched until enumeration, each enumeration repeats one
			// GET per key, and unknown keys yield null entries.
			return keys.Select(GetByKey);
		}

		public override T CreateObject(T obj)
		{
			var bodyContent = obj.ToContent();
			var result = Client.HttpPost<DomainActionResult<ObjectOperationResult<T>>>(null, bodyContent);
			if (!InsureInActionResult(result))
			{
				return null;
			}

			return result.Data.Object;
		}

		public override T UpdateObject(T obj)
		{
			var requestUri = Client.RequestUri();
			var result = Client.HttpPut<DomainActionResult<ObjectOperationResult<T>>>(requestUri, obj);
			if (!InsureInActionResult(result))
			{
				return null;
			}

			return result.Data.Object;
		}

		public override bool DeleteObject(T obj)
		{
			// Delete passes the key as a RequestParameter named key, not as the plain text that
			// GetByKey uses.
			var requestUri = Client.RequestUri(new[] { new RequestParameter("key", obj.GetKey()) });
			var result = Client.HttpDelete<DomainActionResult<ObjectOperationResult<T>>>(requestUri);
			return InsureInActionResult(result);
		}

		/// <summary>
		/// Maps the server's result type to success, and shows Fail or Canceled to the user
		/// before returning false.
		/// </summary>
		private bool InsureInActionResult(DomainActionResult<ObjectOperationResult<T>> result)
		{
			switch (result.Type)
			{
				case DomainActionResultType.Success:
					return true;

				case DomainActionResultType.Fail:
					// The final flag is true only when Message has text.
					MessageBoxService.ShowError(result.Message, result.Details, default, !string.IsNullOrEmpty(result.Message));
					return false;

				case DomainActionResultType.Canceled:
					// Only a null Message falls back to the resource text; an empty one is shown
					// as is.
					MessageBoxService.ShowWarning(result.Message ?? Resources.OperationCancelled, result.Details);
					return false;

				default:
					// Any other result type throws instead of returning false.
					throw new System.Exception($"{result.Message} {result.Details}");
			}
		}
	}
}
