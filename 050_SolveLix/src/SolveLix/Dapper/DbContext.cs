/*
 * Wraps one ADO.NET connection of any provider type and runs Dapper queries on it. Query failures
 * are logged through the exception service and produce an empty result rather than a thrown
 * exception. ExecuteQuery validates the text, optionally prefixes a database switch, and delegates
 * to Query<T>. Query<T> times each call and, when tracing is on, passes the elapsed time to the
 * overridable trace hooks. Subclasses can veto typed queries through CheckQueryForRun and record
 * timings by overriding the named TraceQuery. The instance owns its connection and disposes it.
 */
using Dapper;
using SolveLix.Database.Contracts;
using SolveLix.Services.Contracts.ExceptionJournal;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Common;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;

namespace SolveLix.Dapper
{
    /// <summary>
    /// TConnection needs a public parameterless constructor so the string overload can create it
    /// and then assign ConnectionString.
    /// </summary>
    public class DbContext<TConnection> : IDbQuery, IDisposable where TConnection : DbConnection, new()
    {
        public DbContext(IExceptionLogService exceptionService, TConnection connection, bool trace = false)
        {
            ExceptionService = exceptionService;
            Connection = connection;
            Trace = trace;
        }

        /// <summary>
        /// Opens no connection yet; the connection is created from the connection string.
        /// </summary>
        public DbContext(IExceptionLogService exceptionService, string connectionString, bool trace = false)
            : this(exceptionService, new TConnection { ConnectionString = connectionString }, trace)
        {
        }

        /// <summary>
        /// Receives every exception caught by the query methods, which then carry on and return
        /// empty results.
        /// </summary>
        protected IExceptionLogService ExceptionService { get; set; }

        /// <summary>
        /// Owned by this instance: Dispose disposes and clears it, including a connection handed in
        /// through the first constructor.
        /// </summary>
        protected TConnection Connection { get; set; }

        private bool Trace { get; set; }

        public bool CheckConnection() => CheckConnection(out string _);

        /// <summary>
        /// Probes by opening and then closing the connection, so it leaves the connection closed.
        /// Any exception becomes the message with false, and success gives a null message with
        /// true.
        /// </summary>
        public bool CheckConnection(out string message)
        {
            if (string.IsNullOrEmpty(Connection.ConnectionString))
            {
                message = "Connection string is empty";
                return false;
            }

            try
            {
                Connection.Open();
                Connection.Close();

                message = null;
                return true;
            }
            catch (Exception ex)
            {
                message = ex.Message;
                return false;
            }
        }

        public IEnumerable<T> ExecuteQuery<T>(string query, object param = null, string databaseName = null) where T : class, new()
        {
            // Null, empty or whitespace query text is the only case here that throws instead of
            // logging and returning empty.
            if (string.IsNullOrWhiteSpace(query))
            {
                throw new ArgumentException();
            }

            IEnumerable<T> result;
            if (string.IsNullOrEmpty(databaseName))
            {
                result = Query<T>(query, param);
            }
            else
            {
                // Brackets the name and doubles every closing bracket so it cannot end the
                // identifier early; for databaseName "a]b" the batch starts with USE [a]]b]; then
                // a CRLF and the original query.
                query = $"USE [{databaseName.Replace("]", "]]")}];\r\n{query}";
                result = Query<T>(query, param);
            }

            try
            {
                // Materializing here means enumeration errors are caught and logged, and control
                // falls through to the empty collection below.
                return result.ToList();
            }
            catch (Exception ex)
            {
                ExceptionService.WriteAndShow(ex);
            }

            return new Collection<T>();
        }

        public IEnumerable<IDictionary<string, object>> Query(string query, object param = null)
        {
            Stopwatch timer = Stopwatch.StartNew();
            IEnumerable<IDictionary<string, object>> result = null;
            string debugQuery = string.Empty;
            try
            {
                // The cast expects each Dapper row object to implement IDictionary<string,
                // object>; if it does not, the general catch below logs the failure like any query
                // error.
                result = (IEnumerable<IDictionary<string, object>>)Connection.Query(query, param);
            }
            catch (SqlException e)
            {
                ExceptionService.WriteAndShow(e);
            }
            catch (Exception ex)
            {
                ExceptionService.WriteAndShow(ex);
            }

            timer.Stop();

            // Timing is always measured but only reported when tracing was enabled at
            // construction; the name passed on is the connection type's simple name, e.g.
            // SqlConnection.
            if (Trace)
            {
                if (string.IsNullOrWhiteSpace(debugQuery))
                {
                    TraceQuery<TConnection>(ref query, timer.Elapsed, param);
                }
                else
                {
                    TraceQuery<TConnection>(ref debugQuery, timer.Elapsed, param);
                }
            }

            return result ?? new Collection<IDictionary<string, object>>();
        }

        public IEnumerable<T> Query<T>(string query, object param = null) where T : class, new()
        {
            // Subclass veto: when this returns false no SQL runs, nothing is timed or traced, and
            // an empty collection is returned. The untyped Query does not consult this hook.
            if (!CheckQueryForRun<T>())
            {
                return new Collection<T>();
            }

            Stopwatch timer = Stopwatch.StartNew();
            IEnumerable<T> result = null;
            string debugQuery = string.Empty;
            try
            {
                result = Connection.Query<T>(query, param);
            }
            catch (SqlException e)
            {
                ExceptionService.WriteAndShow(e);
            }
            catch (Exception ex)
            {
                ExceptionService.WriteAndShow(ex);
            }

            timer.Stop();

            if (Trace)
            {
                if (string.IsNullOrWhiteSpace(debugQuery))
                {
                    TraceQuery<TConnection>(ref query, timer.Elapsed, param);
                }
                else
                {
                    TraceQuery<TConnection>(ref debugQuery, timer.Elapsed, param);
                }
            }
            return result ?? new Collection<T>();
        }

        /// <summary>
        /// The base implementation allows every typed query; overrides can block queries, for
        /// example by result type T.
        /// </summary>
        protected virtual bool CheckQueryForRun<T>()
        {
            return true;
        }

        /// <summary>
        /// Turns the type argument into its simple name and forwards everything to the overridable
        /// overload.
        /// </summary>
        public void TraceQuery<T>(ref string query, TimeSpan elapsed, object param)
        {
            string name = typeof(T).Name;
            TraceQuery(name, ref query, elapsed, param);
        }

        /// <summary>
        /// Does nothing by default; subclasses override it to record the name, query text, elapsed
        /// time and parameters.
        /// </summary>
        public virtual void TraceQuery(string name, ref string query, TimeSpan elapsed, object param) { }

        public void Dispose()
        {
            // Clearing the reference makes a second Dispose call do nothing.
            if (Connection != null)
            {
                Connection.Dispose();
                Connection = null;
            }
        }
    }
}
