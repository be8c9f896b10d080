namespace Stimulsoft.Base
{
    /// <summary>
    /// Position of a connector in the lists of connections: lower values are shown first.
    /// </summary>
    public enum StiConnectionOrder
    {
        Unknown = 0,
        MsSqlDataSource = 10,
        MySqlDataSource = 20,
        MariaDbDataSource = 25,
        PostgreSqlDataSource = 30,
        AmazonRedshiftDataSource = 35,
        DuckDbDataSource = 40,
        SQLiteDataSource = 45,
        OdbcDataSource = 50,
        OleDbDataSource = 55,
        ODataDataSource = 60,
        ClickHouseDataSource = 65,
        SnowflakeDataSource = 70,
        SybaseDataSource = 75,
        TeradataDataSource = 80,
        UniversalDevartDataSource = 85,
        VistaDbDataSource = 90
    }
}
