namespace Stimulsoft.Base
{
    /// <summary>
    /// Options of the data connectors.
    /// </summary>
    public static class StiDataOptions
    {
        #region class SampleConnectionString
        /// <summary>
        /// Sample connection strings that the connection editors offer as a start.
        /// </summary>
        public static class SampleConnectionString
        {
            public static string MsSql { get; set; } = "Data Source=myServerAddress; Initial Catalog=myDataBase; User ID=myUsername; Password=myPassword;";

            public static string MySql { get; set; } = "Server=myServerAddress; Database=myDataBase; UserId=myUsername; Pwd=myPassword;";

            public static string MySqlConnector { get; set; } = "Server=myServerAddress; Database=myDataBase; UserId=myUsername; Pwd=myPassword;";

            public static string MariaDb { get; set; } = "Server=myServerAddress; Database=myDataBase; UserId=myUsername; Pwd=myPassword;";

            public static string PostgreSql { get; set; } = "Server=myServerAddress; Port=5432; Database=myDataBase; User Id=myUsername; Password=myPassword;";

            public static string AmazonRedshift { get; set; } = "Server=myServerAddress; Port=5439; Database=myDataBase; User Id=myUsername; Password=myPassword;";

            public static string DuckDb { get; set; } = "Data Source=myDatabase.db";

            public static string SQLite { get; set; } = "Data Source=myDatabase.sqlite";

            public static string Odbc { get; set; } = "Driver={myDriver}; Server=myServerAddress; Database=myDataBase; Uid=myUsername; Pwd=myPassword;";

            public static string OleDb { get; set; } = "Provider=myProvider; Data Source=myServerAddress; Initial Catalog=myDataBase; User Id=myUsername; Password=myPassword;";

            public static string OData { get; set; } = "https://myServiceAddress/myService.svc";
        }
        #endregion
    }
}
