/*
 * Shows the columns found in a business object's data as a checkable tree and, on Ok, merges the
 * checked ones into the object's column collection. The constructor builds the tree from
 * GetBusinessObjectData. A column starts checked only if no existing column shares its
 * NameInSource and IsDataColumn accepts its type. On Ok, a checked column that matches an existing
 * one by NameInSource overwrites that column's name, alias and type; otherwise it is added. Date
 * and time-span types become nullable when the dictionary options ask for it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Images;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Controls;
using Stimulsoft.Report.Painters;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Report.Design.Ribbon;

namespace Stimulsoft.Report.Design.Dictionary
{
    public class StiRetrieveColumnsForm : StiForm
    {
        #region Fields
        private StiButton btOk;
        private StiButton btCancel;
        private StiButtonPanel glButtons;
        private StiTreeViewUX tvColumns;
        private StiToolButton separatorButtons;

        private System.ComponentModel.IContainer components;
        private StiBusinessObject businessObject;
        #endregion

        /// <summary>
        /// The business object is stored in the field before Build, because the Ok handler reads
        /// the field rather than the parameter.
        /// </summary>
        public StiRetrieveColumnsForm(StiBusinessObject businessObject)
        {
            StiFormExt.InitializeNetCoreFont(this);
            this.DoubleBuffered = true;

            InitializeComponent();
            if (!DesignMode) Localize();
            StiSettings.Load();
            StiFormSettings.Load(this, false, false);

            this.businessObject = businessObject;
            Build(businessObject);
            DoScaling();
        }

        #region Methods
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btOk = new StiButton();
            this.btCancel = new StiButton();
            this.glButtons = new StiButtonPanel();
            this.tvColumns = new StiTreeViewUX();
            this.separatorButtons = new StiToolButton();
            this.glButtons.SuspendLayout();
            this.SuspendLayout();
            // btOk
            this.btOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.btOk.Location = new System.Drawing.Point(368, 24);
            this.btOk.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(150, 52);
            this.btOk.TabIndex = 0;
            this.btOk.Text = "Ok";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.This_OkClick);
            // btCancel
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btCancel.Location = new System.Drawing.Point(534, 24);
            this.btCancel.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(150, 52);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new System.EventHandler(this.This_CancelClick);
            // glButtons
            this.glButtons.Controls.Add(this.btOk);
            this.glButtons.Controls.Add(this.separatorButtons);
            this.glButtons.Controls.Add(this.btCancel);
            this.glButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.glButtons.Location = new System.Drawing.Point(0, 781);
            this.glButtons.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.glButtons.Name = "glButtons";
            this.glButtons.Size = new System.Drawing.Size(708, 100);
            this.glButtons.TabIndex = 1;
            // tvColumns
            this.tvColumns.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tvColumns.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tvColumns.CheckBoxes = true;
            this.tvColumns.HideSelection = false;
            this.tvColumns.Location = new System.Drawing.Point(24, 23);
            this.tvColumns.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.tvColumns.Name = "tvColumns";
            this.tvColumns.SelectedImageIndex = 0;
            this.tvColumns.ShowRootLines = false;
            this.tvColumns.Size = new System.Drawing.Size(660, 734);
            this.tvColumns.TabIndex = 0;
            this.tvColumns.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.TreeViewColumns_AfterCheck);
            // separatorButtons
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(518, 24);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(16, 52);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // StiRetrieveColumnsForm
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(708, 881);
            this.Controls.Add(this.tvColumns);
            this.Controls.Add(this.glButtons);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiRetrieveColumnsForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Retrieve Columns";
            this.glButtons.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        /// <summary>
        /// At a scale factor of exactly 1 the tree gets no image list here. Otherwise it gets a
        /// 32-bit list of I16-sized images holding one data-column picture at index 0, which every
        /// node uses.
        /// </summary>
        private void DoScaling()
        {
            double factor = StiScaleUI.Factor;
            if (factor == 1d) return;

            var il = new ImageList();
            il.ImageSize = new System.Drawing.Size(StiScaleUI.I16, StiScaleUI.I16);
            il.ColorDepth = ColorDepth.Depth32Bit;
            il.Images.Add(StiReportImages.Dictionary.DataColumn(StiImageSize.Small, true));
            this.tvColumns.ImageList = il;
        }

        private void Build(StiBusinessObject businessObject)
        {
            // When no data is returned, the tree ends up with only the root node.
            var data = businessObject.GetBusinessObjectData(true);
            StiDataColumnsCollection columns = data != null ? StiBusinessObjectHelper.GetColumnsFromData(data, true) : null;

            //Build Tree
            tvColumns.Nodes.Clear();
            var rootNode = new TreeNode(StiLocalization.Get("PropertyMain", "Columns"), 0, 0);
            tvColumns.Nodes.Add(rootNode);
            if (columns != null)
            {
                foreach (StiDataColumn column in columns)
                {
                    bool find = false;
                    // This is a linear search by NameInSource, so existing columns are matched by
                    // source name, not by display name.
                    foreach (StiDataColumn col in businessObject.Columns)
                    {
                        if (col.NameInSource == column.NameInSource)
                        {
                            find = true;
                            break;
                        }
                    }

                    TreeNode nodeUnit = new TreeNode(column.Name, 0, 0);
                    nodeUnit.Tag = column;
                    // For example, a new column whose type IsDataColumn rejects starts unchecked,
                    // and an already present column always starts unchecked.
                    nodeUnit.Checked = !find;
                    if (nodeUnit.Checked && !StiBusinessObjectHelper.IsDataColumn(column.Type))
                        nodeUnit.Checked = false;
                    rootNode.Nodes.Add(nodeUnit);
                }
            }
            // Expanding the root shows every column without a click, since the tree hides root
            // lines.
            rootNode.ExpandAll();
        }

        private void Localize()
        {
            this.Text = StiLocalization.Get("FormDictionaryDesigner", "RetrieveColumns");
            btOk.Text = StiLocalization.Get("Buttons", "Ok");
            btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
        }
        #endregion

        #region Handlers
        private void This_OkClick(object sender, EventArgs e)
        {
            // Nodes[0] is the root added in Build, and only its direct children are visited.
            foreach (TreeNode node in tvColumns.Nodes[0].Nodes)
            {
                if (node.Checked)
                {
                    bool find = false;
                    var column = node.Tag as StiDataColumn;
                    foreach (StiDataColumn col in businessObject.Columns)
                    {
                        // Only the first existing column with this NameInSource is updated,
                        // because the loop breaks after it.
                        if (col.NameInSource == column.NameInSource)
                        {
                            col.Name = column.Name;
                            col.Alias = column.Alias;
                            col.Type = column.Type;
                            // For example, a retrieved DateTime becomes DateTime? when
                            // UseNullableDateTime is on; when it is off, the retrieved type is
                            // kept as is.
                            if (col.Type == typeof(DateTime) || col.Type == typeof(DateTime?))
                            {
                                if (StiOptions.Dictionary.UseNullableDateTime)
                                    col.Type = typeof(DateTime?);
                            }
                            else if ((col.Type == typeof(TimeSpan) ||
                                col.Type == typeof(TimeSpan?)) &&
                                StiOptions.Dictionary.UseNullableTimeSpan)
                                col.Type = typeof(TimeSpan?);

                            find = true;
                            break;
                        }
                    }
                    if (!find)
                    {
                        // A new column is converted only from the non-nullable DateTime or
                        // TimeSpan, and the same StiDataColumn instance held in the node's Tag is
                        // added.
                        if (column.Type == typeof(DateTime) && StiOptions.Dictionary.UseNullableDateTime)
                            column.Type = typeof(DateTime?);
                        else if (column.Type == typeof(TimeSpan) && StiOptions.Dictionary.UseNullableTimeSpan)
                            column.Type = typeof(TimeSpan?);

                        businessObject.Columns.Add(column);
                    }
                }
            }
            // btOk has no DialogResult of its own, so setting it here is what closes the modal
            // dialog with OK.
            this.DialogResult = DialogResult.OK;
        }

        private void This_CancelClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Checking or unchecking the root sets every column node to match. Each child's own
        /// AfterCheck then finds no children and stops.
        /// </summary>
        private void TreeViewColumns_AfterCheck(object sender, TreeViewEventArgs e)
        {
            foreach (TreeNode node in e.Node.Nodes)
            {
                node.Checked = e.Node.Checked;
            }
        }
        #endregion
    }
}
