/*
 * Reads Azure Table Storage through the connection string stored by the constructor. Each call
 * parses that string and builds a new table client, so no client is kept between calls. Table
 * names come from listing the account's tables. Rows come back as one JSON object string per
 * entity, holding PartitionKey, RowKey and each of its properties.
 */
using System;
using System.Collections.Generic;
using Microsoft.Azure.Cosmos.Table;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stimulsoft.Data.AzureTableStorage
{
    /// <summary>
    /// Represent methods for receiving the data from AzureTableStorage.
    /// </summary>
    public class StiAzureTableStorageProvider
    {
        #region Methods
        /// <summary>
        /// Checks the connection to the database.
        /// </summary>
        public bool TestConnection()
        {
            // Any exception from parsing the connection string or listing tables turns into false
            // instead of being thrown.
            try
            {
                var client = GetClient();
                client.ListTables();
            }
            catch
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Returns list of all tables names.
        /// </summary>
        public List<string> GetTableNames()
        {
            CloudTableClient client = GetClient();

            List<string> tableNames = new List<string>();
            var tables = client.ListTables();
            if (tables != null)
            {
                foreach (var item in tables)
                {
                    tableNames.Add(item.Name);
                }
            }

            return tableNames;
        }

        private CloudTableClient GetClient()
        {
            // A malformed connection string makes Parse throw, and GetTableNames and
            // GetTableJsonData let that exception reach the caller.
            CloudStorageAccount account = CloudStorageAccount.Parse(this.ConnectionString);
            return account.CreateCloudTableClient();
        }

        /// <summary>
        /// Returns list of jsons for the specefied table.
        /// </summary>
        /// <param name="tableName">Name of table for return data.</param>
        /// <param name="index">Start index.</param>
        /// <param name="count">Count of json items.</param>
        public List<string> GetTableJsonData(string tableName, int? index = null, int? count = null)
        {
            CloudTableClient tableClient = GetClient();

            CloudTable table = tableClient.GetTableReference(tableName);

            TableQuery<DynamicTableEntity> query = new TableQuery<DynamicTableEntity>();
            List<string> items = new List<string>();
            // i is the position of each entity in the query results, and it counts skipped
            // entities as well as returned ones.
            int i = 0;
            foreach (DynamicTableEntity entity in table.ExecuteQuery(query))
            {
                if (count != null && i >= count)
                    break;
                // Entities before position index are passed over without being converted. For
                // example, with index 2 the first converted entity is the third one.
                if (index != null && i < index)
                {
                    i++;
                    continue;
                }
                string jsonString = this.GetJsonFromDynamicTableEntity(entity);
                items.Add(jsonString);
                i++;
            }
            return items;
        }

        private string GetJsonFromDynamicTableEntity(DynamicTableEntity entity)
        {
            var jObj = new JObject();
            jObj.Add("PartitionKey", new JValue(entity.PartitionKey));
            jObj.Add("RowKey", new JValue(entity.RowKey));
            foreach (var property in entity.Properties)
            {
                // JObject.Add throws on a duplicate name, so a property that shares a name with an
                // earlier key would stop the conversion.
                jObj.Add(property.Key, new JValue(property.Value.PropertyAsObject));
            }
            return jObj.ToString();
        }

        public string ConvertDateTimeToJsonStr(DateTime date)
        {
            try
            {
                // The format string always writes milliseconds and a literal Z. Utc handling
                // converts local times to UTC first, so the Z matches the value written.
                var settings = new JsonSerializerSettings
                {
                    DateFormatString = "yyyy-MM-ddTHH:mm:ss.fffZ",
                    DateTimeZoneHandling = DateTimeZoneHandling.Utc
                };
                string result = JsonConvert.SerializeObject(date, settings);
                return result;
            }
            catch
            {
                // If serialization fails, the caller gets null rather than an exception.
                return null;
            }
        }
        #endregion

        #region Properties
        public string ConnectionString { get; private set; }
        #endregion

        public StiAzureTableStorageProvider(string connectionString)
        {
            this.ConnectionString = connectionString;
        }
    }
}
