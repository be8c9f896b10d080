using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Wpf.Designer
{
    /// <summary>
    /// Report is settable, so callers cannot assume it stays the same between calls.
    /// </summary>
    public interface IStiWpfDesignerControl : Stimulsoft.Report.Design.IStiDesignerBase
    {
        StiReport Report { get; set; }

        StiPage GetCurrentPageViewPage();
        void UndoRedoSave(string name);
        /// <summary>
        /// The onlyCurrentPage flag selects whether the saved undo step covers only the current
        /// page.
        /// </summary>
        void UndoRedoSave(string name, bool onlyCurrentPage);
        bool IsTabPageSelected();
        void ActivateSelectTool();
        StiBaseStyle GetCurrentStyle();
        void DragDropStopAnimation();
    }
}
