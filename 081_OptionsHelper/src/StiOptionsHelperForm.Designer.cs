namespace OptionsHelper
{
    partial class StiOptionsHelperForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StiOptionsHelperForm));
            this.contextMenu1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ciExpandAll = new System.Windows.Forms.ToolStripMenuItem();
            this.ciCollapseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.tvFind = new System.Windows.Forms.TreeView();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.bar1 = new System.Windows.Forms.ToolStrip();
            this.biOpen = new System.Windows.Forms.ToolStripButton();
            this.biSave = new System.Windows.Forms.ToolStripButton();
            this.separatorCopyToClipboard = new System.Windows.Forms.ToolStripSeparator();
            this.biCopyToClipboard = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tbFind = new System.Windows.Forms.ToolStripTextBox();
            this.btFind = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.biClose = new System.Windows.Forms.ToolStripButton();
            this.biAbout = new System.Windows.Forms.ToolStripButton();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tiProperties = new System.Windows.Forms.TabPage();
            this.tvProperties = new System.Windows.Forms.TreeView();
            this.verticalSplitter = new System.Windows.Forms.Splitter();
            this.propertyGrid1 = new System.Windows.Forms.PropertyGrid();
            this.horizontalSplitter = new System.Windows.Forms.Splitter();
            this.tiCSharpCode = new System.Windows.Forms.TabPage();
            this.tiVBCode = new System.Windows.Forms.TabPage();
            this.contextMenu1.SuspendLayout();
            this.contextMenuStrip1.SuspendLayout();
            this.bar1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tiProperties.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenu1
            // 
            this.contextMenu1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ciExpandAll,
            this.ciCollapseAll});
            this.contextMenu1.Name = "contextMenu1";
            this.contextMenu1.Size = new System.Drawing.Size(137, 48);
            // 
            // ciExpandAll
            // 
            this.ciExpandAll.Image = global::OptionsHelper.Properties.Resources.ExpandAll;
            this.ciExpandAll.Name = "ciExpandAll";
            this.ciExpandAll.Size = new System.Drawing.Size(136, 22);
            this.ciExpandAll.Text = "Expand All";
            this.ciExpandAll.Click += new System.EventHandler(this.ciExpandAll_Click);
            // 
            // ciCollapseAll
            // 
            this.ciCollapseAll.Image = global::OptionsHelper.Properties.Resources.CollapseAll;
            this.ciCollapseAll.Name = "ciCollapseAll";
            this.ciCollapseAll.Size = new System.Drawing.Size(136, 22);
            this.ciCollapseAll.Text = "Collapse All";
            this.ciCollapseAll.Click += new System.EventHandler(this.ciCollapseAll_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Class.png");
            this.imageList1.Images.SetKeyName(1, "Property.png");
            this.imageList1.Images.SetKeyName(2, "VB.png");
            this.imageList1.Images.SetKeyName(3, "CSharp.png");
            // 
            // tvFind
            // 
            this.tvFind.ContextMenuStrip = this.contextMenuStrip1;
            this.tvFind.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tvFind.ImageIndex = 0;
            this.tvFind.ImageList = this.imageList1;
            this.tvFind.Location = new System.Drawing.Point(3, 310);
            this.tvFind.Name = "tvFind";
            this.tvFind.SelectedImageIndex = 0;
            this.tvFind.Size = new System.Drawing.Size(779, 97);
            this.tvFind.TabIndex = 27;
            this.tvFind.Visible = false;
            this.tvFind.DoubleClick += new System.EventHandler(this.tvFind_DoubleClick);
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miCopy});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Size = new System.Drawing.Size(103, 26);
            // 
            // miCopy
            // 
            this.miCopy.Name = "miCopy";
            this.miCopy.Size = new System.Drawing.Size(102, 22);
            this.miCopy.Text = "Copy";
            this.miCopy.Click += new System.EventHandler(this.miCopy_Click);
            // 
            // bar1
            // 
            this.bar1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.biOpen,
            this.biSave,
            this.separatorCopyToClipboard,
            this.biCopyToClipboard,
            this.toolStripSeparator1,
            this.tbFind,
            this.btFind,
            this.toolStripSeparator3,
            this.biClose,
            this.biAbout});
            this.bar1.Location = new System.Drawing.Point(0, 0);
            this.bar1.Name = "bar1";
            this.bar1.Size = new System.Drawing.Size(793, 25);
            this.bar1.TabIndex = 77;
            this.bar1.Text = "toolStrip1";
            // 
            // biOpen
            // 
            this.biOpen.Image = global::OptionsHelper.Properties.Resources.Open;
            this.biOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.biOpen.Name = "biOpen";
            this.biOpen.Size = new System.Drawing.Size(56, 22);
            this.biOpen.Text = "Open";
            this.biOpen.Click += new System.EventHandler(this.biOpen_Click);
            // 
            // biSave
            // 
            this.biSave.Image = global::OptionsHelper.Properties.Resources.Save;
            this.biSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.biSave.Name = "biSave";
            this.biSave.Size = new System.Drawing.Size(51, 22);
            this.biSave.Text = "Save";
            this.biSave.Click += new System.EventHandler(this.biSave_Click);
            // 
            // separatorCopyToClipboard
            // 
            this.separatorCopyToClipboard.Name = "separatorCopyToClipboard";
            this.separatorCopyToClipboard.Size = new System.Drawing.Size(6, 25);
            this.separatorCopyToClipboard.Visible = false;
            // 
            // biCopyToClipboard
            // 
            this.biCopyToClipboard.Image = global::OptionsHelper.Properties.Resources.Copy;
            this.biCopyToClipboard.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.biCopyToClipboard.Name = "biCopyToClipboard";
            this.biCopyToClipboard.Size = new System.Drawing.Size(127, 22);
            this.biCopyToClipboard.Text = "Copy To Clipboard";
            this.biCopyToClipboard.Visible = false;
            this.biCopyToClipboard.Click += new System.EventHandler(this.biCopyToClipboard_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tbFind
            // 
            this.tbFind.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.tbFind.Name = "tbFind";
            this.tbFind.Size = new System.Drawing.Size(230, 25);
            this.tbFind.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tbFind_KeyDown);
            // 
            // btFind
            // 
            this.btFind.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.btFind.Image = ((System.Drawing.Image)(resources.GetObject("btFind.Image")));
            this.btFind.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btFind.Name = "btFind";
            this.btFind.Size = new System.Drawing.Size(34, 22);
            this.btFind.Text = "Find";
            this.btFind.Click += new System.EventHandler(this.btFind_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // biClose
            // 
            this.biClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.biClose.Image = ((System.Drawing.Image)(resources.GetObject("biClose.Image")));
            this.biClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.biClose.Name = "biClose";
            this.biClose.Size = new System.Drawing.Size(40, 22);
            this.biClose.Text = "Close";
            this.biClose.Click += new System.EventHandler(this.biClose_Click);
            // 
            // biAbout
            // 
            this.biAbout.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.biAbout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.biAbout.Image = global::OptionsHelper.Properties.Resources.About;
            this.biAbout.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.biAbout.Name = "biAbout";
            this.biAbout.Size = new System.Drawing.Size(23, 22);
            this.biAbout.Text = "toolStripButton6";
            this.biAbout.Click += new System.EventHandler(this.biAbout_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tiProperties);
            this.tabControl1.Controls.Add(this.tiCSharpCode);
            this.tabControl1.Controls.Add(this.tiVBCode);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.ImageList = this.imageList1;
            this.tabControl1.Location = new System.Drawing.Point(0, 25);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(793, 437);
            this.tabControl1.TabIndex = 78;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedTabChanged);
            // 
            // tiProperties
            // 
            this.tiProperties.Controls.Add(this.tvProperties);
            this.tiProperties.Controls.Add(this.verticalSplitter);
            this.tiProperties.Controls.Add(this.propertyGrid1);
            this.tiProperties.Controls.Add(this.horizontalSplitter);
            this.tiProperties.Controls.Add(this.tvFind);
            this.tiProperties.ImageKey = "Property.png";
            this.tiProperties.Location = new System.Drawing.Point(4, 23);
            this.tiProperties.Name = "tiProperties";
            this.tiProperties.Padding = new System.Windows.Forms.Padding(3);
            this.tiProperties.Size = new System.Drawing.Size(785, 410);
            this.tiProperties.TabIndex = 0;
            this.tiProperties.Text = "Properties";
            this.tiProperties.UseVisualStyleBackColor = true;
            // 
            // tvProperties
            // 
            this.tvProperties.ContextMenuStrip = this.contextMenu1;
            this.tvProperties.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvProperties.ImageIndex = 0;
            this.tvProperties.ImageList = this.imageList1;
            this.tvProperties.Location = new System.Drawing.Point(3, 3);
            this.tvProperties.Name = "tvProperties";
            this.tvProperties.SelectedImageIndex = 0;
            this.tvProperties.Size = new System.Drawing.Size(527, 304);
            this.tvProperties.TabIndex = 32;
            this.tvProperties.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.tvProperties_BeforeSelect);
            this.tvProperties.KeyDown += new System.Windows.Forms.KeyEventHandler(this.tvProperties_KeyDown);
            // 
            // verticalSplitter
            // 
            this.verticalSplitter.Dock = System.Windows.Forms.DockStyle.Right;
            this.verticalSplitter.Location = new System.Drawing.Point(530, 3);
            this.verticalSplitter.Name = "verticalSplitter";
            this.verticalSplitter.Size = new System.Drawing.Size(3, 304);
            this.verticalSplitter.TabIndex = 31;
            this.verticalSplitter.TabStop = false;
            // 
            // propertyGrid1
            // 
            this.propertyGrid1.Dock = System.Windows.Forms.DockStyle.Right;
            this.propertyGrid1.Location = new System.Drawing.Point(533, 3);
            this.propertyGrid1.Name = "propertyGrid1";
            this.propertyGrid1.Size = new System.Drawing.Size(249, 304);
            this.propertyGrid1.TabIndex = 30;
            this.propertyGrid1.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid1_PropertyValueChanged);
            // 
            // horizontalSplitter
            // 
            this.horizontalSplitter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.horizontalSplitter.Location = new System.Drawing.Point(3, 307);
            this.horizontalSplitter.Name = "horizontalSplitter";
            this.horizontalSplitter.Size = new System.Drawing.Size(779, 3);
            this.horizontalSplitter.TabIndex = 28;
            this.horizontalSplitter.TabStop = false;
            this.horizontalSplitter.Visible = false;
            // 
            // tiCSharpCode
            // 
            this.tiCSharpCode.ImageKey = "CSharp.png";
            this.tiCSharpCode.Location = new System.Drawing.Point(4, 23);
            this.tiCSharpCode.Name = "tiCSharpCode";
            this.tiCSharpCode.Padding = new System.Windows.Forms.Padding(3);
            this.tiCSharpCode.Size = new System.Drawing.Size(785, 410);
            this.tiCSharpCode.TabIndex = 1;
            this.tiCSharpCode.Text = "CSharp Code";
            this.tiCSharpCode.UseVisualStyleBackColor = true;
            // 
            // tiVBCode
            // 
            this.tiVBCode.ImageKey = "VB.png";
            this.tiVBCode.Location = new System.Drawing.Point(4, 23);
            this.tiVBCode.Name = "tiVBCode";
            this.tiVBCode.Padding = new System.Windows.Forms.Padding(3);
            this.tiVBCode.Size = new System.Drawing.Size(785, 410);
            this.tiVBCode.TabIndex = 2;
            this.tiVBCode.Text = "VB Code";
            this.tiVBCode.UseVisualStyleBackColor = true;
            // 
            // StiOptionsHelperForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(793, 462);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.bar1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiOptionsHelperForm";
            this.Text = "Options Helper";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.StiOptionsHelperForm_FormClosing);
            this.contextMenu1.ResumeLayout(false);
            this.contextMenuStrip1.ResumeLayout(false);
            this.bar1.ResumeLayout(false);
            this.bar1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tiProperties.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.TreeView tvFind;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.ContextMenuStrip contextMenu1;
        private System.Windows.Forms.ToolStripMenuItem ciExpandAll;
        private System.Windows.Forms.ToolStripMenuItem ciCollapseAll;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem miCopy;
        private System.Windows.Forms.ToolStrip bar1;
        private System.Windows.Forms.ToolStripButton biOpen;
        private System.Windows.Forms.ToolStripButton biSave;
        private System.Windows.Forms.ToolStripSeparator separatorCopyToClipboard;
        private System.Windows.Forms.ToolStripButton biCopyToClipboard;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripTextBox tbFind;
        private System.Windows.Forms.ToolStripButton btFind;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton biClose;
        private System.Windows.Forms.ToolStripButton biAbout;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tiProperties;
        private System.Windows.Forms.TabPage tiCSharpCode;
        private System.Windows.Forms.TabPage tiVBCode;
        private System.Windows.Forms.Splitter verticalSplitter;
        private System.Windows.Forms.PropertyGrid propertyGrid1;
        private System.Windows.Forms.Splitter horizontalSplitter;
        private System.Windows.Forms.TreeView tvProperties;
    }
}
