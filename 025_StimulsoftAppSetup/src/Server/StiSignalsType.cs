/*
 * Database is an alias of DatabaseEmulation, so both names are 2.
 */
namespace Stimulsoft.App.Setup.Server
{
    public enum StiSignalsType
    {
        AzureRedis = 1,
        DatabaseEmulation = 2,
        Database = DatabaseEmulation,
    }
}
