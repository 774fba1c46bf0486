/*
 * Contract for a disposable OData reader that takes a bearer token.
 */
using System;

namespace BusinessFramework.Client.Contracts.Connection
{
    public interface IODataClient : IODataReader, IDisposable
    {
        void SetBearerToken(string token);
    }
}
