/*
 * Static helpers for reaching the designer's properties panel and its property grid. They bring
 * the panel's tab forward, set the grid's selection directly or by posting to the UI thread,
 * switch between the properties and events tabs, and place in-place editor forms beside the grid.
 * Every lookup goes through designer.GetPropertiesService().
 */
using System;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.PropertyGrid;
using System.Threading.Tasks;
using Stimulsoft.Report.Design.Inplace;

namespace Stimulsoft.Report.Design.Panels
{
    public static class StiPropertiesPanelHelper
    {
        #region Methods
        /// <summary>
        /// Returns the service even when it has no docking bar or item yet, so callers can still
        /// use its grid. Selecting the docking item brings the panel's tab forward.
        /// </summary>
        public static StiPropertiesPanelService ActivatePanel(StiDesignerControl designer)
        {
            StiPropertiesPanelService pService = designer?.GetPropertiesService();
            if (pService?.DockingBar == null || pService?.DockingItem == null) return pService;

            pService.DockingItem.Selected = true;
            return pService;
        }

        public static void ActivatePanel(StiDesignerControl designer, object selectedObject)
        {
            var pService = ActivatePanel(designer);
            // A null object leaves the grid's current selection unchanged rather than clearing it.
            if (selectedObject != null)
            {
                if (pService?.PropertyGrid != null) pService.PropertyGrid.SelectedObject = selectedObject;
            }
        }

        public static void ActivatePanel(StiDesignerControl designer, object[] selectedObjects)
        {
            var pService = ActivatePanel(designer);
            if (selectedObjects != null)
            {
                if (pService?.PropertyGrid != null) pService.PropertyGrid.SelectedObjects = selectedObjects;
            }
        }

        public static StiReportPropertyGrid GetPropertyGrid(StiDesignerControl designer)
        {
            var pService = designer?.GetPropertiesService();
            return pService?.PropertyGrid;
        }

        public static void SetPropertyGrid(StiDesignerControl designer, object value)
        {
            var propGrid = GetPropertyGrid(designer);
            if (propGrid != null)
                propGrid.SelectedObject = value;
        }

        /// <summary>
        /// The task only posts the grid update to the designer's UI thread with BeginInvoke. It
        /// completes once the update is queued, not once it has run. The designer must not be null
        /// here.
        /// </summary>
        public static Task SetPropertyGridAsync(StiDesignerControl designer, object value)
        {
            return Task.Factory.StartNew(() => 
            {
                designer.BeginInvoke(new MethodInvoker (() => 
                {
                    var propGrid = GetPropertyGrid(designer);
                    if (propGrid != null)
                        propGrid.SelectedObject = value;
                }));
            });
        }

        /// <summary>
        /// Compares the grid's left edge with the designer's horizontal center in screen
        /// coordinates. For example, with the designer at X 0 and width 1000, a grid starting at
        /// 700 counts as right-docked, since 500 &lt; 700. Returns false when there is no
        /// properties service.
        /// </summary>
        public static bool IsRightDocked(StiDesignerControl designer)
        {
            var pService = designer?.GetPropertiesService();
            if (pService == null) return false;
            var rect = designer.RectangleToScreen(designer.ClientRectangle);
            var rect2 = pService.PropertyGrid.RectangleToScreen(pService.PropertyGrid.ClientRectangle);
            return (rect.X + rect.Width / 2) < rect2.Left;
        }

        /// <summary>
        /// Uses the component's report to find the designer, then delegates to the overload below.
        /// </summary>
        public static void ShowAtGrid(StiInplaceToolForm editor, StiComponent comp, string undoRedoName = null, bool undoRedoOnlyCurrentPage = true, bool setHeight = false)
        {
            var report = comp?.Report;
            ShowAtGrid(editor, report, comp, undoRedoName, undoRedoOnlyCurrentPage, setHeight);
        }

        public static void ShowAtGrid(StiInplaceToolForm editor, StiReport report, object comp = null, string undoRedoName = null, bool undoRedoOnlyCurrentPage = true, bool setHeight = false, bool closeOtherEditors = true)
        {
            try
            {
                // Closes any open in-place editor first, unless the caller opts out, so the new
                // editor does not open alongside another.
                if (closeOtherEditors && StiInplaceDesigner.IsEditorActivated)
                {
                    StiInplaceDesigner.Close(true, null);
                }

                var designer = report?.Designer?.DesignerControl as StiDesignerControl;
                var propGrid = GetPropertyGrid(designer);

                // The undo point is saved before the editor opens, so undo returns to the state
                // before the edit.
                if (undoRedoName != null) designer.UndoRedoSave(undoRedoName, undoRedoOnlyCurrentPage);
                var rect = propGrid.RectangleToScreen(propGrid.ClientRectangle);

                // Places the editor on the side of the grid that faces the designer's center: left
                // of a right-docked grid, otherwise to its right. The top aligns with the grid,
                // and setHeight also matches the grid's height.
                editor.Left = IsRightDocked(designer) ? rect.Left - editor.Width : rect.Right;
                editor.Top = rect.Top;
                if (setHeight) editor.Height = rect.Height;
                // Owning the form keeps it above the designer. AddEditor then registers it with
                // the in-place designer for the component, which is null when comp is not a
                // StiComponent.
                designer?.AddOwnedForm(editor);
                StiInplaceDesigner.AddEditor(editor, comp as StiComponent);

                editor.Show();
            }
            catch (Exception e)
            {
                // Any failure while positioning or showing the editor is reported through the
                // exception provider instead of propagating.
                StiExceptionProvider.Show(e);
            }
        }

        /// <summary>
        /// Only a null designer is tolerated here; the properties service and its grid are assumed
        /// to exist.
        /// </summary>
        public static void SwitchToEventsTab(StiDesignerControl designer)
        {
            designer?.GetPropertiesService().PropertyGrid.SwitchToEventsTab();
        }

        public static void SwitchToPropertiesTab(StiDesignerControl designer)
        {
            designer?.GetPropertiesService().PropertyGrid.SwitchToPropertiesTab();
        }
        #endregion
    }
}
