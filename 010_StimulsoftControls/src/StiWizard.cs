using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Wizard that shows its StiWizardPage children one at a time. A header band shows the title
    /// and description of the current page, a list at the left shows the progress through the
    /// pages, and a button bar at the bottom holds Help, Back, Next, Finish and Cancel.
    /// Next and Finish are enabled through the CanNext and CanFinish events. Finish raises
    /// FinishClick and then closes the form with OK; Cancel closes it with Cancel.
    /// </summary>
    [ToolboxItem(false)]
    public class StiWizard : ContainerControl
    {
        #region Fields
        private readonly Panel buttonPanel;
        private readonly StiButton buttonHelp;
        private readonly StiButton buttonBack;
        private readonly StiButton buttonNext;
        private readonly StiButton buttonFinish;
        private readonly StiButton buttonCancel;
        private int selectedIndex = -1;
        #endregion

        #region Properties.Layout
        private int HeaderHeight => ShowHeader ? StiScaleUI.I(58) : 0;

        private int ProgressWidth => StiScaleUI.I(160);

        private int ProgressLineHeight => ShowProgressLine ? StiScaleUI.I3 : 0;
        #endregion

        #region Properties
        private List<StiWizardPage> Pages => Controls.OfType<StiWizardPage>().ToList();

        /// <summary>
        /// Gets or sets whether the header with the page's title and description is drawn above the pages.
        /// </summary>
        [DefaultValue(true)]
        public bool ShowHeader
        {
            get
            {
                return showHeader;
            }
            set
            {
                showHeader = value;
                UpdatePadding();
                Invalidate();
            }
        }
        private bool showHeader = true;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedIndex
        {
            get
            {
                return selectedIndex;
            }
            set
            {
                var pages = Pages;
                if (value < 0 || value >= pages.Count || value == selectedIndex)
                    return;

                selectedIndex = value;
                var selected = pages[value];

                foreach (var page in pages)
                {
                    if (page != selected)
                        page.Visible = false;
                }

                // The setter of StiWizardPage.Visible keeps the selected page shown and docked. The pages keep their
                // places among the children (their order is the wizard's order; the others are hidden).
                selected.Visible = true;

                OnSelectedIndexChanged(EventArgs.Empty);
                UpdateWizardState();
                Invalidate();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiWizardPage SelectedPage
        {
            get
            {
                var pages = Pages;
                return selectedIndex >= 0 && selectedIndex < pages.Count ? pages[selectedIndex] : null;
            }
        }

        [Category("Stimulsoft")]
        public string BackText
        {
            get
            {
                return buttonBack.Text;
            }
            set
            {
                buttonBack.Text = value;
            }
        }

        [Category("Stimulsoft")]
        public string NextText
        {
            get
            {
                return buttonNext.Text;
            }
            set
            {
                buttonNext.Text = value;
            }
        }

        [Category("Stimulsoft")]
        public string FinishText
        {
            get
            {
                return buttonFinish.Text;
            }
            set
            {
                buttonFinish.Text = value;
            }
        }

        [Category("Stimulsoft")]
        public string CancelText
        {
            get
            {
                return buttonCancel.Text;
            }
            set
            {
                buttonCancel.Text = value;
            }
        }

        [Category("Stimulsoft")]
        [DefaultValue(true)]
        public bool HelpButtonVisible
        {
            get
            {
                return buttonHelp.Visible;
            }
            set
            {
                buttonHelp.Visible = value;
            }
        }

        private Color headerColor = SystemColors.Window;
        [Category("Stimulsoft")]
        public Color HeaderColor
        {
            get
            {
                return headerColor;
            }
            set
            {
                headerColor = value;
                Invalidate();
            }
        }

        private Font headerTitleFont;
        [Category("Stimulsoft")]
        public Font HeaderTitleFont
        {
            get
            {
                return headerTitleFont ?? Font;
            }
            set
            {
                headerTitleFont = value;
                Invalidate();
            }
        }

        private Font headerDescriptionFont;
        [Category("Stimulsoft")]
        public Font HeaderDescriptionFont
        {
            get
            {
                return headerDescriptionFont ?? Font;
            }
            set
            {
                headerDescriptionFont = value;
                Invalidate();
            }
        }

        private Font treeProgressFont;
        [Category("Stimulsoft")]
        public Font TreeProgressFont
        {
            get
            {
                return treeProgressFont ?? Font;
            }
            set
            {
                treeProgressFont = value;
                Invalidate();
            }
        }

        private bool showProgressLine = true;
        /// <summary>
        /// Draws a bar under the header whose filled part shows how far through the pages the
        /// wizard is.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(true)]
        public bool ShowProgressLine
        {
            get
            {
                return showProgressLine;
            }
            set
            {
                showProgressLine = value;
                UpdatePadding();
                Invalidate();
            }
        }

        private bool markLastPage = true;
        /// <summary>
        /// Sets the last entry of the progress list apart from the others with a separator line,
        /// as the page that finishes the wizard.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(true)]
        public bool MarkLastPage
        {
            get
            {
                return markLastPage;
            }
            set
            {
                markLastPage = value;
                Invalidate();
            }
        }

        private bool progressTreeOneLevel;
        /// <summary>
        /// When false, the entries of the progress list are numbered; when true, they are shown
        /// by title only.
        /// </summary>
        [Category("Stimulsoft")]
        [DefaultValue(false)]
        public bool ProgressTreeOneLevel
        {
            get
            {
                return progressTreeOneLevel;
            }
            set
            {
                progressTreeOneLevel = value;
                Invalidate();
            }
        }
        #endregion

        #region Events
        public event EventHandler SelectedIndexChanged;

        public event EventHandler FinishClick;

        /// <summary>
        /// Occurs after Back has selected the previous page.
        /// </summary>
        public event EventHandler BackClick;

        /// <summary>
        /// Occurs after Next has selected the next page.
        /// </summary>
        public event EventHandler NextClick;

        /// <summary>
        /// Occurs when Cancel is pressed, before the form closes.
        /// </summary>
        public event EventHandler CancelClick;

        public event StiCanNextHandler CanNext;

        public event StiCanFinishHandler CanFinish;

        protected virtual void OnSelectedIndexChanged(EventArgs e)
        {
            SelectedIndexChanged?.Invoke(this, e);
        }

        protected virtual void OnFinishClick(EventArgs e)
        {
            FinishClick?.Invoke(this, e);
        }
        #endregion

        #region Methods
        /// <summary>
        /// Enables Back, Next and Finish for the current page. Next needs a following page and
        /// Finish the last page, unless a CanNext or CanFinish handler decides otherwise.
        /// </summary>
        public void UpdateWizardState()
        {
            var count = Pages.Count;
            if (selectedIndex < 0 && count > 0)
            {
                SelectedIndex = 0;
                return;
            }

            var canNextArgs = new StiCanNextEventArgs(selectedIndex < count - 1);
            CanNext?.Invoke(this, canNextArgs);

            var canFinishArgs = new StiCanFinishEventArgs(selectedIndex == count - 1);
            CanFinish?.Invoke(this, canFinishArgs);

            buttonBack.Enabled = selectedIndex > 0;
            buttonNext.Enabled = canNextArgs.CanNext && selectedIndex < count - 1;
            buttonFinish.Enabled = canFinishArgs.CanFinish;
        }

        private void UpdatePadding()
        {
            Padding = new Padding(ProgressWidth, HeaderHeight + ProgressLineHeight, 0, 0);
        }

        private void CloseForm(DialogResult result)
        {
            var form = FindForm();
            if (form != null)
                form.DialogResult = result;
        }

        private StiButton CreateButton(string text, EventHandler click)
        {
            var button = new StiButton
            {
                Text = text,
                Dock = DockStyle.Right,
                Width = StiScaleUI.I(85)
            };
            button.Click += click;
            buttonPanel.Controls.Add(button);

            // Space between the buttons; docked controls added later lie further to the left.
            buttonPanel.Controls.Add(new Panel { Dock = DockStyle.Right, Width = StiScaleUI.I8 });
            return button;
        }

        private void ButtonBack_Click(object sender, EventArgs e)
        {
            SelectedIndex = selectedIndex - 1;
            BackClick?.Invoke(this, EventArgs.Empty);
        }

        private void ButtonNext_Click(object sender, EventArgs e)
        {
            SelectedIndex = selectedIndex + 1;
            NextClick?.Invoke(this, EventArgs.Empty);
        }

        private void ButtonFinish_Click(object sender, EventArgs e)
        {
            OnFinishClick(EventArgs.Empty);
            CloseForm(DialogResult.OK);
        }

        private void ButtonCancel_Click(object sender, EventArgs e)
        {
            CancelClick?.Invoke(this, EventArgs.Empty);
            CloseForm(DialogResult.Cancel);
        }

        private void ButtonHelp_Click(object sender, EventArgs e)
        {
            OnHelpRequested(new HelpEventArgs(Cursor.Position));
        }
        #endregion

        #region Methods.Override
        /// <summary>
        /// The button bar stays the last child, so pages keep the indexes 0..n-1 in Controls (the
        /// PageIndex of StiWizardPage) and the bar docks first, at the bottom.
        /// </summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);

            if (e.Control != buttonPanel && Controls.Contains(buttonPanel))
                Controls.SetChildIndex(buttonPanel, Controls.Count - 1);

            if (e.Control is StiWizardPage page)
            {
                page.Dock = DockStyle.Fill;
                page.Visible = page == SelectedPage;

                if (selectedIndex < 0)
                    SelectedIndex = 0;
                else
                    UpdateWizardState();
            }

            Invalidate();
        }

        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);

            if (e.Control is StiWizardPage)
            {
                var count = Pages.Count;
                if (selectedIndex >= count)
                {
                    selectedIndex = -1;
                    if (count > 0)
                        SelectedIndex = count - 1;
                }
                else if (selectedIndex >= 0)
                {
                    SelectedPage.Visible = true;
                    UpdateWizardState();
                }

                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            var g = e.Graphics;
            var page = SelectedPage;

            #region Header
            var headerRect = new Rectangle(0, 0, Width, HeaderHeight);
            using (var brush = new SolidBrush(HeaderColor))
                g.FillRectangle(brush, headerRect);

            if (page != null && ShowHeader)
            {
                var titleRect = new Rectangle(StiScaleUI.I12, StiScaleUI.I8, Width - StiScaleUI.I(24), HeaderTitleFont.Height);
                TextRenderer.DrawText(g, page.Text, HeaderTitleFont, titleRect, ForeColor, TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);

                var descriptionRect = new Rectangle(StiScaleUI.I(24), titleRect.Bottom + StiScaleUI.I4, Width - StiScaleUI.I(36), HeaderHeight - titleRect.Bottom - StiScaleUI.I4);
                TextRenderer.DrawText(g, page.Description, HeaderDescriptionFont, descriptionRect, ForeColor, TextFormatFlags.WordBreak | TextFormatFlags.EndEllipsis);
            }

            if (ShowHeader)
                StiDrawing.DrawLine(g, SystemColors.ControlDark, 0, headerRect.Bottom - 1, Width, headerRect.Bottom - 1);
            #endregion

            #region Progress line
            var pages = Pages;
            if (ShowProgressLine && pages.Count > 0)
            {
                var lineRect = new Rectangle(0, HeaderHeight, Width, ProgressLineHeight);
                g.FillRectangle(SystemBrushes.Control, lineRect);
                lineRect.Width = Width * (selectedIndex + 1) / pages.Count;
                g.FillRectangle(SystemBrushes.Highlight, lineRect);
            }
            #endregion

            #region Progress list
            var top = HeaderHeight + ProgressLineHeight + StiScaleUI.I8;
            var itemHeight = TreeProgressFont.Height + StiScaleUI.I8;
            for (int index = 0; index < pages.Count; index++)
            {
                if (MarkLastPage && index == pages.Count - 1 && index > 0)
                {
                    StiDrawing.DrawLine(g, SystemColors.ControlDark, StiScaleUI.I8, top + StiScaleUI.I2, ProgressWidth - StiScaleUI.I8, top + StiScaleUI.I2);
                    top += StiScaleUI.I4;
                }

                var text = ProgressTreeOneLevel ? pages[index].Text : $"{index + 1}. {pages[index].Text}";
                var itemRect = new Rectangle(StiScaleUI.I8, top, ProgressWidth - StiScaleUI.I(16), itemHeight);

                if (index == selectedIndex)
                {
                    g.FillRectangle(SystemBrushes.Highlight, itemRect);
                    TextRenderer.DrawText(g, text, TreeProgressFont, itemRect, SystemColors.HighlightText, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
                }
                else
                {
                    var color = index < selectedIndex ? ForeColor : SystemColors.GrayText;
                    TextRenderer.DrawText(g, text, TreeProgressFont, itemRect, color, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
                }

                top += itemHeight;
            }

            StiDrawing.DrawLine(g, SystemColors.ControlDark, ProgressWidth - 1, HeaderHeight + ProgressLineHeight, ProgressWidth - 1, Height);
            #endregion
        }
        #endregion

        public StiWizard()
        {
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            buttonPanel = new Panel
            {
                Dock = DockStyle.Bottom,
                Height = StiUX.DefaultButtonHeight + StiScaleUI.I(24),
                Padding = new Padding(StiScaleUI.I12)
            };

            // Docked right in this order, the buttons read Help, Back, Next, Finish, Cancel from
            // left to right.
            buttonCancel = CreateButton("Cancel", ButtonCancel_Click);
            buttonFinish = CreateButton("Finish", ButtonFinish_Click);
            buttonNext = CreateButton("Next", ButtonNext_Click);
            buttonBack = CreateButton("Back", ButtonBack_Click);
            buttonHelp = CreateButton("Help", ButtonHelp_Click);

            Controls.Add(buttonPanel);
            UpdatePadding();
            UpdateWizardState();
        }
    }
}
