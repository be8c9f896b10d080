using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Chart.Editor;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Gauge.Helpers;
using Stimulsoft.Report.Map.Design;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Maps.Design;
using Xunit;

namespace Stimulsoft.Report.Design.Tests
{
    public class GaugePanelTests
    {
        /// <summary>
        /// The preview of the gauge editor (StiGaugePanel) draws its gauge through the engine's gauge painter.
        /// </summary>
        [Fact]
        public void TheGaugeEditorsPreviewDrawsTheGauge()
        {
            var gauge = new StiGauge(new RectangleD(0, 0, 10, 10)) { Name = "Gauge1" };
            StiGaugeV2InitHelper.Init(gauge, StiGaugeType.FullCircular);

            var type = typeof(Stimulsoft.Report.Chart.Design.StiAreaEditor).Assembly.GetType("Stimulsoft.Gauge.Design.StiGaugePanel", true);
            using (var panel = (Panel)Activator.CreateInstance(type, true))
            using (var bitmap = new Bitmap(220, 220))
            {
                panel.BackColor = Color.White;
                panel.Size = bitmap.Size;
                type.GetField("Gauge", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(panel, gauge);

                panel.DrawToBitmap(bitmap, new Rectangle(Point.Empty, bitmap.Size));

                var drawn = 0;
                for (var x = 0; x < bitmap.Width; x += 2)
                    for (var y = 0; y < bitmap.Height; y += 2)
                        if (bitmap.GetPixel(x, y).ToArgb() != Color.White.ToArgb()) drawn++;

                Assert.True(drawn > 100, $"{drawn} points of the preview are drawn");
            }
        }

        private static TreeNode FindNode(TreeNodeCollection nodes, Func<object, bool> match)
        {
            foreach (TreeNode node in nodes)
            {
                if (match(node.Tag)) return node;
                var found = FindNode(node.Nodes, match);
                if (found != null) return found;
            }
            return null;
        }

        /// <summary>
        /// The gauge's designer, opened from the designer window on the selected gauge (as a double click does), shows the
        /// older gauge editor when the designer asks for it; a state indicator added to the round scale from its menu is
        /// in the gauge that OK puts in the page.
        /// </summary>
        [Fact]
        public void TheGaugesDesignerOpensTheGaugeEditorAndOkKeepsAStateIndicatorAddedToTheScale()
        {
            StiExceptionProvider.HideMessages = true;
            var report = new StiReport();
            var gauge = new StiGauge(new RectangleD(0, 0, 3, 3)) { Name = "Gauge1" };
            StiGaugeV2InitHelper.Init(gauge, StiGaugeType.FullCircular);
            report.Pages[0].Components.Add(gauge);

            StiGaugeV2InitHelper.AllowOldEditor = true;
            try
            {
                using (var window = new StiRibbonDesigner(report))
                {
                    window.Show();
                    Application.DoEvents();
                    var designer = (StiDesignerControl)window.DesignerControl;
                    gauge.Select();

                    ModalDialog.Run<StiCloudGaugeForm, bool>(() => { designer.DesignSelectedComponent(); return true; }, form =>
                    {
                        var control = form.GaugeControl;
                        var tree = DesignerDialogs.Field<TreeView>(control, "tvGauge");
                        tree.SelectedNode = FindNode(tree.Nodes, tag => tag is StiRadialScale);
                        // The add button's menu is made when it first opens.
                        var add = DesignerDialogs.Field<ButtonItem>(control, "miAddNewItem");
                        add.Popup(form.PointToScreen(Point.Empty));
                        DesignerDialogs.Field<ButtonItem>(control, "miAddRadialStateIndicator").RaiseClick();
                        add.ClosePopup();
                        DesignerDialogs.Field<Button>(form, "btOk").PerformClick();
                    });
                }
            }
            finally
            {
                StiGaugeV2InitHelper.AllowOldEditor = false;
            }

            var edited = Assert.IsType<StiGauge>(Assert.Single(report.Pages[0].Components.Cast<StiComponent>()));
            Assert.NotSame(gauge, edited);
            Assert.Single(edited.Scales[0].Items.Cast<StiGaugeElement>().OfType<StiStateIndicator>());
            Assert.Empty(gauge.Scales[0].Items.Cast<StiGaugeElement>().OfType<StiStateIndicator>());
        }

        /// <summary>
        /// The gauge editor: the mode set on the gauge in its property grid is the mode of the gauge that OK puts in the page.
        /// </summary>
        [Fact]
        public void TheGaugeEditorKeepsTheModeSetInItsPropertyGridOnOk()
        {
            var report = new StiReport();
            var gauge = new StiGauge(new RectangleD(0, 0, 3, 3)) { Name = "Gauge1", Mode = StiScaleMode.V1 };
            report.Pages[0].Components.Add(gauge);

            using (var form = new StiCloudGaugeForm(gauge))
                ModalDialog.Run<StiCloudGaugeForm, DialogResult>(() => form.ShowDialog(), f =>
                {
                    // The user goes to the styles tab and back, which shows the gauge (the tree's root) in the grid.
                    var tabs = DesignerDialogs.Field<Stimulsoft.Controls.StiTabulator>(f, "tabControl");
                    tabs.SelectedTab = DesignerDialogs.Field<Stimulsoft.Controls.StiTabulatorPage>(f, "pageStyles");
                    tabs.SelectedTab = DesignerDialogs.Field<Stimulsoft.Controls.StiTabulatorPage>(f, "pageGauge");
                    var grid = f.PropertyGrid;
                    TypeDescriptor.GetProperties(grid.SelectedObject)["Mode"].SetValue(grid.SelectedObject, StiScaleMode.V2);
                    DesignerDialogs.Field<Button>(f, "btOk").PerformClick();
                });

            Assert.Equal(StiScaleMode.V2, ((StiGauge)report.Pages[0].Components[0]).Mode);
        }

        /// <summary>
        /// The map's designer, opened from the designer window on the selected map, shows the map designer form on its
        /// choropleth tab; the type chosen there and a value typed for a region are in the map that OK leaves in the page.
        /// </summary>
        [Fact]
        public void TheMapsDesignerOpensTheMapFormAndOkKeepsTheTypeAndAValueChosenInIt()
        {
            StiExceptionProvider.HideMessages = true;
            var report = new StiReport();
            var map = new StiMap(new RectangleD(0, 0, 3, 2)) { Name = "Map1" };
            report.Pages[0].Components.Add(map);

            using (var window = new StiRibbonDesigner(report))
            {
                window.Show();
                Application.DoEvents();
                var designer = (StiDesignerControl)window.DesignerControl;
                map.Select();

                // The map's designer shows its form and goes on (the form is not modal).
                designer.DesignSelectedComponent();
                var form = Assert.Single(Application.OpenForms.OfType<StiMapDesignerForm>());
                var tab = DesignerDialogs.Field<StiMapTabChoroplethControl>(form, "choroplethControl");
                DesignerDialogs.Field<ComboBox>(tab, "comboBoxMapType").SelectedIndex = 1;
                var grid = DesignerDialogs.Field<DataGridView>(tab, "gridData");
                grid.Rows.Cast<DataGridViewRow>().Single(r => (string)r.Cells[0].Value == "CA").Cells[2].Value = "10";
                DesignerDialogs.Field<Button>(form, "btOk").PerformClick();
                Application.DoEvents();
                Assert.True(form.IsDisposed);
            }

            Assert.Same(map, Assert.Single(report.Pages[0].Components.Cast<StiComponent>()));
            Assert.Equal(StiMapType.Group, map.MapType);
            Assert.Equal("10", Assert.Single(map.GetMapData()).Value);
        }

        /// <summary>
        /// The map's link data form with only Key and Value picked leaves the columns at "[No]" empty, so the map renders
        /// the rows' keys with their values.
        /// </summary>
        [Fact]
        public void TheLinkDataFormLeavesTheColumnsNotPickedEmptyAndTheMapRendersItsRows()
        {
            var states = new System.Data.DataTable("States");
            states.Columns.Add("Code", typeof(string));
            states.Columns.Add("Sales", typeof(double));
            states.Rows.Add("CA", 21);
            states.Rows.Add("TX", 18);
            var report = new StiReport();
            report.RegData("States", states);
            report.Dictionary.Synchronize();
            var map = new StiMap(new RectangleD(0, 0, 18, 12)) { Name = "Map1", DataFrom = StiMapSource.DataColumns };
            report.Pages[0].Components.Add(map);

            ModalDialog.Run<StiMapTabDataSourceForm, DialogResult>(() => new StiMapTabDataSourceForm(null, map).ShowDialog(), form =>
            {
                DesignerDialogs.Field<Control>(form, "dropButtonColumnKey").Text = "States.Code";
                DesignerDialogs.Field<Control>(form, "dropButtonColumnValue").Text = "States.Sales";
                DesignerDialogs.Field<Button>(form, "btOk").PerformClick();
            });

            Assert.Equal("", map.NameDataColumn);
            report.Render();
            var rendered = report.RenderedPages[0].Components.OfType<StiMap>().Single();
            Assert.Equal(new[] { "CA 21", "TX 18" }, rendered.GetMapData().Select(d => d.Key + " " + d.Value).ToArray());
        }
    }
}
