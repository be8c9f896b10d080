#region Usings
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Ribbon.Styles;
#endregion

namespace Stimulsoft.Report.Design.Ribbon
{
    /// <summary>
    /// The popup of the ribbon's style gallery: a preview button for each style of the report (and, on a
    /// dashboard, the automatic style first) under the gallery; a click applies the style to the selection
    /// through the style actions and closes the popup.
    /// </summary>
    [ToolboxItem(false)]
    public class StiRibbonStylesPopup
    {
        #region class StiStylesPanel
        /// <summary>
        /// The scrolling panel that holds the preview buttons.
        /// </summary>
        [ToolboxItem(false)]
        public class StiStylesPanel : Panel
        {
            public StiStylesPanel()
            {
                this.DoubleBuffered = true;
            }
        }
        #endregion

        #region Fields
        private const int ItemWidth = 156;
        private const int ItemHeight = 60;

        private readonly StiDesignerControl designer;
        private readonly StiStyleItem galleryStyles;
        private readonly List<StiComponentStyleItem> items = new List<StiComponentStyleItem>();
        private StiPopup popup;
        private StiStylesPanel panel;
        #endregion

        #region Methods
        /// <summary>
        /// Opens the popup under the gallery, no taller than the screen leaves room for; taller content
        /// scrolls.
        /// </summary>
        public void Show()
        {
            var report = designer.Report;
            if (report == null) return;

            var isDashboardPage = report.GetCurrentPage()?.IsDashboard == true;

            if (isDashboardPage)
            {
                items.Add(new StiComponentStyleItem(true)
                {
                    IsDashboardAutoStyle = true,
                    Width = StiScaleUI.XXI(ItemWidth),
                    Height = StiScaleUI.YYI(ItemHeight),
                    Report = report,
                    IsDashboardPage = true
                });
            }

            foreach (StiBaseStyle style in report.Styles)
            {
                items.Add(new StiComponentStyleItem(isDashboardPage)
                {
                    Style = style,
                    SelectedStyle = style,
                    Text = style.Name,
                    Width = StiScaleUI.XXI(ItemWidth),
                    Height = StiScaleUI.YYI(ItemHeight),
                    Report = report,
                    GaugeType = galleryStyles.GaugeType,
                    IndicatorFontIcons = galleryStyles.IndicatorFontIcons,
                    ProgressMode = galleryStyles.ProgressMode,
                    MapIdent = galleryStyles.MapIdent,
                    IsDashboardPage = isDashboardPage
                });
            }

            if (items.Count == 0) return;

            var columns = items.Count < 3 ? 1 : items.Count < 7 ? 2 : 3;
            var buttons = new List<Control>();
            int left = StiScaleUI.XXI(2), top = StiScaleUI.YYI(2), column = 0, rowHeight = 0;
            foreach (var item in items)
            {
                if (column == columns)
                {
                    column = 0;
                    left = StiScaleUI.XXI(2);
                    top += rowHeight;
                }

                var button = item.CreateButton(this);
                button.Location = new Point(left, top);
                if (!item.IsDashboardAutoStyle && item.SelectedStyle != null)
                    item.InitImage(button.ClientRectangle);
                buttons.Add(button);

                rowHeight = item.Height;
                column++;
                left += StiScaleUI.XXI(ItemWidth + 2);
            }
            var height = top + rowHeight + StiScaleUI.YYI(2);

            panel = new StiStylesPanel
            {
                Dock = DockStyle.Fill,
                BackColor = StiUX.InputBackground
            };
            panel.Scroll += (sender, e) => panel.Invalidate();
            panel.Controls.AddRange(buttons.ToArray());

            var screen = galleryStyles.ScreenRectangle;
            var popupTop = screen.Bottom + StiScaleUI.I2;
            var maxHeight = Screen.PrimaryScreen.Bounds.Height - popupTop - StiScaleUI.YYI(30);
            var scrollWidth = 0;
            if (height > maxHeight)
            {
                panel.AutoScroll = true;
                height = maxHeight;
                scrollWidth = StiScaleUI.I(24);
            }

            var container = new Panel
            {
                BackColor = StiUX.InputBackground,
                Padding = new Padding(StiScaleUI.I2),
                Width = StiScaleUI.XXI(ItemWidth * columns + (columns - 1) * 2 + 8) + scrollWidth,
                Height = height
            };
            container.Paint += (sender, e) =>
            {
                StiDrawing.DrawRectangle(e.Graphics, StiUX.InputBorder, 0, 0, container.Width - 1, container.Height - 1);
            };
            container.Controls.Add(panel);

            popup = new StiPopup(container);
            popup.Closed += (sender, e) =>
            {
                foreach (var item in items) item.Dispose();
            };
            popup.Show(new Point(screen.Left, popupTop));
        }

        internal void OnStyleClick(object sender, EventArgs e)
        {
            var style = (sender as StiComponentStyleButton)?.SelectedStyle;
            popup?.Hide();

            if (style != null)
                StiActions.Style.InvokeSelectStyle(designer, style);
        }

        internal void OnDashboardAutoStyleClick(object sender, EventArgs e)
        {
            popup?.Hide();
            StiActions.Style.InvokeSelectDashboardAutoStyle(designer);
        }
        #endregion

        public StiRibbonStylesPopup(StiDesignerControl designer, StiStyleItem galleryStyles)
        {
            this.designer = designer;
            this.galleryStyles = galleryStyles;
        }
    }
}
