using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using Xunit;

namespace Stimulsoft.Server.Tests
{
    /// <summary>
    /// The data elements that the server builds from a data source's schema.
    /// </summary>
    public class DataSchemaTests
    {
        [Fact]
        public void AQuerysResultColumnsAreNoParameters()
        {
            var query = new StiDataTableSchema("Orders", "select Id, Name from Orders");
            query.Columns.Add(new StiDataColumnSchema("Id", typeof(int)));
            query.Columns.Add(new StiDataColumnSchema("Name", typeof(string)));
            var schema = new StiDataSchema();
            schema.Queries.Add(query);

            var item = (StiDataQueryItem)schema.ToDataElements().Single();
            Assert.Equal(new[] { "Id", "Name" }, item.Columns.Select(c => c.Name));
            Assert.True(item.Parameters == null || item.Parameters.Count == 0);
        }
    }
}
