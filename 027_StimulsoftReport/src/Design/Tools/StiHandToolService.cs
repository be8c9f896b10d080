/*
 * Implements a hand tool that pans the designer's current page view while the left mouse button is
 * held. A left press sets Action to HandMove, switches the view's cursor and records the screen
 * cursor position. While Action is HandMove, each mouse move shifts the horizontal and vertical
 * scrollbars by the distance the cursor travelled since the last recorded position, then calls the
 * view's scroll handlers. Releasing the left button sets Action back to Hand. Both custom cursors
 * are loaded once from embedded resources and cached in static fields shared by every instance.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Helpers;

namespace Stimulsoft.Report.Design.Tools
{
    [StiServiceBitmapAttribute(typeof(StiHandToolService), "Stimulsoft.Report.Design.Bmp.Tools.Hand.bmp")]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.Obsolete]
    public class StiHandToolService : StiToolService
    {
        #region Fields
        /// <summary>
        /// Screen position of the cursor at the press or at the previous move; the next move's
        /// scroll delta is measured from it.
        /// </summary>
        private System.Drawing.Point lastPos;
        private static Cursor cursorHand;
        private static Cursor cursorHandMove;
        #endregion

        #region Properties
        public override string ServiceName => Loc.Get("Toolbox", "Hand");

        public StiHandAction Action { get; set; }

        public static Cursor CursorHand
        {
            get
            {
                // At any UI scale other than 1.0 the system hand cursor is returned, and the
                // custom cursor is neither loaded nor cached.
                if (StiScaleUI.Factor != 1.0) return Cursors.Hand;

                if (cursorHand == null)
                    cursorHand = StiCursorUtils.GetCursor("Stimulsoft.Report", "Stimulsoft.Report.Cursors.Hand.cur");

                return cursorHand;
            }
        }

        public static Cursor CursorHandMove
        {
            get
            {
                if (StiScaleUI.Factor != 1.0) return Cursors.Hand;

                if (cursorHandMove == null)
                    cursorHandMove = StiCursorUtils.GetCursor("Stimulsoft.Report", "Stimulsoft.Report.Cursors.HandMove.cur");

                return cursorHandMove;
            }
        }
        #endregion

        #region API
        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            base.OnMouseDown(sender, e);

            if (e.Button == MouseButtons.Left)
            {
                this.Action = StiHandAction.HandMove;
                this.Designer.CurrentPageView.View.Cursor = GetCursor();
                // Screen coordinates are used because they do not change when the view scrolls
                // beneath the pointer.
                this.lastPos = Cursor.Position;
            }
        }

        public override void OnMouseUp(object sender, MouseEventArgs e)
        {
            base.OnMouseUp(sender, e);
            if (e.Button == MouseButtons.Left)
                this.Action = StiHandAction.Hand;
        }

        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(sender, e);
            if (this.Action != StiHandAction.HandMove) return;

            StiPageViewControl pageView = this.Designer.CurrentPageView;
            #region Scroll Horizontal
            if (pageView.HScrollBar.Visible)
            {
                int scrollValue = pageView.HScrollBar.Value;
                // The value moves opposite to the drag: with lastPos.X at 500 and the cursor now
                // at 480, scrollValue grows by 20, so the content follows the pointer to the left.
                scrollValue += (lastPos.X - Cursor.Position.X);
                if (scrollValue < pageView.HScrollBar.Minimum) scrollValue = pageView.HScrollBar.Minimum;
                // Maximum minus LargeChange is the highest value a user can reach on a WinForms
                // scrollbar, so the result stays between Minimum and that limit.
                if (scrollValue > pageView.HScrollBar.Maximum - pageView.HScrollBar.LargeChange)
                    scrollValue = pageView.HScrollBar.Maximum - pageView.HScrollBar.LargeChange;
                pageView.HScrollBar.Value = scrollValue;
            }
            #endregion

            #region Scroll Vertical
            if (pageView.VScrollBar.Visible)
            {
                int scrollValue = pageView.VScrollBar.Value;
                scrollValue += (lastPos.Y - Cursor.Position.Y);
                if (scrollValue < pageView.VScrollBar.Minimum) scrollValue = pageView.VScrollBar.Minimum;
                if (scrollValue > pageView.VScrollBar.Maximum - pageView.VScrollBar.LargeChange)
                    scrollValue = pageView.VScrollBar.Maximum - pageView.VScrollBar.LargeChange;
                pageView.VScrollBar.Value = scrollValue;
            }
            #endregion

            // The position is updated only after both axes are scrolled, so the next move scrolls
            // only by the travel since this event.
            lastPos.X = Cursor.Position.X;
            lastPos.Y = Cursor.Position.Y;
            this.Designer.CurrentPageView.OnHorScroll(this, null);
            this.Designer.CurrentPageView.OnVerScroll(this, null);
        }

        public override Cursor GetCursor()
        {
            // Any action other than Hand, such as HandMove during a drag, selects the move cursor.
            if (this.Action != StiHandAction.Hand)
                return CursorHandMove;

            return CursorHand;
        }

        public override int Position => 3;

        public override Keys Shortcut => Keys.F8;
        #endregion
    }
}
