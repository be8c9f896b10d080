/*
 * A tree node with a three-way check state. Changes spread down to every descendant and up through
 * the ancestors, and a parent takes the combined state of its children. The node's base Checked
 * flag is kept in step with the state, and its row is repainted on every change. StiTreeNodeZone
 * is a small read-only record of text, rectangle and either a node or an "All" or stacked flag,
 * built only through its factory methods.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Drawing.Helpers;

namespace Stimulsoft.Dashboard.Viewer.Controls.TreeView
{
    #region TreeNode

    public class StiTreeNode : TreeNode
    {
        #region Fields

        private StiCheckState state = StiCheckState.Unchecked;

        #endregion

        #region Properties

        /// <summary>
        /// The setter does nothing when the value is unchanged, which ends the recursion in the
        /// update methods. Checked is set true only for the Checked state.
        /// </summary>
        public StiCheckState State
        {
            get => state;
            set
            {
                if (state != value)
                {
                    state = value;
                    Checked = state == StiCheckState.Checked;

                    InvalidateNode(this);
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Both Checked and Indeterminate turn into Unchecked, and Unchecked turns into Checked.
        /// The change is then spread down and up.
        /// </summary>
        public void Toggle(StiCheckState state)
        {
            State = state == StiCheckState.Unchecked ? StiCheckState.Checked : StiCheckState.Unchecked;

            UpdateStates();
        }

        public void Toggle()
        {
            Toggle(State);
        }

        /// <summary>
        /// Combines the states of the parent's StiTreeNode children, this node included, with a
        /// bitwise OR. A root node or an only child returns its own state. The loop stops early
        /// once the combination equals Indeterminate, and an empty combination counts as Unchecked.
        /// </summary>
        private StiCheckState GetChildsState()
        {
            if (Parent == null || Parent.Nodes.Count == 1)
                return State;

            var result = default(StiCheckState);
            foreach (var node in Parent.Nodes.Cast<TreeNode>().Where(t => t is StiTreeNode))
            {
                if (node is StiTreeNode stiNode)
                    result |= stiNode.State;

                if (result == StiCheckState.Indeterminate)
                    break;
            }

            return result != default(StiCheckState) ? result : StiCheckState.Unchecked;
        }

        /// <summary>
        /// Invalidates the node's whole row across the control's width; it does nothing while the
        /// node is not in a tree view.
        /// </summary>
        private void InvalidateNode(TreeNode node)
        {
            if (this.TreeView == null)
                return;

            var rect = new Rectangle(0, node.Bounds.Y, this.TreeView.Width, node.Bounds.Height);
            this.TreeView.Invalidate(rect);
        }

        public void UpdateStates()
        {
            // An Indeterminate node does not push its state down, so its children keep their own
            // mix.
            if (State != StiCheckState.Indeterminate)
                UpdateChildStates();

            UpdateParentNodeState(true);
        }

        /// <summary>
        /// Recursive and depth first: every StiTreeNode descendant gets this node's state, and the
        /// others are skipped.
        /// </summary>
        private void UpdateChildStates()
        {
            foreach (var node in Nodes.Cast<TreeNode>().Where(c => c is StiTreeNode))
            {
                var stiNode = node as StiTreeNode;
                stiNode.State = State;
                stiNode.Checked = State != StiCheckState.Unchecked;
                stiNode.UpdateChildStates();
                InvalidateNode(stiNode);
            }
        }

        private void UpdateParentNodeState(bool isBegining)
        {
            var parentNode = (Parent as StiTreeNode);
            if (parentNode == null)
                return;

            // In the first call, the parent's state is worked out from this node and its siblings.
            // In higher calls, a node that just became Indeterminate makes its parent
            // Indeterminate without scanning. The climb stops at the first ancestor whose state
            // does not change.
            var stateToSet = !isBegining && State == StiCheckState.Indeterminate
                ? StiCheckState.Indeterminate
                : GetChildsState();
            if (parentNode.State != stateToSet)
            {
                parentNode.State = stateToSet;
                parentNode.Checked = stateToSet != StiCheckState.Unchecked;
                parentNode.UpdateParentNodeState(false);

                InvalidateNode(parentNode);
            }
        }
        #endregion

        #region Constructor

        public StiTreeNode()
        {
        }

        public StiTreeNode(string text) : base(text)
        {
        }

        public StiTreeNode(string text, int imageIndex, int selectedImageIndex) : base(text, imageIndex, selectedImageIndex) { }

        #endregion
    }
    #endregion

    #region TreeNodeZone
    /// <summary>
    /// Has only a private constructor, so instances come only from the factory methods, and the
    /// properties are fixed once it is built.
    /// </summary>
    internal class StiTreeNodeZone
    {
        #region Properties
        public string Text { get; private set; }

        public Rectangle Rect { get; private set; }

        public StiTreeNode Node { get; private set; }

        public bool IsAll { get; private set; }

        public bool IsStacked { get; private set; }
        #endregion

        #region Static.Methods
        /// <summary>
        /// Makes the "All" zone with the localized "All" text and no node.
        /// </summary>
        internal static StiTreeNodeZone MakeAll(Rectangle rect)
        {
            return new StiTreeNodeZone()
            {
                Text = StiLocHelper.LocAll,
                IsAll = true,
                Rect = rect,
            };
        }

        /// <summary>
        /// Makes a zone marked as stacked, with no node.
        /// </summary>
        internal static StiTreeNodeZone MakeStacked(string text, Rectangle rect)
        {
            return new StiTreeNodeZone()
            {
                Text = text,
                IsStacked = true,
                Rect = rect,
            };
        }

        /// <summary>
        /// Makes a plain zone tied to one tree node.
        /// </summary>
        internal static StiTreeNodeZone Make(string text, Rectangle rect, StiTreeNode node)
        {
            return new StiTreeNodeZone()
            {
                Text = text,
                Rect = rect,
                Node = node,
            };
        }
        #endregion

        private StiTreeNodeZone()
        {
        }
    }
    #endregion
}
