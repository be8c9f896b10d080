namespace Stimulsoft.Dashboard.Design.Editors
{
    partial class StiDataSortEditorForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolTip toolTip;
        private Controls.StiDataSortListBox listBoxSort;
        private Stimulsoft.Controls.Win.DotNetBar.ContextMenuBar contextMenuBar;
        private Stimulsoft.Controls.Win.DotNetBar.ButtonItem menuExpression;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.listBoxSort = new Stimulsoft.Dashboard.Design.Controls.StiDataSortListBox();
            this.contextMenuBar = new Stimulsoft.Controls.Win.DotNetBar.ContextMenuBar();
            this.menuExpression = new Stimulsoft.Controls.Win.DotNetBar.ButtonItem();
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuBar)).BeginInit();
            this.SuspendLayout();
            // 
            // listBoxSort
            // 
            this.listBoxSort.AllowDrop = true;
            this.listBoxSort.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.listBoxSort.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listBoxSort.Location = new System.Drawing.Point(12, 12);
            this.listBoxSort.Margin = new System.Windows.Forms.Padding(2);
            this.listBoxSort.Name = "listBoxSort";
            this.listBoxSort.Size = new System.Drawing.Size(298, 287);
            this.listBoxSort.TabIndex = 1;
            // 
            // contextMenuBar
            // 
            this.contextMenuBar.AntiAlias = true;
            this.contextMenuBar.DockTabStripHeight = 50;
            this.contextMenuBar.Font = new System.Drawing.Font("Arial", 9F);
            this.contextMenuBar.Items.AddRange(new Stimulsoft.Controls.Win.DotNetBar.BaseItem[] {
            this.menuExpression});
            this.contextMenuBar.Location = new System.Drawing.Point(216, 114);
            this.contextMenuBar.Margin = new System.Windows.Forms.Padding(2, 1, 2, 1);
            this.contextMenuBar.Name = "contextMenuBar";
            this.contextMenuBar.Size = new System.Drawing.Size(100, 31);
            this.contextMenuBar.Stretch = true;
            this.contextMenuBar.Style = Stimulsoft.Controls.Win.DotNetBar.eDotNetBarStyle.VS2005;
            this.contextMenuBar.TabIndex = 14;
            this.contextMenuBar.TabStop = false;
            this.contextMenuBar.Text = "contextMenuBar";
            this.contextMenuBar.WrapItemsDock = true;
            // 
            // menuExpression
            // 
            this.menuExpression.AutoExpandOnClick = true;
            this.menuExpression.ImagePaddingHorizontal = 16;
            this.menuExpression.ImagePaddingVertical = 12;
            this.menuExpression.Name = "menuExpression";
            this.menuExpression.Text = "menuExpression";
            // 
            // StiDataSortEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(322, 311);
            this.Controls.Add(this.contextMenuBar);
            this.Controls.Add(this.listBoxSort);
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "StiDataSortEditorForm";
            this.Padding = new System.Windows.Forms.Padding(12);
            this.Text = "Sort";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
            ((System.ComponentModel.ISupportInitialize)(this.contextMenuBar)).EndInit();
            this.ResumeLayout(false);

        }


        #endregion
    }
}
