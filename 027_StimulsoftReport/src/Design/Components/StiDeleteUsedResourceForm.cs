/*
 * Shows a dialog warning that a resource is still in use, and lets the user force its deletion or
 * cancel; the caller reads the choice from the form's dialog result. The constructor stores the
 * resource, the PriviVel list and the component list. It then fills in the localized texts and
 * builds one button per use inside a hidden panel. A where-used link shows or hides that panel,
 * and CheckState grows or shrinks the form by the panel's height each time. Because the panel
 * starts hidden, the first CheckState call after building collapses the form.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Dictionary;
using Stimulsoft.Report.Design.Helpers;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Design.Components
{
    public class StiDeleteUsedResourceForm : Form
    {
        #region Fields
        private IContainer components;
        private StiGroupLine stiGroupLine1;
        private Button btForceDelete;
        private Button btCancel;
        private StiDesignerControl designer;
        private StiResource resource;
        private List<PriviVel> usedFileDatabeses;
        private List<StiComponent> usedComponents;
        private Panel groupPanel;
        private StiGroupLine panel;
        private PanelEx textPanel;
        private PictureBox pictureBox;
        private LinkLabel linkWhereUsed;
        #endregion

        public StiDeleteUsedResourceForm(StiDesignerControl designer, StiResource resource, List<PriviVel> usedFileDatabeses, List<StiComponent> components)
        {
            InitializeComponent();

            // When the form is hosted by the forms designer, only the layout is built.
            if (this.DesignMode) return;

            pictureBox.Image = new Bitmap(Stimulsoft.Report.Design.Properties.Resources.Error);

            this.designer = designer;
            this.resource = resource;
            this.usedFileDatabeses = usedFileDatabeses;
            this.usedComponents = components;

            Localize();
            Build();

            // With fewer than three use buttons, the panel and the form both shrink by 16 pixels.
            // Changing both keeps the shown form height equal to the base height plus the panel
            // height.
            if (groupPanel.Controls.Count < 3)
            {
                groupPanel.Height -= 16;
                this.Height -= 16;
            }

            CheckState();
        }

        public void Localize()
        {
            this.Text = StiLocalization.Get("Cloud", "TextDelete");
            btForceDelete.Text = StiLocalization.Get("Buttons", "ForceDelete");
            // The ampersand mnemonic marker is stripped from the Cancel caption.
            btCancel.Text = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            linkWhereUsed.Text = StiLocalization.Get("Cloud", "ButtonWhereUsed");
        }

        private void Build()
        {
            if (resource != null)
                textPanel.Text = string.Format(StiLocalization.Get("Messages", "ResourceCannotBeDeleted"), resource.Name);

            // Buttons form a single row at top 1, each placed 165 pixels right of the previous
            // one, with database buttons first and component buttons after them. The panel's
            // AutoScroll lets the row run past the panel's width.
            int left = 0;
            int top = 1;

            #region Databases
            foreach (var database in this.usedFileDatabeses)
            {
                var icon = new Bitmap(Resources.Database_x2);
                // For example, name Orders and alias Sales give Orders[Sales]. GetMeasureText cuts
                // the caption to a measured 78, while the tooltip keeps the full text.
                string text = database.Name + "[" + database.Alias + "]";
                PriviVelSelectForm.RibbonFavoriteButton2016 button = new PriviVelSelectForm.RibbonFavoriteButton2016
                {
                    Left = left,
                    Top = top,
                    Icon = icon
                };
                button.Text = StiStringHelper.GetMeasureText(text, button.Font, 78);
                var tip = new ToolTip();
                tip.SetToolTip(button, text);
                left += 165;
                groupPanel.Controls.Add(button);
            }
            #endregion

            #region Components
            foreach (var component in this.usedComponents)
            {
                // The icon is looked up from the designer by the component's runtime type.
                var icon = this.designer.GetBigImageType(component.GetType(), typeof(StiComponent));
                PriviVelSelectForm.RibbonFavoriteButton2016 button = new PriviVelSelectForm.RibbonFavoriteButton2016
                {
                    Left = left,
                    Top = top,
                    Icon = icon
                };
                button.Text = StiStringHelper.GetMeasureText(component.Name, button.Font, 78);
                var tip = new ToolTip();
                tip.SetToolTip(button, component.Name);
                left += 165;
                groupPanel.Controls.Add(button);
            }
            #endregion
        }

        private void CheckState()
        {
            // With the 80-pixel panel, showing it adds 80 to the form height and hiding it removes
            // 80. Each visibility change must therefore be followed by exactly one call, or the
            // form size drifts.
            this.Height += this.groupPanel.Visible ? this.groupPanel.Height : -this.groupPanel.Height;
            // The separator line under the message is drawn only while the list is shown.
            this.panel.LinePosition = this.groupPanel.Visible ? StiLinePosition.Bottom : StiLinePosition.None;
        }

        private void buttonWhereUsed_Click(object sender, EventArgs e)
        {
            this.groupPanel.Visible = !this.groupPanel.Visible;
            CheckState();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null) this.components.Dispose();
            base.Dispose(disposing);
        }
        
        /// <summary>
        /// Force Delete returns DialogResult.OK and Cancel returns DialogResult.Cancel; they are
        /// also bound to Enter and Escape through AcceptButton and CancelButton. The where-used
        /// panel starts hidden.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupPanel = new System.Windows.Forms.Panel();
            this.stiGroupLine1 = new Stimulsoft.Controls.StiGroupLine();
            this.btForceDelete = new System.Windows.Forms.Button();
            this.btCancel = new System.Windows.Forms.Button();
            this.panel = new Stimulsoft.Controls.StiGroupLine();
            this.textPanel = new Stimulsoft.Controls.Win.DotNetBar.PanelEx();
            this.pictureBox = new System.Windows.Forms.PictureBox();
            this.linkWhereUsed = new System.Windows.Forms.LinkLabel();
            this.stiGroupLine1.SuspendLayout();
            this.panel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).BeginInit();
            this.SuspendLayout();
            // 
            // groupPanel
            // 
            this.groupPanel.AutoScroll = true;
            this.groupPanel.BackColor = System.Drawing.Color.White;
            this.groupPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.groupPanel.Location = new System.Drawing.Point(0, 81);
            this.groupPanel.Name = "groupPanel";
            this.groupPanel.Size = new System.Drawing.Size(393, 80);
            this.groupPanel.TabIndex = 8;
            this.groupPanel.Visible = false;
            // 
            // stiGroupLine1
            // 
            this.stiGroupLine1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.stiGroupLine1.Controls.Add(this.btForceDelete);
            this.stiGroupLine1.Controls.Add(this.btCancel);
            this.stiGroupLine1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.stiGroupLine1.LinePosition = Stimulsoft.Controls.StiLinePosition.Top;
            this.stiGroupLine1.LineStyle = Stimulsoft.Controls.StiLineStyle.Solid;
            this.stiGroupLine1.Location = new System.Drawing.Point(0, 161);
            this.stiGroupLine1.Name = "stiGroupLine1";
            this.stiGroupLine1.Size = new System.Drawing.Size(393, 38);
            this.stiGroupLine1.TabIndex = 6;
            // 
            // btForceDelete
            // 
            this.btForceDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btForceDelete.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btForceDelete.Location = new System.Drawing.Point(200, 8);
            this.btForceDelete.Name = "btForceDelete";
            this.btForceDelete.Size = new System.Drawing.Size(90, 23);
            this.btForceDelete.TabIndex = 4;
            this.btForceDelete.Text = "Force Delete";
            this.btForceDelete.UseVisualStyleBackColor = true;
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(296, 8);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(90, 23);
            this.btCancel.TabIndex = 5;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // panel
            // 
            this.panel.BackColor = System.Drawing.Color.White;
            this.panel.Controls.Add(this.linkWhereUsed);
            this.panel.Controls.Add(this.textPanel);
            this.panel.Controls.Add(this.pictureBox);
            this.panel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel.LinePosition = Stimulsoft.Controls.StiLinePosition.Bottom;
            this.panel.LineStyle = Stimulsoft.Controls.StiLineStyle.Solid;
            this.panel.Location = new System.Drawing.Point(0, 0);
            this.panel.Name = "panel";
            this.panel.Size = new System.Drawing.Size(393, 81);
            this.panel.TabIndex = 9;
            // 
            // textPanel
            // 
            this.textPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.textPanel.AntiAlias = false;
            this.textPanel.CanvasColor = System.Drawing.SystemColors.Control;
            this.textPanel.Location = new System.Drawing.Point(55, 12);
            this.textPanel.Name = "textPanel";
            this.textPanel.Size = new System.Drawing.Size(326, 40);
            this.textPanel.Style.Border = Stimulsoft.Controls.Win.DotNetBar.eBorderType.None;
            this.textPanel.Style.BorderWidth = 0;
            this.textPanel.Style.ForeColor.ColorSchemePart = Stimulsoft.Controls.Win.DotNetBar.eColorSchemePart.BarDockedBorder;
            this.textPanel.Style.GradientAngle = 90;
            this.textPanel.Style.LineAlignment = System.Drawing.StringAlignment.Near;
            this.textPanel.Style.WordWrap = true;
            this.textPanel.TabIndex = 8;
            // 
            // pictureBox
            // 
            this.pictureBox.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox.ErrorImage = null;
            this.pictureBox.InitialImage = null;
            this.pictureBox.Location = new System.Drawing.Point(12, 12);
            this.pictureBox.Name = "pictureBox";
            this.pictureBox.Size = new System.Drawing.Size(34, 34);
            this.pictureBox.TabIndex = 7;
            this.pictureBox.TabStop = false;
            // 
            // linkWhereUsed
            // 
            this.linkWhereUsed.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.linkWhereUsed.Location = new System.Drawing.Point(55, 55);
            this.linkWhereUsed.Name = "linkWhereUsed";
            this.linkWhereUsed.Size = new System.Drawing.Size(331, 22);
            this.linkWhereUsed.TabIndex = 10;
            this.linkWhereUsed.TabStop = true;
            this.linkWhereUsed.Text = "Where it is used?";
            this.linkWhereUsed.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.linkWhereUsed.Click += new System.EventHandler(this.buttonWhereUsed_Click);
            // 
            // StiDeleteUsedResource
            // 
            this.AcceptButton = this.btForceDelete;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(393, 199);
            this.Controls.Add(this.panel);
            this.Controls.Add(this.groupPanel);
            this.Controls.Add(this.stiGroupLine1);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiDeleteUsedResource";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "StiDeleteUsedResource";
            this.stiGroupLine1.ResumeLayout(false);
            this.panel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox)).EndInit();
            this.ResumeLayout(false);

        }
    }
}
