namespace SolveLix.Database.MySQL.Engine
{
    sealed partial class MySQLScriptEngine
    {
        /// <summary>
        /// In MySQL a schema is a database: the open connection switches to it, and an empty name
        /// goes back to the database of the connection string.
        /// </summary>
        public void ChangeSchema(string schema)
        {
            if (!this.IsConnectionOpen)
                throw new System.ApplicationException("Open connection first");

            this.Connection.ChangeDatabase(string.IsNullOrEmpty(schema) ? _connBuilder.Database : schema);
        }
    }
}
