using System.Drawing;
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
    }
}
