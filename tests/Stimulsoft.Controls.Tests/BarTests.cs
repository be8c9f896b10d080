using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Controls.Win.DotNetBar.Events;
using Xunit;

namespace Stimulsoft.Controls.Tests
{
    public class BarTests
    {
        private class TestBar : Bar
        {
            public void Mouse(MouseEventArgs e, bool down)
            {
                OnMouseMove(e);
                if (down) OnMouseDown(e);
                else OnMouseUp(e);
            }
        }

        private class TestRibbonBar : RibbonBar
        {
            public void Move(Point p) => OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0));
        }

        private class TestRibbon : RibbonControl
        {
            public void Move(Point p) => OnMouseMove(new MouseEventArgs(MouseButtons.None, 0, p.X, p.Y, 0));
        }

        /// <summary>
        /// The designer gives its ribbon buttons super tooltips (SuperTooltip.SetSuperTooltip) and its quick access buttons
        /// Tooltip texts: the mouse on such an item makes them the tooltip of the group's bar and of the ribbon, shown also
        /// while the window is not the active one (as it never is under Xvfb without a window manager).
        /// </summary>
        [Fact]
        public void TheMouseOnAnItemGivesItsContainerTheItemsTooltip()
        {
            using (var superTooltip = new SuperTooltip())
            using (var bar = new TestRibbonBar { Size = new Size(200, 90) })
            using (var ribbon = new TestRibbon { Size = new Size(400, 150) })
            {
                var text = new ButtonItem("text", "Text");
                bar.Items.Add(text);
                bar.RecalcLayout();
                superTooltip.SetSuperTooltip(text, new SuperTooltipInfo("StiText", null, "A text", null, null, eTooltipColor.System));
                var save = new ButtonItem("save", "Save") { Tooltip = "Save the report" };
                ribbon.QuickToolbarItems.Add(save);
                ribbon.RecalcLayout();

                bar.Move(new Point(text.Bounds.X + 2, text.Bounds.Y + 2));
                ribbon.Move(new Point(save.Bounds.X + 2, save.Bounds.Y + 2));

                var barTip = (ToolTip)typeof(Bar).GetField("m_ToolTip", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(bar);
                var ribbonTip = (ToolTip)typeof(RibbonControl).GetField("m_ToolTip", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(ribbon);
                Assert.Equal("StiText", barTip.ToolTipTitle);
                Assert.Equal("A text", barTip.GetToolTip(bar));
                Assert.Equal("Save the report", ribbonTip?.GetToolTip(ribbon));
                Assert.True(barTip.ShowAlways && ribbonTip.ShowAlways);
            }
        }

        /// <summary>
        /// A ribbon tab hidden at the start and shown later (the designer's Show Insert Tab) takes its place on the strip again: the tab
        /// after it moves aside instead of being painted over.
        /// </summary>
        [Fact]
        public void ATabShownLaterTakesItsPlaceOnTheStrip()
        {
            using (var ribbon = new TestRibbon { Size = new Size(400, 150) })
            {
                var home = new RibbonTabItem { Text = "Home" };
                var insert = new RibbonTabItem { Text = "Insert" };
                var report = new RibbonTabItem { Text = "Report" };
                ribbon.Items.AddRange(new BaseItem[] { home, insert, report });
                insert.Visible = false;
                ribbon.RecalcLayout();

                insert.Visible = true;

                Assert.True(home.Bounds.Right <= insert.Bounds.Left && insert.Bounds.Right <= report.Bounds.Left);
            }
        }

        [Fact]
        public void ClickOnItemAndShortcutRunIt()
        {
            using (var bar = new TestBar { Size = new Size(300, 30) })
            {
                var first = new ButtonItem("first", "First");
                var second = new ButtonItem("second", "Second") { AutoCheckOnClick = true };
                second.Shortcuts.Add(eShortcut.CtrlP);
                bar.Items.AddRange(new BaseItem[] { first, second });
                bar.RecalcLayout();

                Assert.True(first.Bounds.Right <= second.Bounds.Left);

                object source = null;
                second.Click += (s, e) => source = e;
                var center = new Point(second.Bounds.X + second.Bounds.Width / 2, second.Bounds.Y + second.Bounds.Height / 2);
                bar.Mouse(new MouseEventArgs(MouseButtons.Left, 1, center.X, center.Y, 0), true);
                bar.Mouse(new MouseEventArgs(MouseButtons.Left, 1, center.X, center.Y, 0), false);

                Assert.Equal(eEventSource.Mouse, ((EventSourceArgs)source).Source);
                Assert.True(second.Checked);

                Assert.True(bar.ProcessShortcut(Keys.Control | Keys.P));
                Assert.Equal(eShortcut.CtrlP, ((EventSourceArgs)source).Key);
                Assert.False(second.Checked);
                Assert.False(bar.ProcessShortcut(Keys.Control | Keys.Q));
            }
        }

        [Fact]
        public void AnItemAddedAgainMovesFromTheContainerThatHeldIt()
        {
            // The ribbon designer moves the same buttons between its containers at each change of its layout.
            var first = new ItemContainer();
            var second = new ItemContainer();
            var item = new ButtonItem("item", "Item");
            first.SubItems.Add(item);
            second.SubItems.AddRange(new BaseItem[] { item });
            second.SubItems.AddRange(new BaseItem[] { item });

            Assert.Empty(first.SubItems);
            Assert.Single(second.SubItems);
            Assert.Same(second, item.Parent);
        }

        [Fact]
        public void HiddenItemIsNotLaidOutAndFarItemStandsAtTheEnd()
        {
            using (var bar = new TestBar { Size = new Size(300, 30) })
            {
                var hidden = new ButtonItem("hidden", "Hidden") { Visible = false };
                var far = new LabelItem("far", "Far") { ItemAlignment = eItemAlignment.Far };
                bar.Items.AddRange(new BaseItem[] { hidden, far });
                bar.RecalcLayout();

                Assert.Null(bar.GetItemAt(new Point(5, 10)));
                Assert.Equal(bar.ClientSize.Width - bar.PaddingRight, far.Bounds.Right);
            }
        }

        [System.Runtime.InteropServices.DllImport("libX11.so.6")] private static extern IntPtr XOpenDisplay(IntPtr name);
        [System.Runtime.InteropServices.DllImport("libX11.so.6")] private static extern byte XKeysymToKeycode(IntPtr display, IntPtr keysym);
        [System.Runtime.InteropServices.DllImport("libX11.so.6")] private static extern int XCloseDisplay(IntPtr display);
        [System.Runtime.InteropServices.DllImport("libXtst.so.6")] private static extern int XTestFakeMotionEvent(IntPtr display, int screen, int x, int y, IntPtr delay);
        [System.Runtime.InteropServices.DllImport("libXtst.so.6")] private static extern int XTestFakeButtonEvent(IntPtr display, uint button, bool press, IntPtr delay);
        [System.Runtime.InteropServices.DllImport("libXtst.so.6")] private static extern int XTestFakeKeyEvent(IntPtr display, uint keycode, bool press, IntPtr delay);

        /// <summary>
        /// An item of a button's popup menu, clicked with the X server's mouse, opens a window: a key typed there reaches it
        /// (the closed menu keeps no hold of the keyboard, which under Mono threw on the disposed drop-down).
        /// </summary>
        [Fact]
        public void KeyReachesTheWindowThatAChosenMenuItemOpens()
        {
            using (var form = new Form { Size = new Size(300, 200), StartPosition = FormStartPosition.Manual, Location = new Point(50, 50) })
            {
                var bar = new Bar { Dock = DockStyle.Top };
                var save = new ButtonItem("save", "Save");
                var pdf = new ButtonItem("pdf", "Pdf");
                save.SubItems.Add(pdf);
                bar.Items.Add(save);
                form.Controls.Add(bar);
                form.Show();
                string typed = null;
                pdf.Click += (s, e) =>
                {
                    using (var dialog = new Form { StartPosition = FormStartPosition.Manual, Location = new Point(400, 50) })
                    {
                        var box = new TextBox();
                        dialog.Controls.Add(box);
                        var timer = new Timer { Interval = 50 };
                        var ticks = 0;
                        timer.Tick += (s2, e2) =>
                        {
                            if (ticks++ == 2) Press(dialog.PointToScreen(new Point(5, 5)), 'a', 0);
                            if (box.Text.Length > 0 || ticks > 60) dialog.Close();
                        };
                        timer.Start();
                        try { dialog.ShowDialog(form); typed = box.Text; }
                        catch (ObjectDisposedException) { typed = "thrown"; }
                        timer.Dispose();
                    }
                };
                Application.DoEvents();
                save.Popup(form.PointToScreen(new Point(10, 40)));
                Application.DoEvents();
                var panel = pdf.ContainerControl;
                Press(panel.PointToScreen(new Point(pdf.Bounds.X + pdf.Bounds.Width / 2, pdf.Bounds.Y + pdf.Bounds.Height / 2)), '\0', 1);
                for (var i = 0; i < 500 && typed == null; i++)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }

                Assert.Equal("a", typed);
            }
        }

        /// <summary>
        /// The X server's pointer passes over a menu item that has a sub menu and moves on to the next item: the sub menu
        /// closes, and a click outside then closes the menu (it had lost Mono's keyboard capture to the sub menu).
        /// </summary>
        [Fact]
        public void AClickOutsideClosesAMenuWhoseSubMenuTheMousePassedOver()
        {
            using (var form = new Form { Size = new Size(300, 300), StartPosition = FormStartPosition.Manual, Location = new Point(50, 50) })
            {
                var bar = new Bar { Dock = DockStyle.Top };
                var insert = new ButtonItem("insert", "Insert");
                var chart = new ButtonItem("chart", "Chart");
                var text = new ButtonItem("text", "Text");
                chart.SubItems.Add(new ButtonItem("line", "Line"));
                insert.SubItems.AddRange(new BaseItem[] { chart, text });
                bar.Items.Add(insert);
                form.Controls.Add(bar);
                bool? chartOpen = null;
                var ticks = 0;
                var timer = new Timer { Interval = 30 };
                // Mono's message loop (not DoEvents) is the one that dismisses drop-downs on an outside click.
                timer.Tick += (s, e) =>
                {
                    var item = ++ticks < 20 ? chart : text;
                    if (ticks == 1) insert.Popup(form.PointToScreen(new Point(10, 40)));
                    else if (ticks < 40) Press(item.ContainerControl.PointToScreen(new Point(item.Bounds.X + 10 + ticks % 2, item.Bounds.Y + 5)), '\0', 0);
                    else if (ticks == 40)
                    {
                        chartOpen = chart.Expanded;
                        Press(form.PointToScreen(new Point(200, 200)), '\0', 1);
                    }
                    else if (!insert.Expanded || ticks > 100) form.Close();
                };
                timer.Start();
                form.ShowDialog();
                timer.Dispose();

                Assert.False(chartOpen);
                Assert.False(insert.Expanded);
            }
        }

        /// <summary>
        /// A click with the X server's mouse on a menu item that has a sub menu (an expression menu's Field) opens the sub
        /// menu, as the mouse over it does, at once and again; a click on an item of the sub menu then runs it and closes
        /// the menus. (Under Mono the click closed the sub menu that the mouse had opened, as a click outside it.)
        /// </summary>
        [Fact]
        public void AClickOnAMenuItemWithASubMenuOpensTheSubMenu()
        {
            using (var form = new Form { Size = new Size(300, 300), StartPosition = FormStartPosition.Manual, Location = new Point(50, 50) })
            {
                var bar = new Bar { Dock = DockStyle.Top };
                var insert = new ButtonItem("insert", "Insert");
                var field = new ButtonItem("field", "Field");
                var amount = new ButtonItem("amount", "Amount");
                field.SubItems.Add(amount);
                insert.SubItems.AddRange(new BaseItem[] { new ButtonItem("count", "Count"), field });
                bar.Items.Add(insert);
                form.Controls.Add(bar);
                bool? openOnClick = null, openOnSecondClick = null;
                var amountClicked = false;
                amount.Click += (s, e) => amountClicked = true;
                var ticks = 0;
                var timer = new Timer { Interval = 30 };
                timer.Tick += (s, e) =>
                {
                    switch (++ticks)
                    {
                        case 1: insert.Popup(form.PointToScreen(new Point(10, 40))); break;
                        case 5: Press(field.ScreenRectangle.Location + new Size(10, 5), '\0', 1); break;
                        case 15: openOnClick = field.Expanded; Press(field.ScreenRectangle.Location + new Size(12, 6), '\0', 1); break;
                        case 25:
                            openOnSecondClick = field.Expanded;
                            if (field.Expanded) Press(amount.ScreenRectangle.Location + new Size(10, 5), '\0', 1);
                            break;
                        case 35: form.Close(); break;
                    }
                };
                timer.Start();
                form.ShowDialog();
                timer.Dispose();

                Assert.True(openOnClick);
                Assert.True(openOnSecondClick);
                Assert.True(amountClicked);
                Assert.False(insert.Expanded);
            }
        }

        /// <summary>
        /// F5 typed with the X server's keyboard in a tree beside a user control whose bar has F5 (the reports browser's tree
        /// beside its viewer) reaches the tree; with the focus in the user control, the bar's item runs.
        /// </summary>
        [Fact]
        public void AShortcutOfABarInAUserControlRunsOnlyWhileTheFocusIsInIt()
        {
            using (var form = new Form { Size = new Size(400, 300), StartPosition = FormStartPosition.Manual, Location = new Point(50, 50) })
            {
                var tree = new TreeView { Dock = DockStyle.Left };
                tree.Nodes.Add("Sales");
                var viewer = new UserControl { Dock = DockStyle.Fill };
                var bar = new Bar { Dock = DockStyle.Top };
                var zoom = new ButtonItem("zoom", "Zoom");
                zoom.Shortcuts.Add(eShortcut.F5);
                bar.Items.Add(zoom);
                var button = new Button { Top = 60 };
                viewer.Controls.AddRange(new Control[] { button, bar });
                form.Controls.AddRange(new Control[] { viewer, tree });
                int treeKeys = 0, zooms = 0, zoomsFromTree = -1, ticks = 0;
                tree.KeyDown += (s, e) => { if (e.KeyCode == Keys.F5) treeKeys++; };
                zoom.Click += (s, e) => zooms++;
                var timer = new Timer { Interval = 50 };
                timer.Tick += (s, e) =>
                {
                    switch (++ticks)
                    {
                        case 2: tree.Focus(); break;
                        case 4: Press(form.PointToScreen(new Point(20, 100)), '\uFFC2', 0); break;
                        case 10: zoomsFromTree = zooms; button.Focus(); break;
                        case 12: Press(form.PointToScreen(new Point(20, 100)), '\uFFC2', 0); break;
                        case 18: form.Close(); break;
                    }
                };
                timer.Start();
                form.ShowDialog();
                timer.Dispose();

                Assert.Equal(1, treeKeys);
                Assert.Equal(0, zoomsFromTree);
                Assert.Equal(1, zooms);
            }
        }

        /// <summary>
        /// Moves the X server's pointer to a point of the screen, then presses and lets go of a key or a mouse button (if any).
        /// </summary>
        private static void Press(Point point, char key, uint button)
        {
            var display = XOpenDisplay(IntPtr.Zero);
            XTestFakeMotionEvent(display, -1, point.X, point.Y, IntPtr.Zero);
            foreach (var down in new[] { true, false })
                if (button > 0) XTestFakeButtonEvent(display, button, down, IntPtr.Zero);
                else if (key > 0) XTestFakeKeyEvent(display, XKeysymToKeycode(display, (IntPtr)key), down, IntPtr.Zero);
            XCloseDisplay(display);
        }
    }
}
