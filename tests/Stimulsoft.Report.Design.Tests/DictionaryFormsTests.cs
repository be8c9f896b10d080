using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Dictionary;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    /// <summary>
    /// The forms of the dictionary panel's new category, new resource and new GIS connection.
    /// </summary>
    public class DictionaryFormsTests
    {
        private class Designer : IStiDesignerBase
        {
            public StiReport Report { get; } = new StiReport();
            public IStiDesignerBase DesignerControl => this;
            public void AddOwnedForm(Form form) { }
            public void UndoRedoSave(string name) { }
            public void UndoRedoSave(string name, bool onlyCurrentPage) { }
            public void Refresh() { }
            public double XToPage(int x) => x;
            public double YToPage(int y) => y;
        }

        [Fact]
        public void NewCategoryTakesAFreeNameAndItsSwitches()
        {
            var designer = new Designer();
            designer.Report.Dictionary.Variables.Add(new StiVariable("Main"));

            using (var form = new StiCategoryEditForm(designer, "Main", false, true, false, false))
            {
                form.Show();
                var ok = (Button)form.AcceptButton;

                ok.PerformClick();
                Assert.Equal(DialogResult.None, form.DialogResult);

                form.tbCategoryName.Text = "Filters";
                ((CheckBox)typeof(StiCategoryEditForm).GetField("checkBoxRequestFromUser", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form)).Checked = true;
                ok.PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal("Filters", form.NewCategoryName);
                Assert.True(form.NewRequestFromUser);
                Assert.False(form.NewReadOnly);
            }
        }

        [Fact]
        public void NewUserFunctionTakesAFreeNameAndItsArgumentsAndAnExpressionCallsIt()
        {
            var report = new StiReport();
            report.Dictionary.UserFunctions.Add(new StiUserFunction { Name = "Twice", Script = "value * 2" });
            var function = new StiUserFunction();

            using (var form = new StiUserFunctionEditorForm(report, function, false))
            {
                form.Show();
                form.textBoxName.Text = "Twice";
                form.gridArguments.Rows.Add("value", StiUserFunctionArgumentType.Int, "");
                form.gridArguments.Rows.Add("shift", StiUserFunctionArgumentType.Int, "");
                form.comboBoxReturnType.SelectedItem = StiUserFunctionArgumentType.Int;
                form.textBoxScript.Text = "value * 3 + shift";

                form.buttonOk.PerformClick();
                Assert.Equal(DialogResult.None, form.DialogResult);

                form.textBoxName.Text = "Triple";
                form.buttonOk.PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
            }

            // As the dictionary panel does after OK.
            report.Dictionary.UserFunctions.Add(function);
            Assert.Equal(new[] { "value", "shift" }, function.Arguments.Cast<StiUserFunctionArgumentValue>().Select(a => a.Name).ToArray());
            Assert.Equal(StiUserFunctionArgumentType.Int, function.ReturnType.Type);

            var page = report.Pages.Count > 0 ? report.Pages[0] : new StiPage(report);
            if (report.Pages.Count == 0) report.Pages.Add(page);
            var text = new StiText(new RectangleD(0, 0, 5, 1)) { Name = "Text1" };
            page.Components.Add(text);
            Assert.Equal(13, StiParser.ParseTextValue("{Triple(4, 1)}", text));
        }

        [Fact]
        public void NewCalculatedColumnTakesTheValueTypedInTheBoxThatShows()
        {
            using (var form = new StiCalcDataColumnEditForm(new StiReport(), false))
            {
                form.Show();
                form.textBoxName.Text = form.textBoxAlias.Text = "Double";
                form.comboBoxType.Items.AddRange(Stimulsoft.Base.StiTypeWrapper.GetTypeWrappers());
                form.comboBoxType.SelectedIndex = 0;
                var box = DesignerDialogs.Field<Stimulsoft.Report.Design.Intellisense.StiSyntaxCodeTextBox>(form, "syntaxEdit1");
                box.Text = "orders.Amount * 2";

                ((Button)form.AcceptButton).PerformClick();
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Same(box, form.CodeEditor.Editor);
                Assert.Equal("orders.Amount * 2", form.CodeEditor.Text);
            }
        }

        [Fact]
        public void NewResourceTakesItsFileAndAFreeName()
        {
            var report = new StiReport();
            report.Dictionary.Resources.Add(new StiResource("Logo", StiResourceType.Image, new byte[] { 1 }));
            var path = Path.Combine(Path.GetTempPath(), "Logo.csv");
            File.WriteAllText(path, "A,B\n1,2\n");
            try
            {
                using (var form = new StiResourceEditForm(report, false, StiResourceType.Unknown))
                {
                    form.SetBaseName("Resource1");
                    form.Show();
                    var ok = (Button)form.AcceptButton;

                    ok.PerformClick();
                    Assert.Equal(DialogResult.None, form.DialogResult);

                    var load = typeof(StiResourceEditForm).GetMethod("LoadFile", BindingFlags.Instance | BindingFlags.NonPublic);
                    Assert.True((bool)load.Invoke(form, new object[] { path }));
                    Assert.Equal(StiResourceType.Csv, form.ResourceType);
                    Assert.Equal(File.ReadAllBytes(path), form.Content);
                    Assert.NotEqual("Logo", form.textBoxName.Text);
                    Assert.StartsWith("Logo", form.textBoxName.Text);

                    form.textBoxName.Text = "Logo";
                    ok.PerformClick();
                    Assert.Equal(DialogResult.None, form.DialogResult);

                    form.textBoxName.Text = "Sales";
                    ok.PerformClick();
                    Assert.Equal(DialogResult.OK, form.DialogResult);
                }
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void NewGisConnectionTakesAFreeNameAndItsKind()
        {
            var report = new StiReport();
            report.Dictionary.Databases.Add(new StiGisDatabase("Regions", "regions.wkt"));

            using (var form = new Stimulsoft.Report.Dictionary.Design.StiGisDatabaseEditForm(report, null))
            {
                var ok = typeof(Stimulsoft.Report.Dictionary.Design.StiGisDatabaseEditForm).GetMethod("This_OkClick", BindingFlags.Instance | BindingFlags.NonPublic);
                Assert.Equal(Stimulsoft.Base.StiGisDataType.Wkt, form.DataType);

                form.tbName.Text = "Regions";
                ok.Invoke(form, new object[] { null, EventArgs.Empty });
                Assert.Equal(DialogResult.None, form.DialogResult);

                form.tbName.Text = "Areas";
                form.DataType = Stimulsoft.Base.StiGisDataType.GeoJSON;
                ok.Invoke(form, new object[] { null, EventArgs.Empty });
                Assert.Equal(DialogResult.OK, form.DialogResult);
                Assert.Equal(Stimulsoft.Base.StiGisDataType.GeoJSON, form.DataType);
            }
        }

        /// <summary>
        /// An ascending group level on a column whose name starts with "NONE" loads back as that column, ascending.
        /// </summary>
        [Fact]
        public void AscendingGroupOnAColumnStartingWithTheMarkerLoadsBack()
        {
            var source = new StiDataTableSource("Staff", "Staff");
            source.Columns.Add(new StiDataColumn("NONEXEMPT", typeof(bool)));

            using (var group = new Stimulsoft.Report.Dictionary.Design.StiColumnsGroup { DataSource = source })
            {
                group.SetResults(new[] { "NONEXEMPT" });
                var zones = (Control)typeof(Stimulsoft.Report.Dictionary.Design.StiColumnsGroup).GetField("zsGroups", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(group);
                var zone = (Stimulsoft.Report.Dictionary.Design.StiGroupZoneControl)zones.Controls[0];

                Assert.Equal("NONEXEMPT", zone.comboBoxColumn.Text);
                Assert.Equal(0, zone.cbOrder.SelectedIndex);
            }
        }

        /// <summary>
        /// A virtual source's group path that ends on a relation (a node with columns below it) selects that node.
        /// </summary>
        [Fact]
        public void GroupPathEndingOnARelationSelectsIt()
        {
            var root = new TreeNode("Orders");
            root.Nodes.Add("Customers").Nodes.Add("Name");

            using (var group = new Stimulsoft.Report.Dictionary.Design.StiColumnsGroup())
            {
                var node = typeof(Stimulsoft.Report.Dictionary.Design.StiColumnsGroup).GetMethod("SelectNode", BindingFlags.Instance | BindingFlags.NonPublic)
                    .Invoke(group, new object[] { root, new[] { "Customers" }, 0 });
                Assert.Same(root.Nodes[0], node);
            }
        }
    }
}
