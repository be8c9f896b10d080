/*
 * A modal WinForms dialog that edits a StiSimpleBorder through four side toggles around a preview
 * panel, a vertical list of seven pen styles, a five-step width drop-down and a color box. The
 * constructor keeps the incoming border, builds the controls, localizes, scales and themes them,
 * tags the width items, and then SetBorder copies the border into the controls. Each control
 * change invalidates panelSample, whose Paint handler builds a fresh border from the controls with
 * GetBorder and draws it. The preview therefore follows the controls, not the Border property. The
 * current width lives in biSize.Tag as a boxed double shared by SetBorder, GetBorder and the two
 * width handlers, and only the OK handler writes a new border back into Border.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Win;
using Stimulsoft.Report.Design.Helpers;

namespace Stimulsoft.Base.Drawing.Design
{
    /// <summary>
    /// ToolboxItem(false) keeps the form out of the designer toolbox.
    /// </summary>
    [ToolboxItem(false)]
    public class StiSimpleBorderEditorForm : Stimulsoft.Controls.StiForm
    {
        #region Methods
        /// <summary>
        /// Called once from the constructor after DoScaling: it gives the item panel the StiUX
        /// background and text colors and puts the dark fill on every pen-style item.
        /// </summary>
        private void DoTheming()
        {
            this.itemPanel1.BackgroundStyle.BackColor = StiUX.Background;
            this.itemPanel1.BackgroundStyle.TextColor = StiUX.ItemForeground;
            this.biDouble.BackFill = this.biNone.BackFill = this.biDot.BackFill = this.biDashDotDot.BackFill = this.biDashDot.BackFill = this.biDash.BackFill = this.biSolid.BackFill = Stimulsoft.Controls.StiFill.Dark;
        }

        /// <summary>
        /// Rebuilds images at the current UI scale and moves the side buttons around panelSample,
        /// overriding the designer coordinates. It reads panelSample bounds, so it must run after
        /// InitializeComponent.
        /// </summary>
        private void DoScaling()
        {
            #region Images
            this.buttonAll.Image = Drawing.StiImageResizer.GetImage(this.buttonAll.Image, false, null);
            this.buttonNone.Image = Drawing.StiImageResizer.GetImage(this.buttonNone.Image, false, null);

            // All style images are drawn at width 2 so only the dash pattern differs between
            // items.
            this.biSolid.Image = StiPenStyleDrawer.GetStyleImage(2, StiPenStyle.Solid, true, false);
            this.biDash.Image = StiPenStyleDrawer.GetStyleImage(2, StiPenStyle.Dash, true, false);
            this.biDashDot.Image = StiPenStyleDrawer.GetStyleImage(2, StiPenStyle.DashDot, true, false);
            this.biDashDotDot.Image = StiPenStyleDrawer.GetStyleImage(2, StiPenStyle.DashDotDot, true, false);
            this.biDot.Image = StiPenStyleDrawer.GetStyleImage(2, StiPenStyle.Dot, true, false);
            this.biDouble.Image = StiPenStyleDrawer.GetStyleImage(2, StiPenStyle.Double, true, false);
            this.biNone.Image = StiPenStyleDrawer.GetStyleImage(2, StiPenStyle.None, true, false);

            // All width images use the Solid style so only the line width differs between items.
            this.biSize1.Image = StiPenStyleDrawer.GetStyleImage(1, StiPenStyle.Solid, false, false);
            this.biSize2.Image = StiPenStyleDrawer.GetStyleImage(2, StiPenStyle.Solid, false, false);
            this.biSize3.Image = StiPenStyleDrawer.GetStyleImage(3, StiPenStyle.Solid, false, false);
            this.biSize4.Image = StiPenStyleDrawer.GetStyleImage(4, StiPenStyle.Solid, false, false);
            this.biSize5.Image = StiPenStyleDrawer.GetStyleImage(5, StiPenStyle.Solid, false, false);
            #endregion

            // The gap is applied on every side. For example, with panelSample.Top 66, a button
            // height of 26 and a gap of 2, buttonTop.Top becomes 66 - 26 - 2 = 38.
            int i6 = StiScaleUI.I6;
            this.buttonAll.Left = this.panelSample.Left - this.buttonAll.Width - i6;
            this.buttonAll.Top = this.panelSample.Top - this.buttonAll.Height - i6;

            // Buttons to the right and below are placed one pixel further out than those to the
            // left and above.
            this.buttonNone.Left = this.panelSample.Right + i6 + 1;
            this.buttonNone.Top = this.panelSample.Bottom + i6 + 1;

            this.buttonLeft.Left = this.panelSample.Left - this.buttonLeft.Width - i6;
            this.buttonLeft.Top = this.panelSample.Top;
            // The vertical side buttons are one pixel taller than the panel, and the horizontal
            // ones below are one pixel wider.
            this.buttonLeft.Height = this.panelSample.Height + 1;

            this.buttonRight.Left = this.panelSample.Right + i6 + 1;
            this.buttonRight.Top = this.panelSample.Top;
            this.buttonRight.Height = this.panelSample.Height + 1;

            this.buttonTop.Left = this.panelSample.Left;
            this.buttonTop.Top = this.panelSample.Top - this.buttonTop.Height - i6;
            this.buttonTop.Width = this.panelSample.Width + 1;

            this.buttonBottom.Left = this.panelSample.Left;
            this.buttonBottom.Top = this.panelSample.Bottom + i6 + 1;
            this.buttonBottom.Width = this.panelSample.Width + 1;
        }

        /// <summary>
        /// Builds a new border from control state only and never reads or changes the Border
        /// property. If biSize.Tag is not a double, Size keeps the StiSimpleBorder default.
        /// </summary>
        private StiSimpleBorder GetBorder()
        {
            var border = new StiSimpleBorder();
            border.Color = this.colorPickerColor.SelectedColor;
            if (this.biSize.Tag is double)
                border.Size = (double)this.biSize.Tag;

            // The checks run in sequence, so if several items were checked the last match wins,
            // with None taking priority. If no item is checked, Style keeps its default.
            if (this.biSolid.Checked) border.Style = StiPenStyle.Solid;
            if (this.biDash.Checked) border.Style = StiPenStyle.Dash;
            if (this.biDashDot.Checked) border.Style = StiPenStyle.DashDot;
            if (this.biDashDotDot.Checked) border.Style = StiPenStyle.DashDotDot;
            if (this.biDot.Checked) border.Style = StiPenStyle.Dot;
            if (this.biDouble.Checked) border.Style = StiPenStyle.Double;
            if (this.biNone.Checked) border.Style = StiPenStyle.None;

            // The checked sides are ORed together, so no checked side gives StiBorderSides.None
            // and all four give every flag.
            var side = StiBorderSides.None;
            if (this.buttonTop.Checked) side |= StiBorderSides.Top;
            if (this.buttonBottom.Checked) side |= StiBorderSides.Bottom;
            if (this.buttonLeft.Checked) side |= StiBorderSides.Left;
            if (this.buttonRight.Checked) side |= StiBorderSides.Right;
            border.Side = side;
            return border;
        }

        /// <summary>
        /// Copies Border into the controls. When Border is null it returns at once, leaving the
        /// designer state: Solid checked, sides unchecked and no width Tag.
        /// </summary>
        public void SetBorder()
        {
            var border = this.Border;
            if (border == null) return;
            // Each side is tested by masking its bit, so a combined value such as Top|Left checks
            // exactly those two buttons.
            this.buttonTop.Checked = (((int)border.Side) & (int)StiBorderSides.Top) > 0;
            this.buttonBottom.Checked = (((int)border.Side) & (int)StiBorderSides.Bottom) > 0;
            this.buttonLeft.Checked = (((int)border.Side) & (int)StiBorderSides.Left) > 0;
            this.buttonRight.Checked = (((int)border.Side) & (int)StiBorderSides.Right) > 0;

            // Each item is compared with a single style value, so at most one item ends up
            // checked. A style outside these seven leaves none checked.
            this.biSolid.Checked = border.Style == StiPenStyle.Solid;
            this.biNone.Checked = border.Style == StiPenStyle.None;
            this.biDash.Checked = border.Style == StiPenStyle.Dash;
            this.biDashDot.Checked = border.Style == StiPenStyle.DashDot;
            this.biDashDotDot.Checked = border.Style == StiPenStyle.DashDotDot;
            this.biDot.Checked = border.Style == StiPenStyle.Dot;
            this.biDouble.Checked = border.Style == StiPenStyle.Double;

            // The image is drawn at the integer that TryToInt yields. The Tag keeps the exact
            // double, so a width such as 1.5 survives an OK round trip but matches no popup item.
            this.biSize.Image = StiPenStyleDrawer.GetStyleImage(Stimulsoft.Base.Helpers.StiValueHelper.TryToInt(border.Size), StiPenStyle.Solid, false, false);
            this.biSize.Tag = border.Size;

            this.colorPickerColor.SelectedColor = border.Color;
        }

        /// <summary>
        /// Clears all seven style items so the clicked one can become the only checked item. This
        /// gives the list radio-button behaviour.
        /// </summary>
        private void ResetPenStyle()
        {
            this.biSolid.Checked = false;
            this.biDash.Checked = false;
            this.biDashDot.Checked = false;
            this.biDashDotDot.Checked = false;
            this.biDot.Checked = false;
            this.biDouble.Checked = false;
            this.biNone.Checked = false;
        }
        #endregion

        #region Events
        /// <summary>
        /// The four side buttons have AutoCheckOnClick, so the control toggles Checked by itself
        /// and these handlers only repaint the preview.
        /// </summary>
        private void ButtonTop_Click(object sender, EventArgs e)
        {
            this.panelSample.Invalidate();
        }

        private void ButtonBottom_Click(object sender, EventArgs e)
        {
            this.panelSample.Invalidate();
        }

        private void ButtonLeft_Click(object sender, EventArgs e)
        {
            this.panelSample.Invalidate();
        }

        private void ButtonRight_Click(object sender, EventArgs e)
        {
            this.panelSample.Invalidate();
        }

        /// <summary>
        /// buttonAll and buttonNone have no AutoCheckOnClick. They set the four side buttons
        /// explicitly and then repaint.
        /// </summary>
        private void ButtonAll_Click(object sender, EventArgs e)
        {
            this.buttonTop.Checked = true;
            this.buttonBottom.Checked = true;
            this.buttonLeft.Checked = true;
            this.buttonRight.Checked = true;
            this.panelSample.Invalidate();
        }

        private void ButtonNone_Click(object sender, EventArgs e)
        {
            this.buttonTop.Checked = false;
            this.buttonBottom.Checked = false;
            this.buttonLeft.Checked = false;
            this.buttonRight.Checked = false;
            this.panelSample.Invalidate();
        }

        /// <summary>
        /// Shared by all seven pen-style items, not only Solid: the sender is the clicked item,
        /// which becomes the single checked one.
        /// </summary>
        private void ButtonSolid_Click(object sender, EventArgs e)
        {
            ResetPenStyle();
            var item = sender as Stimulsoft.Controls.Win.DotNetBar.ButtonItem;
            item.Checked = true;
            this.panelSample.Invalidate();
        }

        /// <summary>
        /// DrawRectangle covers Width + 1 pixels, so the size is reduced by one to keep the gray
        /// outline inside the client area. For a 94×91 panel, the outline spans pixels 0 to 93 and
        /// 0 to 90.
        /// </summary>
        private void PanelSample_Paint(object sender, PaintEventArgs e)
        {
            var rect = this.panelSample.ClientRectangle;
            rect.Width--;
            rect.Height--;
            e.Graphics.DrawRectangle(Pens.LightGray, rect);

            var border = GetBorder();
            // The sample border uses the full client rectangle, inset by StiScaleUI.XXI(10) on
            // each side, so the panel loses twice that amount in each direction.
            var rectangle = RectangleD.CreateFromRectangle(panelSample.ClientRectangle);
            rectangle.Inflate(-StiScaleUI.XXI(10), -StiScaleUI.XXI(10));
            border.Draw(e.Graphics, rectangle, StiScaleUI.I1);
        }

        /// <summary>
        /// Before the drop-down shows, it checks the item whose value equals the current width.
        /// Only exact values 1 to 5 match, and a Tag that is not a double leaves the checks as they
        /// were.
        /// </summary>
        private void ButtonSize_PopupOpen(object sender, EventArgs e)
        {
            if (!(this.biSize.Tag is double)) return;
            this.biSize1.Checked = (double)this.biSize.Tag == 1;
            this.biSize2.Checked = (double)this.biSize.Tag == 2;
            this.biSize3.Checked = (double)this.biSize.Tag == 3;
            this.biSize4.Checked = (double)this.biSize.Tag == 4;
            this.biSize5.Checked = (double)this.biSize.Tag == 5;
        }

        /// <summary>
        /// The clicked item's Tag is unboxed as a double, which is why the constructor stores 1.0
        /// to 5.0 and not integers. The Tag is updated first so that the image and the repaint use
        /// the new width.
        /// </summary>
        private void ButtonSize_Click(object sender, EventArgs e)
        {
            var item = sender as Stimulsoft.Controls.Win.DotNetBar.ButtonItem;
            this.biSize.Tag = (double)item.Tag;
            var size = (double)this.biSize.Tag;
            this.biSize.Image = StiPenStyleDrawer.GetStyleImage(Stimulsoft.Base.Helpers.StiValueHelper.TryToInt(size), StiPenStyle.Solid, false, false);
            this.panelSample.Invalidate();
        }

        private void ColorPickerColor_SelectedColorChanged(object sender, EventArgs e)
        {
            this.panelSample.Invalidate();
        }

        /// <summary>
        /// The only place after construction where Border changes: it receives a new border built
        /// from the controls. Cancel goes through btCancel's DialogResult and leaves the border
        /// passed to the constructor.
        /// </summary>
        private void This_OkClick(object sender, System.EventArgs e)
        {
            this.Border = GetBorder();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// This event fires only if the constructor turned HelpButton on, which depends on
        /// StiOptions.Appearance.ShowFormsHelp.
        /// </summary>
        private void This_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            Report.Help.StiHelpProvider.ShowHelpInBrowser(Report.Help.StiHelpProvider.Report.SimpleBorders);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Holds the constructor's border until OK replaces it with a new instance, so callers
        /// should read it only after DialogResult.OK.
        /// </summary>
        public StiSimpleBorder Border { get; private set; }
        #endregion

        #region Constructor
        /// <summary>
        /// Order matters. InitializeComponent must create the controls before anything else touches
        /// them. In the designer the method returns right after, skipping runtime setup. SetBorder
        /// runs last so the final control state reflects the given border.
        /// </summary>
        public StiSimpleBorderEditorForm(StiSimpleBorder border)
        {
            // Double buffering reduces flicker when the preview is repainted after each change.
            this.DoubleBuffered = true;
            this.InitializeComponent();
            if (this.DesignMode) return;

            if (Report.StiOptions.Appearance.ShowFormsHelp) this.HelpButton = true;
            this.Border = border;

            this.Localize();
            this.DoScaling();
            this.DoTheming();

            // The doubles are needed because ButtonSize_Click and ButtonSize_PopupOpen cast Tag
            // with (double); a boxed int would throw InvalidCastException there.
            this.biSize1.Tag = 1.0;
            this.biSize2.Tag = 2.0;
            this.biSize3.Tag = 3.0;
            this.biSize4.Tag = 4.0;
            this.biSize5.Tag = 5.0;
            this.SetBorder();
        }

        /// <summary>
        /// Replaces the designer's fixed English texts with localized strings and sets localized
        /// hints as tooltips on the six side buttons.
        /// </summary>
        private void Localize()
        {
            this.biSolid.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleSolid");
            this.biDash.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleDash");
            this.biDashDot.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleDashDot");
            this.biDashDotDot.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleDashDotDot");
            this.biDot.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleDot");
            this.biDouble.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleDouble");
            this.biNone.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleNone");

            this.toolTip1.SetToolTip(this.buttonAll, StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiBorderSidesAll")));
            this.toolTip1.SetToolTip(this.buttonNone, StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiBorderSidesNone")));
            this.toolTip1.SetToolTip(this.buttonLeft, StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiBorderSidesLeft")));
            this.toolTip1.SetToolTip(this.buttonTop, StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiBorderSidesTop")));
            this.toolTip1.SetToolTip(this.buttonRight, StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiBorderSidesRight")));
            this.toolTip1.SetToolTip(this.buttonBottom, StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiBorderSidesBottom")));

            this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");

            this.gbBorderColor.Text = StiLocalization.Get("PropertyMain", "Border");
            this.Text = StiLocalization.Get("PropertyMain", "Border");
            this.groupSides.Text = StiLocalization.Get("PropertyMain", "Sides");
            this.groupPenStyle.Text = StiLocalization.Get("PropertyMain", "Style");

            this.labelSize.Text = StiLocalization.Get("PropertyMain", "Size");
            this.labelColor.Text = StiLocalization.Get("PropertyMain", "Color");
        }
        #endregion

        #region Fields
        /// <summary>
        /// Owns toolTip1 and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ToolTip toolTip1;
        private Stimulsoft.Controls.Win.DotNetBar.ItemPanel itemPanel1;
        private Stimulsoft.Report.Design.Controls.StiButtonItemX biNone;
        private Stimulsoft.Report.Design.Controls.StiButtonItemX biSolid;
        private Stimulsoft.Report.Design.Controls.StiButtonItemX biDash;
        private Stimulsoft.Report.Design.Controls.StiButtonItemX biDashDot;
        private Stimulsoft.Report.Design.Controls.StiButtonItemX biDashDotDot;
        private Stimulsoft.Report.Design.Controls.StiButtonItemX biDot;
        private Stimulsoft.Report.Design.Controls.StiButtonItemX biDouble;
        private Stimulsoft.Report.Design.Controls.StiButtonX buttonNone;
        private Stimulsoft.Report.Design.Controls.StiButtonX buttonAll;
        private Stimulsoft.Controls.StiLabel labelColor;
        private Stimulsoft.Controls.StiLabel labelSize;
        private Stimulsoft.Report.Design.Controls.StiColorBoxUX colorPickerColor;
        /// <summary>
        /// Besides showing the width, its Tag holds the current width as a boxed double.
        /// </summary>
        private Stimulsoft.Report.Design.Controls.StiToolButtonX biSize;
        private Stimulsoft.Report.Design.Controls.StiButtonItemX biSize1;
        private Stimulsoft.Report.Design.Controls.StiButtonItemX biSize2;
        private Stimulsoft.Report.Design.Controls.StiButtonItemX biSize3;
        private Stimulsoft.Report.Design.Controls.StiButtonItemX biSize4;
        private Stimulsoft.Report.Design.Controls.StiButtonItemX biSize5;
        private Stimulsoft.Report.Design.Controls.StiButtonX buttonLeft;
        private Stimulsoft.Report.Design.Controls.StiButtonX buttonRight;
        private Stimulsoft.Report.Design.Controls.StiButtonX buttonBottom;
        private Stimulsoft.Report.Design.Controls.StiButtonX buttonTop;
        private System.Windows.Forms.Panel panelSample;
        private Stimulsoft.Controls.StiButton btCancel;
        private Stimulsoft.Controls.StiButton btOk;
        private Stimulsoft.Controls.StiHeaderPanel groupSides;
        private Stimulsoft.Controls.StiHeaderPanel groupPenStyle;
        private Stimulsoft.Controls.StiButtonPanel stiGroupLine1;
        private Stimulsoft.Controls.StiHeaderPanel gbBorderColor;
        private Stimulsoft.Controls.StiToolButton separatorButtons;
        #endregion

        #region Windows Form Designer generated code
        /// <summary>
        /// Disposes the component container, and with it the tooltip, before the base form cleans
        /// up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer-generated layout. The four side buttons get AutoCheckOnClick, all seven style
        /// items share ButtonSolid_Click, and biSolid starts checked. The five width items share
        /// ButtonSize_Click, and btOk and btCancel become the AcceptButton and CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.btCancel = new Stimulsoft.Controls.StiButton();
            this.btOk = new Stimulsoft.Controls.StiButton();
            this.groupSides = new Stimulsoft.Controls.StiHeaderPanel();
            this.panelSample = new System.Windows.Forms.Panel();
            this.buttonRight = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.buttonBottom = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.buttonTop = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.buttonLeft = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.buttonAll = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.buttonNone = new Stimulsoft.Report.Design.Controls.StiButtonX();
            this.groupPenStyle = new Stimulsoft.Controls.StiHeaderPanel();
            this.itemPanel1 = new Stimulsoft.Controls.Win.DotNetBar.ItemPanel();
            this.biSolid = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.biDash = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.biDashDot = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.biDashDotDot = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.biDot = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.biDouble = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.biNone = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.gbBorderColor = new Stimulsoft.Controls.StiHeaderPanel();
            this.biSize = new Stimulsoft.Report.Design.Controls.StiToolButtonX();
            this.biSize1 = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.biSize2 = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.biSize3 = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.biSize4 = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.biSize5 = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            this.colorPickerColor = new Stimulsoft.Report.Design.Controls.StiColorBoxUX();
            this.labelSize = new Stimulsoft.Controls.StiLabel();
            this.labelColor = new Stimulsoft.Controls.StiLabel();
            this.stiGroupLine1 = new Stimulsoft.Controls.StiButtonPanel();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.groupSides.SuspendLayout();
            this.groupPenStyle.SuspendLayout();
            this.gbBorderColor.SuspendLayout();
            this.stiGroupLine1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btCancel.Location = new System.Drawing.Point(299, 12);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 26);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // btOk
            // 
            this.btOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.btOk.Location = new System.Drawing.Point(216, 12);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(75, 26);
            this.btOk.TabIndex = 0;
            this.btOk.Text = "Ok";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.This_OkClick);
            // 
            // groupSides
            // 
            this.groupSides.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.groupSides.Controls.Add(this.panelSample);
            this.groupSides.Controls.Add(this.buttonRight);
            this.groupSides.Controls.Add(this.buttonBottom);
            this.groupSides.Controls.Add(this.buttonTop);
            this.groupSides.Controls.Add(this.buttonLeft);
            this.groupSides.Controls.Add(this.buttonAll);
            this.groupSides.Controls.Add(this.buttonNone);
            this.groupSides.Location = new System.Drawing.Point(12, 12);
            this.groupSides.Name = "groupSides";
            this.groupSides.Size = new System.Drawing.Size(175, 239);
            this.groupSides.TabIndex = 0;
            this.groupSides.TabStop = false;
            this.groupSides.Text = "Sides";
            // 
            // panelSample
            // 
            this.panelSample.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panelSample.Location = new System.Drawing.Point(40, 66);
            this.panelSample.Name = "panelSample";
            this.panelSample.Size = new System.Drawing.Size(94, 91);
            this.panelSample.TabIndex = 3;
            this.panelSample.Paint += new System.Windows.Forms.PaintEventHandler(this.PanelSample_Paint);
            // 
            // buttonRight
            // 
            this.buttonRight.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonRight.AutoCheckOnClick = true;
            this.buttonRight.ColorTable = Stimulsoft.Controls.Win.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonRight.Location = new System.Drawing.Point(137, 66);
            this.buttonRight.LockClosePopup = false;
            this.buttonRight.Name = "buttonRight";
            this.buttonRight.Size = new System.Drawing.Size(26, 92);
            this.buttonRight.TabIndex = 4;
            this.buttonRight.TabStop = false;
            this.buttonRight.Click += new System.EventHandler(this.ButtonRight_Click);
            // 
            // buttonBottom
            // 
            this.buttonBottom.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonBottom.AutoCheckOnClick = true;
            this.buttonBottom.ColorTable = Stimulsoft.Controls.Win.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonBottom.Location = new System.Drawing.Point(40, 160);
            this.buttonBottom.LockClosePopup = false;
            this.buttonBottom.Name = "buttonBottom";
            this.buttonBottom.Size = new System.Drawing.Size(95, 26);
            this.buttonBottom.TabIndex = 5;
            this.buttonBottom.TabStop = false;
            this.buttonBottom.Click += new System.EventHandler(this.ButtonBottom_Click);
            // 
            // buttonTop
            // 
            this.buttonTop.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonTop.AutoCheckOnClick = true;
            this.buttonTop.ColorTable = Stimulsoft.Controls.Win.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonTop.Location = new System.Drawing.Point(40, 38);
            this.buttonTop.LockClosePopup = false;
            this.buttonTop.Name = "buttonTop";
            this.buttonTop.Size = new System.Drawing.Size(95, 26);
            this.buttonTop.TabIndex = 1;
            this.buttonTop.TabStop = false;
            this.buttonTop.Click += new System.EventHandler(this.ButtonTop_Click);
            // 
            // buttonLeft
            // 
            this.buttonLeft.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonLeft.AutoCheckOnClick = true;
            this.buttonLeft.ColorTable = Stimulsoft.Controls.Win.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonLeft.Location = new System.Drawing.Point(12, 66);
            this.buttonLeft.LockClosePopup = false;
            this.buttonLeft.Name = "buttonLeft";
            this.buttonLeft.Size = new System.Drawing.Size(26, 91);
            this.buttonLeft.TabIndex = 2;
            this.buttonLeft.TabStop = false;
            this.buttonLeft.Click += new System.EventHandler(this.ButtonLeft_Click);
            // 
            // buttonAll
            // 
            this.buttonAll.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonAll.ColorTable = Stimulsoft.Controls.Win.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonAll.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Editor.BorderAll(Stimulsoft.Base.StiImageSize.Normal, true);
            this.buttonAll.Location = new System.Drawing.Point(12, 38);
            this.buttonAll.LockClosePopup = false;
            this.buttonAll.Name = "buttonAll";
            this.buttonAll.Size = new System.Drawing.Size(26, 26);
            this.buttonAll.TabIndex = 0;
            this.buttonAll.TabStop = false;
            this.buttonAll.Click += new System.EventHandler(this.ButtonAll_Click);
            // 
            // buttonNone
            // 
            this.buttonNone.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonNone.ColorTable = Stimulsoft.Controls.Win.DotNetBar.eButtonColor.OrangeWithBackground;
            this.buttonNone.Image = Stimulsoft.Report.Design.Images.StiReportDesignImages.Editor.BorderNone(Stimulsoft.Base.StiImageSize.Normal, true);
            this.buttonNone.Location = new System.Drawing.Point(137, 160);
            this.buttonNone.LockClosePopup = false;
            this.buttonNone.Name = "buttonNone";
            this.buttonNone.Size = new System.Drawing.Size(26, 26);
            this.buttonNone.TabIndex = 6;
            this.buttonNone.TabStop = false;
            this.buttonNone.Click += new System.EventHandler(this.ButtonNone_Click);
            // 
            // groupPenStyle
            // 
            this.groupPenStyle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.groupPenStyle.Controls.Add(this.itemPanel1);
            this.groupPenStyle.Location = new System.Drawing.Point(200, 12);
            this.groupPenStyle.Name = "groupPenStyle";
            this.groupPenStyle.Size = new System.Drawing.Size(174, 247);
            this.groupPenStyle.TabIndex = 1;
            this.groupPenStyle.TabStop = false;
            this.groupPenStyle.Text = "Pen Style";
            // 
            // itemPanel1
            // 
            this.itemPanel1.BackgroundStyle.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.itemPanel1.ContainerControlProcessDialogKey = true;
            this.itemPanel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.itemPanel1.Items.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biSolid,
            this.biDash,
            this.biDashDot,
            this.biDashDotDot,
            this.biDot,
            this.biDouble,
            this.biNone});
            this.itemPanel1.LayoutOrientation = Stimulsoft.Controls.Win.DotNetBar.eOrientation.Vertical;
            this.itemPanel1.Location = new System.Drawing.Point(0, 34);
            this.itemPanel1.Name = "itemPanel1";
            this.itemPanel1.Size = new System.Drawing.Size(174, 213);
            this.itemPanel1.TabIndex = 0;
            this.itemPanel1.Text = "itemPanel1";
            // 
            // biSolid
            // 
            this.biSolid.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biSolid.Checked = true;
            this.biSolid.ImagePaddingHorizontal = 16;
            this.biSolid.ImagePaddingVertical = 12;
            this.biSolid.Name = "biSolid";
            this.biSolid.Text = "Solid";
            this.biSolid.Click += new System.EventHandler(this.ButtonSolid_Click);
            // 
            // biDash
            // 
            this.biDash.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biDash.ImagePaddingHorizontal = 16;
            this.biDash.ImagePaddingVertical = 12;
            this.biDash.Name = "biDash";
            this.biDash.Text = "Dash";
            this.biDash.Click += new System.EventHandler(this.ButtonSolid_Click);
            // 
            // biDashDot
            // 
            this.biDashDot.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biDashDot.ImagePaddingHorizontal = 16;
            this.biDashDot.ImagePaddingVertical = 12;
            this.biDashDot.Name = "biDashDot";
            this.biDashDot.Text = "Dash Dot";
            this.biDashDot.Click += new System.EventHandler(this.ButtonSolid_Click);
            // 
            // biDashDotDot
            // 
            this.biDashDotDot.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biDashDotDot.ImagePaddingHorizontal = 16;
            this.biDashDotDot.ImagePaddingVertical = 12;
            this.biDashDotDot.Name = "biDashDotDot";
            this.biDashDotDot.Text = "Dash Dot Dot";
            this.biDashDotDot.Click += new System.EventHandler(this.ButtonSolid_Click);
            // 
            // biDot
            // 
            this.biDot.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biDot.ImagePaddingHorizontal = 16;
            this.biDot.ImagePaddingVertical = 12;
            this.biDot.Name = "biDot";
            this.biDot.Text = "Dot";
            this.biDot.Click += new System.EventHandler(this.ButtonSolid_Click);
            // 
            // biDouble
            // 
            this.biDouble.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biDouble.ImagePaddingHorizontal = 16;
            this.biDouble.ImagePaddingVertical = 12;
            this.biDouble.Name = "biDouble";
            this.biDouble.Text = "Double";
            this.biDouble.Click += new System.EventHandler(this.ButtonSolid_Click);
            // 
            // biNone
            // 
            this.biNone.ButtonStyle = Stimulsoft.Controls.Win.DotNetBar.eButtonStyle.ImageAndText;
            this.biNone.ImagePaddingHorizontal = 16;
            this.biNone.ImagePaddingVertical = 12;
            this.biNone.Name = "biNone";
            this.biNone.Text = "None";
            this.biNone.Click += new System.EventHandler(this.ButtonSolid_Click);
            // 
            // gbBorderColor
            // 
            this.gbBorderColor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbBorderColor.Controls.Add(this.biSize);
            this.gbBorderColor.Controls.Add(this.colorPickerColor);
            this.gbBorderColor.Controls.Add(this.labelSize);
            this.gbBorderColor.Controls.Add(this.labelColor);
            this.gbBorderColor.Location = new System.Drawing.Point(12, 262);
            this.gbBorderColor.Name = "gbBorderColor";
            this.gbBorderColor.Size = new System.Drawing.Size(362, 109);
            this.gbBorderColor.TabIndex = 2;
            this.gbBorderColor.TabStop = false;
            this.gbBorderColor.Text = "Border";
            // 
            // biSize
            // 
            this.biSize.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.biSize.AutoExpandOnClick = true;
            this.biSize.ColorTable = Stimulsoft.Controls.Win.DotNetBar.eButtonColor.OrangeWithBackground;
            this.biSize.DrawBorder = true;
            this.biSize.Location = new System.Drawing.Point(153, 37);
            this.biSize.LockClosePopup = false;
            this.biSize.Name = "biSize";
            this.biSize.ShowArrow = true;
            this.biSize.FixedHeight = true;
            this.biSize.Size = new System.Drawing.Size(73, 25);
            this.biSize.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.biSize1,
            this.biSize2,
            this.biSize3,
            this.biSize4,
            this.biSize5});
            this.biSize.TabIndex = 0;
            this.biSize.TabStop = false;
            this.biSize.UseInputBorderColor = true;
            this.biSize.PopupOpen += new System.EventHandler(this.ButtonSize_PopupOpen);
            // 
            // biSize1
            // 
            this.biSize1.GlobalItem = false;
            this.biSize1.ImagePaddingHorizontal = 16;
            this.biSize1.ImagePaddingVertical = 12;
            this.biSize1.Name = "biSize1";
            this.biSize1.Text = "1";
            this.biSize1.Click += new System.EventHandler(this.ButtonSize_Click);
            // 
            // biSize2
            // 
            this.biSize2.GlobalItem = false;
            this.biSize2.ImagePaddingHorizontal = 16;
            this.biSize2.ImagePaddingVertical = 12;
            this.biSize2.Name = "biSize2";
            this.biSize2.Text = "2";
            this.biSize2.Click += new System.EventHandler(this.ButtonSize_Click);
            // 
            // biSize3
            // 
            this.biSize3.GlobalItem = false;
            this.biSize3.ImagePaddingHorizontal = 16;
            this.biSize3.ImagePaddingVertical = 12;
            this.biSize3.Name = "biSize3";
            this.biSize3.Text = "3";
            this.biSize3.Click += new System.EventHandler(this.ButtonSize_Click);
            // 
            // biSize4
            // 
            this.biSize4.GlobalItem = false;
            this.biSize4.ImagePaddingHorizontal = 16;
            this.biSize4.ImagePaddingVertical = 12;
            this.biSize4.Name = "biSize4";
            this.biSize4.Text = "4";
            this.biSize4.Click += new System.EventHandler(this.ButtonSize_Click);
            // 
            // biSize5
            // 
            this.biSize5.GlobalItem = false;
            this.biSize5.ImagePaddingHorizontal = 16;
            this.biSize5.ImagePaddingVertical = 12;
            this.biSize5.Name = "biSize5";
            this.biSize5.Text = "5";
            this.biSize5.Click += new System.EventHandler(this.ButtonSize_Click);
            // 
            // colorPickerColor
            // 
            this.colorPickerColor.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.colorPickerColor.Location = new System.Drawing.Point(153, 71);
            this.colorPickerColor.Name = "colorPickerColor";
            this.colorPickerColor.ShowColorName = false;
            this.colorPickerColor.Size = new System.Drawing.Size(73, 24);
            this.colorPickerColor.TabIndex = 1;
            this.colorPickerColor.SelectedColorChanged += new System.EventHandler(this.ColorPickerColor_SelectedColorChanged);
            // 
            // labelSize
            // 
            this.labelSize.Location = new System.Drawing.Point(12, 37);
            this.labelSize.Name = "labelSize";
            this.labelSize.Size = new System.Drawing.Size(131, 24);
            this.labelSize.TabIndex = 2;
            this.labelSize.Text = "Size";
            this.labelSize.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelColor
            // 
            this.labelColor.Location = new System.Drawing.Point(12, 71);
            this.labelColor.Name = "labelColor";
            this.labelColor.Size = new System.Drawing.Size(128, 24);
            this.labelColor.TabIndex = 3;
            this.labelColor.Text = "Color";
            this.labelColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // stiGroupLine1
            // 
            this.stiGroupLine1.Controls.Add(this.btOk);
            this.stiGroupLine1.Controls.Add(this.separatorButtons);
            this.stiGroupLine1.Controls.Add(this.btCancel);
            this.stiGroupLine1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.stiGroupLine1.Location = new System.Drawing.Point(0, 376);
            this.stiGroupLine1.Name = "stiGroupLine1";
            this.stiGroupLine1.Size = new System.Drawing.Size(386, 50);
            this.stiGroupLine1.TabIndex = 3;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(291, 12);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(8, 26);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // StiSimpleBorderEditorForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(386, 426);
            this.Controls.Add(this.groupSides);
            this.Controls.Add(this.groupPenStyle);
            this.Controls.Add(this.gbBorderColor);
            this.Controls.Add(this.stiGroupLine1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiSimpleBorderEditorForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Border";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
            this.groupSides.ResumeLayout(false);
            this.groupPenStyle.ResumeLayout(false);
            this.gbBorderColor.ResumeLayout(false);
            this.stiGroupLine1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
