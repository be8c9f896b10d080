/*
 * Chooses between two Cosmos DB APIs: SQL or MongoDB.
 */
namespace Stimulsoft.Base;

public enum StiCosmosDbApi
{
    SQL,
    MongoDB
}
