/*
 * Two static commands each open a non-modal editor window for the designer. Each saves an undo
 * point before the window opens. When the window closes, each refreshes the designer, raises the
 * selection-changed notice again and resets focus. Only the conditions command catches exceptions,
 * which it shows through the exception provider.
 */
using System;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.SLDesign
{
    public sealed partial class StiActions
    {
        /// <summary>
        /// The style commands: the conditions of the selected component in the conditions window.
        /// </summary>
        public sealed class Style
        {
            #region Methods
            /// <summary>
            /// Only the first selected component's conditions are edited, even when several
            /// components are selected.
            /// </summary>
            public static void InvokeConditions(StiSLDesignerControl designer)
            {
                var selected = designer?.SelectedComponentsOnPage;
                // A null designer or an empty selection returns before any undo point is saved.
                if (selected == null || selected.Count == 0) return;
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Conditions"), true);
                    var window = new StiConditionsEditorWindow(selected[0].Conditions);
                    // The refresh waits for Closed so that it reflects whatever the window
                    // changed.
                    window.Closed += (sender, e) =>
                    {
                        designer.Refresh();
                        designer.InvokeSelectedObjectsChanged();
                        designer.ResetFocus();
                    };
                    window.Show();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// The report's styles in the style designer window; the designer is redrawn when it closes.
            /// </summary>
            public static void InvokeStyleDesigner(StiSLDesignerControl designer)
            {
                // Without a report nothing happens, not even the undo save.
                if (designer?.Report == null) return;
                designer.UndoRedoSave(StiLocalization.Get("Toolbars", "StyleDesigner"));
                var window = new StiStyleDesignerWindow(designer);
                // This matches the conditions command's close handling, so the designer redraws
                // after style edits.
                window.Closed += (sender, e) =>
                {
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                    designer.ResetFocus();
                };
                window.Show();
            }
            #endregion
        }
    }
}
