/*
 * Disposable query contract. It checks the connection, optionally returning a message, and runs
 * queries that map rows either to dictionaries or to new instances of a class type; the optional
 * param carries query parameters.
 */
using System;
using System.Collections.Generic;

namespace SolveLix.Database.Contracts
{
    public interface IDbQuery : IDisposable
    {
        bool CheckConnection();
        bool CheckConnection(out string message);
        IEnumerable<T> ExecuteQuery<T>(string query, object? param = default, string? databaseName = default) where T : class, new();
        IEnumerable<IDictionary<string, object>> Query(string query, object? param = default);
        IEnumerable<T> Query<T>(string query, object? param = default) where T : class, new();
    }
}
