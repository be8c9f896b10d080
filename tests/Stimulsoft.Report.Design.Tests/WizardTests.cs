using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Wizards;
using Stimulsoft.Report.Dictionary;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    public class WizardTests
    {
        private static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

        /// <summary>
        /// The label wizard (-runwizard=label) makes a report whose data band prints a label a row of the chosen
        /// data source, in the columns, sizes and gaps entered, the label's area marked by a bordered panel.
        /// </summary>
        [Fact]
        public void TheLabelWizardMakesALabelReportOverTheChosenData()
        {
            var table = new DataTable("Customers");
            table.Columns.Add("Name", typeof(string));
            table.Rows.Add("Anna");
            var report = new StiReport();
            report.Dictionary.DataSources.Add(new StiDataTableSource("Customers", "Customers"));
            report.RegData("Customers", table);

            using (var form = new StiLabelReportWizardForm(report))
            {
                form.Show();
                Field<ComboBox>(form, "cbUnit").SelectedIndex = 0;
                Assert.Equal("Customers", ((StiDataSource)Field<ListBox>(form, "lbDataSources").SelectedItem).Name);
                Field<TextBox>(form, "tbLabelWidth").Text = "6";
                Field<TextBox>(form, "tbLabelHeight").Text = "3";
                Field<TextBox>(form, "tbHorizontalGap").Text = "0.5";
                Field<TextBox>(form, "tbVerticalGap").Text = "0.4";
                Field<NumericUpDown>(form, "nuColumns").Value = 3;
                Field<NumericUpDown>(form, "nuRows").Value = 8;

                var wizard = Field<Stimulsoft.Controls.StiWizard>(form, "wizard");
                wizard.SelectedIndex = 1;
                Field<Button>(wizard, "buttonFinish").PerformClick();

                Assert.Equal(DialogResult.OK, form.DialogResult);
                var page = form.CreatedReport.Pages[0];
                var dataBand = page.Components.OfType<StiDataBand>().Single();
                Assert.Equal("Customers", dataBand.DataSourceName);
                Assert.Equal(3, dataBand.Columns);
                Assert.Equal(6, dataBand.ColumnWidth);
                Assert.Equal(0.5, dataBand.ColumnGaps);
                Assert.Equal(3, dataBand.Height);
                Assert.Equal(0.4, page.Components.OfType<StiChildBand>().Single().Height);
                var area = dataBand.Components.OfType<StiPanel>().Single();
                Assert.Equal(6, area.Width);
                Assert.NotNull(form.CreatedReport.Dictionary.DataSources["Customers"]);
                Assert.NotSame(report.Dictionary, form.CreatedReport.Dictionary);
            }
        }

        /// <summary>
        /// The relation page of the master-detail wizard lists, after the "not assigned" node that
        /// starts selected, only the relations from the detail source to the chosen master.
        /// </summary>
        [Fact]
        public void TheRelationPageOffersTheRelationsToTheMaster()
        {
            var report = new StiReport();
            var customers = new StiDataTableSource("Customers", "Customers");
            var orders = new StiDataTableSource("Orders", "Orders");
            var products = new StiDataTableSource("Products", "Products");
            report.Dictionary.DataSources.AddRange(new StiDataSource[] { customers, orders, products });
            var toCustomer = new StiDataRelation("CustomerOrders", customers, orders, new[] { "Id" }, new[] { "CustomerId" });
            var toProduct = new StiDataRelation("ProductOrders", products, orders, new[] { "Id" }, new[] { "ProductId" });
            report.Dictionary.Relations.Add(toCustomer);
            report.Dictionary.Relations.Add(toProduct);

            using (var page = new StiColumnsRelation())
            {
                page.MasterDataSource = customers;
                page.DataSource = orders;

                var nodes = page.tvRelations.Nodes.Cast<TreeNode>().ToList();
                Assert.Equal(2, nodes.Count);
                Assert.Null(nodes[0].Tag);
                Assert.Same(nodes[0], page.tvRelations.SelectedNode);
                Assert.Same(toCustomer, nodes[1].Tag);
            }
        }
    }
}
