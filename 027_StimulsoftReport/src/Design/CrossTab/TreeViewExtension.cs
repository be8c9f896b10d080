using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.CrossTab
{
    public static class TreeViewExtension
    {
        /// <summary>
        /// Bar identifiers passed to the Win32 scroll functions: 0 selects the horizontal bar, 1
        /// the vertical bar.
        /// </summary>
        private const int HSCROLL = 0;
        private const int VSCROLL = 1;

        [DllImport("user32.dll", CharSet = CharSet.Auto)]
        public static extern int GetScrollPos(int hWnd, int nBar);

        [DllImport("user32.dll")]
        public static extern int SetScrollPos(System.IntPtr hWnd, int nBar, int nPos, bool bRedraw);

        // Mono has no user32, so there the scroll position cannot be read or set natively: the
        // position is the top node's index (the rows of these trees are flat) and the bars are left alone.
        private static readonly bool IsMono = System.Type.GetType("Mono.Runtime") != null;

        public static Point ScrollPosition(this TreeView treeView)
        {
            if (IsMono) return new Point(0, treeView.TopNode?.Index ?? 0);
            // The window handle is cast to int for this import, so it is truncated to 32 bits.
            return new Point(GetScrollPos((int)treeView.Handle, HSCROLL), GetScrollPos((int)treeView.Handle, VSCROLL));
        }

        /// <summary>
        /// Moves only the scroll bar thumbs with redraw on; the tree content may not follow them.
        /// </summary>
        public static void ScrollTo(this TreeView treeView, Point scrollPosition)
        {
            if (IsMono) return;
            SetScrollPos(treeView.Handle, HSCROLL, scrollPosition.X, true);
            SetScrollPos(treeView.Handle, VSCROLL, scrollPosition.Y, true);
        }
    }
}
