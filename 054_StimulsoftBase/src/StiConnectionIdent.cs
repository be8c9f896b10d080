namespace Stimulsoft.Base
{
    /// <summary>
    /// Names the kind of a data connection. The short names (MsSql, Csv, GoogleDrive, ...) are the
    /// older spellings that parts of the program still use; each equals its full name.
    /// </summary>
    public enum StiConnectionIdent
    {
        Unknown,

        #region Sql
        Db2DataSource,
        DynamicsNavDataSource,
        FirebirdDataSource,
        InformixDataSource,
        MsAccessDataSource,
        MsSqlDataSource,
        MySqlDataSource,
        MariaDbDataSource,
        OdbcDataSource,
        OleDbDataSource,
        OracleDataSource,
        PostgreSqlDataSource,
        AmazonRedshiftDataSource,
        SqlCeDataSource,
        SQLiteDataSource,
        SybaseDataSource,
        TeradataDataSource,
        VistaDbDataSource,
        DuckDbDataSource,
        #endregion

        #region NoSql and files
        ODataDataSource,
        CsvDataSource,
        DBaseDataSource,
        ExcelDataSource,
        JsonDataSource,
        XmlDataSource,
        StiFileDataConnection,
        #endregion

        #region Cloud storages
        DropboxCloudStorage,
        GoogleDriveCloudStorage,
        OneDriveCloudStorage,
        SharePointCloudStorage,
        #endregion

        #region NoSQL and REST
        MongoDbDataSource,
        AzureTableStorageDataSource,
        HttpDataSource,
        NocoDbDataSource,
        #endregion

        #region Older names
        Db2 = Db2DataSource,
        DynamicsNav = DynamicsNavDataSource,
        Firebird = FirebirdDataSource,
        Informix = InformixDataSource,
        MsAccess = MsAccessDataSource,
        MsSql = MsSqlDataSource,
        MySql = MySqlDataSource,
        Odbc = OdbcDataSource,
        OleDb = OleDbDataSource,
        Oracle = OracleDataSource,
        PostgreSql = PostgreSqlDataSource,
        SqlCe = SqlCeDataSource,
        SQLite = SQLiteDataSource,
        Sybase = SybaseDataSource,
        Teradata = TeradataDataSource,
        VistaDB = VistaDbDataSource,
        OData = ODataDataSource,

        Csv = CsvDataSource,
        CsvConnection = CsvDataSource,
        StiCsvDatabase = CsvDataSource,
        DBase = DBaseDataSource,
        DBaseConnection = DBaseDataSource,
        StiDBaseDatabase = DBaseDataSource,
        Excel = ExcelDataSource,
        ExcelConnection = ExcelDataSource,
        StiExcelDatabase = ExcelDataSource,
        Json = JsonDataSource,
        JsonConnection = JsonDataSource,
        StiJsonDatabase = JsonDataSource,
        Xml = XmlDataSource,
        XmlConnection = XmlDataSource,
        StiXmlDatabase = XmlDataSource,

        Dropbox = DropboxCloudStorage,
        GoogleDrive = GoogleDriveCloudStorage,
        OneDrive = OneDriveCloudStorage,
        SharePoint = SharePointCloudStorage,
        ShrarePoint = SharePointCloudStorage,
        #endregion

        #region Sql (later kinds, numbered apart so that the values above keep theirs)
        ClickHouseDataSource = 100,
        SnowflakeDataSource = 101,
        UniversalDevartDataSource = 102
        #endregion
    }
}
