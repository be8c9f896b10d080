using System.Reflection;
using System.Windows.Forms;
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
    }
}
