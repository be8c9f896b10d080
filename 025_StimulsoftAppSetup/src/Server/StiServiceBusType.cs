/*
 * Database is an alias of DatabaseEmulation; both equal 2.
 */
namespace Stimulsoft.App.Setup.Server
{
    public enum StiServiceBusType
    {
        AzureServiceBus = 1,
        DatabaseEmulation = 2,
        Database = DatabaseEmulation,
    }
}
