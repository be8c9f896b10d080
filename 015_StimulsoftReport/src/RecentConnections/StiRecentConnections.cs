using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report
{
    /// <summary>
    /// The connections that the designers' connection forms saved last, kept in the settings (most recent first;
    /// pinned ones are kept when the list is full). The connection pickers list them and make a database from one.
    /// </summary>
    public class StiRecentConnections
    {
        #region class Connection
        /// <summary>
        /// A saved connection: the name of its database type, its name and where its data is.
        /// </summary>
        public class Connection
        {
            public string DataAdapterType { get; set; }

            public string Name { get; set; }

            public string ConnectionString { get; set; }

            public string PathData { get; set; }

            public string PathSchema { get; set; }

            public bool Pinned { get; set; }

            internal bool IsSameAs(Connection other)
            {
                return DataAdapterType == other.DataAdapterType && Name == other.Name && ConnectionString == other.ConnectionString &&
                       PathData == other.PathData && PathSchema == other.PathSchema;
            }
        }
        #endregion

        #region class Item
        /// <summary>
        /// A saved connection as the pickers list it: named "type.name".
        /// </summary>
        public class Item
        {
            public string Name { get; set; }

            public Connection Connection { get; set; }
        }
        #endregion

        #region Consts
        private const string SettingsGroup = "Designer";
        private const string SettingsKey = "RecentConnections";
        #endregion

        #region Fields
        private readonly List<Connection> connections;
        #endregion

        #region Properties
        /// <summary>
        /// The list that the open connection picker uses; the connection forms add to it while it is set.
        /// </summary>
        public static StiRecentConnections RecentConnections { get; set; }

        /// <summary>
        /// Gets or sets how many connections that are not pinned are kept.
        /// </summary>
        public static int MaximumCount { get; set; } = 10;
        #endregion

        #region Methods
        /// <summary>
        /// The saved connections whose database type is among the databases the options offer (the picker names each by
        /// its type's service and makes it again from that type).
        /// </summary>
        public List<Item> GetRecentConnections()
        {
            return connections.Where(c => StiOptions.Services.Databases.Any(d => d.GetType().Name == c.DataAdapterType)).Select(c => new Item { Name = $"{c.DataAdapterType}.{c.Name}", Connection = c }).ToList();
        }

        /// <summary>
        /// Puts the connection of the database first (once) and saves the list.
        /// </summary>
        public void AddAndSave(PriviVel database)
        {
            if (database == null) return;

            var connection = new Connection
            {
                DataAdapterType = database.GetType().Name,
                Name = database.Name,
                ConnectionString = (database as StiSqlDatabase)?.ConnectionString ?? (database as StiNoSqlDatabase)?.ConnectionString,
                PathData = (database as StiFileDatabase)?.PathData,
                PathSchema = (database as StiXmlDatabase)?.PathSchema
            };

            var old = connections.FirstOrDefault(c => c.IsSameAs(connection));
            if (old != null)
            {
                connection.Pinned = old.Pinned;
                connections.Remove(old);
            }
            connections.Insert(0, connection);

            while (connections.Count(c => !c.Pinned) > MaximumCount)
                connections.Remove(connections.Last(c => !c.Pinned));

            Save();
        }

        /// <summary>
        /// Makes a database of the saved connection; null when its database type is not among the databases the options offer.
        /// </summary>
        public PriviVel GetDatabase(Connection connection)
        {
            var service = StiOptions.Services.Databases.FirstOrDefault(d => d.GetType().Name == connection.DataAdapterType);
            if (service == null) return null;

            var database = (PriviVel)Activator.CreateInstance(service.GetType());
            database.Name = connection.Name;
            database.Alias = connection.Name;

            if (database is StiSqlDatabase sqlDatabase)
                sqlDatabase.ConnectionString = connection.ConnectionString;
            if (database is StiNoSqlDatabase noSqlDatabase)
                noSqlDatabase.ConnectionString = connection.ConnectionString;
            if (database is StiFileDatabase fileDatabase)
                fileDatabase.PathData = connection.PathData;
            if (database is StiXmlDatabase xmlDatabase)
                xmlDatabase.PathSchema = connection.PathSchema;

            return database;
        }

        public void Remove(Connection connection)
        {
            connections.Remove(connection);
        }

        public void Save()
        {
            StiSettings.Load();
            StiSettings.Set(SettingsGroup, SettingsKey, JsonConvert.SerializeObject(connections));
            StiSettings.Save();
        }
        #endregion

        public StiRecentConnections()
        {
            StiSettings.Load();
            var json = StiSettings.GetStr(SettingsGroup, SettingsKey, null);
            connections = string.IsNullOrEmpty(json)
                ? new List<Connection>()
                : JsonConvert.DeserializeObject<List<Connection>>(json) ?? new List<Connection>();
        }
    }
}
