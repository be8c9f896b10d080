using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.PropertyGrid;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    public class PropertyGridTests
    {
        private static IEnumerable<GridItem> Items(GridItem item) =>
            new[] { item }.Concat(item.GridItems.Cast<GridItem>().SelectMany(Items));

        [Fact]
        public void TheDesignersPropertyGridListsThePropertiesOfTheComponentItShows()
        {
            using (var form = new Form())
            using (var propertyGrid = new StiReportPropertyGrid { Dock = DockStyle.Fill })
            {
                form.Controls.Add(propertyGrid);
                form.Show();
                var text = new StiText { Name = "Text1" };

                propertyGrid.SelectedObject = text;

                var grid = propertyGrid.Controls.OfType<System.Windows.Forms.PropertyGrid>().Single();
                var root = grid.SelectedGridItem;
                while (root.Parent != null) root = root.Parent;
                Assert.Contains(Items(root), i => i.PropertyDescriptor?.Name == "Name" && Equals(i.Value, "Text1"));
            }
        }
    }
}
