using Microsoft.CSharp.RuntimeBinder;
using MongoDB.Bson;
using MongoDB.Driver;
using Stimulsoft.Data.MongoDB;

namespace Stimulsoft.Data.CosmosDB
{
    /// <summary>
    /// Mongo-compatible connector that reuses the MongoDB provider and adds no behaviour of its
    /// own; the connection string is handled entirely by the base class.
    /// </summary>
    public class StiCosmosDbMongoDbApiProvider : StiMongoDbProvider
    {
        public StiCosmosDbMongoDbApiProvider(string connectionString) : base(connectionString)
        {
        }
    }
}
