using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Report.Design.Wizards;
using Stimulsoft.Report.Dictionary;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    public class WizardRelationTests
    {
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
