/*
 * Dialog in which the user picks either business objects from the report's store or child business
 * objects of a given parent. The constructor builds the controls and stores the report and parent.
 * It fills two check-box trees: one from the report's BusinessObjectsStore, one from the parent's
 * non-data columns. It then enables only the tree that matches the checked radio button. Both
 * radio buttons share one CheckedChanged handler that re-runs CheckState. After the dialog closes,
 * callers read the checked nodes through GetColumns and GetBusinessObjectsData, whose node Tags
 * hold the objects placed there by the Build methods.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Help;
using Stimulsoft.Report;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design.Dictionary
{
    public class StiSelectTypeOfBusinessObjectForm : StiForm
    {
        #region Fields

        /// <summary>
        /// Parent whose columns fill the child tree; when null, the child option is disabled and
        /// that tree holds only its root.
        /// </summary>
        private StiBusinessObject parentBusinessObject;

        /// <summary>
        /// Report whose BusinessObjectsStore fills the store tree.
        /// </summary>
        private StiReport report;

        private IContainer components;

        private StiButton btOk;

        private StiButton btCancel;

        private StiHeaderPanel groupBoxChildOfBusinessObject;

        private StiHeaderPanel groupBoxNewBusinessObject;

        private ErrorProvider errorProvider;

        private StiButtonPanel glButtons;

        public StiRadioButton radioButtonChildOfBusinessObject;

        public StiRadioButton radioButtonNewBusinessObject;

        private StiTreeViewUX treeViewBusinessObjects;

        private StiTreeViewUX treeViewBusinessObjectsStore;

        private StiPanel panel2;

        private StiToolButton separatorButtons;

        private StiPanelBox panelBusinessObjects;

        private StiPanelBox panelBusinessObjectsStore;
        #endregion

        #region Methods

        /// <summary>
        /// Order matters here: the controls must exist before Localize and the tree setup touch
        /// them, the fields must be set before the Build methods read them, and CheckState runs
        /// last so the final enabled state follows the radio buttons.
        /// </summary>
        public StiSelectTypeOfBusinessObjectForm(StiReport report, StiBusinessObject parentBusinessObject)
        {
            this.InitializeNetCoreFont();
            this.DoubleBuffered = true;

            this.InitializeComponent();

            this.parentBusinessObject = parentBusinessObject;
            this.report = report;

            if (!this.DesignMode)
                this.Localize();

            StiSettings.Load();
            StiFormSettings.Load(this, false, false);

            if (StiOptions.Appearance.ShowFormsHelp)
                this.HelpButton = true;

            this.treeViewBusinessObjectsStore.ImageList = StiDataImages.Images;
            this.treeViewBusinessObjects.ImageList = StiDataImages.Images;
            // CheckState sets this Enabled value again at the end of the constructor, from the
            // radio buttons.
            this.treeViewBusinessObjectsStore.Enabled = report.BusinessObjectsStore.Count > 0;
            this.radioButtonChildOfBusinessObject.Enabled = parentBusinessObject != null;
            this.treeViewBusinessObjects.Enabled = parentBusinessObject != null;

            // The two radio buttons sit in different header panels, so the opposite value is set
            // explicitly rather than relied on. A null parent therefore selects the new-object
            // option.
            this.radioButtonChildOfBusinessObject.Checked = parentBusinessObject != null;
            this.radioButtonNewBusinessObject.Checked = !this.radioButtonChildOfBusinessObject.Checked;
            if (this.radioButtonChildOfBusinessObject.Checked)
            {
                this.treeViewBusinessObjects.Focus();
            }

            if (this.radioButtonNewBusinessObject.Checked)
            {
                this.treeViewBusinessObjectsStore.Focus();
            }
            this.BuildBusinessObjectsStore();
            this.BuildChildBusinessObjects();

            this.CheckState();

            this.DoScaling();
        }

        /// <summary>
        /// Replaces the error icon loaded in InitializeComponent with the warning image.
        /// </summary>
        private void DoScaling()
        {
            this.errorProvider.Icon = StiErrorProviderHelper.GetIcon(StiControlImages.SystemParts.Warning());
        }

        /// <summary>
        /// Returns the collection of columns that have been selected on the form.
        /// </summary>
        public StiDataColumnsCollection GetColumns()
        {
            // Only the children of the single root node are read, and the root itself is never
            // returned. If the root was checked, AfterCheck has already checked every child, so
            // all listed columns come back. Each node's Tag is the StiDataColumn set in
            // BuildChildBusinessObjects.
            var columns = new StiDataColumnsCollection();

            if (this.treeViewBusinessObjects.Nodes.Count > 0)
            {
                foreach (TreeNode node in this.treeViewBusinessObjects.Nodes[0].Nodes)
                {
                    if (node.Checked)
                        columns.Add(node.Tag as StiDataColumn);
                }
            }
            return columns;
        }

        public List<StiBusinessObjectData> GetBusinessObjectsData()
        {
            // Collects the checked first-level nodes of the store tree, whose Tags are the
            // StiBusinessObjectData items added by BuildBusinessObjectsStore. When nothing is
            // checked, an empty list is returned.
            var businessObjects = new List<StiBusinessObjectData>();

            if (this.treeViewBusinessObjects.Nodes.Count > 0)
            {
                foreach (TreeNode node in this.treeViewBusinessObjectsStore.Nodes[0].Nodes)
                {
                    if (node.Checked)
                        businessObjects.Add(node.Tag as StiBusinessObjectData);
                }
            }
            return businessObjects;
        }


        private void BuildBusinessObjectsStore()
        {
            // One localized root node is added, with each stored business object as a direct
            // child, so readers only look one level below Nodes[0]. With an empty store the root
            // stays childless.
            var rootNode = new TreeNode(StiLocalization.Get("Report", "BusinessObjects"));
            rootNode.ImageKey = rootNode.SelectedImageKey = "BusinessObject";
            this.treeViewBusinessObjectsStore.Nodes.Add(rootNode);

            foreach (StiBusinessObjectData businessObjectData in this.report.BusinessObjectsStore)
            {
                var node = new TreeNode(businessObjectData.Name)
                {
                    Tag = businessObjectData,
                    ImageKey = "BusinessObject",
                    SelectedImageKey = "BusinessObject"
                };
                rootNode.Nodes.Add(node);
            }
            rootNode.ExpandAll();
        }

        private void BuildChildBusinessObjects()
        {
            var rootNode = new TreeNode(StiLocalization.Get("Report", "BusinessObjects"))
            {
                ImageKey = "BusinessObject",
                SelectedImageKey = "BusinessObject"
            };
            this.treeViewBusinessObjects.Nodes.Add(rootNode);

            if (this.parentBusinessObject != null)
            {
                // No child nodes are added when the parent returns no business object data.
                var dataSource = this.parentBusinessObject.GetBusinessObjectData();
                if (dataSource != null)
                {
                    var columns = StiBusinessObjectHelper.GetColumnsFromData(dataSource, true);
                    foreach (StiDataColumn column in columns)
                    {
                        // Only columns that IsDataColumn rejects become nodes, so plain data
                        // columns are left out of this tree.
                        if (!StiBusinessObjectHelper.IsDataColumn(column.Type))
                        {
                            var node = new TreeNode(column.Name)
                            {
                                Tag = column,
                                ImageKey = "BusinessObject",
                                SelectedImageKey = "BusinessObject"
                            };
                            rootNode.Nodes.Add(node);
                        }
                    }
                }
            }
            rootNode.ExpandAll();
        }

        /// <summary>
        /// Each tree is enabled only while its own radio button is checked.
        /// </summary>
        private void CheckState()
        {
            this.treeViewBusinessObjects.Enabled = this.radioButtonChildOfBusinessObject.Checked;
            this.treeViewBusinessObjectsStore.Enabled = this.radioButtonNewBusinessObject.Checked;
        }

        /// <summary>
        /// Localizes the form.
        /// </summary>
        private void Localize()
        {
            this.Text = StiLocalization.Get("FormDictionaryDesigner", "NewBusinessObject");
            this.radioButtonNewBusinessObject.Text = StiLocalization.Get("FormDictionaryDesigner", "NewBusinessObject");
            this.radioButtonChildOfBusinessObject.Text = StiLocalization.Get("FormDictionaryDesigner", "ChildOfBusinessObject");
            this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }

        /// <summary>
        /// Setting DialogResult on a modally shown form closes it and makes ShowDialog return OK.
        /// </summary>
        private void This_OkClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// btCancel already carries DialogResult.Cancel, so a modal ShowDialog call reports Cancel
        /// when the form closes here.
        /// </summary>
        private void This_CancelClick(object sender, EventArgs e)
        {
            this.Close();
        }

        private void This_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Designer.DictionaryBusinessObject);
        }

        /// <summary>
        /// Both radio buttons are wired to this handler, so a change to either one re-evaluates
        /// which tree is enabled.
        /// </summary>
        private void RadioButtonNewBusinessObject_CheckedChanged(object sender, EventArgs e)
        {
            this.CheckState();
        }

        /// <summary>
        /// Shared by both trees: checking or unchecking a node copies that state to its children.
        /// Setting each child's Checked raises AfterCheck again, so the state carries down every
        /// level, which lets the root act as select-all.
        /// </summary>
        private void TreeViewBusinessObjects_AfterCheck(object sender, TreeViewEventArgs e)
        {
            foreach (TreeNode node in e.Node.Nodes)
            {
                node.Checked = e.Node.Checked;
            }
        }

        /// <summary>
        /// Disposes the components container, which owns the ErrorProvider, before the base form's
        /// own cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region Windows Forms Designer

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.panel2 = new Stimulsoft.Controls.StiPanel();
            this.groupBoxChildOfBusinessObject = new Stimulsoft.Controls.StiHeaderPanel();
            this.panelBusinessObjects = new Stimulsoft.Controls.StiPanelBox();
            this.treeViewBusinessObjects = new Stimulsoft.Controls.StiTreeViewUX();
            this.radioButtonChildOfBusinessObject = new Stimulsoft.Controls.StiRadioButton();
            this.groupBoxNewBusinessObject = new Stimulsoft.Controls.StiHeaderPanel();
            this.panelBusinessObjectsStore = new Stimulsoft.Controls.StiPanelBox();
            this.treeViewBusinessObjectsStore = new Stimulsoft.Controls.StiTreeViewUX();
            this.radioButtonNewBusinessObject = new Stimulsoft.Controls.StiRadioButton();
            this.btOk = new Stimulsoft.Controls.StiButton();
            this.btCancel = new Stimulsoft.Controls.StiButton();
            this.glButtons = new Stimulsoft.Controls.StiButtonPanel();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.panel2.SuspendLayout();
            this.groupBoxChildOfBusinessObject.SuspendLayout();
            this.panelBusinessObjects.SuspendLayout();
            this.groupBoxNewBusinessObject.SuspendLayout();
            this.panelBusinessObjectsStore.SuspendLayout();
            this.glButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            this.errorProvider.DataMember = "";
            this.errorProvider.Icon = StiIconUtils.GetIcon("Stimulsoft.Report.Design", "Stimulsoft.Report.Design.Resources.ErrorProvider.ico");
            // 
            // panel2   
            // 
            this.panel2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowOnly;
            this.panel2.Controls.Add(this.groupBoxChildOfBusinessObject);
            this.panel2.Controls.Add(this.groupBoxNewBusinessObject);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(354, 472);
            this.panel2.TabIndex = 0;
            // 
            // groupBoxChildOfBusinessObject
            // 
            this.groupBoxChildOfBusinessObject.Controls.Add(this.panelBusinessObjects);
            this.groupBoxChildOfBusinessObject.Controls.Add(this.radioButtonChildOfBusinessObject);
            this.groupBoxChildOfBusinessObject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.groupBoxChildOfBusinessObject.HeaderHeight = 26;
            this.groupBoxChildOfBusinessObject.Location = new System.Drawing.Point(0, 239);
            this.groupBoxChildOfBusinessObject.Margin = new System.Windows.Forms.Padding(2);
            this.groupBoxChildOfBusinessObject.Name = "groupBoxChildOfBusinessObject";
            this.groupBoxChildOfBusinessObject.Size = new System.Drawing.Size(354, 233);
            this.groupBoxChildOfBusinessObject.TabIndex = 1;
            // 
            // panelBusinessObjects
            // 
            this.panelBusinessObjects.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelBusinessObjects.Controls.Add(this.treeViewBusinessObjects);
            this.panelBusinessObjects.Location = new System.Drawing.Point(12, 42);
            this.panelBusinessObjects.Margin = new System.Windows.Forms.Padding(2);
            this.panelBusinessObjects.Name = "panelBusinessObjects";
            this.panelBusinessObjects.Padding = new System.Windows.Forms.Padding(6);
            this.panelBusinessObjects.Size = new System.Drawing.Size(330, 177);
            this.panelBusinessObjects.TabIndex = 1;
            // 
            // treeViewBusinessObjects
            // 
            this.treeViewBusinessObjects.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeViewBusinessObjects.CheckBoxes = true;
            this.treeViewBusinessObjects.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewBusinessObjects.HideSelection = false;
            this.treeViewBusinessObjects.Location = new System.Drawing.Point(6, 6);
            this.treeViewBusinessObjects.Name = "treeViewBusinessObjects";
            this.treeViewBusinessObjects.ShowRootLines = false;
            this.treeViewBusinessObjects.Size = new System.Drawing.Size(318, 165);
            this.treeViewBusinessObjects.TabIndex = 2;
            this.treeViewBusinessObjects.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.TreeViewBusinessObjects_AfterCheck);
            // 
            // radioButtonChildOfBusinessObject
            // 
            this.radioButtonChildOfBusinessObject.Checked = true;
            this.radioButtonChildOfBusinessObject.Location = new System.Drawing.Point(6, 2);
            this.radioButtonChildOfBusinessObject.Name = "radioButtonChildOfBusinessObject";
            this.radioButtonChildOfBusinessObject.Padding = new System.Windows.Forms.Padding(10, 2, 2, 2);
            this.radioButtonChildOfBusinessObject.Size = new System.Drawing.Size(316, 24);
            this.radioButtonChildOfBusinessObject.TabIndex = 0;
            this.radioButtonChildOfBusinessObject.TabStop = true;
            this.radioButtonChildOfBusinessObject.Text = "Child of Business Object";
            this.radioButtonChildOfBusinessObject.CheckedChanged += new System.EventHandler(this.RadioButtonNewBusinessObject_CheckedChanged);
            // 
            // groupBoxNewBusinessObject
            // 
            this.groupBoxNewBusinessObject.Controls.Add(this.panelBusinessObjectsStore);
            this.groupBoxNewBusinessObject.Controls.Add(this.radioButtonNewBusinessObject);
            this.groupBoxNewBusinessObject.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBoxNewBusinessObject.HeaderHeight = 26;
            this.groupBoxNewBusinessObject.Location = new System.Drawing.Point(0, 0);
            this.groupBoxNewBusinessObject.Margin = new System.Windows.Forms.Padding(2);
            this.groupBoxNewBusinessObject.Name = "groupBoxNewBusinessObject";
            this.groupBoxNewBusinessObject.Size = new System.Drawing.Size(354, 239);
            this.groupBoxNewBusinessObject.TabIndex = 0;
            // 
            // panelBusinessObjectsStore
            // 
            this.panelBusinessObjectsStore.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.panelBusinessObjectsStore.Controls.Add(this.treeViewBusinessObjectsStore);
            this.panelBusinessObjectsStore.Location = new System.Drawing.Point(12, 42);
            this.panelBusinessObjectsStore.Margin = new System.Windows.Forms.Padding(2);
            this.panelBusinessObjectsStore.Name = "panelBusinessObjectsStore";
            this.panelBusinessObjectsStore.Padding = new System.Windows.Forms.Padding(6);
            this.panelBusinessObjectsStore.Size = new System.Drawing.Size(330, 187);
            this.panelBusinessObjectsStore.TabIndex = 1;
            // 
            // treeViewBusinessObjectsStore
            // 
            this.treeViewBusinessObjectsStore.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.treeViewBusinessObjectsStore.CheckBoxes = true;
            this.treeViewBusinessObjectsStore.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeViewBusinessObjectsStore.HideSelection = false;
            this.treeViewBusinessObjectsStore.Location = new System.Drawing.Point(6, 6);
            this.treeViewBusinessObjectsStore.Name = "treeViewBusinessObjectsStore";
            this.treeViewBusinessObjectsStore.ShowRootLines = false;
            this.treeViewBusinessObjectsStore.Size = new System.Drawing.Size(318, 175);
            this.treeViewBusinessObjectsStore.TabIndex = 3;
            this.treeViewBusinessObjectsStore.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.TreeViewBusinessObjects_AfterCheck);
            // 
            // radioButtonNewBusinessObject
            // 
            this.radioButtonNewBusinessObject.Location = new System.Drawing.Point(6, 2);
            this.radioButtonNewBusinessObject.Name = "radioButtonNewBusinessObject";
            this.radioButtonNewBusinessObject.Padding = new System.Windows.Forms.Padding(10, 2, 2, 2);
            this.radioButtonNewBusinessObject.Size = new System.Drawing.Size(316, 24);
            this.radioButtonNewBusinessObject.TabIndex = 0;
            this.radioButtonNewBusinessObject.Text = "New Business Object";
            this.radioButtonNewBusinessObject.CheckedChanged += new System.EventHandler(this.RadioButtonNewBusinessObject_CheckedChanged);
            // 
            // btOk
            // 
            this.btOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.btOk.Location = new System.Drawing.Point(184, 12);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(75, 26);
            this.btOk.TabIndex = 0;
            this.btOk.Text = "Ok";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.This_OkClick);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btCancel.Location = new System.Drawing.Point(267, 12);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 26);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.This_CancelClick);
            // 
            // glButtons
            // 
            this.glButtons.Controls.Add(this.btOk);
            this.glButtons.Controls.Add(this.separatorButtons);
            this.glButtons.Controls.Add(this.btCancel);
            this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.glButtons.Location = new System.Drawing.Point(0, 472);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new System.Drawing.Size(354, 50);
            this.glButtons.TabIndex = 1;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(259, 12);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(8, 26);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // StiSelectTypeOfBusinessObjectForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(354, 522);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.glButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(341, 56);
            this.Name = "StiSelectTypeOfBusinessObjectForm";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Select type";
            this.HelpButtonClicked += This_HelpButtonClicked;
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.panel2.ResumeLayout(false);
            this.groupBoxChildOfBusinessObject.ResumeLayout(false);
            this.panelBusinessObjects.ResumeLayout(false);
            this.groupBoxNewBusinessObject.ResumeLayout(false);
            this.panelBusinessObjectsStore.ResumeLayout(false);
            this.glButtons.ResumeLayout(false);
            this.glButtons.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
