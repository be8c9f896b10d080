using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Stimulsoft.Controls;
using Xunit;

// The WinForms controls share one message queue per thread under Mono: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Stimulsoft.Controls.Tests
{
    /// <summary>
    /// Raises the protected handlers through which WinForms passes the user's clicks to a control.
    /// </summary>
    internal static class UserInput
    {
        public static void Click(Control control)
        {
            Invoke(control, "OnClick", EventArgs.Empty);
        }

        public static void MouseDown(Control control, Point point)
        {
            Invoke(control, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, point.X, point.Y, 0));
        }

        private static void Invoke(Control control, string name, EventArgs e)
        {
            var method = control.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null);
            try
            {
                method.Invoke(control, new object[] { e });
            }
            catch (TargetInvocationException exception)
            {
                throw exception.InnerException;
            }
        }
    }

    public class ToolButtonTests
    {
        [Fact]
        public void ToggleButtonClickPushesAndReleasesIt()
        {
            using (var button = new StiToolButton { Style = StiToolBarButtonStyle.ToggleButton, AllowAllUp = true })
            {
                var pushedInClick = new List<bool>();
                button.Click += (sender, e) => pushedInClick.Add(button.Pushed);

                UserInput.Click(button);
                Assert.True(button.Pushed);

                UserInput.Click(button);
                Assert.False(button.Pushed);

                // Click is raised once a click, after the state changed.
                Assert.Equal(new[] { true, false }, pushedInClick);
            }
        }

        [Fact]
        public void ToggleButtonWithoutAllUpStaysPushedAndSeparatorRaisesNoClick()
        {
            using (var toggle = new StiToolButton { Style = StiToolBarButtonStyle.ToggleButton })
            using (var separator = new StiToolButton { Style = StiToolBarButtonStyle.Separator })
            {
                UserInput.Click(toggle);
                UserInput.Click(toggle);
                Assert.True(toggle.Pushed);

                var clicks = 0;
                separator.Click += (sender, e) => clicks++;
                UserInput.Click(separator);
                Assert.Equal(0, clicks);
            }
        }

        [Fact]
        public void PushedButtonIsDrawnPressed()
        {
            using (var form = new Form { ShowInTaskbar = false, BackColor = Color.White })
            using (var button = new StiToolButton { Style = StiToolBarButtonStyle.ToggleButton, Text = "", Bounds = new Rectangle(0, 0, 40, 30) })
            {
                form.Controls.Add(button);

                var released = Draw(button);
                button.Pushed = true;
                var pushed = Draw(button);

                // The pressed background fills the middle of the button; released, the form's white shows.
                var center = new Point(20, 15);
                Assert.Equal(Color.White.ToArgb(), released.GetPixel(center.X, center.Y).ToArgb());
                Assert.NotEqual(released.GetPixel(center.X, center.Y).ToArgb(), pushed.GetPixel(center.X, center.Y).ToArgb());
            }
        }

        private static Bitmap Draw(Control control)
        {
            var bitmap = new Bitmap(control.Width, control.Height);
            control.DrawToBitmap(bitmap, new Rectangle(0, 0, control.Width, control.Height));
            return bitmap;
        }
    }

    public class SignatureColorButtonTests
    {
        /// <summary>
        /// The signature editor's Set Text and Insert Image buttons are not checkable: a press on their
        /// left part raises ActionClick and leaves them unchecked.
        /// </summary>
        [Fact]
        public void PressOnActionPartRaisesActionClick()
        {
            using (var form = new Form { ShowInTaskbar = false, Size = new Size(300, 200) })
            {
                var button = new StiSignatureColorButtonUX { IsCheckelableActionButton = false, Bounds = new Rectangle(10, 10, 80, 30) };
                form.Controls.Add(button);
                form.Show();
                Application.DoEvents();

                var clicks = 0;
                button.ActionClick += (sender, e) => clicks++;

                var point = new Point(10, 15);
                Cursor.Position = button.PointToScreen(point);
                UserInput.MouseDown(button, point);

                Assert.Equal(1, clicks);
                Assert.False(button.IsChecked);

                form.Close();
            }
        }

        /// <summary>
        /// The colour popup of the signature editor's buttons paints its More Colors row, whose picture is not in
        /// the tree (a blank placeholder stands in).
        /// </summary>
        [Fact]
        public void ColorPopupPaintsItsMoreColorsRow()
        {
            using (var popup = new StiSignatureColorSelectionControlUX(Color.Red) { Size = new Size(200, 300) })
            using (var bitmap = new Bitmap(popup.Width, popup.Height))
            {
                popup.DrawToBitmap(bitmap, new Rectangle(0, 0, popup.Width, popup.Height));
            }
        }
    }

    public class TabControlTests
    {
        [Fact]
        public void ClickOnTitleSwitchesPageAndRaisesEvents()
        {
            using (var form = new Form { ShowInTaskbar = false, Size = new Size(400, 300) })
            {
                var tabControl = new StiTabControl { Dock = DockStyle.Fill };
                var general = new StiTabPage("General");
                var data = new StiTabPage("Data");
                tabControl.Controls.Add(general);
                tabControl.Controls.Add(data);
                form.Controls.Add(tabControl);

                form.Show();
                Application.DoEvents();

                tabControl.SelectedTab = general;
                Assert.True(general.Visible);

                var changes = new List<StiTabPageChangedEventArgs>();
                var indexChanges = 0;
                tabControl.SelectedTabChanged += (sender, e) => changes.Add(e);
                tabControl.SelectedIndexChanged += (sender, e) => indexChanges++;

                // The user presses the mouse on the title of the second page.
                UserInput.MouseDown(tabControl, FindTitlePoint(tabControl, data));
                Application.DoEvents();

                Assert.Same(data, tabControl.SelectedTab);
                Assert.True(data.Visible);
                Assert.False(general.Visible);
                Assert.Equal(1, indexChanges);
                Assert.Single(changes);
                Assert.Same(general, changes[0].OldTab);
                Assert.Same(data, changes[0].NewTab);

                // Selecting the page already shown raises nothing.
                tabControl.SelectedTab = data;
                Assert.Single(changes);

                form.Close();
            }
        }

        /// <summary>
        /// Titles that overflowed a narrow control fit once it is widened: the scroll buttons go, and a
        /// click where the right one stood selects the title there instead of scrolling titles away.
        /// </summary>
        [Fact]
        public void ClickWhereScrollButtonStoodSelectsTitleOnceTitlesFit()
        {
            using (var form = new Form { ShowInTaskbar = false, Size = new Size(500, 300) })
            {
                var tabControl = new StiTabControl { Bounds = new Rectangle(0, 0, 80, 200) };
                var pages = new[] { new StiTabPage("General"), new StiTabPage("Data"), new StiTabPage("Bookmarks") };
                tabControl.Controls.AddRange(pages);
                form.Controls.Add(tabControl);

                form.Show();
                tabControl.Refresh();
                Application.DoEvents();

                tabControl.Width = 450;
                tabControl.Refresh();
                Application.DoEvents();

                var title = tabControl.GetTitleRectangle();
                var point = new Point(80 - 8, title.Top + title.Height / 2);
                var page = tabControl.GetTabPageAtPoint(point);
                Assert.NotNull(page);

                UserInput.MouseDown(tabControl, point);
                Application.DoEvents();

                Assert.DoesNotContain(pages, p => p.Invisible);
                Assert.Same(page, tabControl.SelectedTab);

                form.Close();
            }
        }

        private static Point FindTitlePoint(StiTabControl tabControl, StiTabPage page)
        {
            var title = tabControl.GetTitleRectangle();
            for (var x = title.Left; x < title.Right; x++)
            {
                for (var y = title.Top; y < title.Bottom; y++)
                {
                    var point = new Point(x, y);
                    if (tabControl.GetTabPageAtPoint(point) == page)
                        return point;
                }
            }

            throw new Exception("The title of the page is not on the tab control.");
        }
    }

    public class TreeViewTests
    {
        [Fact]
        public void NodeLabelIsEditedAndCommitted()
        {
            using (var form = new Form { ShowInTaskbar = false })
            {
                var tree = new StiTreeView { Dock = DockStyle.Fill, LabelEdit = true };
                var root = tree.Nodes.Add("Reports");
                var node = root.Nodes.Add("Report1");
                root.Expand();
                form.Controls.Add(tree);

                form.Show();
                Application.DoEvents();

                var edits = new List<string>();
                tree.AfterLabelEdit += (sender, e) => edits.Add(e.Label);

                node.BeginEdit();
                Application.DoEvents();
                Assert.True(node.IsEditing);

                var editor = FindEditor(tree);
                editor.Text = "Invoice";
                node.EndEdit(false);
                Application.DoEvents();

                Assert.False(node.IsEditing);
                Assert.Equal(new[] { "Invoice" }, edits);
                Assert.Equal("Invoice", node.Text);

                form.Close();
            }
        }

        [Fact]
        public void DoubleClickOnNodeTogglesItOnlyWhenAllowed()
        {
            using (var form = new Form { ShowInTaskbar = false })
            {
                var tree = new StiTreeView { Dock = DockStyle.Fill };
                var page = tree.Nodes.Add("Page1");
                page.Nodes.Add("Text1");
                form.Controls.Add(tree);

                form.Show();
                Application.DoEvents();

                // A double click on the label of a node expands it.
                DoubleClick(tree, page);
                Assert.True(page.IsExpanded);

                // With DisableDoubleClick the double click acts as a single click: the node stays
                // as it is.
                page.Collapse();
                tree.DisableDoubleClick = true;
                DoubleClick(tree, page);
                Assert.False(page.IsExpanded);

                form.Close();
            }
        }

        private static void DoubleClick(TreeView tree, TreeNode node)
        {
            var point = new Point(node.Bounds.X + node.Bounds.Width / 2, node.Bounds.Y + node.Bounds.Height / 2);
            var lParam = (IntPtr)((point.Y << 16) | (point.X & 0xFFFF));
            var wndProc = typeof(StiTreeView).GetMethod("WndProc", BindingFlags.Instance | BindingFlags.NonPublic);

            foreach (var msg in new[] { 0x0201, 0x0202, 0x0203, 0x0202 })
            {
                var message = Message.Create(tree.Handle, msg, (IntPtr)(msg == 0x0202 ? 0 : 1), lParam);
                var args = new object[] { message };
                wndProc.Invoke(tree, args);
            }

            Application.DoEvents();
        }

        private static TextBox FindEditor(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                if (control is TextBox textBox && textBox.Visible)
                    return textBox;
            }

            throw new Exception("The tree view shows no editor.");
        }
    }

    public class ImageTests
    {
        [Fact]
        public void MissingIconsAreBlankPlaceholdersOfTheAskedSize()
        {
            // The message box takes its 32-pixel icons here; the images do not ship with the tree.
            var warning = StiControlImages.SystemParts.Warning(Stimulsoft.Base.StiImageSize.Size32, false);
            var error = StiControlImages.SystemParts.Error(Stimulsoft.Base.StiImageSize.Size16, false);

            var scale = Stimulsoft.Base.StiScale.Factor;
            Assert.Equal((int)Math.Round(32 * scale), warning.Width);
            Assert.Equal((int)Math.Round(32 * scale), warning.Height);
            Assert.Equal((int)Math.Round(16 * scale), error.Width);
            Assert.Equal(0, ((Bitmap)warning).GetPixel(warning.Width / 2, warning.Height / 2).A);
        }
    }

    public class WizardTests
    {
        /// <summary>
        /// Next and Back go through the pages in their order: Back from the third page shows the second.
        /// </summary>
        [Fact]
        public void NextAndBackFollowThePagesOrder()
        {
            using (var form = new Form { ShowInTaskbar = false, Size = new Size(500, 400) })
            {
                var wizard = new StiWizard { Dock = DockStyle.Fill };
                var pages = new[] { new StiWizardPage { Text = "One" }, new StiWizardPage { Text = "Two" }, new StiWizardPage { Text = "Three" } };
                wizard.Controls.AddRange(pages);
                form.Controls.Add(wizard);
                form.Show();

                var buttons = wizard.Controls.OfType<Control>().SelectMany(c => c.Controls.OfType<Button>()).ToList();
                buttons.Single(b => b.Text == "Next").PerformClick();
                buttons.Single(b => b.Text == "Next").PerformClick();
                Assert.Same(pages[2], wizard.SelectedPage);
                buttons.Single(b => b.Text == "Back").PerformClick();
                Assert.Same(pages[1], wizard.SelectedPage);
                Assert.True(pages[1].Visible);
                Assert.False(pages[2].Visible);
            }
        }
    }

    public class FormTests
    {
        [Fact]
        public void FormWithControlsIsShownPaintedAndClosed()
        {
            var errors = new List<Exception>();
            ThreadExceptionEventHandler handler = (sender, e) => errors.Add(e.Exception);
            Application.ThreadException += handler;

            try
            {
                using (var form = new Form { ShowInTaskbar = false, Size = new Size(500, 400), Text = "Controls" })
                {
                    var toolButton = new StiToolButton { Text = "Print", Style = StiToolBarButtonStyle.ToggleButton, Pushed = true, Bounds = new Rectangle(4, 4, 80, 26) };
                    var tabControl = new StiTabControl { Bounds = new Rectangle(4, 40, 480, 300) };
                    var page = new StiTabPage("Pages");
                    tabControl.Controls.Add(page);
                    tabControl.Controls.Add(new StiTabPage("Bookmarks"));

                    var tree = new StiTreeView { Dock = DockStyle.Fill };
                    tree.Nodes.Add("Page 1").Nodes.Add("Text1");
                    page.Controls.Add(tree);

                    form.Controls.Add(toolButton);
                    form.Controls.Add(tabControl);

                    var closed = false;
                    form.FormClosed += (sender, e) => closed = true;

                    form.Show();
                    form.Refresh();
                    Application.DoEvents();

                    Assert.True(form.Visible);
                    Assert.True(toolButton.IsHandleCreated);
                    Assert.True(tree.IsHandleCreated);
                    Assert.Same(page, tabControl.SelectedTab);

                    form.Close();
                    Application.DoEvents();

                    Assert.True(closed);
                    Assert.True(form.IsDisposed || !form.Visible);
                }
            }
            finally
            {
                Application.ThreadException -= handler;
            }

            Assert.Empty(errors);
        }

        /// <summary>
        /// A slider whose range is empty (Minimum equal to Maximum) is painted: its handles stand at the
        /// start of the track.
        /// </summary>
        [Fact]
        public void SliderWithEmptyRangeIsPainted()
        {
            using (var slider = new StiSlider { Minimum = 5, Maximum = 5, Value = 5, Size = new Size(200, 30) })
            using (var bitmap = new Bitmap(slider.Width, slider.Height))
            {
                slider.DrawToBitmap(bitmap, new Rectangle(0, 0, slider.Width, slider.Height));
            }
        }
    }
}
