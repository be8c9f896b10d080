using System.Drawing;
using System.Linq;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Image;
using Stimulsoft.Dashboard.Drawing.Atoms;
using Stimulsoft.Report;
using Xunit;

namespace Stimulsoft.Dashboard.Tests
{
    public class DashboardViewerElementsTests
    {
        /// <summary>
        /// The image element's atom (which the viewer's image control and the image export tool draw through) draws its
        /// image in proportion, centred in its place.
        /// </summary>
        [Fact]
        public void ImageElementIsDrawnInProportionAtItsAlignment()
        {
            byte[] png;
            using (var red = new Bitmap(20, 10))
            using (var stream = new System.IO.MemoryStream())
            {
                using (var g = Graphics.FromImage(red)) g.Clear(Color.Red);
                red.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
                png = stream.ToArray();
            }
            var report = new StiReport();
            var dashboard = new StiDashboard { Name = "Dashboard1" };
            report.Pages.Add(dashboard);
            var image = new StiImageElement { Name = "Image1", Width = 200, Height = 200, Image = png };
            dashboard.Components.Add(image);

            using (var bitmap = new Bitmap(200, 200))
            {
                using (var g = Graphics.FromImage(bitmap))
                {
                    g.Clear(Color.White);
                    StiElementAtom.PaintElement(g, new RectangleD(0, 0, 200, 200), image);
                }

                // A band 200 wide and 100 high across the middle: red at the centre, white at the top and bottom.
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(100, 100).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(100, 20).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(100, 180).ToArgb());
            }
        }
        /// <summary>
        /// The viewer's visualizers of the gauge and indicator elements (as the dashboard viewer finds them by the
        /// elements' types) give their element controls, which draw.
        /// </summary>
        [Fact]
        public void GaugeAndIndicatorElementsGetTheirViewerControls()
        {
            var report = new StiReport();
            var dashboard = new StiDashboard { Name = "Dashboard1" };
            report.Pages.Add(dashboard);
            var gauge = new Components.Gauge.StiGaugeElement { Name = "Gauge1", Width = 200, Height = 200 };
            var indicator = new Components.Indicator.StiIndicatorElement { Name = "Indicator1", Width = 200, Height = 100 };
            dashboard.Components.Add(gauge);
            dashboard.Components.Add(indicator);

            var gaugeVisualizer = (Visualizers.StiGdiVisualizer)Visualizers.StiVisualizer.GetVisualizer(gauge.GetType(), Base.StiGuiMode.Gdi);
            var indicatorVisualizer = (Visualizers.StiGdiVisualizer)Visualizers.StiVisualizer.GetVisualizer(indicator.GetType(), Base.StiGuiMode.Gdi);
            using (var gaugeControl = gaugeVisualizer.Render(gauge))
            using (var indicatorControl = indicatorVisualizer.Render(indicator))
            {
                Assert.IsType<Viewer.Elements.Gauge.StiGaugeElementControl>(gaugeControl);
                Assert.IsType<Viewer.Elements.Indicator.StiIndicatorElementControl>(indicatorControl);
                foreach (var control in new[] { gaugeControl, indicatorControl })
                {
                    control.Size = new Size(200, 100);
                    using (var bitmap = new Bitmap(200, 100))
                        control.DrawToBitmap(bitmap, new Rectangle(0, 0, 200, 100));
                }
            }
        }

        /// <summary>
        /// A text element has no dashboard interaction; a mouse move over its viewer control threw and ended the viewer.
        /// </summary>
        [Fact]
        public void TheMouseMovesOverATextElement()
        {
            var report = new StiReport();
            var dashboard = new StiDashboard { Name = "Dashboard1" };
            report.Pages.Add(dashboard);
            var text = new Components.Text.StiTextElement { Name = "Text1", Width = 200, Height = 100 };
            dashboard.Components.Add(text);

            var visualizer = (Visualizers.StiGdiVisualizer)Visualizers.StiVisualizer.GetVisualizer(text.GetType(), Base.StiGuiMode.Gdi);
            using (var control = visualizer.Render(text))
            {
                var textControl = Assert.IsType<Viewer.Elements.Text.StiTextElementControl>(control);
                textControl.Size = new Size(200, 100);
                typeof(System.Windows.Forms.Control).GetMethod("OnMouseMove", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(textControl, new object[] { new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.None, 0, 50, 50, 0) });
            }
        }

        /// <summary>
        /// The range selector of years from 2019 to 2024 starts with all of them picked (its start stayed at 100).
        /// </summary>
        [Fact]
        public void RangeSelectorStartsWithTheRangeOfItsValues()
        {
            var report = new StiReport();
            var sales = new System.Data.DataTable("Sales");
            sales.Columns.Add("Year", typeof(int));
            sales.Rows.Add(2019);
            sales.Rows.Add(2024);
            report.RegData("Sales", sales);
            report.Dictionary.Synchronize();
            var dashboard = new StiDashboard { Name = "Dashboard1" };
            report.Pages.Add(dashboard);
            var element = new Components.RangeSelector.StiRangeSelectorElement { Name = "RangeSelector1", Arguments = new Components.RangeSelector.StiArgumentRangeSelectorMeter("Sales.Year", "Year") };
            dashboard.Components.Add(element);

            using (var control = (Viewer.Elements.StiElementControl)((Visualizers.StiGdiVisualizer)Visualizers.StiVisualizer.GetVisualizer(element.GetType(), Base.StiGuiMode.Gdi)).Render(element))
            {
                var slider = (Viewer.Controls.RangeSelector.StiRangeSelectorControl)control.Child;
                Assert.Equal(new[] { 2019m, 2024m }, new[] { slider.SelectionFrom, slider.SelectionTo });
            }
        }

        /// <summary>
        /// The combo box and tree view box elements get their viewer controls by selection mode.
        /// </summary>
        [Fact]
        public void ComboBoxAndTreeViewBoxElementsGetTheirViewerControls()
        {
            var report = new StiReport();
            var dashboard = new StiDashboard { Name = "Dashboard1" };
            report.Pages.Add(dashboard);
            var comboBox = new Components.ComboBox.StiComboBoxElement { Name = "ComboBox1", SelectionMode = Report.Dashboard.StiItemSelectionMode.Single };
            var treeViewBox = new Components.TreeViewBox.StiTreeViewBoxElement { Name = "TreeViewBox1", SelectionMode = Report.Dashboard.StiItemSelectionMode.Multiple };
            dashboard.Components.Add(comboBox);
            dashboard.Components.Add(treeViewBox);

            var comboBoxVisualizer = (Visualizers.StiGdiVisualizer)Visualizers.StiVisualizer.GetVisualizer(comboBox.GetType(), Base.StiGuiMode.Gdi);
            using (var oneControl = comboBoxVisualizer.Render(comboBox))
            using (var treeViewBoxControl = ((Visualizers.StiGdiVisualizer)Visualizers.StiVisualizer.GetVisualizer(treeViewBox.GetType(), Base.StiGuiMode.Gdi)).Render(treeViewBox))
            {
                Assert.IsType<Viewer.Elements.ComboBox.StiOneComboBoxElementControl>(oneControl);
                Assert.IsType<Viewer.Elements.TreeViewBox.StiMultiTreeViewBoxElementControl>(treeViewBoxControl);
            }
            comboBox.SelectionMode = Report.Dashboard.StiItemSelectionMode.Multiple;
            using (var multiControl = comboBoxVisualizer.Render(comboBox))
                Assert.IsType<Viewer.Elements.ComboBox.StiMultiComboBoxElementControl>(multiControl);
        }

        /// <summary>
        /// A multi-pick combo box whose East and South are unticked in its drop-down reads the items ticked when closed,
        /// joined by the list separator ("North, West"), not the last item clicked with its box.
        /// </summary>
        [Fact]
        public void MultiComboBoxReadsItsTickedItemsWhenClosed()
        {
            var report = new StiReport();
            var sales = new System.Data.DataTable("Sales");
            sales.Columns.Add("Region");
            foreach (var region in new[] { "East", "North", "South", "West" })
                sales.Rows.Add(region);
            report.RegData("Sales", sales);
            report.Dictionary.Synchronize();
            var dashboard = new StiDashboard { Name = "Dashboard1" };
            report.Pages.Add(dashboard);
            var element = new Components.ComboBox.StiComboBoxElement { Name = "ComboBox1", SelectionMode = Report.Dashboard.StiItemSelectionMode.Multiple };
            element.KeyMeter = new Components.ComboBox.StiKeyComboBoxMeter("Sales.Region", "Region");
            dashboard.Components.Add(element);

            using (var control = (Viewer.Elements.StiElementControl)((Visualizers.StiGdiVisualizer)Visualizers.StiVisualizer.GetVisualizer(element.GetType(), Base.StiGuiMode.Gdi)).Render(element))
            {
                control.RefreshChild(Report.Dashboard.StiElementDataCache.GetOrCreate(element));
                var combo = (System.Windows.Forms.ComboBox)control.Child;
                var flags = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
                foreach (var index in new[] { 0, 2 })
                {
                    combo.SelectedIndex = index;
                    typeof(System.Windows.Forms.ComboBox).GetMethod("OnSelectionChangeCommitted", flags).Invoke(combo, new object[] { System.EventArgs.Empty });
                }

                Bitmap Draw(System.Action<Graphics, Rectangle> draw)
                {
                    var bitmap = new Bitmap(150, 20);
                    using (var g = Graphics.FromImage(bitmap))
                        draw(g, new Rectangle(0, 0, 150, 20));
                    return bitmap;
                }
                using (var closed = Draw((g, r) => typeof(System.Windows.Forms.ComboBox).GetMethod("OnDrawItem", flags).Invoke(combo, new object[] {
                    new System.Windows.Forms.DrawItemEventArgs(g, combo.Font, r, combo.SelectedIndex, System.Windows.Forms.DrawItemState.ComboBoxEdit, combo.ForeColor, combo.BackColor) })))
                using (var expected = Draw((g, r) => { g.Clear(combo.BackColor); System.Windows.Forms.TextRenderer.DrawText(g, "North, West", combo.Font, r, combo.ForeColor,
                    System.Windows.Forms.TextFormatFlags.VerticalCenter | System.Windows.Forms.TextFormatFlags.SingleLine | System.Windows.Forms.TextFormatFlags.EndEllipsis); }))
                    for (var x = 0; x < 150; x++)
                        for (var y = 0; y < 20; y++)
                            Assert.Equal(expected.GetPixel(x, y), closed.GetPixel(x, y));
            }
        }

        /// <summary>
        /// A tree view box in its default selection mode starts in the viewer with every node ticked, and its default
        /// filter keeps every row too (it filtered on its first value while all nodes showed ticked).
        /// </summary>
        [Fact]
        public void TreeViewBoxStartsWithTheRowsItsTicksShow()
        {
            var report = new StiReport();
            var sales = new System.Data.DataTable("Sales");
            sales.Columns.Add("Region");
            sales.Rows.Add("East");
            sales.Rows.Add("North");
            report.RegData("Sales", sales);
            report.Dictionary.Synchronize();
            var dashboard = new StiDashboard { Name = "Dashboard1" };
            report.Pages.Add(dashboard);
            var element = new Components.TreeViewBox.StiTreeViewBoxElement { Name = "TreeViewBox1" };
            element.KeyMeters.Add(new Components.TreeView.StiKeyTreeViewMeter("Sales.Region", "Region"));
            dashboard.Components.Add(element);

            ((Report.Dashboard.IStiFilterElement)element).ApplyDefaultFilters();
            using (var control = (Viewer.Elements.StiElementControl)((Visualizers.StiGdiVisualizer)Visualizers.StiVisualizer.GetVisualizer(element.GetType(), Base.StiGuiMode.Gdi)).Render(element))
            {
                control.RefreshChild(Report.Dashboard.StiElementDataCache.GetOrCreate(element));
                var box = (Viewer.Controls.TreeView.StiTreeViewBox)control.Child;
                Assert.True(box.CheckBoxes);
                Assert.All(box.Nodes.Cast<Viewer.Controls.TreeView.StiTreeNode>(), n => Assert.Equal(StiCheckState.Checked, n.State));
                Assert.Empty(element.UserFilters);
            }
        }

        /// <summary>
        /// A tree view box that shows its All entry, with a node taken out of the pick and then ticked again, filters
        /// no rows any more (the filter stayed on the other node).
        /// </summary>
        [Fact]
        public void TreeViewBoxWithAllDropsItsFilterWhenEveryNodeIsTickedAgain()
        {
            var report = new StiReport();
            var sales = new System.Data.DataTable("Sales");
            sales.Columns.Add("Region");
            sales.Rows.Add("North");
            sales.Rows.Add("South");
            report.RegData("Sales", sales);
            report.Dictionary.Synchronize();
            var dashboard = new StiDashboard { Name = "Dashboard1" };
            report.Pages.Add(dashboard);
            var element = new Components.TreeViewBox.StiTreeViewBoxElement { Name = "TreeViewBox1", ShowAllValue = true };
            element.KeyMeters.Add(new Components.TreeView.StiKeyTreeViewMeter("Sales.Region", "Region"));
            dashboard.Components.Add(element);

            using (var control = (Viewer.Elements.StiElementControl)((Visualizers.StiGdiVisualizer)Visualizers.StiVisualizer.GetVisualizer(element.GetType(), Base.StiGuiMode.Gdi)).Render(element))
            {
                control.RefreshChild(Report.Dashboard.StiElementDataCache.GetOrCreate(element));
                var south = (Viewer.Controls.TreeView.StiTreeNode)((Viewer.Controls.TreeView.StiTreeViewBox)control.Child).Nodes[2];
                var filters = new System.Collections.Generic.List<string>();
                for (var step = 0; step < 2; step++)
                {
                    south.Toggle();
                    var watch = System.Diagnostics.Stopwatch.StartNew();
                    while (watch.ElapsedMilliseconds < 600)
                    {
                        System.Windows.Forms.Application.DoEvents();
                        System.Threading.Thread.Sleep(20);
                    }
                    filters.Add(string.Join(",", element.UserFilters.Select(f => f.Value)));
                }

                Assert.Equal(new[] { "North", "" }, filters);
            }
        }

        /// <summary>
        /// A tree view box filtering by full path, with one city taken out of the pick, filters on the regions and cities
        /// of the ticked paths (it filtered on nothing).
        /// </summary>
        [Fact]
        public void TreeViewBoxByFullPathFiltersOnTheTickedPaths()
        {
            var report = new StiReport();
            var sales = new System.Data.DataTable("Sales");
            sales.Columns.Add("Region");
            sales.Columns.Add("City");
            sales.Rows.Add("North", "Paris");
            sales.Rows.Add("North", "Rome");
            sales.Rows.Add("South", "Oslo");
            report.RegData("Sales", sales);
            report.Dictionary.Synchronize();
            var dashboard = new StiDashboard { Name = "Dashboard1" };
            report.Pages.Add(dashboard);
            var element = new Components.TreeViewBox.StiTreeViewBoxElement { Name = "TreeViewBox1", FilterMode = Report.Dashboard.StiItemFilterMode.FullPath };
            element.KeyMeters.Add(new Components.TreeView.StiKeyTreeViewMeter("Sales.Region", "Region"));
            element.KeyMeters.Add(new Components.TreeView.StiKeyTreeViewMeter("Sales.City", "City"));
            dashboard.Components.Add(element);

            using (var control = (Viewer.Elements.StiElementControl)((Visualizers.StiGdiVisualizer)Visualizers.StiVisualizer.GetVisualizer(element.GetType(), Base.StiGuiMode.Gdi)).Render(element))
            {
                control.RefreshChild(Report.Dashboard.StiElementDataCache.GetOrCreate(element));
                var box = (Viewer.Controls.TreeView.StiTreeViewBox)control.Child;
                box.GetAllNodes(null).Single(n => n.Text == "Rome").Toggle();
                var watch = System.Diagnostics.Stopwatch.StartNew();
                while (watch.ElapsedMilliseconds < 600)
                {
                    System.Windows.Forms.Application.DoEvents();
                    System.Threading.Thread.Sleep(20);
                }

                Assert.Equal(new[] { "North", "Oslo", "Paris", "South" }, element.UserFilters.Select(f => f.Value).OrderBy(v => v));
            }
        }

        /// <summary>
        /// The online map element with GIS data gets, through its visualizer, the GIS element control, whose map draws
        /// the geometries of its rows in their colors (no map tiles under them).
        /// </summary>
        [Fact]
        public void OnlineMapWithGisDataDrawsItsGeometries()
        {
            var shapes = new System.Data.DataTable("Shapes");
            shapes.Columns.Add("Geometry", typeof(string));
            shapes.Columns.Add("Color", typeof(string));
            shapes.Rows.Add("POLYGON ((0 0, 10 0, 10 10, 0 10, 0 0))", "Blue");
            shapes.Rows.Add("LINESTRING (0 0, 10 10)", "Green");
            shapes.Rows.Add("{\"type\":\"Point\",\"coordinates\":[8,2]}", "Red");

            var report = new StiReport();
            report.RegData("Shapes", shapes);
            report.Dictionary.Synchronize();
            var dashboard = new StiDashboard { Name = "Dashboard1" };
            report.Pages.Add(dashboard);
            var map = new Components.OnlineMap.StiOnlineMapElement { Name = "OnlineMap1", Width = 200, Height = 200 };
            map.Gis = new Components.OnlineMap.StiGisMapMeter("Shapes.Geometry", "Geometry");
            map.GisColor = new Components.OnlineMap.StiGisMapColorMeter("Shapes.Color", "Color");
            dashboard.Components.Add(map);

            Report.Dashboard.StiElementDataCache.CleanCache();
            Report.Dashboard.StiElementDataCache.GetOrCreate(map);
            var visualizer = (Visualizers.StiGdiVisualizer)Visualizers.StiVisualizer.GetVisualizer(map.GetType(), Base.StiGuiMode.Gdi);
            using (var control = (Viewer.Elements.Table.StiGisElementControl)visualizer.Render(map))
            using (var bitmap = new Bitmap(200, 200))
            {
                control.Size = new Size(200, 200);
                control.RefreshStatus(false);
                Assert.Equal(new Rectangle(0, 0, 200, 200), control.Child.Bounds);
                control.Child.DrawToBitmap(bitmap, new Rectangle(0, 0, 200, 200));

                // The square fills the map inside a margin of 20: tinted blue inside, its blue edge at x = 20; the point
                // (8, 2) is a placemark in the icon color; the corners outside it stay white.
                var inside = bitmap.GetPixel(40, 100);
                Assert.True(inside.B == 255 && inside.R < 250, inside.ToString());
                var edge = bitmap.GetPixel(20, 100);
                Assert.True(edge.B > 200 && edge.R < 100, edge.ToString());
                Assert.Equal(Color.FromArgb(68, 114, 196).ToArgb(), bitmap.GetPixel(148, 148).ToArgb());
                Assert.Equal(Color.White.ToArgb(), bitmap.GetPixel(5, 5).ToArgb());
            }
        }
    

        [System.Runtime.InteropServices.DllImport("libX11.so.6")] private static extern System.IntPtr XOpenDisplay(System.IntPtr name);
        [System.Runtime.InteropServices.DllImport("libX11.so.6")] private static extern byte XKeysymToKeycode(System.IntPtr display, System.IntPtr keysym);
        [System.Runtime.InteropServices.DllImport("libX11.so.6")] private static extern int XCloseDisplay(System.IntPtr display);
        [System.Runtime.InteropServices.DllImport("libXtst.so.6")] private static extern int XTestFakeMotionEvent(System.IntPtr display, int screen, int x, int y, System.IntPtr delay);
        [System.Runtime.InteropServices.DllImport("libXtst.so.6")] private static extern int XTestFakeButtonEvent(System.IntPtr display, uint button, bool press, System.IntPtr delay);
        [System.Runtime.InteropServices.DllImport("libXtst.so.6")] private static extern int XTestFakeKeyEvent(System.IntPtr display, uint keycode, bool press, System.IntPtr delay);

        /// <summary>
        /// A date picked with the X server's mouse in the date picker's calendar is the picker's date, and a key typed
        /// next reaches the window (the closed and disposed calendar drop-down keeps no hold of the keyboard, which under
        /// Mono threw on it).
        /// </summary>
        [Fact]
        public void KeyReachesTheWindowAfterADateIsPicked()
        {
            using (var form = new System.Windows.Forms.Form { Size = new Size(300, 300), StartPosition = System.Windows.Forms.FormStartPosition.Manual, Location = new Point(50, 50) })
            {
                var picker = new Viewer.Controls.DatePicker.StiDateTimePicker(new Components.DatePicker.StiDatePickerElement()) { Dock = System.Windows.Forms.DockStyle.Top };
                var box = new System.Windows.Forms.TextBox { Dock = System.Windows.Forms.DockStyle.Bottom };
                form.Controls.Add(box);
                form.Controls.Add(picker);
                picker.SelectionStart = new System.DateTime(2001, 1, 1);
                var calendar = new System.Windows.Forms.MonthCalendar().Size;
                string typed = null;
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                var ticks = 0;
                timer.Tick += (s, e) =>
                {
                    ticks++;
                    if (ticks == 2) Press(picker.PointToScreen(new Point(picker.Width / 2, picker.Height / 2)), '\0', 1);
                    if (ticks == 12) Press(picker.PointToScreen(new Point(calendar.Width / 2, picker.Height + calendar.Height / 2)), '\0', 1);
                    if (ticks == 22) box.Focus();
                    if (ticks == 24) Press(box.PointToScreen(new Point(5, 5)), 'a', 0);
                    if (box.Text.Length > 0 || ticks > 80) form.Close();
                };
                timer.Start();
                try { form.ShowDialog(); typed = box.Text; }
                catch (System.ObjectDisposedException) { typed = "thrown"; }
                timer.Dispose();

                Assert.Equal("a", typed);
                Assert.NotEqual(new System.DateTime(2001, 1, 1), picker.SelectionStart);
            }
        }

        /// <summary>
        /// The date picker's box in AutoRange mode (the range of the dates of its data) shows both ends of its range, as in
        /// Range mode: its text reaches twice as far as the one date of Single mode.
        /// </summary>
        [Fact]
        public void DatePickerBoxInAutoRangeShowsTheRange()
        {
            int TextRight(Report.Dashboard.StiDateSelectionMode mode)
            {
                using (var picker = new Viewer.Controls.DatePicker.StiDateTimePicker(new Components.DatePicker.StiDatePickerElement()) { Size = new Size(400, 30), SelectionMode = mode })
                using (var bitmap = new Bitmap(400, 30))
                {
                    picker.SelectionStart = new System.DateTime(2026, 1, 5);
                    picker.SelectionEnd = new System.DateTime(2026, 8, 9);
                    picker.DrawToBitmap(bitmap, new Rectangle(0, 0, 400, 30));
                    return Enumerable.Range(0, 370).Last(x => Enumerable.Range(0, 30).Any(y => bitmap.GetPixel(x, y).GetBrightness() < 0.5f));
                }
            }

            Assert.True(TextRight(Report.Dashboard.StiDateSelectionMode.AutoRange) > 2 * TextRight(Report.Dashboard.StiDateSelectionMode.Single));
        }

        /// <summary>
        /// In Range mode the date picker's calendar stays open after the first pick, so a range over several months is
        /// picked with the X server's mouse: a day, the calendar's next-month button, a day of that month.
        /// </summary>
        [Fact]
        public void RangeOverTwoMonthsIsPickedInTheCalendar()
        {
            using (var form = new System.Windows.Forms.Form { Size = new Size(300, 300), StartPosition = System.Windows.Forms.FormStartPosition.Manual, Location = new Point(50, 50) })
            {
                var picker = new Viewer.Controls.DatePicker.StiDateTimePicker(new Components.DatePicker.StiDatePickerElement()) { Dock = System.Windows.Forms.DockStyle.Top, SelectionMode = Report.Dashboard.StiDateSelectionMode.Range };
                form.Controls.Add(picker);
                picker.SelectionStart = picker.SelectionEnd = new System.DateTime(2026, 3, 1);
                var changes = 0;
                picker.DateChanged += (s, e) => changes++;
                // The calendar takes the drop-down's font; the middle of its third row of days (the 18th of March, the 15th of April).
                var calendar = new System.Windows.Forms.MonthCalendar { Font = new System.Windows.Forms.ToolStripDropDown().Font }.Size;
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                var ticks = 0;
                timer.Tick += (s, e) =>
                {
                    ticks++;
                    if (ticks == 2) Press(picker.PointToScreen(new Point(picker.Width / 2, picker.Height / 2)), '\0', 1);
                    if (ticks == 12 || ticks == 32) Press(picker.PointToScreen(new Point(calendar.Width / 2, picker.Height + calendar.Height * 11 / 20)), '\0', 1);
                    if (ticks == 22) Press(picker.PointToScreen(new Point(calendar.Width - 18, picker.Height + 19)), '\0', 1);
                    if (ticks > 42) form.Close();
                };
                timer.Start();
                form.ShowDialog();
                timer.Dispose();

                Assert.Equal(1, changes);
                Assert.Equal(new System.DateTime(2026, 3, 18), picker.SelectionStart);
                Assert.Equal(new System.DateTime(2026, 4, 15), picker.SelectionEnd);
            }
        }

        /// <summary>
        /// A click on the tree view box (its viewer control over the data) drops down its tree from the drop-down's top
        /// (under Mono it lay above it, out of sight), and a click on a node's box there takes the node out of the pick:
        /// the box filters by the other node.
        /// </summary>
        [Fact]
        public void TreeViewBoxDropsDownItsNodesAndAClickOnABoxFilters()
        {
            var report = new StiReport();
            var sales = new System.Data.DataTable("Sales");
            sales.Columns.Add("Region");
            sales.Rows.Add("North");
            sales.Rows.Add("South");
            report.RegData("Sales", sales);
            report.Dictionary.Synchronize();
            var dashboard = new StiDashboard { Name = "Dashboard1" };
            report.Pages.Add(dashboard);
            var element = new Components.TreeViewBox.StiTreeViewBoxElement { Name = "TreeViewBox1", Width = 200, Height = 30 };
            element.KeyMeters.Add(new Components.TreeView.StiKeyTreeViewMeter("Sales.Region", "Region"));
            dashboard.Components.Add(element);

            using (var form = new System.Windows.Forms.Form { Size = new Size(300, 400), StartPosition = System.Windows.Forms.FormStartPosition.Manual, Location = new Point(50, 50) })
            using (var control = (Viewer.Elements.StiElementControl)((Visualizers.StiGdiVisualizer)Visualizers.StiVisualizer.GetVisualizer(element.GetType(), Base.StiGuiMode.Gdi)).Render(element))
            {
                form.Controls.Add(control);
                control.CreateChild();
                control.Bounds = new Rectangle(0, 0, 200, 30);
                control.RefreshChild(Report.Dashboard.StiElementDataCache.GetOrCreate(element));
                var box = (Viewer.Controls.TreeView.StiTreeViewBox)control.Child;
                var south = (Viewer.Controls.TreeView.StiTreeNode)box.Nodes[1];
                var treeTop = -1;
                var popupSize = Size.Empty;
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                var ticks = 0;
                timer.Tick += (s, e) =>
                {
                    ticks++;
                    if (ticks == 2) Press(box.PointToScreen(new Point(box.Width / 2, box.Height / 2)), '\0', 1);
                    if (ticks == 12) { treeTop = south.TreeView.Top; popupSize = south.TreeView.Parent.Size; }
                    if (ticks == 12) Press(south.TreeView.PointToScreen(new Point(south.Bounds.Left - 3, south.Bounds.Top + south.Bounds.Height / 2)), '\0', 1);
                    if (ticks > 30) form.Close();
                };
                timer.Start();
                form.ShowDialog();
                timer.Dispose();

                Assert.Equal(0, treeTop);
                Assert.Equal(south.TreeView.Size, popupSize);
                Assert.Equal(StiCheckState.Unchecked, south.State);
                Assert.Equal("North", Assert.Single(element.UserFilters).Value);
            }
        }

        /// <summary>
        /// A chart whose click applies a filter (set in its interaction) filters the other elements of the viewer on the
        /// column clicked with the X server's mouse: the table and the pivot table show West's rows alone; a second click
        /// on that column takes the filter away (the pivot table shows all regions again).
        /// </summary>
        [Fact]
        public void ClickOnAChartColumnFiltersTheOtherElementsAndASecondClickUndoesIt()
        {
            var sales = new System.Data.DataTable("Sales");
            sales.Columns.Add("Region");
            sales.Columns.Add("Fruit");
            sales.Columns.Add("Amount", typeof(decimal));
            foreach (var row in new[] { "East Apple 10", "East Banana 20", "North Cherry 12", "North Pear 18", "South Kiwi 15", "South Lemon 25", "West Mango 20", "West Plum 30" })
                sales.Rows.Add(row.Split(' ')[0], row.Split(' ')[1], decimal.Parse(row.Split(' ')[2]));
            var report = new StiReport();
            report.RegData("Sales", sales);
            report.Dictionary.Synchronize();
            report.Pages.Clear();
            var dashboard = new StiDashboard { Name = "Dashboard1" };
            report.Pages.Add(dashboard);
            var chart = new Components.Chart.StiChartElement { Name = "Chart1", Width = 400, Height = 300 };
            chart.Arguments.Add(new Components.Chart.StiArgumentChartMeter("Sales.Region", "Region"));
            chart.Values.Add(new Components.Chart.StiValueChartMeter("Sum(Sales.Amount)", "Amount", Report.Dashboard.StiChartSeriesType.ClusteredColumn));
            ((Interactions.StiDashboardInteraction)chart.DashboardInteraction).OnClick = Report.Dashboard.StiInteractionOnClick.ApplyFilter;
            var table = new Components.Table.StiTableElement { Name = "Table1", Left = 410, Width = 300, Height = 300 };
            table.Columns.Add(new Components.Table.StiDimensionColumn("Sales.Region", "Region"));
            table.Columns.Add(new Components.Table.StiDimensionColumn("Sales.Amount", "Amount"));
            dashboard.Components.Add(chart);
            var pivot = new Components.PivotTable.StiPivotTableElement { Name = "Pivot1", Top = 310, Width = 400, Height = 200 };
            pivot.Rows.Add(new Components.PivotTable.StiPivotRow("Sales.Region", "Region"));
            pivot.Columns.Add(new Components.PivotTable.StiPivotColumn("Sales.Fruit", "Fruit"));
            pivot.Summaries.Add(new Components.PivotTable.StiPivotSummary("Sum(Sales.Amount)", "Amount"));
            dashboard.Components.Add(table);
            dashboard.Components.Add(pivot);

            var rows = new System.Collections.Generic.List<string>();
            using (var form = new System.Windows.Forms.Form { Size = new Size(800, 600), StartPosition = System.Windows.Forms.FormStartPosition.Manual, Location = new Point(0, 0) })
            using (var viewer = new Viewer.StiDashboardViewerControl(report) { Dock = System.Windows.Forms.DockStyle.Fill })
            using (var closer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                closer.Tick += (s, e) => System.Windows.Forms.Application.OpenForms.OfType<Viewer.Trial.StiUsingTrialVersionForm>().ToList().ForEach(n => n.AcceptButton.PerformClick());
                closer.Start();
                form.Controls.Add(viewer);
                form.Show();
                foreach (var click in new[] { false, true, true })
                {
                    // West's column is the last of the four, as high as most of the chart.
                    var chartControl = All(form).OfType<Viewer.Elements.Chart.StiChartElementControl>().FirstOrDefault();
                    if (click) Press(chartControl.PointToScreen(new Point(chartControl.Width - 40, chartControl.Height - 60)), '\0', 1);
                    var watch = System.Diagnostics.Stopwatch.StartNew();
                    while (watch.ElapsedMilliseconds < 2000)
                    {
                        System.Windows.Forms.Application.DoEvents();
                        System.Threading.Thread.Sleep(20);
                    }
                    var regions = Report.Dashboard.StiPivotTableToCrossTabCache.Get(pivot).CrossTabInfo.Cross.Cells.SelectMany(c => c)
                        .Select(c => c.Text).Where(t => new[] { "East", "North", "South", "West" }.Contains(t));
                    rows.Add(All(form).OfType<Viewer.Controls.Table.StiTableViewControl>().Single().Rows.Count + " " + string.Join(",", regions));
                }
            }

            Assert.Equal(new[] { "8 East,North,South,West", "2 West", "8 East,North,South,West" }, rows);
        }

        private static System.Collections.Generic.IEnumerable<System.Windows.Forms.Control> All(System.Windows.Forms.Control control)
        {
            return control.Controls.Cast<System.Windows.Forms.Control>().SelectMany(c => new[] { c }.Concat(All(c)));
        }

        /// <summary>
        /// A node double clicked in the one-pick tree view box's drop-down is picked and closes the drop-down, and a key
        /// typed next reaches the window (under Mono the closed drop-down kept the keyboard: keys were lost and, once it
        /// was disposed, the next click threw).
        /// </summary>
        [Fact]
        public void KeyReachesTheWindowAfterATreeViewBoxPick()
        {
            var report = new StiReport();
            var sales = new System.Data.DataTable("Sales");
            sales.Columns.Add("Region");
            sales.Rows.Add("North");
            sales.Rows.Add("South");
            report.RegData("Sales", sales);
            report.Dictionary.Synchronize();
            var dashboard = new StiDashboard { Name = "Dashboard1" };
            report.Pages.Add(dashboard);
            var element = new Components.TreeViewBox.StiTreeViewBoxElement { Name = "TreeViewBox1", Width = 200, Height = 30, SelectionMode = Report.Dashboard.StiItemSelectionMode.Single };
            element.KeyMeters.Add(new Components.TreeView.StiKeyTreeViewMeter("Sales.Region", "Region"));
            dashboard.Components.Add(element);

            using (var form = new System.Windows.Forms.Form { Size = new Size(300, 400), StartPosition = System.Windows.Forms.FormStartPosition.Manual, Location = new Point(50, 50) })
            using (var control = (Viewer.Elements.StiElementControl)((Visualizers.StiGdiVisualizer)Visualizers.StiVisualizer.GetVisualizer(element.GetType(), Base.StiGuiMode.Gdi)).Render(element))
            {
                var text = new System.Windows.Forms.TextBox { Dock = System.Windows.Forms.DockStyle.Bottom };
                form.Controls.Add(text);
                form.Controls.Add(control);
                control.CreateChild();
                control.Bounds = new Rectangle(0, 0, 200, 30);
                control.RefreshChild(Report.Dashboard.StiElementDataCache.GetOrCreate(element));
                var box = (Viewer.Controls.TreeView.StiTreeViewBox)control.Child;
                var south = (Viewer.Controls.TreeView.StiTreeNode)box.Nodes[1];
                var timer = new System.Windows.Forms.Timer { Interval = 50 };
                var ticks = 0;
                timer.Tick += (s, e) =>
                {
                    ticks++;
                    if (ticks == 2) Press(box.PointToScreen(new Point(box.Width / 2, box.Height / 2)), '\0', 1);
                    if (ticks == 12) for (var i = 0; i < 2; i++) Press(south.TreeView.PointToScreen(new Point(south.Bounds.Left + 5, south.Bounds.Top + south.Bounds.Height / 2)), '\0', 1);
                    if (ticks == 22) text.Focus();
                    if (ticks == 24) Press(text.PointToScreen(new Point(5, 5)), 'a', 0);
                    if (text.Text.Length > 0 || ticks > 60) form.Close();
                };
                timer.Start();
                form.ShowDialog();
                timer.Dispose();

                Assert.Equal("South", box.SelectedNode.Text);
                Assert.Equal("a", text.Text);
            }
        }

        /// <summary>
        /// Moves the X server's pointer to a point of the screen, then presses and lets go of a key or a mouse button.
        /// </summary>
        private static void Press(Point point, char key, uint button)
        {
            var display = XOpenDisplay(System.IntPtr.Zero);
            XTestFakeMotionEvent(display, -1, point.X, point.Y, System.IntPtr.Zero);
            foreach (var down in new[] { true, false })
                if (button > 0) XTestFakeButtonEvent(display, button, down, System.IntPtr.Zero);
                else XTestFakeKeyEvent(display, XKeysymToKeycode(display, (System.IntPtr)key), down, System.IntPtr.Zero);
            XCloseDisplay(display);
        }
    }
}
