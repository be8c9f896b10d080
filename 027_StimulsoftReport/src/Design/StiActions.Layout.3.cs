/*
 * Provides designer toolbar actions that align the components of the current page. Each action
 * records an undo step under a localized toolbar caption, then casts the current page to a
 * container and aligns it. It then refreshes the designer and raises the selection-changed
 * notification. Any exception is shown through the exception provider instead of propagating to
 * the caller.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using System;

namespace Stimulsoft.Report.Design
{
    public static partial class StiActions
    {
        #region StiDesignerControl Layout
        public partial class Layout
        {
            #region Methods
            public static void InvokeAlignToGrid(StiDesignerControl designer)
            {
                try
                {
                    // The undo snapshot is taken before the page is changed, so undoing returns
                    // the components to where they were before alignment.
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "AlignToGrid"), true);
                    ((StiContainer)designer.Report.GetCurrentPage()).AlignToGrid();
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            public static void InvokeAlignLeft(StiDesignerControl designer)
            {
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("Toolbars", "AlignLeft"), true);
                    ((StiContainer)designer.Report.GetCurrentPage()).AlignTo(StiAligning.Left);
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }
            #endregion
        }
        #endregion
    }
}
