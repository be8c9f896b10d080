/*
 * Tree view for the style designer that follows the current visual theme and paints its own node
 * backgrounds. The constructor turns on double-buffered owner drawing of every node and applies
 * the theme colors. The color getters report the StiUX theme colors whatever was set. A press with
 * any mouse button selects the node under the cursor, and that selection is what the drag code
 * treats as the node to move.
 */
#region References
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
#endregion

namespace Stimulsoft.Report.Design.Styles
{
    [ToolboxItem(false)]
    internal class StiStylesTreeView : TreeView, IStiVisualThemeControl
    {
        public virtual void RefreshThemeColors()
        {
            BackColor = StiUX.ItemBackground;
            ForeColor = StiUX.ItemForeground;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color ForeColor
        {
            get
            {
                return StiUX.ItemForeground;
            }
            set
            {
                base.ForeColor = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            get
            {
                return StiUX.ItemBackground;
            }
            set
            {
                base.BackColor = value;
            }
        }

        #region Methods
        /// <summary>
        /// Paints selected rows with the button background and other rows with the item background,
        /// clipped to the node bounds. DrawDefault leaves the default node drawing in place, and
        /// the base call is skipped while the label is being edited.
        /// </summary>
        protected override void OnDrawNode(DrawTreeNodeEventArgs e)
        {
            e.DrawDefault = true;

            Graphics g = e.Graphics;
            g.SetClip(e.Bounds);

            if ((e.Node.IsSelected))
                StiButtonHelper.DrawButtonBackground(g, e.Bounds, StiUX.ItemBackgroundActiveSelected);
            else
                StiDrawing.FillRectangle(g, StiUX.ItemBackground, e.Bounds);

            if (!e.Node.IsEditing)
                base.OnDrawNode(e);

            g.ResetClip();
        }
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            // Runs after base.OnMouseDown, so MouseDown subscribers still see the previous
            // selection.
            var treeNode = GetNodeAt(e.X, e.Y);
            if (treeNode != null)
                SelectedNode = treeNode; 
        }
        #endregion

        #region Constructors
        public StiStylesTreeView()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            DrawMode = TreeViewDrawMode.OwnerDrawAll;            
            RefreshThemeColors();
        }
        #endregion
    }
}
