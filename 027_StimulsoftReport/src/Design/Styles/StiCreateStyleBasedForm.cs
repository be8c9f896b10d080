/*
 * Lets the user pick one of the styles in a StyleInfo and, on OK, builds a new style from that
 * pick. The constructor makes a button for each style and preselects the one whose name matches
 * the info's default, or else the first. It lays the buttons out in a grid inside a scrolling
 * panel. Clicking the gallery item opens a popup holding that panel; the popup is built once and
 * reused. Clicking a style button hides the popup and records the choice and its name. OK saves
 * that name as the new default and sets ResultStyle; Escape or Cancel closes without either.
 */
#region Usings
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar.Controls;
using Stimulsoft.Report.Design.Ribbon;
using Stimulsoft.Report.Design.Ribbon.Styles;
using Stimulsoft.Report.Dictionary;
#endregion

namespace Stimulsoft.Report.Design.Styles
{
    public partial class StiCreateStyleBasedForm : StiForm
    {
        #region Fields
        private StiStyleBasedHelper.StyleInfo info;
        private bool isDashboardPage;
        /// <summary>
        /// Set only when a style button in the popup is clicked, so pressing OK without opening the
        /// popup leaves the info's default unchanged.
        /// </summary>
        private string newStyleName;
        /// <summary>
        /// One empty report, passed as the Report of every gallery item.
        /// </summary>
        private StiReport report = new StiReport();
        /// <summary>
        /// The style currently chosen; it stays null only when info has no styles.
        /// </summary>
        private StiBaseStyle selectedStyle;
        private List<StiComponentStyleItem> galleryStylesItems = new List<StiComponentStyleItem>();
        private List<Control> allControls = new List<Control>();
        private StiRibbonStylesPopup.StiStylesPanel panel;
        /// <summary>
        /// The number of grid columns: 1 for fewer than 3 styles, 2 for 3 to 6, and 3 for 7 or
        /// more.
        /// </summary>
        private int columns;
        private CircularProgress progressOperation;
        /// <summary>
        /// Created on the first ShowStyles call and reused after that, so its container size is
        /// fixed at that first call.
        /// </summary>
        private StiPopup popup;
        #endregion

        #region Properties
        /// <summary>
        /// Stays null unless OK is pressed while a style is selected.
        /// </summary>
        public StiBaseStyle ResultStyle { get; private set; }
        #endregion

        #region Methods
        public StiCreateStyleBasedForm(StiStyleBasedHelper.StyleInfo info, bool isDashboardPage)
        {
            // Controls must exist before Localize, DoScaling and Build touch them, and info must
            // be assigned before Build reads its styles.
            this.InitializeComponent();
            this.info = info;
            this.isDashboardPage = isDashboardPage;
            this.Localize();
            this.DoScaling();
            this.Build();

            this.galleryStyles.IsDashboardPage = isDashboardPage;
            // Removed again in OnFormClosed.
            this.galleryStyles.Click += this.ButtonGalleryStyles_Click;
        }

        private void Localize()
        {
            this.Text = StiLocalization.Get("FormStyleDesigner", "CreateStyleOnBase");
            // Removes the ampersand mnemonic markers that the localized button texts may contain.
            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            this.labelStyle.Text = StiLocalization.Get("PropertyMain", "Default");
        }

        private void DoScaling()
        {
            // Base sizes are 150 by 77, scaled by StiScaleUI for the current DPI.
            this.galleryStyles.FixedSize = new Size(StiScaleUI.XXI(150), StiScaleUI.YYI(77));
            this.panelStyles.Size = new Size(StiScaleUI.XXI(150), StiScaleUI.YYI(77));
        }

        private void Build()
        {
            // Compared against GetStyleName of each style to find the item to preselect.
            string defaultStyleName = this.info.GetDefaultStyle();
            int height = StiScaleUI.YYI(60);

            foreach (StiBaseStyle style in this.info.Styles)
            {
                var item = new StiComponentStyleItem(false, false)
                {
                    IsDashboardPage = this.isDashboardPage,
                    Style = style,
                    Width = StiScaleUI.XXI(156),
                    Height = height,
                    MapIdent = "USA",
                    Report = this.report,
                    ProgressMode = Stimulsoft.Report.Dashboard.StiProgressElementMode.Value,
                    IndicatorFontIcons = Stimulsoft.Report.Helpers.StiFontIcons.ArrowRight,
                    GaugeType = Stimulsoft.Report.Gauge.StiGaugeType.LinearThermometer,
                    Text = style.Name,
                    SelectedStyle = style
                };

                // Each matching item is marked selected, but if several match, the last one
                // becomes selectedStyle.
                if (StiStyleBasedHelper.GetStyleName(style) == defaultStyleName)
                {
                    this.selectedStyle = style;
                    item.IsSelected = true;
                    this.galleryStyles.SelectedStyle = this.selectedStyle;
                }
                this.galleryStylesItems.Add(item);
            }

            // Falls back to the first item when no name matched; with no styles at all, nothing is
            // selected.
            if (this.galleryStyles.SelectedStyle == null && this.galleryStylesItems.Count > 0)
            {
                var item = this.galleryStylesItems[0];
                this.selectedStyle = item.Style;
                item.IsSelected = true;
                this.galleryStyles.SelectedStyle = this.selectedStyle;
            }

            // Example: 5 styles give 2 columns, and 7 give 3.
            this.columns = this.galleryStylesItems.Count < 3 ? 1 : this.galleryStylesItems.Count < 7 ? 2 : 3;
            int left = StiScaleUI.XXI(2);
            int top = StiScaleUI.YYI(2);
            int column = 0;
            int prevHeight = 0;

            // Grid layout: with 2 columns, item 0 sits at left 2, item 1 at 2 + 158 = 160, and
            // item 2 wraps back to left 2 with top moved down by the height of the item placed
            // just before it (60 scaled).
            for (int index = 0; index < this.galleryStylesItems.Count; index++)
            {
                var item = this.galleryStylesItems[index];
                if (column == this.columns)
                {
                    column = 0;
                    left = StiScaleUI.XXI(2);
                    top += prevHeight;
                }

                var btn = item.CreateButton(this.ButtonStyle_Click, false);
                btn.Location = new Point(left, top);
                // A preview image is rendered into the button's client area only for items that
                // have a style and aren't dashboard auto styles.
                if (!item.IsDashboardAutoStyle && item.SelectedStyle != null)
                    item.InitImage(btn.ClientRectangle);

                prevHeight = item.Height;
                this.allControls.Add(btn);

                column++;
                left += StiScaleUI.XXI(158);
            }

            this.panel = new StiRibbonStylesPopup.StiStylesPanel()
            {
                Dock = DockStyle.Fill,
                BackColor = StiUX.InputBackground
            };
            // Invalidates the whole panel on each scroll step so the buttons repaint.
            this.panel.Scroll += this.Panel_Scroll;
            this.panel.Controls.AddRange(this.allControls.ToArray());
        }

        private void ShowStyles()
        {
            // The popup opens just below the gallery item, measured in screen coordinates.
            var screen = this.galleryStyles.ScreenRectangle;
            int top = screen.Bottom + StiScaleUI.I2;
            int height = this.CalculateSize();
            // Keeps the popup above the bottom of the primary screen, minus a 30-pixel scaled
            // margin.
            int maxHeight = Screen.PrimaryScreen.Bounds.Height - top - StiScaleUI.YYI(30);
            int scrollWidth = 0;

            // When the grid is taller than the space left, the panel scrolls, and 24 scaled pixels
            // of width are reserved for the scrollbar.
            if (height > maxHeight)
            {
                this.panel.AutoScroll = true;
                height = maxHeight;
                scrollWidth += StiScaleUI.I(24);
            }

            // The container and popup are built only the first time; later calls just show the
            // same popup again.
            if (this.popup == null)
            {
                var container = new Panel
                {
                    BackColor = StiUX.InputBackground,
                    Padding = new Padding(StiScaleUI.I2),
                    Dock = DockStyle.Fill,
                    Width = StiScaleUI.XXI(156 * this.columns + scrollWidth + 8 + (this.columns - 1) * 2),
                    Height = height
                };
                container.Paint += this.Container_Paint;
                container.Controls.Add(this.panel);
                this.popup = new StiPopup(container);

                // With more than 15 styles, a spinning donut indicator is added at the centre of
                // the panel.
                if (this.galleryStylesItems.Count > 15)
                {
                    this.progressOperation = new CircularProgress
                    {
                        BackColor = StiUX.ItemBackground,
                        Margin = new Padding(6),
                        ProgressBarType = Stimulsoft.Controls.Win.DotNetBar.eCircularProgressType.Donut,
                        ProgressColor = StiUX.Accent,
                        Size = new Size(StiScaleUI.XXI(52), StiScaleUI.YYI(52))
                    };
                    this.progressOperation.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.OfficeXP;
                    this.progressOperation.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
                    this.progressOperation.Value = 0;
                    this.progressOperation.IsRunning = true;
                    this.progressOperation.Location = new Point((this.panel.Width - this.progressOperation.Width) / 2, (this.panel.Height - this.progressOperation.Height) / 2);
                    this.panel.Controls.Add(this.progressOperation);
                }
            }

            this.popup.Show(new Point(screen.Left, top));
        }

        /// <summary>
        /// Repeats the row walk from Build to get the grid's height. Each finished row adds the
        /// height of its last item, the final partial row is added after the loop, and margins of 2
        /// and 6 are included. Example: 5 items of height 60 in 2 columns gives 2 + 60 + 60 + 60 +
        /// 6 = 188. With no items it returns 8.
        /// </summary>
        private int CalculateSize()
        {
            int height = StiScaleUI.YYI(2);
            int column = 0;
            int prevHeight = 0;

            foreach (var item in this.galleryStylesItems)
            {
                if (column == this.columns)
                {
                    column = 0;
                    height += prevHeight;
                }

                prevHeight = item.Height;
                column++;
            }

            if (column > 0)
                height += prevHeight;

            return height + StiScaleUI.YYI(6);
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is on, so the form sees Escape first; Handled stops it going any further.
            if (e.KeyCode == Keys.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void This_OkClick(object sender, EventArgs e)
        {
            // A default is saved only if the user picked a style in the popup.
            if (!string.IsNullOrEmpty(this.newStyleName))
                this.info.SetDefaultStyle(this.newStyleName);

            if (this.selectedStyle != null)
                this.ResultStyle = this.info.GenerateStyle(this.selectedStyle);

            // Setting DialogResult closes the modal form with OK.
            this.DialogResult = DialogResult.OK;
        }

        private void This_CancelClick(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region Overrides
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            // Unsubscribes the gallery click that the constructor added.
            this.galleryStyles.Click -= this.ButtonGalleryStyles_Click;
        }
        #endregion

        #region Controls
        private void ButtonGalleryStyles_Click(object sender, EventArgs e)
        {
            this.ShowStyles();
        }

        private void Panel_Scroll(object sender, ScrollEventArgs e)
        {
            this.panel.Invalidate();
        }

        private void Container_Paint(object sender, PaintEventArgs e)
        {
            var g = e.Graphics;
            var panel = (Panel)sender;
            var rect = panel.ClientRectangle;
            // Fills the container and then draws a one-pixel border; the border stops at Width - 1
            // and Height - 1 so it stays inside the client area.
            StiDrawing.FillRectangle(g, StiUX.InputBackground, rect);
            StiDrawing.DrawRectangle(g, StiUX.InputBorder, 0, 0, panel.Width - 1, panel.Height - 1);
        }

        private void ButtonStyle_Click(object sender, EventArgs e)
        {
            // The popup is hidden before the choice is recorded.
            this.popup.Hide();

            // The sender is one of the buttons made by CreateButton in Build.
            var btn = (StiComponentStyleButton)sender;
            this.selectedStyle = btn.SelectedStyle;
            // The name stored here is what OK later saves as the info's default.
            this.newStyleName = StiStyleBasedHelper.GetStyleName(this.selectedStyle);
            this.galleryStyles.SelectedStyle = this.selectedStyle;
        }
        #endregion
    }
}
