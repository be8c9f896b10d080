/*
 * Lets the user reorder styles in the style designer's tree by dragging with the left mouse
 * button. A left press on a style node arms a check and adds temporary mouse handlers to the tree.
 * Moving far enough starts the drag; a release, leaving or entering the tree, or moving outside it
 * disarms the check instead. StartDragDrop takes the node out of the tree and runs a blocking Move
 * drag on the designer window with drop handlers attached. It puts the node back at its old index
 * unless OnDrop handed it to the designer's ProcessDropStyleTo, and while the drag runs the
 * dragged style is published through the designer's Info.DraggingStyle.
 */
#region References
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report.Design.Styles
{
    internal sealed class StiStylesDragDropAction : IDisposable
    {
        #region Fields
        private StiStyleDesigner styleWindow;
        private StiStylesTreeView currentTreeView;
        private bool isDragDropCheckStarting;
        /// <summary>
        /// Press location in tree client coordinates; mouse movement is measured from this point.
        /// </summary>
        private Point dragDropCheckPos;
        /// <summary>
        /// Node under the cursor at the last drag update; it is cleared whenever the cursor is
        /// outside the tree.
        /// </summary>
        private TreeNode lastDropNode;
        private TreeNode dragNode;
        /// <summary>
        /// Set by OnDrop once the designer has taken the node; if it is still false after the drag,
        /// StartDragDrop restores the node.
        /// </summary>
        private bool isHandledDrop;
        #endregion Fields

        #region Properties
        private bool isDragging;
        public void Dispose()
        {
            this.styleWindow = null;
            this.currentTreeView = null;
            this.lastDropNode = null;
            this.dragNode = null; 
        }
        /// <summary>
        /// Setting true copies the style of dragNode into the designer's Info.DraggingStyle, so
        /// dragNode must already be assigned; setting false clears it.
        /// </summary>
        public bool IsDragDropActive
        {
            get
            {
                return this.isDragging;
            }
            set
            {
                this.isDragging = value;

                if (value)
                {
                    this.styleWindow.Designer.Info.DraggingStyle = this.dragNode.Tag as StiBaseStyle;
                }
                else
                {
                    this.styleWindow.Designer.Info.DraggingStyle = null;
                }
            }
        }
        #endregion Properties

        #region Methods
        /// <summary>
        /// Disarms the pending check and detaches the four temporary mouse handlers added on the
        /// press; removing a handler that was never attached does nothing, so repeated calls do no
        /// harm.
        /// </summary>
        private void DragDropCollectEvents()
        {
            this.isDragDropCheckStarting = false;
            if (this.currentTreeView == null)
                return;

            this.currentTreeView.MouseMove -= this.OnDragDropMouseMove;
            this.currentTreeView.MouseUp -= this.OnDragDropMouseUp;
            this.currentTreeView.MouseEnter -= this.OnDragDropMouseEnter;
            this.currentTreeView.MouseLeave -= this.OnDragDropMouseLeave;
        }
        /// <summary>
        /// Runs the whole drag synchronously: DoDragDrop does not return until the drop or cancel,
        /// so every step after it is cleanup.
        /// </summary>
        private void StartDragDrop()
        {
            // The tree's own OnMouseDown has already selected the pressed node, so the selection
            // is what gets dragged; a node without a style aborts.
            this.dragNode = this.currentTreeView.SelectedNode;
            
            if (this.dragNode == null || !(this.dragNode.Tag is StiBaseStyle))
            {
                this.dragNode = null;
                return;
            }

            var style = (StiBaseStyle)this.dragNode.Tag;

            this.isHandledDrop = false;
            this.IsDragDropActive = true;

            var parentNode = this.dragNode.Parent;
            // Position among siblings or root nodes, kept so a cancelled drag restores the node in
            // place; a third child gives index 2.
            int indexInParent = parentNode != null ? parentNode.Nodes.IndexOf(this.dragNode) : this.currentTreeView.Nodes.IndexOf(this.dragNode); 
            
            this.currentTreeView.SelectedNode = null;

            // Taking the node out first keeps GetNodeAt in the drag handlers from ever returning
            // the dragged node itself.
            if (parentNode != null)
                parentNode.Nodes.RemoveAt(indexInParent);
            else
                this.currentTreeView.Nodes.RemoveAt(indexInParent);
            
            this.lastDropNode = null;
            // Saved so the window's own AllowDrop value returns after the drag, since drop events
            // only fire while it is true.
            var allowDrop = this.styleWindow.AllowDrop;
            
            this.styleWindow.DragEnter += OnDragEnter;
            this.styleWindow.DragLeave += OnDragLeave;
            this.styleWindow.DragOver += OnDragOver;
            this.styleWindow.DragDrop += OnDrop;
            this.styleWindow.AllowDrop = true;
            
            this.styleWindow.DoDragDrop(style, DragDropEffects.Move);            

            // A cancelled drag, or a drop outside the tree, reinserts the node at its saved index.
            if (!this.isHandledDrop)
            {
                if (parentNode != null)
                    parentNode.Nodes.Insert(indexInParent, this.dragNode);
                else
                    this.currentTreeView.Nodes.Insert(indexInParent, this.dragNode);                
            }

            // Detached after each drag so these handlers don't fire for later drags on the window.
            this.styleWindow.DragEnter -= OnDragEnter;
            this.styleWindow.DragLeave -= OnDragLeave;
            this.styleWindow.DragOver -= OnDragOver;
            this.styleWindow.DragDrop -= OnDrop;
            this.styleWindow.AllowDrop = allowDrop;

            this.IsDragDropActive = false;
            
            // Selection was moved around by the hover highlighting, so it goes back to the dragged
            // node.
            this.currentTreeView.SelectedNode = this.dragNode;
            this.dragNode = null;

            this.lastDropNode = null;
            this.dragNode = null;
        }
        /// <summary>
        /// Shared by DragEnter and DragOver. It converts screen to tree coordinates and refuses the
        /// drop outside the tree's bounds; otherwise it highlights the hovered node through
        /// SelectedNode, clears the selection over empty space, and allows Move.
        /// </summary>
        private DragDropEffects ProcessDragOver(DragEventArgs e)
        {
            var screenPoint = new Point(e.X, e.Y);
            var clientPoint = this.currentTreeView.PointToClient(screenPoint);
            var rect = new Rectangle(0, 0, this.currentTreeView.Width, this.currentTreeView.Height);
            
            if (!rect.Contains(clientPoint))
            {
                this.lastDropNode = null;
                return DragDropEffects.None;
            }
            var nodeHover = this.currentTreeView.GetNodeAt(clientPoint);
            if (this.lastDropNode != nodeHover)
            {
                this.lastDropNode = nodeHover;
            }

            if (nodeHover == null)
            {
                if (this.currentTreeView.SelectedNode != null)
                    this.currentTreeView.SelectedNode = null;                    
            }
            else
                this.currentTreeView.SelectedNode = nodeHover;

            return DragDropEffects.Move;
        }
        #endregion Methods

        #region Enums
        internal enum DropPosition 
        { 
            Up = 0, 
            Down = 1
        }
        #endregion Enums

        #region Handlers
        /// <summary>
        /// Arms the drag check only for a left press over a style node while the designer allows
        /// moving styles; a press while a check is already armed disarms it instead.
        /// </summary>
        private void OnTreeViewLeftButtonDown(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left)
                return;

            if (this.styleWindow.AllowMoveStyles == false)
                return;
            
            if (this.isDragDropCheckStarting == false)
            {
                var node = this.currentTreeView.GetNodeAt(e.Location);

                if (node == null || !(node.Tag is StiBaseStyle))
                    return;                

                this.dragDropCheckPos = e.Location;
                this.isDragDropCheckStarting = true;
                
                this.currentTreeView.MouseMove += this.OnDragDropMouseMove;
                this.currentTreeView.MouseUp += this.OnDragDropMouseUp;
                this.currentTreeView.MouseEnter += this.OnDragDropMouseEnter;
                this.currentTreeView.MouseLeave += this.OnDragDropMouseLeave;
            }
            else
                DragDropCollectEvents();
        }
        private void OnDragDropMouseMove(object sender, MouseEventArgs e)
        {
            var client = e.Location;

            // Leaving the tree's client area cancels before any drag starts; X equal to Width
            // still counts as inside.
            if (client.X < 0 || client.Y < 0 || client.X > this.currentTreeView.Width || client.Y > this.currentTreeView.Height)
            {
                DragDropCollectEvents();
                return;
            }

            double deltaX = client.X - this.dragDropCheckPos.X;
            double deltaY = client.Y - this.dragDropCheckPos.Y;
            int deltaI = StiScaleUI.I10;

            // Either axis moving by the StiScaleUI.I10 threshold or more in any direction starts
            // the drag; a move of exactly the threshold counts.
            if (deltaX >= deltaI || deltaX <= -deltaI || deltaY >= deltaI || deltaY <= -deltaI)
            {
                // Disarm first so the temporary handlers don't fire during the blocking drag.
                DragDropCollectEvents();
                StartDragDrop();
            }
        }
        /// <summary>
        /// Release, leave or enter before the threshold is reached cancels the pending drag.
        /// </summary>
        private void OnDragDropMouseUp(object sender, MouseEventArgs e) => DragDropCollectEvents();
        private void OnDragDropMouseLeave(object sender, EventArgs e) => DragDropCollectEvents();
        private void OnDragDropMouseEnter(object sender, EventArgs e) => DragDropCollectEvents();
        private void OnDragEnter(object sender, DragEventArgs e) => e.Effect =  ProcessDragOver(e);
        /// <summary>
        /// Clears the hover highlight and the remembered node when the cursor leaves the window
        /// during a drag.
        /// </summary>
        private void OnDragLeave(object sender, EventArgs e)
        {
            if (this.currentTreeView.SelectedNode != null)
                this.currentTreeView.SelectedNode = null;
            
            this.lastDropNode = null;
        }
        private void OnDragOver(object sender, DragEventArgs e) => e.Effect =  ProcessDragOver(e);
        /// <summary>
        /// Hands the dragged node to the designer with a flag telling whether the cursor is in the
        /// target's upper half. A drop outside the tree or on an empty tree leaves isHandledDrop
        /// false, so StartDragDrop restores the node.
        /// </summary>
        private void OnDrop(object sender, DragEventArgs e)
        {
            e.Effect =  DragDropEffects.Move;

            if (this.dragNode == null)
                return;

            var screenPoint = new Point(e.X, e.Y);
            var clientPoint = this.currentTreeView.PointToClient(screenPoint);
            var rect = new Rectangle(0, 0, this.currentTreeView.Width, this.currentTreeView.Height);
            
            if (rect.Contains(clientPoint) && this.currentTreeView.Nodes.Count != 0)
            {
                var dropNode = this.currentTreeView.GetNodeAt(clientPoint);

                if (dropNode == null)
                {
                    // Over empty space below the nodes, the last root node becomes the target and
                    // the flag is false.
                    dropNode = this.currentTreeView.Nodes[this.currentTreeView.Nodes.Count - 1];
                    this.isHandledDrop = true;
                    this.styleWindow.ProcessDropStyleTo(this.dragNode, dropNode, false);
                }
                else
                {                    
                    // Upper half of the target row: Bounds.Top 40 and Height 20 give y 40 to 49,
                    // so a drop at y 45 passes true and one at y 55 passes false.
                    rect = new Rectangle(0, dropNode.Bounds.Top, this.currentTreeView.Width, dropNode.Bounds.Height / 2);
                    this.isHandledDrop = true;
                    this.styleWindow.ProcessDropStyleTo(this.dragNode, dropNode, rect.Contains(clientPoint));
                }
            }
        }
        #endregion Handlers

        #region Constructors
        /// <summary>
        /// Only MouseDown is hooked for the whole lifetime; the other handlers are attached per
        /// press or per drag.
        /// </summary>
        public StiStylesDragDropAction(StiStyleDesigner styleWindow)
        {
            this.styleWindow = styleWindow;
            this.currentTreeView = styleWindow.TreeViewStyles;
            this.currentTreeView.MouseDown += this.OnTreeViewLeftButtonDown;
        }
        #endregion Constructors
    }    
}
