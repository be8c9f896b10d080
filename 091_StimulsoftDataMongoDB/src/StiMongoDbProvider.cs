/*
 * Tests connectivity to MongoDB, lists collections and reads documents as JSON strings or as a
 * DataTable. Each operation builds a new MongoClient from the stored connection string and takes
 * the database name from it. Both read methods turn the query JSON into a filter, stream matches
 * from a cursor and keep a window chosen by position.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using MongoDB.Bson;
using MongoDB.Bson.Serialization;
using MongoDB.Driver;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Data.MongoDB
{
    public class StiMongoDbProvider
    {
        /// <summary>
        /// True once the cluster description lists any server, without waiting for it to connect;
        /// any exception, such as a malformed connection string, yields false.
        /// </summary>
        public bool AllowTestConnection
        {
            get
            {
                try
                {
                    var client = new MongoClient(ConnectionString);
                    var server = client.Cluster.Description.Servers.FirstOrDefault();

                    var allow = server != null;
                    return allow;
                }
                catch
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Polls up to six times, sleeping 300 ms after each failed check, so an unreachable server
        /// returns false after about 1.8 s of sleeping. Success needs a server in the Connected
        /// state with no heartbeat error. Exceptions here are not caught.
        /// </summary>
        public bool TestConnection()
        {
            var connected = false;

            var client = new MongoClient(ConnectionString);
            var url = new MongoUrlBuilder(ConnectionString);

            for (int index = 0; index < 6; index++)
            {
                client.GetDatabase(url.DatabaseName);
                var server = client.Cluster.Description.Servers.FirstOrDefault();
                connected = server != null && server.HeartbeatException == null && server.State == global::MongoDB.Driver.Core.Servers.ServerState.Connected;
                
                if (connected) break;
                
                System.Threading.Thread.Sleep(300);
            }

            return connected;
        }

        public string ConnectionString { get; private set; }

        public StiMongoDbProvider(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public IMongoDatabase GetDatabase()
        {
            var client = new MongoClient(ConnectionString);
            var url = new MongoUrlBuilder(ConnectionString);
            var database = client.GetDatabase(url.DatabaseName);

            return database;
        }

        /// <summary>
        /// Only the cursor's first batch is read; an empty database gives an empty list.
        /// </summary>
        public List<string> GetTableNames()
        {
            var database = GetDatabase();

            var allCollections = database.ListCollectionNames();
            var tables = new List<string>();
            if (allCollections.MoveNext())
            {
                var collections = allCollections.Current;
                foreach (var collection in collections)
                {
                    tables.Add(collection);
                }
            }
            return tables;
        }

        public List<string> GetTableJsonData(string tableName, int? index, int? count)
        {
            return GetTableJsonQueryData(tableName, null, index, count);
        }

        /// <summary>
        /// A null or empty queryJson matches all documents; otherwise it is parsed as a BSON
        /// document and used as the filter. Paging runs on the client over every document the
        /// cursor returns.
        /// </summary>
        public List<string> GetTableJsonQueryData(string tableName, string queryJson, int? index, int? count)
        {
            var result = new List<string>();
            var database = GetDatabase();
            var table = database.GetCollection<BsonDocument>(tableName);
            var filter = string.IsNullOrEmpty(queryJson) ? FilterDefinition<BsonDocument>.Empty : BsonSerializer.Deserialize<BsonDocument>(queryJson);
            
            var cursor = table.FindSync(filter);
            int testCount = 0;
            while (cursor.MoveNext())
            {
                var batch = cursor.Current;
                foreach (var document in batch)
                {
                    // testCount includes skipped documents, so count bounds the position rather
                    // than the number returned: with index 2 and count 5, positions 2, 3 and 4 are
                    // kept. The break leaves only the inner loop, so later batches are still
                    // fetched but stop at once.
                    if (count != null && testCount >= count) break;
                    if (index != null && testCount < index) { testCount++;  continue; }
                    
                    result.Add(document.ToJToken().ToString());
                    testCount++;
                }
            }
            return result;
        }

        public DataTable GetTableQueryData(string tableName, string queryJson, int? index, int? count)
        {
            var database = GetDatabase();
            var table = database.GetCollection<BsonDocument>(tableName);
            var filter = string.IsNullOrEmpty(queryJson) ? FilterDefinition<BsonDocument>.Empty : BsonSerializer.Deserialize<BsonDocument>(queryJson);
            
            var cursor = table.FindSync(filter);

            DataTable dataTable = new DataTable(tableName);
            int testCount = 0;
            while (cursor.MoveNext())
            {
                var batch = cursor.Current;
                foreach (var document in batch)
                {
                    if (count != null && testCount >= count) break;
                    if (index != null && testCount < index) { testCount++;  continue; }
                    
                    FillDataTableFromMongoCursor(dataTable, document);
                    testCount++;
                }
            }

            return dataTable;
        }

        /// <summary>
        /// The first document holding a field fixes that column's type through ToSystemType. Fields
        /// a document lacks stay DBNull in its row. Binary values are unwrapped to byte arrays;
        /// others are assigned as the BsonValue itself.
        /// </summary>
        public void FillDataTableFromMongoCursor(DataTable table, BsonDocument doc)
        {
            foreach (var el in doc.Elements)
            {
                if (!table.Columns.Contains(el.Name))
                {
                    table.Columns.Add(new DataColumn(el.Name, el.Value.ToSystemType()));
                }
            }

            var row = table.NewRow();
            foreach (var el in doc.Elements)
            {
                if (el.Value is BsonBinaryData binary)
                {
                    row[el.Name] = binary.AsByteArray;
                    continue;
                }

                row[el.Name] = el.Value;
            }

            table.Rows.Add(row);
        }

        /// <summary>
        /// Uses the text a BsonElement prints, strips its 'date=' prefix and wraps the rest in
        /// double quotes; any exception gives null.
        /// </summary>
        public string ConvertDateTimeToJsonStr(DateTime date)
        {
            try
            {
                var bsonDoc = new BsonDocument();
                var bsonElem = new BsonElement("date", BsonValue.Create(date));
                var jsonStr = bsonElem.ToString().Replace("date=", "");

                return string.Format("\"{0}\"", jsonStr);
            }
            catch
            {
                return null;
            }
        }
    }
}
