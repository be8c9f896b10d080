/*
 * Shows the data relations passed in as a checkbox tree with one top-level node per category name,
 * and lets the user tick which relations to take. Each relation's category name is looked up in
 * the categories table. Each relation node keeps its relation object in Tag. Checking or
 * unchecking a node pushes the same state down to all of its descendants through the BeforeCheck
 * handler. tvRelations and categories are public fields, so the tree and its checked nodes stay
 * reachable once the dialog closes. Window settings are loaded in the constructor and saved again
 * when the form closes.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Design.Dictionary
{
    [ToolboxItem(false)]
    public class StiDataRelationListForm : StiForm
    {
        #region StiDataRelationListForm 'constructors'

        public StiDataRelationListForm(Hashtable categories, StiDataRelationsCollection relations)
        {
            StiFormExt.InitializeNetCoreFont(this);
            this.DoubleBuffered = true;
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // In the designer this skips the image list, localization, tree building and settings
            // loading, so only the bare layout is shown.
            if (this.DesignMode)
                return;

            tvRelations.ImageList = StiDataImages.Images;

            Localize();

            this.categories = categories;

            //build tree
            foreach (StiDataRelation relation in relations)
            {
                TreeNode category = null;
                // The relation itself is the key, so the categories table must map relation
                // objects to name strings; a value that is not a string yields null.
                string catName = categories[relation] as string;
                // Linear search over top-level nodes by text, so relations with the same category
                // name share one node. For example, two relations both mapped to "Sales" give one
                // "Sales" node with two children.
                foreach (TreeNode node in tvRelations.Nodes)
                {
                    if (node.Text == catName)
                    {
                        category = node;
                        break;
                    }
                }
                if (category == null)
                {
                    category = new TreeNode(catName, 0, 0);
                    category.ImageKey = "Database";
                    category.SelectedImageKey = "Database";
                    tvRelations.Nodes.Add(category);
                }

                // The node shows the relation's NameInSource, and Tag holds the relation so a
                // checked node can be mapped back to its relation object.
                var relationNode = new TreeNode(relation.NameInSource, 1, 1);
                relationNode.ImageKey = "DataRelation";
                relationNode.SelectedImageKey = "DataRelation";
                relationNode.Tag = relation;
                category.Nodes.Add(relationNode);
            }

            // The guard is needed because Nodes[0] would throw on an empty tree; with no relations
            // the tree stays empty and nothing is selected.
            if (relations.Count > 0)
            {
                tvRelations.ExpandAll();
                tvRelations.SelectedNode = tvRelations.Nodes[0];
            }

            StiSettings.Load();
            StiFormSettings.Load(this, false, false);

            base.ShowIcon = false;
        }


        #endregion

        #region StiDataRelationListForm Methods

        private void Localize()
        {
            btOk.Text = Base.Localization.StiLocalization.Get("Buttons", "Ok");
            btCancel.Text = Base.Localization.StiLocalization.Get("Buttons", "Cancel");
            this.Text = Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "ImportRelations");
        }

        /// <summary>
        /// Walks the subtree depth-first and sets every descendant to the given state, not only the
        /// direct children.
        /// </summary>
        private void NodeSetCheck(TreeNode node, bool check)
        {
            foreach (TreeNode childNode in node.Nodes)
            {
                childNode.Checked = check;
                NodeSetCheck(childNode, check);
            }
        }

        #endregion

        #region StiDataRelationListForm Handlers

        private void This_OkClick(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal form. Cancel needs no handler because btCancel
            // carries DialogResult.Cancel itself.
            DialogResult = DialogResult.OK;
        }

        private void This_FormClosed(object sender, FormClosedEventArgs e)
        {
            StiFormSettings.Save(this);
        }

        /// <summary>
        /// BeforeCheck fires before the node's own state flips, so the new state is the inverse of
        /// e.Node.Checked. For example, clicking an unchecked category sees Checked false and sets
        /// every child to true; a leaf has no children, so nothing changes below it.
        /// </summary>
        private void TreeViewRelations_BeforeCheck(object sender, System.Windows.Forms.TreeViewCancelEventArgs e)
        {
            NodeSetCheck(e.Node, !e.Node.Checked);
        }

        #endregion

        #region StiDataRelationListForm Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion

        #region StiDataRelationListForm Fields

        /// <summary>
        /// Maps each relation object to the name of its category node; it is read only while the
        /// tree is built.
        /// </summary>
        public Hashtable categories;
        private System.ComponentModel.IContainer components = null;
        private StiButton btOk;
        private StiButton btCancel;
        public StiTreeView tvRelations;
        private StiButtonPanel stiGroupLine1;
        private StiToolButton separatorButtons;
        #endregion

        #region StiDataRelationListForm InitializeComponent

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btOk = new Stimulsoft.Controls.StiButton();
            this.btCancel = new Stimulsoft.Controls.StiButton();
            this.tvRelations = new Stimulsoft.Controls.StiTreeView();
            this.stiGroupLine1 = new Stimulsoft.Controls.StiButtonPanel();
            this.separatorButtons = new Stimulsoft.Controls.StiToolButton();
            this.stiGroupLine1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btOk
            // 
            this.btOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.btOk.Location = new System.Drawing.Point(208, 24);
            this.btOk.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(150, 52);
            this.btOk.TabIndex = 1;
            this.btOk.Text = "Ok";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new System.EventHandler(this.This_OkClick);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.btCancel.Location = new System.Drawing.Point(374, 24);
            this.btCancel.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(150, 52);
            this.btCancel.TabIndex = 2;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // tvRelations
            // 
            this.tvRelations.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tvRelations.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tvRelations.CheckBoxes = true;
            this.tvRelations.Location = new System.Drawing.Point(24, 23);
            this.tvRelations.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.tvRelations.Name = "tvRelations";
            this.tvRelations.SelectedImageIndex = 0;
            this.tvRelations.Size = new System.Drawing.Size(500, 671);
			this.tvRelations.TabIndex = 0;
            this.tvRelations.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.TreeViewRelations_BeforeCheck);
            // 
            // stiGroupLine1
            // 
            this.stiGroupLine1.Controls.Add(this.btOk);
            this.stiGroupLine1.Controls.Add(this.separatorButtons);
            this.stiGroupLine1.Controls.Add(this.btCancel);
            this.stiGroupLine1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.stiGroupLine1.Location = new System.Drawing.Point(0, 717);
            this.stiGroupLine1.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.stiGroupLine1.Name = "stiGroupLine1";
            this.stiGroupLine1.Size = new System.Drawing.Size(548, 100);
            this.stiGroupLine1.TabIndex = 3;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(358, 24);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(16, 52);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // StiDataRelationListForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(548, 817);
            this.Controls.Add(this.stiGroupLine1);
            this.Controls.Add(this.tvRelations);
            this.Margin = new System.Windows.Forms.Padding(6, 6, 6, 6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiDataRelationListForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Select relations";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.This_FormClosed);
            this.stiGroupLine1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
