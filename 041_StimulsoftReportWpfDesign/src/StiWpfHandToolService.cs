/*
 * Lets the user pan the current page view by dragging with the left button. A left press switches
 * Action to HandMove, sets the move cursor and remembers the screen cursor position. Each mouse
 * move while in HandMove scrolls the view by the difference between the stored position and the
 * current one, then stores the current position. Releasing the left button returns Action to Hand.
 * The tool is marked obsolete and bound to F8.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ComponentModel;

using Stimulsoft.Report.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Base;

namespace Stimulsoft.Report.WpfDesign
{
    [StiServiceBitmap(typeof(StiWpfHandToolService), "Stimulsoft.Report.WpfDesign.ImagesLight.Tools.Hand.png", null, "Stimulsoft.Report.WpfDesign.ImagesDark.Tools.Hand.png", null)]
    [Obsolete]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class StiWpfHandToolService : StiWpfToolService
    {
        #region StiWpfToolService override
        public override string ServiceName
        {
            get
            {
                return StiLocalization.Get("Toolbox", "Hand");
            }
        }

        public override void OnMouseDown(object sender, MouseEventArgs e)
        {
            base.OnMouseDown(sender, e);

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.Action = StiHandAction.HandMove;
                // The cursor is set here because GetCursor depends on Action, which has just
                // changed to HandMove.
                this.Designer.PageView.GetCurrentPageView().View.Cursor = GetCursor();
                lastPos = new Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);
            }
        }

        public override void OnMouseUp(object sender, MouseEventArgs e)
        {
            base.OnMouseUp(sender, e);

            if (e.LeftButton == MouseButtonState.Released)
            {
                this.Action = StiHandAction.Hand;
            }
        }

        public override void OnMouseMove(object sender, MouseEventArgs e)
        {
            base.OnMouseMove(sender, e);
            if (this.Action == StiHandAction.HandMove)
            {
                var pageView = this.Designer.PageView.GetCurrentPageView();
                // An axis whose scrollbar is Hidden or Disabled is not scrolled.
                if (
                    pageView.ScrollViewer.HorizontalScrollBarVisibility == System.Windows.Controls.ScrollBarVisibility.Visible ||
                    pageView.ScrollViewer.HorizontalScrollBarVisibility == System.Windows.Controls.ScrollBarVisibility.Auto)
                {
                    double offsetX = pageView.ScrollViewer.HorizontalOffset;
                    // Example: the cursor moves from X 500 to 480, so the offset grows by 20 and
                    // the content shifts left with the cursor.
                    offsetX += (int)lastPos.X - System.Windows.Forms.Cursor.Position.X;
                    pageView.ScrollViewer.ScrollToHorizontalOffset(offsetX);
                }
                if (
                    pageView.ScrollViewer.VerticalScrollBarVisibility == System.Windows.Controls.ScrollBarVisibility.Visible ||
                    pageView.ScrollViewer.VerticalScrollBarVisibility == System.Windows.Controls.ScrollBarVisibility.Auto)
                {
                    double offsetY = pageView.ScrollViewer.VerticalOffset;
                    offsetY += (int)lastPos.Y - System.Windows.Forms.Cursor.Position.Y;
                    pageView.ScrollViewer.ScrollToVerticalOffset(offsetY);
                }
                // Storing the current position makes the next move scroll by the step since this
                // one, not by the total since the press.
                lastPos.X = System.Windows.Forms.Cursor.Position.X;
                lastPos.Y = System.Windows.Forms.Cursor.Position.Y;
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Screen coordinates of the cursor at the last press or move, taken from the WinForms
        /// cursor.
        /// </summary>
        private Point lastPos;
        #endregion

        #region Properties

        public StiHandAction Action { get; set; }

        /// <summary>
        /// Both cursors are loaded in the static constructor and remain null in web configuration.
        /// </summary>
        private static Cursor cursorHand;
        private static Cursor cursorHandMove;

        public override int Position
        {
            get
            {
                return 3;
            }
        }

        public override Key Shortcut
        {
            get
            {
                return Key.F8;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the open-hand cursor while idle and the grabbing cursor for any other Action,
        /// including HandMove.
        /// </summary>
        public override Cursor GetCursor()
        {
            if (this.Action == StiHandAction.Hand)
                return cursorHand;
            else
                return cursorHandMove;
        }
        #endregion

        static StiWpfHandToolService()
        {
            if (!StiConfig.IsWeb)
            {
                cursorHand = Wpf.StiCursorHelper.GetCursorFromResource("Stimulsoft.Report.WpfDesign", "Stimulsoft.Report.WpfDesign.Cursors.Hand.cur");
                cursorHandMove = Wpf.StiCursorHelper.GetCursorFromResource("Stimulsoft.Report.WpfDesign", "Stimulsoft.Report.WpfDesign.Cursors.HandMove.cur");
            }
        }
    }
}
