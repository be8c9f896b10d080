using System;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Intellisense
{
    /// <summary>
    /// Application-level message filter that hides the completion window when
    /// a mouse button is pressed while the cursor is outside of its bounds.
    /// </summary>
    internal sealed class StiCompletionDismissFilter : IMessageFilter
    {
        private const int WM_LBUTTONDOWN = 0x0201;
        private const int WM_RBUTTONDOWN = 0x0204;
        private const int WM_MBUTTONDOWN = 0x0207;
        private const int WM_NCLBUTTONDOWN = 0xA1;
        private const int WM_NCRBUTTONDOWN = 0xA4;
        private const int WM_NCMBUTTONDOWN = 0xA7;

        private readonly StiSyntaxCodeTextBox owner;

        public StiCompletionDismissFilter(StiSyntaxCodeTextBox owner)
        {
            this.owner = owner;
        }

        #region IMessageFilter
        public bool PreFilterMessage(ref Message m)
        {
            // Nonclient presses cover title-bar/scrollbar clicks whose client-area analog
            // is never generated, so the popup must be dismissed for them as well.
            switch (m.Msg)
            {
                case 0xA1: // WM_NCLBUTTONDOWN
                case 0xA4: // WM_NCRBUTTONDOWN
                case 0xA7: // WM_NCMBUTTONDOWN
                case 0x0201: // WM_LBUTTONDOWN
                case 0x0204: // WM_RBUTTONDOWN
                case 0x0207: // WM_MBUTTONDOWN
                    DismissIfClickedOutside();
                    break;
            }

            return false;
        }
        #endregion

        private void DismissIfClickedOutside()
        {
            var window = owner?.CompletionWindow;
            if (window == null || !window.Visible)
                return;

            // Cursor.Position and Bounds are both in screen coordinates, since the completion
            // window is tested as a top-level window.
            var cursorPos = Cursor.Position;
            var windowBounds = window.Bounds;
            if (windowBounds.Contains(cursorPos))
                return;

            window.Hide();
        }
    }
}
