using System;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design.Wizards
{
    partial class XDataForm
    {
        #region Components
        private System.ComponentModel.IContainer components;
        private StiGroupLine panelButtons;
        private Button buttonCancel;
        private Button buttonOk;
        private Panel panelDataSources;
        private Label labelDataSources;
        private Panel panelColumns;
        private Label labelColumns;
        private Label label1;
        private Panel panel2;
        private ToolTip toolTip1;
        private TreeView treeViewData;
        private ImageList imageList1;
        #endregion

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удлен; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Обязательный метод для поддержки конструктора - не изменяйте
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(XDataForm));
            this.panelButtons = new Stimulsoft.Controls.StiGroupLine();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOk = new System.Windows.Forms.Button();
            this.panelDataSources = new System.Windows.Forms.Panel();
            this.labelDataSources = new System.Windows.Forms.Label();
            this.panelColumns = new System.Windows.Forms.Panel();
            this.labelColumns = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
            this.treeViewData = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelButtons
            // 
            this.panelButtons.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Controls.Add(this.buttonOk);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.LinePosition = Stimulsoft.Controls.StiLinePosition.Top;
            this.panelButtons.LineStyle = Stimulsoft.Controls.StiLineStyle.Solid;
            this.panelButtons.Location = new System.Drawing.Point(0, 679);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(1060, 38);
            this.panelButtons.TabIndex = 7;
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Location = new System.Drawing.Point(973, 8);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 23);
            this.buttonCancel.TabIndex = 1;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOk
            // 
            this.buttonOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonOk.Location = new System.Drawing.Point(893, 8);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 23);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            // 
            // panelDataSources
            // 
            this.panelDataSources.AllowDrop = true;
            this.panelDataSources.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panelDataSources.Location = new System.Drawing.Point(350, 8);
            this.panelDataSources.Name = "panelDataSources";
            this.panelDataSources.Size = new System.Drawing.Size(166, 28);
            this.panelDataSources.TabIndex = 8;
            // 
            // labelDataSources
            // 
            this.labelDataSources.Location = new System.Drawing.Point(244, 9);
            this.labelDataSources.Name = "labelDataSources";
            this.labelDataSources.Size = new System.Drawing.Size(100, 27);
            this.labelDataSources.TabIndex = 9;
            this.labelDataSources.Text = "Data Sources:";
            this.labelDataSources.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelDataSources.UseCompatibleTextRendering = true;
            // 
            // panelColumns
            // 
            this.panelColumns.AllowDrop = true;
            this.panelColumns.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panelColumns.Location = new System.Drawing.Point(350, 76);
            this.panelColumns.Name = "panelColumns";
            this.panelColumns.Size = new System.Drawing.Size(698, 28);
            this.panelColumns.TabIndex = 8;
            this.panelColumns.DragDrop += new System.Windows.Forms.DragEventHandler(this.panelColumns_DragDrop);
            this.panelColumns.DragEnter += new System.Windows.Forms.DragEventHandler(this.panelColumns_DragEnter);
            this.panelColumns.DragOver += new System.Windows.Forms.DragEventHandler(this.panelColumns_DragOver);
            this.panelColumns.DragLeave += new System.EventHandler(this.panelColumns_DragLeave);
            // 
            // labelColumns
            // 
            this.labelColumns.Location = new System.Drawing.Point(244, 76);
            this.labelColumns.Name = "labelColumns";
            this.labelColumns.Size = new System.Drawing.Size(100, 28);
            this.labelColumns.TabIndex = 9;
            this.labelColumns.Text = "Columns:";
            this.labelColumns.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.labelColumns.UseCompatibleTextRendering = true;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(244, 42);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(100, 28);
            this.label1.TabIndex = 11;
            this.label1.Text = "Groups:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label1.UseCompatibleTextRendering = true;
            // 
            // panel2
            // 
            this.panel2.AllowDrop = true;
            this.panel2.BackColor = System.Drawing.Color.WhiteSmoke;
            this.panel2.Location = new System.Drawing.Point(350, 42);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(423, 28);
            this.panel2.TabIndex = 10;
            // 
            // treeViewData
            // 
            this.treeViewData.AllowDrop = true;
            this.treeViewData.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeViewData.Dock = System.Windows.Forms.DockStyle.Left;
            this.treeViewData.FullRowSelect = true;
            this.treeViewData.ImageIndex = 0;
            this.treeViewData.ImageList = this.imageList1;
            this.treeViewData.Location = new System.Drawing.Point(0, 0);
            this.treeViewData.Name = "treeViewData";
            this.treeViewData.SelectedImageIndex = 0;
            this.treeViewData.Size = new System.Drawing.Size(238, 679);
            this.treeViewData.TabIndex = 12;
            this.treeViewData.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeViewData_ItemDrag);
            this.treeViewData.DragOver += new System.Windows.Forms.DragEventHandler(this.treeViewData_DragOver);
            this.treeViewData.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tvData_MouseDown);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "DataSource.png");
            this.imageList1.Images.SetKeyName(1, "DataColumn.png");
            // 
            // XDataForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1060, 717);
            this.Controls.Add(this.treeViewData);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.labelColumns);
            this.Controls.Add(this.labelDataSources);
            this.Controls.Add(this.panelColumns);
            this.Controls.Add(this.panelDataSources);
            this.Controls.Add(this.panelButtons);
            this.KeyPreview = true;
            this.Name = "XDataForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "XDataForm";
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.XDataForm_KeyDown);
            this.panelButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}

namespace Stimulsoft.Report.Design
{
    public enum StiPlacementCompanentWizard
    {
        DataBand,
        Table
    }
}
