/*
 * Reuses the MongoDB provider for Cosmos DB: the subclass adds nothing and passes its connection
 * string unchanged to the base.
 */
using Microsoft.Azure.Documents;
using Microsoft.Azure.Documents.Client;
using Microsoft.Azure.Documents.Linq;
using Microsoft.CSharp.RuntimeBinder;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Stimulsoft.Data.CosmosDB
{
    /// <summary>
    /// State is the four read-only strings set in the constructor; nothing connects until a method
    /// is called.
    /// </summary>
    public class StiCosmosDbSqlApiProvider
    {
        /// <summary>
        /// Not used by the methods; each call creates, uses and disposes its own local client.
        /// </summary>
        private static DocumentClient client;

        /// <summary>
        /// Gets the connection string.
        /// </summary>
        /// <value>
        /// The connection string.
        /// </value>
        public string ConnectionString { get; }

        /// <summary>
        /// Gets the account key.
        /// </summary>
        /// <value>
        /// The account key.
        /// </value>
        public string AccountKey { get; }
        
        /// <summary>
        /// Gets the database.
        /// </summary>
        /// <value>
        /// The database.
        /// </value>
        public string Database { get; }
        
        /// <summary>
        /// Gets the account endpoint.
        /// </summary>
        /// <value>
        /// The account endpoint.
        /// </value>
        public string AccountEndpoint { get; }

        public bool TestConnection()
        {
            // Any exception becomes false rather than being thrown, including the one the Uri
            // constructor raises for a null or malformed endpoint.
            try
            {
                // OpenAsync is waited on synchronously so the method can stay non-async, and the
                // using block disposes the client before the result is returned.
                using (var client = new DocumentClient(new Uri(this.AccountEndpoint), this.AccountKey))
                    client.OpenAsync().GetAwaiter().GetResult();

                return true;
            }
            catch (Exception e)
            {
                return false;
            }
        }

        public List<Database> GetDatabase()
        {
            // Blocks the calling thread until the async listing finishes.
            return this.GetDatabaseAsync().GetAwaiter().GetResult();
        }

        public async Task<List<Database>> GetDatabaseAsync()
        {
            var databases = new List<Database>();
            using (var client = new DocumentClient(new Uri(this.AccountEndpoint), this.AccountKey))
            {
                // The feed response is copied into a new list so the result stays usable after the
                // client is disposed.
                var result = await client.ReadDatabaseFeedAsync();
                foreach (var res in result)
                {
                    databases.Add(res);
                }
            }
            return databases;
        }

        public List<string> GetTableNames()
        {
            return GetTableNamesAsync().GetAwaiter().GetResult();
        }

        public async Task<List<string>> GetTableNamesAsync()
        {
            var tableNames = new List<string>();
            using (var client = new DocumentClient(new Uri(this.AccountEndpoint), this.AccountKey))
            {
                // The database link is built straight from the parsed Database id, so no database
                // lookup is needed; only collection ids are kept.
                var result = await client.ReadDocumentCollectionFeedAsync(UriFactory.CreateDatabaseUri(Database));
                foreach (var res in result)
                {
                    tableNames.Add(res.Id);
                }
            }
            return tableNames;
        }

        public List<string> GetTableJsonData(string tableName, int? index, int? count)
        {
            return GetTableJsonDataAsync(tableName, index, count).GetAwaiter().GetResult();
        }

        public async Task<List<string>> GetTableJsonDataAsync(string tableName, int? index, int? count)
        {
            // A null query selects the read-all-documents branch; index and count are forwarded as
            // given.
            var result = await GetTableJsonQueryDataAsync(tableName, null, index, count);
            return result;
        }

        /// <summary>
        /// Should be run like GetTableJsonQueryData("employees", "SELECT * FROM c WHERE c.age > 30", null, null)
        /// </summary>
        public List<string> GetTableJsonQueryData(string tableName, string queryJson, int? index, int? count)
        {
            var table = new List<string>();
            using (var client = new DocumentClient(new Uri(this.AccountEndpoint), this.AccountKey))
            {
                // The database is found by scanning the database feed for the configured id.
                var databases = client.ReadDatabaseFeedAsync().GetAwaiter().GetResult();
                // Single throws InvalidOperationException unless exactly one database has this id,
                // and nothing here catches it.
                var database = databases.Single(d => d.Id == this.Database);
                var collections = client.ReadDocumentCollectionFeedAsync(database.CollectionsLink).GetAwaiter().GetResult();
                // Likewise throws unless exactly one collection id equals tableName, compared
                // case-sensitively.
                var table_collectin = collections.Single(c => c.Id == tableName);

                // A null or empty queryJson reads every document; any other text is sent as a SQL
                // query string.
                if (string.IsNullOrEmpty(queryJson))
                {
                    // ToList runs the query to completion, so all documents are loaded into memory
                    // before conversion.
                    var result = client.CreateDocumentQuery(table_collectin.DocumentsLink)
                        .ToList();
                    foreach (var doc in result)
                    {
                        // Each document is stored as its ToString() text.
                        table.Add(doc.ToString());
                    }
                }
                else
                {
                    // Cross-partition querying is enabled only for explicit SQL text.
                    var result = client.CreateDocumentQuery(table_collectin.DocumentsLink, queryJson, new FeedOptions { EnableCrossPartitionQuery = true }).ToList();
                    foreach (var doc in result)
                    {
                        table.Add(doc.ToString());
                    }
                }
            }
            return table;
        }

        /// <summary>
        /// Mirrors GetTableJsonQueryData by awaiting the feed reads, but the query itself is still
        /// enumerated with ToList on the current thread.
        /// </summary>
        public async Task<List<string>> GetTableJsonQueryDataAsync(string tableName, string queryJson, int? index, int? count)
        {
            var table = new List<string>();
            using (var client = new DocumentClient(new Uri(this.AccountEndpoint), this.AccountKey))
            {
                var databases = await client.ReadDatabaseFeedAsync();
                var database = databases.Single(d => d.Id == this.Database);
                var collections = await client.ReadDocumentCollectionFeedAsync(database.CollectionsLink);
                var table_collectin = collections.Single(c => c.Id == tableName);

                if (string.IsNullOrEmpty(queryJson))
                {
                    var result = client.CreateDocumentQuery(table_collectin.DocumentsLink).ToList();
                    foreach (var doc in result)
                    {
                        table.Add(doc.ToString());
                    }
                }
                else
                {
                    var result = client.CreateDocumentQuery(table_collectin.DocumentsLink, queryJson, new FeedOptions { EnableCrossPartitionQuery = true }).ToList();
                    foreach (var doc in result)
                    {
                        table.Add(doc.ToString());
                    }
                }
            }
            return table;
        }

        /// <summary>
        /// Возвращает значение параметра.
        /// </summary>
        public static string GetConnectionStringKey(string key, string connectionString)
        {
            // Null, empty or whitespace-only strings yield null before any parsing.
            if (string.IsNullOrWhiteSpace(connectionString)) return null;

            // Both ';' and ',' end a parameter.
            var parameters = connectionString.Split(new[] { ';', ',' });

            // The first segment whose lowercase form starts with the lowercase key wins, so a
            // leading space before a name prevents a match.
            var parameter = parameters.FirstOrDefault(s => s.ToLowerInvariant().StartsWith(key.ToLowerInvariant()));
            if (parameter == null) return null;

            var start = parameter.IndexOf('=');

            // A segment without '=' splits into one piece and yields null.
            var pieces = parameter.Split('=');
            if (pieces.Length < 2)
                return null;

            // The value is everything after the first '=', so trailing '=' survives:
            // AccountKey=ab== has '=' at index 10 and gives ab==. Database="sales" gives the
            // quoted text first, then sales.
            var result = parameter.Substring(start + 1, parameter.Length - start - 1);
            // remove quotes if present
            if (result.Length >= 2 && result.StartsWith("\"") && result.EndsWith("\""))
                result = result.Substring(1, result.Length - 2);

            return result;
        }

        /// <summary>
        /// A key absent from the string leaves its property null. With no endpoint, the Uri
        /// constructor throws in every method that creates a client, and TestConnection returns
        /// false.
        /// </summary>
        public StiCosmosDbSqlApiProvider(string connectionString)
        {
            this.ConnectionString = connectionString;
            this.AccountEndpoint = GetConnectionStringKey("AccountEndpoint", connectionString);
            this.AccountKey = GetConnectionStringKey("AccountKey", connectionString);
            this.Database = GetConnectionStringKey("Database", connectionString);
        }
    }
}
