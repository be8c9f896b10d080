/*
 * Database engines with explicit values 0 to 3; Storage.DatabaseType defaults to SqlCe.
 */
namespace Stimulsoft.App.Setup.Server
{
    public enum PriviVelType
    {
        MsSql = 0,
        PostgreSql = 1,
        MySql = 2,
        SqlCe = 3,
    }
}
