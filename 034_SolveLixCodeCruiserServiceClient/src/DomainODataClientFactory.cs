/*
 * Creates a fresh DomainODataClient for every URI requested, so IODataClientFactory callers get
 * the domain type mappings.
 */
namespace SolveLix.CodeCruiser.Service.Client.ServerServices
{
	using System;
	using BusinessFramework.Client.Contracts.Connection;

	public sealed class DomainODataClientFactory : IODataClientFactory
	{
		public IODataClient Create(Uri uri)
		{
			return new DomainODataClient(uri);
		}
	}
}
