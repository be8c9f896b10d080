using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Dictionary;
using Stimulsoft.Report.Dictionary;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    public class UserSourceFormTests
    {
        [Fact]
        public void NewUserSourceKeepsItsTypedRows()
        {
            var report = new StiReport();
            var adapter = new StiDbUserAdapterService();
            var source = (StiDbUserSource)adapter.Create(report.Dictionary);
            source.Columns.Add(new StiDataColumn("City", typeof(string)));
            source.Columns.Add(new StiDataColumn("People", typeof(int)));
            source.DataEncrypted = "City,People\nParis,21\n\"Rome, Lazio\",28\n";

            using (var form = new StiDbUserSourceEditForm(report.Dictionary, adapter, source, null))
            {
                form.Show();
                form.textBoxName.Text = "Cities";
                ((Button)typeof(StiDbUserSourceEditForm).GetField("buttonOk", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }

            Assert.Equal("Cities", source.Name);
            report.Dictionary.Connect();
            source.Position = 1;
            Assert.Equal("Rome, Lazio", source["City"]);
            Assert.Equal(28, source["People"]);
        }

        /// <summary>
        /// A source with declared columns and no stored rows yet opens with its columns.
        /// </summary>
        [Fact]
        public void UserSourceWithColumnsAndNoDataOpens()
        {
            var report = new StiReport();
            var adapter = new StiDbUserAdapterService();
            var source = (StiDbUserSource)adapter.Create(report.Dictionary);
            source.Columns.Add(new StiDataColumn("City", typeof(string)));
            source.Columns.Add(new StiDataColumn("People", typeof(int)));

            using (var form = new StiDbUserSourceEditForm(report.Dictionary, adapter, source, null))
            {
                form.Show();
                var grid = (StiAppsDataGrid)typeof(StiDbUserSourceEditForm).GetField("gridData", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                Assert.Equal(new[] { "City", "People" }, grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Name).ToArray());
            }
        }

        /// <summary>
        /// Two adjacent rows moved down keep their order and move one place together.
        /// </summary>
        [Fact]
        public void AdjacentRowsMoveDownTogether()
        {
            var report = new StiReport();
            var adapter = new StiDbUserAdapterService();
            var source = (StiDbUserSource)adapter.Create(report.Dictionary);
            source.Columns.Add(new StiDataColumn("City", typeof(string)));
            source.DataEncrypted = "City\nA\nB\nC\nD\n";

            using (var form = new StiDbUserSourceEditForm(report.Dictionary, adapter, source, null))
            {
                form.Show();
                var grid = (StiAppsDataGrid)typeof(StiDbUserSourceEditForm).GetField("gridData", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                grid.SelectFullRows(new[] { 1, 2 });
                typeof(StiDbUserSourceEditForm).GetMethod("GridData_MoveSelectedRowDown", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { grid, EventArgs.Empty });

                var lines = form.GetData().TrimStart('\uFEFF').Split(new[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
                Assert.Equal(new[] { "City", "A", "D", "B", "C" }, lines);
                Assert.Equal(new[] { 2, 3 }, grid.GetSelectedRows().OrderBy(r => r).ToArray());
            }
        }
    }
}
