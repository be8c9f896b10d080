/*
 * A user control filled by a tree view that lists data relations, one flat node per relation, with
 * optional check boxes. Build clears and refills the tree on each call.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design.Dictionary
{
	[ToolboxItem(false)]
	public class StiDataRelationControl : System.Windows.Forms.UserControl
    {
        #region Fields
		private System.Windows.Forms.ImageList ilRelation;
		public Stimulsoft.Controls.StiTreeView tvRelations;
		private System.ComponentModel.IContainer components;
		#endregion

		#region Methods
		public StiDataRelationControl()
		{
			InitializeComponent();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

        public void Build(StiDataRelationsCollection relations, bool checkBoxes)
        {
            this.tvRelations.Nodes.Clear();
            foreach (StiDataRelation relation in relations)
            {
                TreeNode node = new TreeNode(relation.ToString());
                // The node keeps the relation itself in Tag, so callers can map checked or
                // selected nodes back to their relations.
                node.Tag = relation;
                tvRelations.Nodes.Add(node);
            }
            // Set after filling, and it overrides the check boxes that the designer code turns on.
            this.tvRelations.CheckBoxes = checkBoxes;
        }
		#endregion

		#region Component Designer generated code
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(StiDataRelationControl));
            tvRelations = new Stimulsoft.Controls.StiTreeView();
            ilRelation = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // tvRelations
            // 
            tvRelations.CheckBoxes = true;
            tvRelations.Dock = System.Windows.Forms.DockStyle.Fill;
            tvRelations.ImageList = ilRelation;
            tvRelations.Name = "tvRelations";
            tvRelations.ShowPlusMinus = false;
            tvRelations.ShowRootLines = false;
            tvRelations.Size = new System.Drawing.Size(288, 312);
            tvRelations.TabIndex = 6;
            // 
            // ilRelation
            // 
            this.ilRelation.ColorDepth = System.Windows.Forms.ColorDepth.Depth24Bit;
            this.ilRelation.ImageSize = new System.Drawing.Size(16, 16);
            this.ilRelation.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ilRelation.ImageStream")));
            this.ilRelation.TransparentColor = System.Drawing.Color.Magenta;
            // 
            // StiDataRelationControl
            // 
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
            tvRelations});
            this.Name = "StiDataRelationControl";
            this.Size = new System.Drawing.Size(288, 312);
            this.ResumeLayout(false);
        }
		#endregion
	}
}
