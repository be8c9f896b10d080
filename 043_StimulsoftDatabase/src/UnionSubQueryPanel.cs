/*
 * A panel that fills its parent with a horizontal split: the diagram pane fills the top part and
 * the bottom part keeps a fixed height. Its layout keeps that bottom height in step with the
 * CriteriaListHeight stored on the builder, saving it after a mouse drag and reapplying it
 * otherwise.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Database
{
    [System.ComponentModel.ToolboxItem(false)]
	internal class UnionSubQueryPanel : Panel
	{
		internal SplitContainer fSplitter;
		
		private bool splitterDraggedByMouse = false;

		public UnionSubQueryPanel(UnionSubQuery usq, QueryBuilder qb) 
		{
			BorderStyle = BorderStyle.None;
			Text = "";

			// attributes
			fUnionSubQuery = usq;
			fQueryBuilder = qb;
			

			fSplitter = new SplitContainer();
			fDiagramPane = new DiagramPane(this);

			fSplitter.SuspendLayout();
			fSplitter.Panel1.SuspendLayout();
			fSplitter.Panel2.SuspendLayout();


			fDiagramPane.SuspendLayout();
			SuspendLayout();

			fSplitter.TabStop = false;
			fSplitter.Dock = DockStyle.Fill;
			fSplitter.AutoSize = false;
			fSplitter.Size = new Size(1000,1000);
			fSplitter.Orientation = Orientation.Horizontal;
			// With Panel2 fixed, resizing the panel changes only the top part, so the bottom keeps
			// its height.
			fSplitter.FixedPanel = FixedPanel.Panel2;
			Controls.Add(fSplitter);

            fSplitter.Panel1.Padding = new Padding(2,2,2,0);
            fSplitter.Panel2.Padding = new Padding(2,0,2,2);
			
			// 6.0
			fSplitter.Panel1MinSize = 10;
			fSplitter.Panel2MinSize = 10;

			fDiagramPane.Dock = DockStyle.Fill;
			fDiagramPane.BorderStyle = BorderStyle.Fixed3D;		
			
			fDiagramPane.BackColor =  StiUX.Background;
			fSplitter.Panel1.Controls.Add(fDiagramPane); 

			Dock = DockStyle.Fill;

			fDiagramPane.ResumeLayout();
			fSplitter.Panel1.ResumeLayout();
			fSplitter.Panel2.ResumeLayout();
			fSplitter.ResumeLayout();
			ResumeLayout();

			fSplitter.MouseUp += this.fSplitter_MouseUp;
			fSplitter.SplitterMoved += this.fSplitter_SplitterMoved;
		}

		private void fSplitter_SplitterMoved(object sender, SplitterEventArgs e)
		{
			// Each move triggers a layout, so the stored height is updated or reapplied at once.
			PerformLayout();
		}


		private void fSplitter_MouseUp(object sender, MouseEventArgs e)
		{
			// Marks the next layout pass as one that follows a mouse drag, so that pass stores the
			// height instead of restoring it.
			splitterDraggedByMouse = true;
		}

		protected override void OnLayout(LayoutEventArgs levent)
		{
			base.OnLayout (levent);

			// 6.0. check splitter distance. if spliter has been moved using mouse, 
			// store criteria height into querybuilder's criteria height, else try to 
			// restore querybuilder's criteria height
			if (splitterDraggedByMouse) 
			{
				splitterDraggedByMouse = false;
				
				// Example: a splitter height of 400 and a distance of 280 store 120 as the
				// criteria height. A later height of 500 then restores a distance of 500 - 120 =
				// 380. Results of zero or less are ignored.
				if (fSplitter.Height - fSplitter.SplitterDistance > 0) 
				{
					fQueryBuilder.CriteriaListHeight = fSplitter.Height - fSplitter.SplitterDistance;
				}
			}
			else if (fSplitter.Height - QueryBuilder.CriteriaListHeight > 0)
			{
				fSplitter.SplitterDistance = fSplitter.Height - QueryBuilder.CriteriaListHeight;
			}
        }
		
		// 6.0
		public UnionSubQuery UnionSubQuery
		{
			get { return fUnionSubQuery; }
		}

		public QueryBuilder QueryBuilder
		{
			get {return fQueryBuilder;}
		}

		internal DiagramPane DiagramPane
		{
			get { return fDiagramPane; }
		}

		public SplitterPanel TopPanel
		{
			get { return fSplitter.Panel1; }
		}

		public SplitContainer Splitter
		{
			get { return fSplitter; }
		}

		public SplitterPanel BottomPanel
		{
			get { return fSplitter.Panel2; }
		}

		private UnionSubQuery fUnionSubQuery;
		private QueryBuilder fQueryBuilder;
		private DiagramPane fDiagramPane;
	}
}
