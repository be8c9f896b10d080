/*
 * A Windows Forms panel for editing one chart constant line: its title, axis value expression,
 * color, pen style and width. The constructor fills the controls from a StiChartConstantLines
 * object through Build and only reads that object. GetConstantLines builds a new object from the
 * current control state. The pen style is kept in the penStyle field rather than in a control, and
 * the width is kept as a boxed float in buttonSize.Tag. The popup handlers update these two values
 * and then refresh the images and text on the buttons.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Components.Controls;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Dashboard.Components.Chart;

namespace Stimulsoft.Dashboard.Design.Editors.Chart
{
    [ToolboxItem(false)]
    public class StiChartConstantLinesZoneControl : StiZoneControl
    {
        #region Fields

        /// <summary>
        /// The chosen pen style. Build and ButtonTypeSelected_Click set it;
        /// RefreshButtonBorderStyle and GetConstantLines read it.
        /// </summary>
        private StiPenStyle penStyle;
        /// <summary>
        /// Used only as the report handed to the expression editor in ButtonExpression_ButtonClick.
        /// </summary>
        private StiReport report;

        #endregion

        #region Components

        private System.ComponentModel.IContainer components = null;
        private Stimulsoft.Controls.Win.DotNetBar.ColorPickerButton colorBoxColor;
        private Stimulsoft.Controls.StiTextBox textBoxText;
        private Stimulsoft.Controls.Win.StiHitTestVisibleLabel labelColor;
        private Stimulsoft.Controls.Win.StiHitTestVisibleLabel labelTitle;
        private Stimulsoft.Controls.Win.StiHitTestVisibleLabel labelValue;
        private Stimulsoft.Controls.Win.StiHitTestVisibleLabel labelStyle;
        private StiTypesButton buttonBorderStyle;
        private ButtonItem buttonSolid;
        private ButtonItem buttonDash;
        private ButtonItem buttonDashDot;
        private ButtonItem buttonDashDotDot;
        private ButtonItem buttonDot;
        private ButtonItem buttonNone;
        private ImageList imageListPenStyle;
        public StiButtonEdit buttonEditValue;
        private ButtonX buttonSize;
        private ButtonItem buttonSize1;
        private ButtonItem buttonSize2;
        private ButtonItem buttonSize3;
        private ButtonItem buttonSize4;
        private ButtonItem buttonSize5;
        private Stimulsoft.Controls.Win.StiHitTestVisibleLabel labelWidth;
        private ImageList imageListShadowSizes;
        public StiGroupLine groupLine;
        #endregion

        #region Methods
        /// <summary>
        /// With no lines given, the panel starts from a newly constructed StiChartConstantLines
        /// with its default values.
        /// </summary>
        public StiChartConstantLinesZoneControl(StiReport report) :
            this(
                report,
                new StiChartConstantLines())
        {
        }

        public StiChartConstantLinesZoneControl(
            StiReport report,
            StiChartConstantLines constantLines)
        {
            InitializeComponent();
            // In design mode the constructor stops here, so no images, localized text, values or
            // size tags are set.
            if (DesignMode) return;
            // Images are looked up by the key names given to imageListPenStyle in
            // InitializeComponent. The "Double.png" key is registered but no menu item uses it.
            buttonSolid.Image = StiImageResizer.GetImage(imageListPenStyle.Images["Solid.png"]);
            buttonDash.Image = StiImageResizer.GetImage(imageListPenStyle.Images["Dash.png"]);
            buttonDashDot.Image = StiImageResizer.GetImage(imageListPenStyle.Images["DashDot.png"]);
            buttonDashDotDot.Image = StiImageResizer.GetImage(imageListPenStyle.Images["DashDotDot.png"]);
            buttonDot.Image = StiImageResizer.GetImage(imageListPenStyle.Images["Dot.png"]);
            buttonNone.Image = StiImageResizer.GetImage(imageListPenStyle.Images["None.png"]);

            this.Localize();

            this.DrawBorder = false;

            // Build must run after InitializeComponent because it writes into the controls. It
            // does not need the report or the size item tags, which are set after it.
            Build(constantLines);
            DoScaling();
            this.report = report;

            // Each tag must be a boxed float, not an int, because ButtonSize1_Click unboxes it
            // with (float). Unboxing an int 1 that way would throw InvalidCastException.
            this.buttonSize1.Tag = 1f;

            this.buttonSize2.Tag = 2f;

            this.buttonSize3.Tag = 3f;

            this.buttonSize4.Tag = 4f;

            this.buttonSize5.Tag = 5f;
        }

        /// <summary>
        /// Replaces the designer images with resized ones. Size images 0 to 4 match widths 1 to 5,
        /// the same mapping GetSizeIndex uses. The title box width is then set to the width of the
        /// value editor.
        /// </summary>
        private void DoScaling()
        {
            this.buttonEditValue.Image = StiReportDesignImages.Actions.EditSmall();

            this.buttonSize1.Image = StiImageResizer.GetImage(imageListShadowSizes.Images[0]);
            this.buttonSize2.Image = StiImageResizer.GetImage(imageListShadowSizes.Images[1]);
            this.buttonSize3.Image = StiImageResizer.GetImage(imageListShadowSizes.Images[2]);
            this.buttonSize4.Image = StiImageResizer.GetImage(imageListShadowSizes.Images[3]);
            this.buttonSize5.Image = StiImageResizer.GetImage(imageListShadowSizes.Images[4]);

            this.textBoxText.Width = this.buttonEditValue.Width;
        }
        /// <summary>
        /// Replaces the English placeholder texts set in InitializeComponent. The width label's
        /// designer text "Size" becomes the localized "Width".
        /// </summary>
        public void Localize()
        {
            this.buttonSolid.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleSolid");
            this.buttonDash.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleDash");
            this.buttonDashDot.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleDashDot");
            this.buttonDashDotDot.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleDashDotDot");
            this.buttonDot.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleDot");
            this.buttonNone.Text = StiLocalization.Get("PropertyEnum", "StiPenStyleNone");

            this.labelTitle.Text = StiLocalization.Get("PropertyMain", "Title");
            this.labelValue.Text = StiLocalization.Get("PropertyMain", "Value");
            this.labelColor.Text = StiLocalization.Get("PropertyMain", "Color");
            this.labelStyle.Text = StiLocalization.Get("PropertyMain", "Style");
            this.labelWidth.Text = StiLocalization.Get("PropertyMain", "Width");
        }

        /// <summary>
        /// Copies each property of the given lines into its control. The pen style goes into the
        /// field, and RefreshButtonBorderStyle then shows it on the style button.
        /// </summary>
        private void Build(StiChartConstantLines constantLines)
        {
            this.textBoxText.Text = constantLines.Text;
            this.buttonEditValue.Text = constantLines.AxisValue;
            this.colorBoxColor.SelectedColor = constantLines.LineColor;
            this.penStyle = constantLines.LineStyle;
            this.RefreshButtonBorderStyle();
            // A width other than exactly 1 to 5 keeps the designer image but is still stored in
            // the Tag. For example, 1.5 comes back unchanged from GetConstantLines.
            int sizeIndex = GetSizeIndex(constantLines.LineWidth);
            if (sizeIndex != -1)
            {
                this.buttonSize.Image = StiImageResizer.GetImage(imageListShadowSizes.Images[sizeIndex]);
            }
            this.buttonSize.Tag = constantLines.LineWidth;
        }

        /// <summary>
        /// Returns a new object on every call, built from the current control values. The Tag unbox
        /// works because Build and the size items only store float values in it.
        /// </summary>
        public StiChartConstantLines GetConstantLines()
        {
            var cons = new StiChartConstantLines()
            {
                Text = this.textBoxText.Text,
                AxisValue = this.buttonEditValue.Text,
                LineColor = this.colorBoxColor.SelectedColor,
                LineStyle = this.penStyle,
                LineWidth = (float)this.buttonSize.Tag
            };

            return cons;
        }


        /// <summary>
        /// Maps exact widths 1 to 5 to image indexes 0 to 4 and returns -1 for anything else. For
        /// example, 2.5 gives -1, so callers skip the image update.
        /// </summary>
        private static int GetSizeIndex(float size)
        {
            if (size == 1) return 0;
            if (size == 2) return 1;
            if (size == 3) return 2;
            if (size == 4) return 3;
            if (size == 5) return 4;

            return -1;
        }
        #endregion

        #region Handlers

        /// <summary>
        /// Shows the current pen style on the style button as an image and a localized name. A
        /// style missing from the switch leaves the image null and the text empty.
        /// </summary>
        private void RefreshButtonBorderStyle()
        {
            Image image = null;
            string text = string.Empty;

            switch (this.penStyle)
            {
                case StiPenStyle.Dash:
                    image = StiImageResizer.GetImage(imageListPenStyle.Images["Dash.png"]);
                    text = StiLocalization.Get("PropertyEnum", "StiPenStyleDash");
                    break;

                case StiPenStyle.DashDot:
                    image = StiImageResizer.GetImage(imageListPenStyle.Images["DashDot.png"]);
                    text = StiLocalization.Get("PropertyEnum", "StiPenStyleDashDot");
                    break;

                case StiPenStyle.DashDotDot:
                    image = StiImageResizer.GetImage(imageListPenStyle.Images["DashDotDot.png"]);
                    text = StiLocalization.Get("PropertyEnum", "StiPenStyleDashDotDot");
                    break;

                case StiPenStyle.Dot:
                    image = StiImageResizer.GetImage(imageListPenStyle.Images["Dot.png"]);
                    text = StiLocalization.Get("PropertyEnum", "StiPenStyleDot");
                    break;

                case StiPenStyle.None:
                    image = StiImageResizer.GetImage(imageListPenStyle.Images["None.png"]);
                    text = StiLocalization.Get("PropertyEnum", "StiPenStyleNone");
                    break;

                case StiPenStyle.Solid:
                    image = StiImageResizer.GetImage(imageListPenStyle.Images["Solid.png"]);
                    text = StiLocalization.Get("PropertyEnum", "StiPenStyleSolid");
                    break;

                // Double has no menu item, so it is shown with the None image and text.
                case StiPenStyle.Double:
                    image = StiImageResizer.GetImage(imageListPenStyle.Images["None.png"]);
                    text = StiLocalization.Get("PropertyEnum", "StiPenStyleNone");
                    break;
            }

            // Text wider than 100 pixels is cut by estimating the average character width. For
            // example, 15 characters measuring 150 px give a scale of 10 px each, so 10 characters
            // are kept and "..." is added. Because the width is over 100, the number of kept
            // characters is always less than the text length, so Substring stays in range.
            Size sizeText = TextRenderer.MeasureText(text, this.buttonBorderStyle.Font);
            if (sizeText.Width > 100)
            {
                float scale = ((float)sizeText.Width / text.Length);

                int displayChars = (int)(100 / scale);

                this.buttonBorderStyle.Text = text.Substring(0, displayChars) + "...";
            }
            else
            {
                this.buttonBorderStyle.Text = text;
            }

            this.buttonBorderStyle.Image = image;
        }

        /// <summary>
        /// One handler for all six style items, told apart by comparing the sender by reference. If
        /// no item matches, penStyle is unchanged but the button is still refreshed.
        /// </summary>
        private void ButtonTypeSelected_Click(object sender, EventArgs e)
        {
            ButtonItem item = sender as ButtonItem;

            if (item == this.buttonSolid)
                this.penStyle = StiPenStyle.Solid;

            if (item == this.buttonDash)
                this.penStyle = StiPenStyle.Dash;

            if (item == this.buttonDashDot)
                this.penStyle = StiPenStyle.DashDot;

            if (item == this.buttonDashDotDot)
                this.penStyle = StiPenStyle.DashDotDot;

            if (item == this.buttonDot)
                this.penStyle = StiPenStyle.Dot;

            if (item == this.buttonNone)
                this.penStyle = StiPenStyle.None;

            RefreshButtonBorderStyle();
        }

        /// <summary>
        /// Opens the dashboard expression editor on the current value text and writes the result
        /// back only when the dialog returns OK. Cancelling keeps the old text.
        /// </summary>
        private void ButtonExpression_ButtonClick(object sender, EventArgs e)
        {
            StiButtonEdit buttonEdit = sender as StiButtonEdit;
            string text = buttonEdit.Text;

            if (Stimulsoft.Report.Design.Editors.StiTextEditor.EditText(
                this.report,
                ref text,
                StiCodeEditorMode.Dashboard,
                null,
                true) == DialogResult.OK)
            {
                buttonEdit.Text = text;
            }
        }

        /// <summary>
        /// Before the size popup opens, checks the item that matches the stored width. Any other
        /// width clears all five checks. In design mode the Tag is not a float, so the method
        /// returns.
        /// </summary>
        private void ButtonSize_PopupOpen(object sender, EventArgs e)
        {
            if (!(this.buttonSize.Tag is float))
                return;

            this.buttonSize1.Checked = (float)this.buttonSize.Tag == 1f;
            this.buttonSize2.Checked = (float)this.buttonSize.Tag == 2f;
            this.buttonSize3.Checked = (float)this.buttonSize.Tag == 3f;
            this.buttonSize4.Checked = (float)this.buttonSize.Tag == 4f;
            this.buttonSize5.Checked = (float)this.buttonSize.Tag == 5f;
        }

        /// <summary>
        /// Shared by all five size items despite its name. It copies the clicked item's float tag
        /// into buttonSize.Tag and shows the matching image.
        /// </summary>
        private void ButtonSize1_Click(object sender, EventArgs e)
        {
            ButtonItem item = sender as ButtonItem;

            this.buttonSize.Tag = (float)item.Tag;

            int sizeIndex = GetSizeIndex((float)this.buttonSize.Tag);
            if (sizeIndex != -1)
            {
                this.buttonSize.Image = StiImageResizer.GetImage(imageListShadowSizes.Images[sizeIndex]);
            }
        }

        #endregion

        #region IDisposable

        /// <summary>
        /// Disposing components also disposes both image lists, because they were created with that
        /// container.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StiChartConstantLinesZoneControl));
            this.colorBoxColor = new Stimulsoft.Controls.Win.DotNetBar.ColorPickerButton();
            this.textBoxText = new Stimulsoft.Controls.StiTextBox();
            this.labelColor = new Stimulsoft.Controls.Win.StiHitTestVisibleLabel();
            this.labelTitle = new Stimulsoft.Controls.Win.StiHitTestVisibleLabel();
            this.labelValue = new Stimulsoft.Controls.Win.StiHitTestVisibleLabel();
            this.labelStyle = new Stimulsoft.Controls.Win.StiHitTestVisibleLabel();
            this.buttonBorderStyle = new Stimulsoft.Report.Design.Components.Controls.StiTypesButton();
            this.buttonSolid = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.buttonDash = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.buttonDashDot = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.buttonDashDotDot = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.buttonDot = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.buttonNone = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.imageListPenStyle = new System.Windows.Forms.ImageList(this.components);
            this.buttonEditValue = new Stimulsoft.Controls.StiButtonEdit();
            this.buttonSize = new Stimulsoft.Controls.Win.DotNetBar.ButtonX();
            this.buttonSize1 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.buttonSize2 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.buttonSize3 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.buttonSize4 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.buttonSize5 = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            this.labelWidth = new Stimulsoft.Controls.Win.StiHitTestVisibleLabel();
            this.imageListShadowSizes = new System.Windows.Forms.ImageList(this.components);
            this.groupLine = new Stimulsoft.Controls.StiGroupLine();
            this.SuspendLayout();
            // 
            // colorBoxColor
            // 
            this.colorBoxColor.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.colorBoxColor.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.colorBoxColor.AutoExpandOnClick = true;
            this.colorBoxColor.ColorTable = Stimulsoft.Controls.Win.DotNetBar.eButtonColor.Flat;
            this.colorBoxColor.EnableMarkup = false;
            this.colorBoxColor.Is20Button = false;
            this.colorBoxColor.Location = new System.Drawing.Point(131, 78);
            this.colorBoxColor.Name = "colorBoxColor";
            this.colorBoxColor.Size = new System.Drawing.Size(113, 22);
            this.colorBoxColor.TabIndex = 2;
            this.colorBoxColor.TabStop = false;
            this.colorBoxColor.TextAlignment = Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment.Right;
            // 
            // textBoxText
            // 
            this.textBoxText.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textBoxText.BackColor = System.Drawing.Color.White;
            this.textBoxText.Location = new System.Drawing.Point(131, 12);
            this.textBoxText.Name = "textBoxText";
            this.textBoxText.Size = new System.Drawing.Size(113, 21);
            this.textBoxText.TabIndex = 0;
            // 
            // labelColor
            // 
            this.labelColor.BackColor = System.Drawing.Color.Transparent;
            this.labelColor.ForeColor = System.Drawing.Color.DimGray;
            this.labelColor.Location = new System.Drawing.Point(12, 78);
            this.labelColor.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelColor.Name = "labelColor";
            this.labelColor.Size = new System.Drawing.Size(109, 20);
            this.labelColor.TabIndex = 9;
            this.labelColor.Text = "Color";
            this.labelColor.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelTitle
            // 
            this.labelTitle.BackColor = System.Drawing.Color.Transparent;
            this.labelTitle.ForeColor = System.Drawing.Color.DimGray;
            this.labelTitle.Location = new System.Drawing.Point(12, 12);
            this.labelTitle.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelTitle.Name = "labelTitle";
            this.labelTitle.Size = new System.Drawing.Size(109, 21);
            this.labelTitle.TabIndex = 8;
            this.labelTitle.Text = "Title";
            this.labelTitle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelValue
            // 
            this.labelValue.BackColor = System.Drawing.Color.Transparent;
            this.labelValue.ForeColor = System.Drawing.Color.DimGray;
            this.labelValue.Location = new System.Drawing.Point(12, 45);
            this.labelValue.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.labelValue.Name = "labelValue";
            this.labelValue.Size = new System.Drawing.Size(109, 21);
            this.labelValue.TabIndex = 8;
            this.labelValue.Text = "Value";
            this.labelValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelStyle
            // 
            this.labelStyle.BackColor = System.Drawing.Color.Transparent;
            this.labelStyle.ForeColor = System.Drawing.Color.DimGray;
            this.labelStyle.Location = new System.Drawing.Point(12, 111);
            this.labelStyle.Name = "labelStyle";
            this.labelStyle.Size = new System.Drawing.Size(108, 23);
            this.labelStyle.TabIndex = 11;
            this.labelStyle.Text = "Style";
            this.labelStyle.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // buttonBorderStyle
            // 
            this.buttonBorderStyle.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonBorderStyle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonBorderStyle.AutoExpandOnClick = true;
            this.buttonBorderStyle.ColorTable = Stimulsoft.Controls.Win.DotNetBar.eButtonColor.Flat;
            this.buttonBorderStyle.Is20Button = false;
            this.buttonBorderStyle.Location = new System.Drawing.Point(131, 111);
            this.buttonBorderStyle.Margin = new System.Windows.Forms.Padding(4);
            this.buttonBorderStyle.Name = "buttonBorderStyle";
            this.buttonBorderStyle.PopupSide = Stimulsoft.Controls.Win.DotNetBar.ePopupSide.Bottom;
            this.buttonBorderStyle.ShowArrow = false;
            this.buttonBorderStyle.Size = new System.Drawing.Size(113, 22);
            this.buttonBorderStyle.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010;
            this.buttonBorderStyle.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.buttonSolid,
            this.buttonDash,
            this.buttonDashDot,
            this.buttonDashDotDot,
            this.buttonDot,
            this.buttonNone});
            this.buttonBorderStyle.TabIndex = 3;
            this.buttonBorderStyle.Text = "buttonX1";
            this.buttonBorderStyle.TextAlignment = Stimulsoft.Controls.Win.DotNetBar.eButtonTextAlignment.Left;
            // 
            // buttonSolid
            // 
            this.buttonSolid.GlobalItem = false;
            this.buttonSolid.Name = "buttonSolid";
            this.buttonSolid.Text = "Solid";
            this.buttonSolid.Click += new System.EventHandler(this.ButtonTypeSelected_Click);
            // 
            // buttonDash
            // 
            this.buttonDash.GlobalItem = false;
            this.buttonDash.Name = "buttonDash";
            this.buttonDash.Text = "Dash";
            this.buttonDash.Click += new System.EventHandler(this.ButtonTypeSelected_Click);
            // 
            // buttonDashDot
            // 
            this.buttonDashDot.GlobalItem = false;
            this.buttonDashDot.Name = "buttonDashDot";
            this.buttonDashDot.Text = "Dash Dot";
            this.buttonDashDot.Click += new System.EventHandler(this.ButtonTypeSelected_Click);
            // 
            // buttonDashDotDot
            // 
            this.buttonDashDotDot.GlobalItem = false;
            this.buttonDashDotDot.Name = "buttonDashDotDot";
            this.buttonDashDotDot.Text = "Dash Dot Dot";
            this.buttonDashDotDot.Click += new System.EventHandler(this.ButtonTypeSelected_Click);
            // 
            // buttonDot
            // 
            this.buttonDot.GlobalItem = false;
            this.buttonDot.Name = "buttonDot";
            this.buttonDot.Text = "Dot";
            this.buttonDot.Click += new System.EventHandler(this.ButtonTypeSelected_Click);
            // 
            // buttonNone
            // 
            this.buttonNone.GlobalItem = false;
            this.buttonNone.Name = "buttonNone";
            this.buttonNone.Text = "None";
            this.buttonNone.Click += new System.EventHandler(this.ButtonTypeSelected_Click);
            // 
            // imageListPenStyle
            // 
            this.imageListPenStyle.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListPenStyle.ImageStream")));
            this.imageListPenStyle.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListPenStyle.Images.SetKeyName(0, "Dash.png");
            this.imageListPenStyle.Images.SetKeyName(1, "DashDot.png");
            this.imageListPenStyle.Images.SetKeyName(2, "DashDotDot.png");
            this.imageListPenStyle.Images.SetKeyName(3, "Dot.png");
            this.imageListPenStyle.Images.SetKeyName(4, "Double.png");
            this.imageListPenStyle.Images.SetKeyName(5, "None.png");
            this.imageListPenStyle.Images.SetKeyName(6, "Solid.png");
            // 
            // buttonEditValue
            // 
            this.buttonEditValue.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonEditValue.BackColor = System.Drawing.SystemColors.Window;
            this.buttonEditValue.ButtonIcon = null;
            this.buttonEditValue.Flat = false;
            this.buttonEditValue.ForeColor = System.Drawing.SystemColors.ControlText;
            this.buttonEditValue.Image = ((System.Drawing.Image)(resources.GetObject("buttonEditValue.Image")));
            this.buttonEditValue.Location = new System.Drawing.Point(131, 45);
            this.buttonEditValue.Name = "buttonEditValue";
            this.buttonEditValue.Size = new System.Drawing.Size(113, 21);
            this.buttonEditValue.TabIndex = 1;
            this.buttonEditValue.ButtonClick += new System.EventHandler(this.ButtonExpression_ButtonClick);
            // 
            // buttonSize
            // 
            this.buttonSize.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.buttonSize.AutoExpandOnClick = true;
            this.buttonSize.ColorTable = Stimulsoft.Controls.Win.DotNetBar.eButtonColor.Flat;
            this.buttonSize.Is20Button = false;
            this.buttonSize.Location = new System.Drawing.Point(131, 144);
            this.buttonSize.Name = "biSize";
            this.buttonSize.Size = new System.Drawing.Size(73, 24);
            this.buttonSize.SubItems.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.buttonSize1,
            this.buttonSize2,
            this.buttonSize3,
            this.buttonSize4,
            this.buttonSize5});
            this.buttonSize.TabIndex = 4;
            this.buttonSize.TabStop = false;
            this.buttonSize.PopupOpen += new System.EventHandler(this.ButtonSize_PopupOpen);
            // 
            // buttonSize1
            // 
            this.buttonSize1.GlobalItem = false;
            this.buttonSize1.ImagePaddingHorizontal = 16;
            this.buttonSize1.ImagePaddingVertical = 12;
            this.buttonSize1.Name = "biSize1";
            this.buttonSize1.Text = "1";
            this.buttonSize1.Click += new System.EventHandler(this.ButtonSize1_Click);
            // 
            // buttonSize2
            // 
            this.buttonSize2.GlobalItem = false;
            this.buttonSize2.ImagePaddingHorizontal = 16;
            this.buttonSize2.ImagePaddingVertical = 12;
            this.buttonSize2.Name = "biSize2";
            this.buttonSize2.Text = "2";
            this.buttonSize2.Click += new System.EventHandler(this.ButtonSize1_Click);
            // 
            // buttonSize3
            // 
            this.buttonSize3.GlobalItem = false;
            this.buttonSize3.ImagePaddingHorizontal = 16;
            this.buttonSize3.ImagePaddingVertical = 12;
            this.buttonSize3.Name = "biSize3";
            this.buttonSize3.Text = "3";
            this.buttonSize3.Click += new System.EventHandler(this.ButtonSize1_Click);
            // 
            // buttonSize4
            // 
            this.buttonSize4.GlobalItem = false;
            this.buttonSize4.ImagePaddingHorizontal = 16;
            this.buttonSize4.ImagePaddingVertical = 12;
            this.buttonSize4.Name = "biSize4";
            this.buttonSize4.Text = "4";
            this.buttonSize4.Click += new System.EventHandler(this.ButtonSize1_Click);
            // 
            // buttonSize5
            // 
            this.buttonSize5.GlobalItem = false;
            this.buttonSize5.ImagePaddingHorizontal = 16;
            this.buttonSize5.ImagePaddingVertical = 12;
            this.buttonSize5.Name = "biSize5";
            this.buttonSize5.Text = "5";
            this.buttonSize5.Click += new System.EventHandler(this.ButtonSize1_Click);
            // 
            // labelWidth
            // 
            this.labelWidth.BackColor = System.Drawing.Color.Transparent;
            this.labelWidth.ForeColor = System.Drawing.Color.DimGray;
            this.labelWidth.Location = new System.Drawing.Point(12, 143);
            this.labelWidth.Name = "labelWidth";
            this.labelWidth.Size = new System.Drawing.Size(108, 24);
            this.labelWidth.TabIndex = 22;
            this.labelWidth.Text = "Size";
            this.labelWidth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // imageListShadowSizes
            // 
            this.imageListShadowSizes.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListShadowSizes.ImageStream")));
            this.imageListShadowSizes.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListShadowSizes.Images.SetKeyName(0, "Size1.png");
            this.imageListShadowSizes.Images.SetKeyName(1, "Size2.png");
            this.imageListShadowSizes.Images.SetKeyName(2, "Size3.png");
            this.imageListShadowSizes.Images.SetKeyName(3, "Size4.png");
            this.imageListShadowSizes.Images.SetKeyName(4, "Size5.png");
            // 
            // groupLine
            // 
            this.groupLine.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.groupLine.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupLine.LinePosition = Stimulsoft.Controls.StiLinePosition.Top;
            this.groupLine.LineStyle = Stimulsoft.Controls.StiLineStyle.Flat;
            this.groupLine.Location = new System.Drawing.Point(0, 183);
            this.groupLine.Name = "groupLine";
            this.groupLine.Size = new System.Drawing.Size(257, 2);
            this.groupLine.TabIndex = 71;
            // 
            // StiChartConstantLinesZoneControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.groupLine);
            this.Controls.Add(this.buttonSize);
            this.Controls.Add(this.labelWidth);
            this.Controls.Add(this.buttonEditValue);
            this.Controls.Add(this.labelStyle);
            this.Controls.Add(this.buttonBorderStyle);
            this.Controls.Add(this.colorBoxColor);
            this.Controls.Add(this.textBoxText);
            this.Controls.Add(this.labelColor);
            this.Controls.Add(this.labelValue);
            this.Controls.Add(this.labelTitle);
            this.Name = "StiChartConstantLinesZoneControl";
            this.Size = new System.Drawing.Size(257, 185);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
