using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Controls;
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

        /// <summary>
        /// A level picked by mouse from the settings button, which a narrow grid shows in its toolbar's overflow popup,
        /// leaves that popup closed (under Mono it stayed on screen, deaf to clicks and Escape).
        /// </summary>
        [Fact]
        public void ALevelPickedFromTheToolbarsOverflowLeavesNoPopupOpen()
        {
            var level = StiOptions.Designer.PropertyGrid.PropertyLevel;
            using (var form = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(50, 50), Size = new Size(200, 400) })
            using (var propertyGrid = new StiReportPropertyGrid { Dock = DockStyle.Fill })
            {
                try
                {
                    form.Controls.Add(propertyGrid);
                    form.Show();
                    for (var i = 0; i < 10; i++) Application.DoEvents();
                    var toolBar = propertyGrid.ToolBar;
                    var settings = toolBar.Controls.OfType<StiToolButtonX>().Single();

                    DesignerDialogs.Click(toolBar, new Point(toolBar.Width - 3, toolBar.Height / 2));
                    Assert.NotSame(toolBar, settings.Parent);
                    DesignerDialogs.Click(settings, new Point(settings.Width / 2, settings.Height / 2));
                    var basic = propertyGrid.ContextMenuBar.Items[0].SubItems.Cast<BaseItem>().Single(i => i.Text == "Basic");
                    DesignerDialogs.Click(basic.ContainerControl, new Point(basic.Bounds.X + 5, basic.Bounds.Y + basic.Bounds.Height / 2));

                    Assert.Equal(StiLevel.Basic, StiOptions.Designer.PropertyGrid.PropertyLevel);
                    Assert.Same(toolBar, settings.Parent);
                }
                finally
                {
                    StiOptions.Designer.PropertyGrid.PropertyLevel = level;
                }
            }
        }
    }
}
