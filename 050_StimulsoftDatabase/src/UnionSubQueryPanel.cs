/*
 * A union part's panel, split horizontally into a diagram pane on top and a bottom area whose
 * height is shared through QueryBuilder.CriteriaListHeight. A mouse-up on the splitter flags the
 * next layout as user-driven, so OnLayout saves the new bottom height; any other layout applies
 * the saved height to this splitter.
 */
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Database
{
	internal class UnionSubQueryPanel : Panel
	{
		#region Fields

		private UnionSubQuery fUnionSubQuery;
		private QueryBuilder fQueryBuilder;
		private DiagramPane fDiagramPane;
		internal SplitContainer fSplitter;
		/// <summary>
		/// Set on splitter mouse-up and cleared by the next OnLayout, so it affects exactly one
		/// layout pass.
		/// </summary>
		private bool splitterDraggedByMouse;

		#endregion

		#region Properties

		public UnionSubQuery UnionSubQuery { get { return fUnionSubQuery; } }

		public QueryBuilder QueryBuilder { get { return fQueryBuilder; } }

		internal DiagramPane DiagramPane { get { return fDiagramPane; } }

		public SplitterPanel TopPanel { get { return fSplitter.Panel1; } }

		public SplitContainer Splitter { get { return fSplitter; } }

		public SplitterPanel BottomPanel { get { return fSplitter.Panel2; } }

		#endregion

		#region Constructors

		public UnionSubQueryPanel(UnionSubQuery usq, QueryBuilder qb)
		{
			this.BorderStyle = BorderStyle.None;
			this.Text = "";

			this.fUnionSubQuery = usq;
			this.fQueryBuilder = qb;
			this.fSplitter = new SplitContainer();
			this.fDiagramPane = new DiagramPane(this);
			this.fSplitter.SuspendLayout();
			this.fSplitter.Panel1.SuspendLayout();
			this.fSplitter.Panel2.SuspendLayout();
			this.fDiagramPane.SuspendLayout();
			this.SuspendLayout();

			this.fSplitter.TabStop = false;
			this.fSplitter.Dock = DockStyle.Fill;
			this.fSplitter.AutoSize = false;
			this.fSplitter.Size = new System.Drawing.Size(1000, 1000);
			this.fSplitter.Orientation = Orientation.Horizontal;
			// Panel2 is the fixed panel, so when the splitter is resized the top diagram area
			// absorbs the change while the bottom keeps its height.
			this.fSplitter.FixedPanel = FixedPanel.Panel2;
			this.Controls.Add(this.fSplitter);

			this.fSplitter.Panel1.Padding = new Padding(2, 2, 2, 0);
			this.fSplitter.Panel2.Padding = new Padding(2, 0, 2, 2);
			this.fSplitter.Panel1MinSize = 10;
			this.fSplitter.Panel2MinSize = 10;

			this.fDiagramPane.Dock = DockStyle.Fill;
			this.fDiagramPane.BorderStyle = BorderStyle.Fixed3D;
			this.fDiagramPane.BackColor = SystemColors.Window;
			this.fSplitter.Panel1.Controls.Add(this.fDiagramPane);
			this.Dock = DockStyle.Fill;
			this.fDiagramPane.ResumeLayout();
			this.fSplitter.Panel1.ResumeLayout();
			this.fSplitter.Panel2.ResumeLayout();
			this.fSplitter.ResumeLayout();
			this.ResumeLayout();

			this.fSplitter.MouseUp += new System.Windows.Forms.MouseEventHandler(this.fSplitter_MouseUp);
			this.fSplitter.SplitterMoved += new SplitterEventHandler(this.fSplitter_SplitterMoved);
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Each splitter move triggers a layout pass, where OnLayout either records or restores the
        /// bottom height.
        /// </summary>
        private void fSplitter_SplitterMoved(object sender, SplitterEventArgs e)
		{ PerformLayout(); }

		private void fSplitter_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e) { this.splitterDraggedByMouse = true ; }
        #endregion

        #region Overrides

        /// <summary>
        /// The bottom height is the splitter height minus SplitterDistance. After a drag with
        /// height 600 and distance 450, CriteriaListHeight becomes 150; a later layout at height
        /// 800 sets the distance to 650. A result of zero or less is ignored in both directions.
        /// </summary>
        protected override void OnLayout(LayoutEventArgs levent)
        {
            base.OnLayout(levent);
            if (splitterDraggedByMouse)
            {
                splitterDraggedByMouse = false;
                if (fSplitter.Height - this.fSplitter.SplitterDistance > 0)
                {
                    fQueryBuilder.CriteriaListHeight = fSplitter.Height - this.fSplitter.SplitterDistance;
                }
            }
            else
            {
                if (fSplitter.Height - this.QueryBuilder.CriteriaListHeight > 0)
                    fSplitter.SplitterDistance = fSplitter.Height - this.QueryBuilder.CriteriaListHeight;
            }
        }
        #endregion
    }
}
