/*
 * Shows a paged table's footer as a row of page-number buttons and "..." markers. A
 * StiPageNavigator holds the page count, the current index and the list of navigation items to
 * show. Each time that list changes, the control disposes every child of pageItemsPanel and
 * rebuilds one equal-width column per item. Clicking a page button writes its PageIndex back into
 * the navigator, and CurrentPageIndexChanged subscriptions are handed straight to the navigator.
 * Resizing sets the navigator's item cap from the width, and the table style's footer color sets
 * the selected and hovered shades, darker on bright footers and lighter on dark ones.
 */
namespace Stimulsoft.Dashboard.Viewer.Controls.Table.PageNavigation
{
    using Stimulsoft.Base;
    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Report.Dashboard.Helpers;
    using Stimulsoft.Report.Dashboard.Styles;
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// Represents a control used for navigation between pages.
    /// </summary>
    internal class StiTablePageNavigationControl : UserControl
    {
        #region NavigationItemControl

        /// <summary>
        /// A flat button that only fills a slot between page buttons: it is disabled, has no click
        /// handler and paints the three dots itself.
        /// </summary>
        private class Ellipsis : Button
        {
            private static readonly string ellipsisText = "...";

            /// <summary>
            /// Re-created whenever ForeColor changes, so painting always uses the current text
            /// color.
            /// </summary>
            private SolidBrush textBrush;
            private readonly StringFormat textFormat;

            #region Properties

            public override Color ForeColor
            {
                get => base.ForeColor;
                set
                {
                    base.ForeColor = value;

                    // The old brush is disposed before it is replaced, so repeated color changes
                    // do not leave GDI brushes behind.
                    textBrush?.Dispose();
                    textBrush = new SolidBrush(this.ForeColor);
                }
            }

            #endregion

            #region Methods

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    textBrush?.Dispose();
                    textFormat?.Dispose();
                }

                base.Dispose(disposing);
            }

            protected override void OnPaint(PaintEventArgs pevent)
            {
                base.OnPaint(pevent);

                // The text is drawn after the base button paint, centered and on one line through
                // textFormat.
                pevent.Graphics.DrawString(Ellipsis.ellipsisText, this.Font, this.textBrush, pevent.ClipRectangle, this.textFormat);
            }

            #endregion

            #region Fields

            internal Ellipsis()
            {
                this.FlatStyle = FlatStyle.Flat;
                this.FlatAppearance.BorderSize = 0;
                this.Margin = Padding.Empty;

                // Disabled so the marker takes no focus and no clicks.
                this.Enabled = false;

                this.textBrush = new SolidBrush(this.ForeColor);
                this.textFormat = new StringFormat
                {
                    Alignment = StringAlignment.Center,
                    LineAlignment = StringAlignment.Center,
                    FormatFlags = StringFormatFlags.NoWrap
                };
            }

            #endregion
        }

        /// <summary>
        /// A flat button that draws its one-based page number and switches its back colors by
        /// selection state.
        /// </summary>
        private sealed class PageButton : Button
        {
            private SolidBrush textBrush;
            private readonly StringFormat textFormat;

            #region Properties

            public override Color ForeColor
            {
                get => base.ForeColor;
                set
                {
                    base.ForeColor = value;

                    textBrush?.Dispose();
                    textBrush = new SolidBrush(this.ForeColor);
                }
            }

            private bool isSelected;

            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            internal bool IsSelected
            {
                get => this.isSelected;
                set
                {
                    if (value == this.isSelected)
                        return;

                    this.isSelected = value;
                    // Unselected buttons get the default (empty) color, so they show the ambient
                    // background instead of a fill of their own.
                    this.BackColor = this.IsSelected ? this.SelectedBackColor : default;
                    // The hover color depends on selection, so a selected button still darkens or
                    // lightens one step further on mouse-over.
                    this.FlatAppearance.MouseOverBackColor = this.IsSelected ? this.HoveredSelectedBackColor : this.HoveredBackColor;
                }
            }

            private int pageIndex;

            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            internal int PageIndex
            {
                get => this.pageIndex;
                set
                {
                    this.pageIndex = value;
                    // The label is cached once, in invariant culture and one-based: PageIndex 4
                    // paints "5".
                    this.pageNumber = (this.pageIndex + 1).ToString(CultureInfo.InvariantCulture);
                }
            }

            private Color hoveredSelectedBackColor;

            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            internal Color HoveredSelectedBackColor
            {
                get => this.hoveredSelectedBackColor;
                set
                {
                    if (value == this.hoveredSelectedBackColor)
                        return;

                    this.hoveredSelectedBackColor = value;
                    // Each color setter reapplies the colors it affects, so setting colors before
                    // or after IsSelected gives the same look.
                    this.FlatAppearance.MouseOverBackColor = this.IsSelected ? this.HoveredSelectedBackColor : this.HoveredBackColor;
                }
            }

            private Color hoveredBackColor;

            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            internal Color HoveredBackColor
            {
                get => this.hoveredBackColor;
                set
                {
                    if (value == this.hoveredBackColor)
                        return;

                    this.hoveredBackColor = value;
                    this.FlatAppearance.MouseOverBackColor = this.IsSelected ? this.HoveredSelectedBackColor : this.HoveredBackColor;
                }
            }

            private Color selectedBackColor;

            [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
            internal Color SelectedBackColor
            {
                get => this.selectedBackColor;
                set
                {
                    if (value == this.selectedBackColor)
                        return;

                    this.selectedBackColor = value;
                    this.BackColor = this.IsSelected ? this.SelectedBackColor : default;
                }
            }

            #endregion

            #region Methods

            protected override void Dispose(bool disposing)
            {
                if (disposing)
                {
                    textBrush?.Dispose();
                    textFormat?.Dispose();
                }

                base.Dispose(disposing);
            }

            protected override void OnPaint(PaintEventArgs pevent)
            {
                base.OnPaint(pevent);

                pevent.Graphics.DrawString(this.pageNumber, this.Font, this.textBrush, pevent.ClipRectangle, this.textFormat);
            }

            #endregion

            #region Fields

            /// <summary>
            /// Empty until PageIndex is set, so a new button paints no number.
            /// </summary>
            private string pageNumber = string.Empty;

            internal PageButton()
            {
                this.FlatStyle = FlatStyle.Flat;
                this.FlatAppearance.BorderSize = 0;
                this.FlatAppearance.MouseDownBackColor = default;
                this.Margin = Padding.Empty;

                this.textBrush = new SolidBrush(this.ForeColor);
                this.textFormat = new StringFormat
                {
                    Alignment = StringAlignment.Center,
                    LineAlignment = StringAlignment.Center,
                    FormatFlags = StringFormatFlags.NoWrap
                };
            }

            #endregion
        }
        #endregion

        /// <summary>
        /// Owns all paging state; this control only mirrors the navigator's items and writes the
        /// clicked index back.
        /// </summary>
        private readonly StiPageNavigator pageNavigator;

        /// <summary>
        /// Kept for SetForeColorFor, which falls back to the style's footer fore color.
        /// </summary>
        private StiTableElementStyle tableStyle;

        /// <summary>
        /// Shades derived in the TableStyle setter and copied into every PageButton, both existing
        /// ones and those created later.
        /// </summary>
        private Color selectedPageButtonColor;
        private Color hoveredPageButtonColor;
        private Color hoveredSelectedPageButtonColor;

        private IContainer components;
        private StiDoubleBufferedTableLayoutPanel rootPanel;
        private StiDoubleBufferedTableLayoutPanel pageItemsPanel;

        #region Properties
        /// <summary>
        /// Subscriptions go straight to the navigator, so this control raises no event of its own.
        /// </summary>
        internal event Action CurrentPageIndexChanged
        {
            add => this.pageNavigator.CurrentPageIndexChanged += value;
            remove => this.pageNavigator.CurrentPageIndexChanged -= value;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal int NumberOfPages
        {
            get => this.pageNavigator.NumberOfPages;
            set => this.pageNavigator.NumberOfPages = value;
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal int CurrentPageIndex
        {
            get => this.pageNavigator.CurrentPageIndex;
            set => this.pageNavigator.CurrentPageIndex = value;
        }

        /// <summary>
        /// Write-only: it stores the style, recolors the footer and restyles the buttons already
        /// shown. Buttons built later pick up the stored shades in AddPageButtonAt.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal StiTableElementStyle TableStyle
        {
            set
            {
                this.tableStyle = value;
                this.BackColor = value.FooterBackColor;

                this.selectedPageButtonColor = GetSelectedBackColor(value.FooterBackColor);
                this.hoveredPageButtonColor = GetHoveredBackColor(value.FooterBackColor);
                // The hovered-selected shade comes from the selected shade, not from the footer
                // color. On a bright footer the selected shade is darkened by 0.2 and its hover
                // shade by a further 0.1 from it.
                this.hoveredSelectedPageButtonColor = GetHoveredBackColor(this.selectedPageButtonColor);

                // Ellipsis markers get only a fore color, because they have no selection or hover
                // shades.
                foreach (var b in this.pageItemsPanel.Controls.OfType<Button>())
                {
                    if (b is PageButton pageButton)
                        SetBackColorsFor(pageButton);
                    SetForeColorFor(b);
                }
            }
        }

        /// <summary>
        /// 42 pixels scaled by the UI factor and truncated: factor 1.25 gives 52 (52.5 cut down).
        /// </summary>
        private int DefaultPageButtonWidth => (int)(42 * StiScaleUI.Factor);

        public override Color ForeColor
        {
            get => base.ForeColor;
            set
            {
                base.ForeColor = value;
                // Every button is recolored at once; SetForeColorFor treats Transparent as "use
                // the style's footer color".
                foreach (var b in this.pageItemsPanel.Controls.OfType<Button>())
                    SetForeColorFor(b);
            }
        }
        #endregion

        #region Methods
        private void SetBackColorsFor(PageButton pageButton)
        {
            pageButton.SelectedBackColor = this.selectedPageButtonColor;
            pageButton.HoveredBackColor = this.hoveredPageButtonColor;
            pageButton.HoveredSelectedBackColor = this.hoveredSelectedPageButtonColor;
        }

        /// <summary>
        /// A Transparent ForeColor means no explicit color was set, so the table style's
        /// FooterForeColor is used.
        /// </summary>
        private void SetForeColorFor(Button navigationItemControl)
        {
            navigationItemControl.ForeColor = this.ForeColor == Color.Transparent ? this.tableStyle.FooterForeColor : this.ForeColor;
        }

        private void ClearPageControls()
        {
            // Removes from the end so each removal leaves the indexes still to be visited
            // unchanged.
            for (var i = this.pageItemsPanel.Controls.Count - 1; i >= 0; i--)
                this.RemoveAt(i);
        }

        /// <summary>
        /// Makes the panel have exactly numberOfColumns columns of 100 percent each, which share
        /// the width equally. Going from 3 to 5 adds two styles; going from 5 to 2 removes indexes
        /// 4, 3 and 2 from the end.
        /// </summary>
        private void EnsureNumberOfColumns(int numberOfColumns)
        {
            var columnStyles = this.pageItemsPanel.ColumnStyles;
            var currentWidth = columnStyles.Count;
            var targetWidth = numberOfColumns;

            for (var i = currentWidth; i < targetWidth; i++)
                columnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));

            for (var i = currentWidth - 1; i >= targetWidth; i--)
                columnStyles.RemoveAt(i);

            this.pageItemsPanel.ColumnCount = numberOfColumns;
        }

        private void AddEllipsisAt(int index)
        {
            // Dock Fill means the column sets the real size; the width only matters before layout.
            var ellipsis = new Ellipsis
            {
                Dock = DockStyle.Fill,
                Width = this.DefaultPageButtonWidth,
            };
            this.SetForeColorFor(ellipsis);

            this.pageItemsPanel.Controls.Add(ellipsis);
            this.pageItemsPanel.SetColumn(ellipsis, index);
            this.pageItemsPanel.SetRow(ellipsis, 0);
        }

        /// <summary>
        /// The new button gets the current shades, the fore color and the click handler before it
        /// is placed in its column. The caller then sets PageIndex and IsSelected.
        /// </summary>
        private PageButton AddPageButtonAt(int index)
        {
            var pageButton = new PageButton
            {
                Dock = DockStyle.Fill,
                Width = this.DefaultPageButtonWidth,
            };
            this.SetBackColorsFor(pageButton);
            this.SetForeColorFor(pageButton);
            pageButton.Click += this.PageButton_Click;

            this.pageItemsPanel.Controls.Add(pageButton);
            this.pageItemsPanel.SetColumn(pageButton, index);
            this.pageItemsPanel.SetRow(pageButton, 0);

            return pageButton;
        }

        private void RemoveAt(int controlIndex)
        {
            var control = this.pageItemsPanel.Controls[controlIndex];
            // The click handler is detached before disposal so the removed button keeps no
            // delegate to this control.
            if (control is PageButton pageButton)
                pageButton.Click -= this.PageButton_Click;

            this.pageItemsPanel.Controls.Remove(control);
            control.Dispose();
        }

        /// <summary>
        /// GetBrightness is HSL lightness from 0 to 1; above 0.5 the color is darkened by 0.2,
        /// otherwise lightened. The hover helper below uses 0.1, so hovering is subtler than
        /// selection.
        /// </summary>
        private static Color GetSelectedBackColor(Color originalColor) => originalColor.GetBrightness() > 0.5 ? StiColorUtils.ChangeDarkness(originalColor, 0.2f) : StiColorUtils.ChangeLightness(originalColor, 0.2f);

        private static Color GetHoveredBackColor(Color originalColor) => originalColor.GetBrightness() > 0.5 ? StiColorUtils.ChangeDarkness(originalColor, 0.1f) : StiColorUtils.ChangeLightness(originalColor, 0.1f);

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Integer division: a width of 300 with 42-pixel buttons gives 7 items. Math.Max keeps
            // the navigator's minimum even when the control is narrower than that.
            var maxNavigationItems = this.Width / this.DefaultPageButtonWidth;
            this.pageNavigator.NavigationItemsCap = Math.Max(maxNavigationItems, this.pageNavigator.NavigationItemsMinimum);
        }

        /// <summary>
        /// Rebuilds the whole row from the navigator's current items; no button is reused.
        /// </summary>
        private void PageNavigator_NavigationItemsChanged()
        {
            var numberOfNavigationItems = this.pageNavigator.NavigationItems.Count;

            // All three layouts are suspended so adding each child does not start its own layout
            // pass.
            this.SuspendLayout();
            this.rootPanel.SuspendLayout();
            this.pageItemsPanel.SuspendLayout();

            // The spare width goes to rootPanel's second column, so items stay about one button
            // wide instead of stretching. Width 500 with 7 items leaves 206 for the spacer, and
            // each item gets 42. Width 300 leaves 6, which is less than one button, so the spacer
            // gets 0 and the 7 items share all 300.
            var secondColumnWidth = this.Width - this.DefaultPageButtonWidth * numberOfNavigationItems;
            this.rootPanel.ColumnStyles[1].Width = secondColumnWidth < this.DefaultPageButtonWidth ? 0 : secondColumnWidth;

            this.ClearPageControls();
            this.EnsureNumberOfColumns(numberOfNavigationItems);

            for (var i = 0; i < numberOfNavigationItems; i++)
            {
                var navigationItem = this.pageNavigator.NavigationItems[i];

                // Each item must be either an ellipsis or a page; any other kind throws.
                if (navigationItem.IsEllipsis)
                    this.AddEllipsisAt(i);
                else if (navigationItem.IsPage)
                {
                    var pageButton = this.AddPageButtonAt(i);
                    pageButton.PageIndex = navigationItem.PageIndex;
                    pageButton.IsSelected = navigationItem.IsSelected;
                }
                else
                    throw new NotImplementedException();
            }

            // Layout resumes in the reverse order of suspension, from the inner panel outward.
            this.pageItemsPanel.ResumeLayout();
            this.rootPanel.ResumeLayout();
            this.ResumeLayout();
        }

        private void PageButton_Click(object sender, EventArgs e)
        {
            var pageButton = (PageButton)sender;
            // Only the navigator's index is set here. The navigator then handles any change that
            // follows, including a possible rebuild of this row.
            this.pageNavigator.CurrentPageIndex = pageButton.PageIndex;
        }

        protected override void Dispose(bool disposing)
        {
            // Child controls, the panels and buttons included, are disposed by base.Dispose
            // through the Controls collection.
            if (disposing && this.components != null)
                this.components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// rootPanel has a 100-percent column holding pageItemsPanel and an absolute spacer column
        /// that starts at 0. pageItemsPanel starts with one column and is resized on each rebuild.
        /// </summary>
        private void InitializeComponent()
        {
            this.rootPanel = new StiDoubleBufferedTableLayoutPanel();
            this.pageItemsPanel = new StiDoubleBufferedTableLayoutPanel();
            this.rootPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // rootPanel
            // 
            this.rootPanel.ColumnCount = 2;
            this.rootPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            this.rootPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 0f));
            this.rootPanel.Controls.Add(this.pageItemsPanel, 0, 0);
            this.rootPanel.Dock = DockStyle.Fill;
            this.rootPanel.Location = new Point(0, 0);
            this.rootPanel.Margin = new Padding(0);
            this.rootPanel.Name = "rootPanel";
            this.rootPanel.RowCount = 1;
            this.rootPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            this.rootPanel.TabIndex = 0;
            // 
            // pageItemsPanel
            // 
            this.pageItemsPanel.ColumnCount = 1;
            this.pageItemsPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
            this.pageItemsPanel.Dock = DockStyle.Fill;
            this.pageItemsPanel.Location = new Point(0, 0);
            this.pageItemsPanel.Margin = new Padding(0);
            this.pageItemsPanel.Name = "pageItemsPanel";
            this.pageItemsPanel.RowCount = 1;
            this.pageItemsPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
            this.pageItemsPanel.TabIndex = 0;
            // 
            // StiTablePageNavigationControl
            // 
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Transparent;
            this.Controls.Add(this.rootPanel);
            this.Name = "StiTablePageNavigationControl";
            this.rootPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        #region Fields

        internal StiTablePageNavigationControl()
        {
            // The navigator is created before InitializeComponent, so the forwarding members have
            // a target from the start.
            this.pageNavigator = new StiPageNavigator();

            this.InitializeComponent();

            // Reduces flickering during paint.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            // The handler is hooked after InitializeComponent has created pageItemsPanel, then
            // called once to build the row for the navigator's starting state.
            this.pageNavigator.NavigationItemsChanged += this.PageNavigator_NavigationItemsChanged;
            this.PageNavigator_NavigationItemsChanged();
        }

        #endregion
    }
}
