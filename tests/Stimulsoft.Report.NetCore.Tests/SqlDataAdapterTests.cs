using System;
using Stimulsoft.Report.NetCore;
using Stimulsoft.Report.NetCore.DataAdapters;
using Xunit;

namespace Stimulsoft.Report.NetCore.Tests
{
    /// <summary>
    /// The client's SQL data requests, run by the PostgreSQL adapter against the server that .ci/run starts on this
    /// machine (user and database "sti"), or another named by STI_TEST_POSTGRES.
    /// </summary>
    public class SqlDataAdapterTests
    {
        [Fact]
        public void AGuidColumnComesBackAsText()
        {
            var result = StiDataAdapter.Get(new StiConnectionParams
            {
                Type = StiConnectionType.PostgreSQL,
                ConnectionString = Environment.GetEnvironmentVariable("STI_TEST_POSTGRES") ?? "Host=127.0.0.1;Port=5432;Username=sti;Password=sti;Database=sti",
                QueryString = "select 'a0eebc99-9c0b-4ef8-bb6d-6bb9bd380a11'::uuid as id"
            }).Execute();

            Assert.True(result.Success, result.Notice);
            Assert.Equal("string", result.Types[0]);
            Assert.Equal("a0eebc99-9c0b-4ef8-bb6d-6bb9bd380a11", result.Rows[0][0]);
        }
    }
}
