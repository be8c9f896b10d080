/*
 * Aligns the designer's current page to the grid as one undoable step: it saves an undo snapshot,
 * aligns the page, redraws, and notifies selection listeners. Any exception is shown to the user
 * instead of being passed on.
 */
using System;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Design
{
    public static partial class StiActions
    {
        public partial class Layout
        {
            public static void InvokeAlignToGrid(StiDesignerControl designer)
            {
                try
                {
                    // The snapshot is taken before AlignToGrid, so undo returns components to
                    // where they were before the move.
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "AlignToGrid"), true);
                    designer.Report.GetCurrentPage().AlignToGrid();
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }
        }
    }
}
