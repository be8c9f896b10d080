namespace Stimulsoft.Report.Design.Wizards
{
    partial class StiPlacementComponentControl
    {
        #region Variables
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private Stimulsoft.Controls.Win.DotNetBar.Controls.GroupPanel groupPanel1;
        private Stimulsoft.Controls.Win.DotNetBar.ButtonX btRight;
        private Stimulsoft.Controls.Win.DotNetBar.ButtonX btLeft;
        internal Stimulsoft.Controls.Win.DotNetBar.ButtonX btClose;
        #endregion

        #region Methods
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupPanel1 = new Stimulsoft.Controls.Win.DotNetBar.Controls.GroupPanel();
            this.btClose = new Stimulsoft.Controls.Win.DotNetBar.ButtonX();
            this.btRight = new Stimulsoft.Controls.Win.DotNetBar.ButtonX();
            this.btLeft = new Stimulsoft.Controls.Win.DotNetBar.ButtonX();
            this.groupPanel1.SuspendLayout();
            this.SuspendLayout();
            // groupPanel1
            this.groupPanel1.BackColor = System.Drawing.Color.Transparent;
            this.groupPanel1.CanvasColor = System.Drawing.SystemColors.Control;
            this.groupPanel1.ColorSchemeStyle = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2007;
            this.groupPanel1.Controls.Add(this.btClose);
            this.groupPanel1.Controls.Add(this.btRight);
            this.groupPanel1.Controls.Add(this.btLeft);
            this.groupPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupPanel1.Location = new System.Drawing.Point(0, 0);
            this.groupPanel1.Name = "groupPanel1";
            this.groupPanel1.Size = new System.Drawing.Size(204, 39);
            this.groupPanel1.Style.BackColor2SchemePart = Stimulsoft.Controls.Win.DotNetBar.eColorSchemePart.PanelBackground2;
            this.groupPanel1.Style.BackColorGradientAngle = 90;
            this.groupPanel1.Style.BackColorSchemePart = Stimulsoft.Controls.Win.DotNetBar.eColorSchemePart.PanelBackground;
            this.groupPanel1.Style.BorderBottom = Stimulsoft.Controls.Win.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderBottomWidth = 1;
            this.groupPanel1.Style.BorderColorSchemePart = Stimulsoft.Controls.Win.DotNetBar.eColorSchemePart.PanelBorder;
            this.groupPanel1.Style.BorderLeft = Stimulsoft.Controls.Win.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderLeftWidth = 1;
            this.groupPanel1.Style.BorderRight = Stimulsoft.Controls.Win.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderRightWidth = 1;
            this.groupPanel1.Style.BorderTop = Stimulsoft.Controls.Win.DotNetBar.eStyleBorderType.Solid;
            this.groupPanel1.Style.BorderTopWidth = 1;
            this.groupPanel1.Style.Class = "";
            this.groupPanel1.Style.CornerDiameter = 4;
            this.groupPanel1.Style.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Rounded;
            this.groupPanel1.Style.TextAlignment = Stimulsoft.Controls.Win.AdvTree.eStyleTextAlignment.Center;
            this.groupPanel1.Style.TextColorSchemePart = Stimulsoft.Controls.Win.DotNetBar.eColorSchemePart.PanelText;
            this.groupPanel1.Style.TextLineAlignment = Stimulsoft.Controls.Win.AdvTree.eStyleTextAlignment.Near;
            this.groupPanel1.StyleMouseDown.Class = "";
            this.groupPanel1.StyleMouseDown.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.groupPanel1.StyleMouseOver.Class = "";
            this.groupPanel1.StyleMouseOver.CornerType = Stimulsoft.Controls.Win.DotNetBar.eCornerType.Square;
            this.groupPanel1.TabIndex = 2;
            // btClose
            this.btClose.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btClose.ColorTable = Stimulsoft.Controls.Win.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btClose.FocusCuesEnabled = false;
            this.btClose.Location = new System.Drawing.Point(95, 3);
            this.btClose.Name = "btClose";
            this.btClose.Size = new System.Drawing.Size(100, 27);
            this.btClose.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010;
            this.btClose.TabIndex = 6;
            this.btClose.Text = "Close";
            // btRight
            this.btRight.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btRight.ColorTable = Stimulsoft.Controls.Win.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btRight.FocusCuesEnabled = false;
            this.btRight.Image = global::Stimulsoft.Base.Drawing.StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.PlacementRight.png", false, global::Stimulsoft.Base.Drawing.StiErrorProcessing.Rethrow);
            this.btRight.Location = new System.Drawing.Point(49, 3);
            this.btRight.Name = "btRight";
            this.btRight.Size = new System.Drawing.Size(40, 27);
            this.btRight.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010;
            this.btRight.TabIndex = 2;
            this.btRight.MouseLeave += new System.EventHandler(Button_MouseLeave);
            this.btRight.Click += new System.EventHandler(this.Button_Click);
            this.btRight.MouseEnter += new System.EventHandler(this.Button_MouseEnter);
            // btLeft
            this.btLeft.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.btLeft.ColorTable = Stimulsoft.Controls.Win.DotNetBar.eButtonColor.OrangeWithBackground;
            this.btLeft.FocusCuesEnabled = false;
            this.btLeft.Image = global::Stimulsoft.Base.Drawing.StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.PlacementLeft.png", false, global::Stimulsoft.Base.Drawing.StiErrorProcessing.Rethrow);
            this.btLeft.Location = new System.Drawing.Point(3, 3);
            this.btLeft.Name = "btLeft";
            this.btLeft.Size = new System.Drawing.Size(40, 27);
            this.btLeft.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.Office2010;
            this.btLeft.TabIndex = 0;
            this.btLeft.MouseLeave += new System.EventHandler(Button_MouseLeave);
            this.btLeft.Click += new System.EventHandler(this.Button_Click);
            this.btLeft.MouseEnter += new System.EventHandler(this.Button_MouseEnter);
            // StiPlacementComponentControl
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Transparent;
            this.Controls.Add(this.groupPanel1);
            this.Name = "StiPlacementComponentControl";
            this.Size = new System.Drawing.Size(204, 39);
            this.groupPanel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
        #endregion

    }
}
