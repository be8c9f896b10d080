using System.Collections.Generic;
using System.Drawing;
using Stimulsoft.Controls.Win.DotNetBar;
using Xunit;

namespace Stimulsoft.Controls.Tests
{
    public class TabStripTests
    {
        [Fact]
        public void TabsAreLaidOutInOrderAndAClickSelectsOne()
        {
            using (var strip = new TabStrip { Style = eTabStripStyle.Office2007Document, TabAlignment = eTabStripAlignment.Top, Size = new Size(400, 30) })
            {
                var first = new TabItem("First");
                var second = new TabItem("Second");
                var third = new TabItem("Third");
                strip.Tabs.Add(first);
                strip.Tabs.Add(second);
                strip.Tabs.Add(third);
                Assert.Same(first, strip.SelectedTab);

                strip.RecalcLayout();
                Rectangle r1 = first.DisplayRectangle, r2 = second.DisplayRectangle, r3 = third.DisplayRectangle;
                foreach (var r in new[] { r1, r2, r3 })
                {
                    Assert.True(r.Width > 0 && r.Height > 0);
                    Assert.True(strip.ClientRectangle.Contains(r));
                }
                // One line, in the order of the collection, no overlap; the Top strip sets them on its bottom edge.
                Assert.True(r1.Right <= r2.Left && r2.Right <= r3.Left);
                Assert.Equal(r1.Y, r2.Y);
                Assert.Equal(strip.ClientRectangle.Bottom, r3.Bottom);
                // A longer text makes a wider tab.
                Assert.True(r2.Width > r1.Width);

                var changing = new List<TabItem>();
                var changed = new List<TabStripTabChangedEventArgs>();
                strip.SelectedTabChanging += (sender, e) => changing.Add(e.NewTab);
                strip.SelectedTabChanged += (sender, e) => changed.Add(e);

                UserInput.MouseDown(strip, new Point(r3.X + r3.Width / 2, r3.Y + r3.Height / 2));

                Assert.Same(third, strip.SelectedTab);
                Assert.Equal(2, strip.SelectedTabIndex);
                Assert.Equal(new[] { third }, changing);
                Assert.Single(changed);
                Assert.Same(first, changed[0].OldTab);
                Assert.Same(third, changed[0].NewTab);
                Assert.Equal(eEventSource.Mouse, changed[0].EventSource);

                // A cancelled change keeps the selection and raises no SelectedTabChanged.
                strip.SelectedTabChanging += (sender, e) => e.Cancel = true;
                UserInput.MouseDown(strip, new Point(r1.X + r1.Width / 2, r1.Y + r1.Height / 2));
                Assert.Same(third, strip.SelectedTab);
                Assert.Single(changed);
            }
        }
    }
}
