using System.Data;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Report.Design.Dictionary;
using Stimulsoft.Report.Dictionary;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    public class DataSourcesNewTests
    {
        /// <summary>
        /// The new data sources form lists a registered table under its adapter; a checked table becomes a data
        /// source with its columns, as the dictionary panel makes it.
        /// </summary>
        [Fact]
        public void ARegisteredTableIsListedAndMadeADataSource()
        {
            var table = new DataTable("Customers");
            table.Columns.Add("Name", typeof(string));
            table.Columns.Add("Age", typeof(int));
            var report = new StiReport();
            report.RegData("Customers", table);

            using (var form = new StiDataSourcesNewForm(report.Dictionary))
            {
                var categories = form.dataControl.tvData.Nodes.Cast<TreeNode>().ToList();
                var node = categories.SelectMany(c => c.Nodes.Cast<TreeNode>()).Single(n => n.Text == "Customers");
                var adapter = (StiDataAdapterService)node.Parent.Tag;

                var dataSource = adapter.Create(report.Dictionary);
                adapter.SetDataSourceNames((StiData)node.Tag, dataSource);
                dataSource.Columns.AddRange(adapter.GetColumnsFromData((StiData)node.Tag, dataSource));

                Assert.Equal("Customers", dataSource.Name);
                Assert.Equal(new[] { "Name", "Age" }, dataSource.Columns.ToList().Select(c => c.Name).ToArray());
            }
        }
    }
}
