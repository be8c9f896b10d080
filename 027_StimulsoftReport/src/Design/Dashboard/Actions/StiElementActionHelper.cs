/*
 * Shows and hides one shared floating action form next to the selected component on a dashboard or
 * screen page in the designer. CheckStatus checks the selection, the page kind, the inplace editor
 * state and the select tool's action, then calls Show or Hide. Show reuses the form, or recreates
 * it once disposed, sizes it from its buttons and places it on screen through GetScreenLocation.
 * CheckStatus, Show and Hide share one lock, and because Monitor locks are reentrant, CheckStatus
 * can call the other two while holding it.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Inplace;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;


namespace Stimulsoft.Report.Design.Dashboard.Actions
{
    internal class StiElementActionHelper
    {
        #region Methods

        public static void CheckStatus(StiComponent comp = null, StiDesignerControl designer = null)
        {
            lock (lockObject)
            {
                var currPage = designer?.Report?.GetCurrentPage();

                // With no component given, the first selected one on the current page is used;
                // with no designer, currPage and comp stay null and Hide runs.
                if (comp == null)
                    comp = currPage?.GetSelectedComponents()?.ToList()?.FirstOrDefault();

                if (comp?.Report != null &&
                    comp.IsSelected &&
                    StiInplaceEditor.IsEditorAllowed(comp) && 
                    (currPage?.IsDashboardOrScreen == true) && 
                    !StiInplaceEditor.IsEditorActivated && 
                    (designer != null) && IsAllowedAction(designer))
                {
                    // The form appears only when the current page's OffsetRectangle is empty and
                    // the component has a non-empty client rectangle.
                    bool isPlain = comp.Report.GetCurrentPage().OffsetRectangle.IsEmpty;

                    if (isPlain && !comp.ClientRectangle.IsEmpty)
                        Show(comp, designer);
                    else
                        Hide();
                }
                else
                {
                    Hide();
                }
            }
        }

        /// <summary>
        /// Any select tool action other than None, Select or Move makes CheckStatus hide the form.
        /// </summary>
        private static bool IsAllowedAction(StiDesignerControl designer)
        {
            return designer.SelectTool.Action == StiAction.None ||
                   designer.SelectTool.Action == StiAction.Select ||
                   designer.SelectTool.Action == StiAction.Move;
        }

        public static void Show(StiComponent comp, StiDesignerControl designer)
        {
            lock (lockObject)
            {
                // A new form is made only when none exists or the old one is disposed or being
                // disposed.
                if (CurrentForm == null || CurrentForm.Disposing || CurrentForm.IsDisposed)
                    CurrentForm = new StiElementActionForm();

                CurrentComponent = comp;

                var newSize = CurrentForm.RecalculateButtons();
                CurrentForm.Size = newSize;

                CurrentForm.Location = GetScreenLocation(comp, designer, newSize);

                var form = designer?.FindForm();

                if (form != null)
                {
                    var formRect = new Rectangle(form.Location, form.Size);
                    var btnRect = new Rectangle(CurrentForm.Location, CurrentForm.Size);

                    // The location is already set here, so a form that is already visible moves
                    // even when this returns early without calling Show.
                    if (!formRect.IntersectsWith(btnRect))
                        return;
                }

                if (!CurrentForm.Visible)
                    CurrentForm.Show(form);
            }
        }
        public static void Localize()
        {
            CurrentForm?.Localize();
        }
        private static Point GetScreenLocation(StiComponent comp, StiDesignerControl designer, Size size)
        {
            var location = StiInplaceDesigner.GetScreenPosition(comp, size);
            var currentView = designer.PageView.GetCurrentPageView();

            var clientRect = currentView != null ?
                currentView.RectangleToScreen(currentView.ClientRectangle) :
                designer.RectangleToScreen(new Rectangle(0, 0, size.Width, size.Height));

            // The form is kept inside the page view. For a view with Y 100 to Bottom 600 and a
            // form height of 40, a location.Y of 580 gives 620, which is past 600, so Y becomes
            // 560.
            if (clientRect.Y > location.Y)
                location.Y = clientRect.Y;

            if (clientRect.Right < location.X)
                location.X = clientRect.Right;

            if (clientRect.Bottom < location.Y + size.Height)
                location.Y = clientRect.Bottom - size.Height;

            // The screen working area is checked last, so it wins over the view edges; only its
            // right and bottom edges are checked.
            var curScreen = Screen.FromHandle(designer.Handle);
            if (location.X + size.Width > curScreen.WorkingArea.Right)
                location = new Point(curScreen.WorkingArea.Right - size.Width, location.Y);

            if (location.Y + size.Height > curScreen.WorkingArea.Bottom)
                location = new Point(location.X, curScreen.WorkingArea.Bottom - size.Height);

            return location;
        }

        public static void Hide()
        {
            lock (lockObject)
            {
                // Hide only makes the form invisible and never disposes it, so Show can reuse it.
                if (CurrentForm == null || !CurrentForm.Visible)
                    return;

                CurrentForm.Visible = false;
            }
        }

        #endregion

        private static StiElementActionForm CurrentForm { get; set; }

        /// <summary>
        /// Every Show sets this, and Hide does not clear it.
        /// </summary>
        internal static StiComponent CurrentComponent { get; set; }

        #region Fields
        private static object lockObject = new object();
        #endregion
    }
}
