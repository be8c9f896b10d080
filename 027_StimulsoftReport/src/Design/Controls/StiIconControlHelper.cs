using System;
using System.Drawing;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Design.Controls
{
    /// <summary>
    /// Helpers of the designer's popup panels (the color and icon pickers, the culture list).
    /// </summary>
    public static class StiIconControlHelper
    {
        /// <summary>
        /// Paints the frame of a popup's root panel: a one-pixel line in the separator color
        /// around it, inside the padding that the panel keeps for it.
        /// </summary>
        public static void PanelRootPainter(object sender, PaintEventArgs e)
        {
            var panel = sender as Control;
            if (panel == null) return;

            using (var pen = new Pen(StiUX.Separator))
            {
                e.Graphics.DrawRectangle(pen, 0, 0, panel.Width - 1, panel.Height - 1);
            }
        }

        /// <summary>
        /// Makes the root panel of the icon picker's drop-down: a search box at its top, which calls searchTextChanged as the
        /// text changes, and below it the scrolled panel that the picker fills with its icons.
        /// </summary>
        public static Panel CreateIconPanel(out Panel panelItems, out StiSearchBox textBoxSearch, EventHandler searchTextChanged)
        {
            var panel = new Panel
            {
                Width = StiScaleUI.XXI(300),
                Height = StiScaleUI.XXI(300),
                BackColor = StiUX.Background,
                Padding = new Padding(StiScaleUI.I1)
            };
            panel.Paint += PanelRootPainter;

            panelItems = new Panel
            {
                Dock = DockStyle.Fill,
                AutoScroll = true,
                BackColor = StiUX.Background
            };
            textBoxSearch = new StiSearchBox { Dock = DockStyle.Top };
            textBoxSearch.TextChanged += searchTextChanged;

            panel.Controls.Add(panelItems);
            panel.Controls.Add(textBoxSearch);
            return panel;
        }
    }
}
