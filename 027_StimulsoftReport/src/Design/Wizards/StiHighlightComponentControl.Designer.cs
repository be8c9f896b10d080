using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using System.Drawing;
using Stimulsoft.Controls.Win.DotNetBar.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Controls.Win.AdvTree;

namespace Stimulsoft.Report.Design.Wizards
{
	[ToolboxItem(false)]
	public class StiHighlightComponentControl : UserControl
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
				this.components.Dispose();

			base.Dispose(disposing);
		}

		#region Designer generated code
		private GroupPanel groupPanel1;
		internal ButtonX btCancel;

		private void InitializeComponent()
		{
            groupPanel1 = new GroupPanel();
            btAddContentNewLine = new ButtonX();
            btCancel = new ButtonX();
            btAddContentRight = new ButtonX();
            btAddContentLeft = new ButtonX();
            btReplaceContent = new ButtonX();
            groupPanel1.SuspendLayout();
            SuspendLayout();
            // groupPanel1
            groupPanel1.CanvasColor = SystemColors.Control;
            groupPanel1.ColorSchemeStyle = (eDotNetBarStyle)4;
            groupPanel1.Controls.Add(btAddContentNewLine);
            groupPanel1.Controls.Add(btCancel);
            groupPanel1.Controls.Add(btAddContentRight);
            groupPanel1.Controls.Add(btAddContentLeft);
            groupPanel1.Controls.Add(btReplaceContent);
            groupPanel1.Dock = DockStyle.Fill;
            groupPanel1.Location = new Point(0, 0);
            groupPanel1.Name = "groupPanel1";
            groupPanel1.Size = new System.Drawing.Size(182, 79);
            groupPanel1.Style.BackColor2SchemePart = (eColorSchemePart)52;
            groupPanel1.Style.BackColorGradientAngle = 90;
            groupPanel1.Style.BackColorSchemePart = (eColorSchemePart)51;
            groupPanel1.Style.BorderBottom = (eStyleBorderType)1;
            groupPanel1.Style.BorderBottomWidth = 1;
            groupPanel1.Style.BorderColorSchemePart = (eColorSchemePart)53;
            groupPanel1.Style.BorderLeft = (eStyleBorderType)1;
            groupPanel1.Style.BorderLeftWidth = 1;
            groupPanel1.Style.BorderRight = (eStyleBorderType)1;
            groupPanel1.Style.BorderRightWidth = 1;
            groupPanel1.Style.BorderTop = (eStyleBorderType)1;
            groupPanel1.Style.BorderTopWidth = 1;
            groupPanel1.Style.CornerDiameter = 4;
            groupPanel1.Style.CornerType = (eCornerType)2;
            groupPanel1.Style.TextAlignment = (eStyleTextAlignment)1;
            groupPanel1.Style.TextColorSchemePart = (eColorSchemePart)54;
            groupPanel1.Style.TextLineAlignment = (eStyleTextAlignment)0;
            groupPanel1.StyleMouseDown.CornerType = (eCornerType)1;
            groupPanel1.StyleMouseOver.CornerType = (eCornerType)1;
            groupPanel1.TabIndex = 0;
            // btAddContentNewLine
            btAddContentNewLine.AccessibleRole = AccessibleRole.PushButton;
            btAddContentNewLine.ColorTable = (eButtonColor)3;
            btAddContentNewLine.Image = (Image)StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.AddContentNewLine.png", false, StiErrorProcessing.NoProcess);
            btAddContentNewLine.Is20Button = false;
            btAddContentNewLine.Location = new Point(135, 3);
            btAddContentNewLine.Name = "btAddContentNewLine";
            btAddContentNewLine.Size = new System.Drawing.Size(38, 38);
            btAddContentNewLine.Style = (eDotNetBarStyle)8;
            btAddContentNewLine.TabIndex = 5;
            // btCancel
            btCancel.AccessibleRole = AccessibleRole.PushButton;
            btCancel.ColorTable = (eButtonColor)3;
            btCancel.Is20Button = false;
            btCancel.Location = new Point(3, 48);
            btCancel.Name = "btCancel";
            btCancel.Size = new System.Drawing.Size(170, 23);
            btCancel.Style = (eDotNetBarStyle)8;
            btCancel.TabIndex = 4;
            btCancel.Text = "Close";
            // btAddContentRight
            btAddContentRight.AccessibleRole = AccessibleRole.PushButton;
            btAddContentRight.ColorTable = (eButtonColor)3;
            btAddContentRight.Image = (Image)StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.AddContentRight.png", false, StiErrorProcessing.NoProcess);
            btAddContentRight.Is20Button = false;
            btAddContentRight.Location = new Point(91, 3);
            btAddContentRight.Name = "btAddContentRight";
            btAddContentRight.Size = new System.Drawing.Size(38, 38);
            btAddContentRight.Style = (eDotNetBarStyle)8;
            btAddContentRight.TabIndex = 3;
            // btAddContentLeft
            btAddContentLeft.AccessibleRole = AccessibleRole.PushButton;
            btAddContentLeft.ColorTable = (eButtonColor)3;
            btAddContentLeft.Image = (Image)StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.AddContentLeft.png", false, StiErrorProcessing.NoProcess);
            btAddContentLeft.Is20Button = false;
            btAddContentLeft.Location = new Point(47, 3);
            btAddContentLeft.Name = "btAddContentLeft";
            btAddContentLeft.Size = new System.Drawing.Size(38, 38);
            btAddContentLeft.Style = (eDotNetBarStyle)8;
            btAddContentLeft.TabIndex = 2;
            // btReplaceContent
            btReplaceContent.AccessibleRole = AccessibleRole.PushButton;
            btReplaceContent.ColorTable = (eButtonColor)3;
            btReplaceContent.Image = (Image)StiImageUtils.GetImage("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.ReplaceContent.png", false, StiErrorProcessing.NoProcess);
            btReplaceContent.Is20Button = false;
            btReplaceContent.Location = new Point(3, 3);
            btReplaceContent.Name = "btReplaceContent";
            btReplaceContent.Size = new System.Drawing.Size(38, 38);
            btReplaceContent.Style = (eDotNetBarStyle)8;
            btReplaceContent.TabIndex = 1;
            // StiHighlightComponentControl
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Controls.Add(groupPanel1);
            Name = "StiHighlightComponentControl";
            Size = new System.Drawing.Size(182, 79);
            groupPanel1.ResumeLayout(false);
            ResumeLayout(false);
        }
        internal ButtonX btAddContentRight;
        internal ButtonX btAddContentLeft;
        internal ButtonX btReplaceContent;
        internal ButtonX btAddContentNewLine;
        #endregion

        #region Constructor
        public StiHighlightComponentControl()
        {
            this.InitializeComponent();

            this.btCancel.Text = StiLocalization.Get("Buttons", "Close");
        }
        #endregion
    }
}
