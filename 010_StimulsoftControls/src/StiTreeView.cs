using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// Tree view in the colours of the current theme. Owner-drawn descendants paint their nodes
    /// through OnDrawNode, which raises DrawNode.
    /// </summary>
    [ToolboxItem(false)]
    public class StiTreeView : TreeView, IStiVisualThemeControl, IStiControlTheme
    {
        #region Fields
        private const int GWL_STYLE = -16;
        private const int WS_VSCROLL = 0x00200000;
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_LBUTTONDBLCLK = 0x0203;

        [DllImport("user32.dll", EntryPoint = "GetWindowLong")]
        private static extern int GetWindowLong(IntPtr hWnd, int nIndex);
        #endregion

        #region Methods
        /// <summary>
        /// Shows the node in the bold or the regular style of the tree's font (the wizards mark the
        /// checked data sources and columns so).
        /// </summary>
        public static void SetBold(TreeView treeView, TreeNode node, bool bold)
        {
            node.NodeFont = new Font(treeView.Font, bold ? FontStyle.Bold : FontStyle.Regular);
            // The node's width is measured with the tree's font; its text is set again so the tree
            // measures it with the new one.
            node.Text = node.Text;
        }
        #endregion

        #region IStiVisualThemeControl
        public virtual void RefreshThemeColors()
        {
            ForeColor = StiUX.ItemForeground;
            BackColor = StiUX.ItemBackground;
        }
        #endregion

        #region IStiControlTheme
        private StiControlTheme? controlTheme;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiControlTheme? ControlTheme
        {
            get
            {
                return controlTheme;
            }
            set
            {
                if (controlTheme != value)
                {
                    controlTheme = value;
                    RefreshThemeColors();
                }
            }
        }

        private Color? controlAccentColor;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Color? ControlAccentColor
        {
            get
            {
                return controlAccentColor;
            }
            set
            {
                if (controlAccentColor != value)
                {
                    controlAccentColor = value;
                    RefreshThemeColors();
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// True while the window shows its vertical scroll bar.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsVerticalScrollBarVisible => IsHandleCreated && (GetWindowLong(Handle, GWL_STYLE) & WS_VSCROLL) != 0;

        /// <summary>
        /// A double click then acts as a single click, so it does not expand or collapse the node.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool DisableDoubleClick { get; set; }
        #endregion

        #region Methods
        protected override void WndProc(ref Message m)
        {
            if (DisableDoubleClick && m.Msg == WM_LBUTTONDBLCLK)
                m.Msg = WM_LBUTTONDOWN;

            base.WndProc(ref m);
        }
        #endregion

        #region Events
        public event StiDrawTreeNodeEventHandler DrawNode;

        protected virtual void OnDrawNode(StiDrawTreeNodeEventArgs e)
        {
            DrawNode?.Invoke(this, e);
        }
        #endregion

        public StiTreeView()
        {
            RefreshThemeColors();
        }
    }
}
