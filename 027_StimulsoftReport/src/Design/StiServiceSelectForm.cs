/*
 * Dialog that shows services in a checkable tree with Ok and Cancel buttons. It localises its
 * texts and loads its window settings when built, then saves those settings when closed. Checking
 * or unchecking a node applies the same state to all of its descendants.
 */
#region Using

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

#endregion

namespace Stimulsoft.Report.Design
{
    public class StiServiceSelectForm : StiForm
    {
        #region Designer  
        private Button btOk;
        private Button btCancel;
        public StiTreeView tvServices;
        private StiGroupLine stiGroupLine1;
        private IContainer components;


        private void InitializeComponent()
        {
            this.tvServices = new StiTreeView();
            this.btCancel = new System.Windows.Forms.Button();
            this.btOk = new System.Windows.Forms.Button();
            this.stiGroupLine1 = new StiGroupLine();
            this.stiGroupLine1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tvServices
            // 
            this.tvServices.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tvServices.BackColor = System.Drawing.Color.White;
            this.tvServices.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.tvServices.CheckBoxes = true;
            this.tvServices.HideSelection = false;
            this.tvServices.Location = new System.Drawing.Point(12, 12);
            this.tvServices.Name = "tvServices";
            this.tvServices.Size = new System.Drawing.Size(298, 370);
            this.tvServices.TabIndex = 0;
            this.tvServices.BeforeCheck += new System.Windows.Forms.TreeViewCancelEventHandler(this.TreeViewServices_BeforeCheck);
            // 
            // btCancel
            // 
            this.btCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btCancel.Location = new System.Drawing.Point(235, 12);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new System.Drawing.Size(75, 23);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            // 
            // btOk
            // 
            this.btOk.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btOk.Location = new System.Drawing.Point(154, 12);
            this.btOk.Name = "btOk";
            this.btOk.Size = new System.Drawing.Size(75, 23);
            this.btOk.TabIndex = 0;
            this.btOk.Text = "Ok";
            this.btOk.UseVisualStyleBackColor = true;
            // 
            // stiGroupLine1
            // 
            this.stiGroupLine1.BackColor = System.Drawing.Color.White;
            this.stiGroupLine1.Controls.Add(this.btCancel);
            this.stiGroupLine1.Controls.Add(this.btOk);
            this.stiGroupLine1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.stiGroupLine1.Location = new System.Drawing.Point(0, 399);
            this.stiGroupLine1.Name = "stiGroupLine1";
            this.stiGroupLine1.Size = new System.Drawing.Size(322, 48);
            this.stiGroupLine1.TabIndex = 1;
            // 
            // StiServiceSelectForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.CancelButton = this.btCancel;
            this.ClientSize = new System.Drawing.Size(322, 447);
            this.Controls.Add(this.tvServices);
            this.Controls.Add(this.stiGroupLine1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiServiceSelectForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "StiServiceSelectForm";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.This_FormClosed);
            this.Load += new System.EventHandler(this.This_Load);
            this.stiGroupLine1.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        public StiServiceSelectForm()
        {
            StiFormExt.InitializeNetCoreFont(this);
            this.DoubleBuffered = true;
            this.InitializeComponent();

            // In design mode the form stops here, skipping localisation and the settings load.
            if (this.DesignMode) return;

            this.Localize();

            StiSettings.Load();
            StiFormSettings.Load(this, false, false);
            this.ShowIcon = false;
        }

        private void Localize()
        {
            this.btOk.Text = StiLocalization.Get("Buttons", "Ok");
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel");
            this.Text = StiLocalization.Get("FormTitles", "ServiceSelectForm");
        }

        /// <summary>
        /// Recursively sets every descendant of node, leaving node itself to the tree view.
        /// </summary>
        private void NodeSetCheck(TreeNode node, bool check)
        {
            foreach (TreeNode n in node.Nodes)
            {
                n.Checked = check;
                this.NodeSetCheck(n, check);
            }
        }

        private void TreeViewServices_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            // BeforeCheck fires before the node's own state changes, so the negated current value
            // is the state it is about to get.
            this.NodeSetCheck(e.Node, !e.Node.Checked);
        }

        private void This_Load(object sender, EventArgs e)
        {
            // Assumes the tree already has at least one root node when the form loads.
            this.tvServices.Nodes[0].ExpandAll();
        }

        private void This_FormClosed(object sender, FormClosedEventArgs e)
        {
            StiFormSettings.Save(this);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
