/*
 * Holds one open database connection, and optionally one transaction, for a series of row
 * operations. The constructor opens the connection through the owning connector and may begin a
 * transaction. Select, Insert, Update and Delete all pass that same connection and transaction
 * back to the connector. Commit or Rollback ends the transaction, and Dispose rolls back anything
 * still pending before closing the connection, so Commit must come before Dispose for changes to
 * be kept.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Stimulsoft.Base.Data.Connectors
{
    public class StiConnectorSession : IStiConnectorSession, IStiRowCommands, IDisposable
    {
        private StiSqlDataConnector connector;
        private DbConnection connection;
        private DbTransaction transaction;

        #region IStiRowCommands

        public DataTable Select(string tableName, Dictionary<string, object> keys)
        {
            return connector.SelectRows(connection, transaction, tableName, keys);
        }

        public object Insert(string tableName, string[] keyColumns, Dictionary<string, object> values)
        {
            return connector.InsertRow(connection, transaction, tableName, keyColumns, values);
        }

        public int Update(string tableName, Dictionary<string, object> keys, Dictionary<string, object> values)
        {
            return connector.UpdateRows(connection, transaction, tableName, keys, values);
        }

        public int Delete(string tableName, Dictionary<string, object> keys)
        {
            return connector.DeleteRows(connection, transaction, tableName, keys);
        }

        #endregion

        #region IStiConnectorTransaction            

        /// <summary>
        /// Commits the database transaction if a transaction has been started previously.
        /// </summary>
        public void Commit()
        {
            if (transaction == null) return;

            transaction.Commit();
            // Clearing the field makes a later Commit, Rollback or Dispose skip this transaction.
            transaction = null;
        }

        /// <summary>
        /// Rolls back the data base transaction if a transaction has been started previously.
        /// </summary>
        public void Rollback()
        {
            if (transaction == null) return;

            transaction.Rollback();
            transaction = null;
        }

        /// <summary>
        /// Releases the database connection 
        /// </summary>
        public void Dispose()
        {
            try
            {
                // Errors from rolling back are ignored so that the connection below is still
                // closed.
                transaction?.Rollback();
            }
            catch { }
            transaction = null;

            if (connection != null)
            {
                connector.CloseConnection(connection);
            }
            connection = null;
        }

        #endregion

        #region Constructor

        /// <summary>
        /// When useTransaction is false the transaction stays null and each command runs without
        /// one.
        /// </summary>
        internal StiConnectorSession(StiSqlDataConnector connector, bool useTransaction)
        {
            this.connector = connector;

            this.connection = connector.CreateConnection();
            connector.OpenConnection(connection);

            if (!useTransaction) return;

            try
            {
                this.transaction = connection.BeginTransaction();
            }
            catch
            {
                // If BeginTransaction throws, the already opened connection is closed before
                // rethrowing, because no session object is returned that could dispose it.
                connector.CloseConnection(connection);
                connection = null;
                throw;
            }
        }

        #endregion
    }
}
