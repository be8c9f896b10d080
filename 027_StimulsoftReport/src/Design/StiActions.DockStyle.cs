/*
 * Applies a dock style to the current page of the designer's report and reports whether Fill or
 * None is the page's current dock style. Each Invoke method first calls UndoRedoSave with a
 * localized label and then calls SetDockStyle with one flag set. SetDockStyle turns the flags into
 * a StiDockStyle, applies it to the page, then refreshes the designer and raises
 * InvokeSelectedObjectsChanged. The States methods read the page's dock style back to drive the
 * checked state.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using System;
using Newtonsoft.Json;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;


namespace Stimulsoft.Report.Design
{
    public static partial class StiActions
    {
        public sealed partial class DockStyle
        {
            #region Methods

            /// <summary>
            /// Flags are tested in fixed priority, bottom, top, left, right, fill, and the first
            /// true one wins, so passing bottom and fill together gives Bottom. If none of those
            /// five is true, the result stays StiDockStyle.None; InvokeDockStyleNone relies on
            /// this. A null Report returns before the page is touched, and any exception goes to
            /// StiExceptionProvider.Show instead of propagating.
            /// </summary>
            public static void SetDockStyle(StiDesignerControl designer, bool fill, bool none, bool left, bool right, bool top, bool bottom)
            {
                try
                {
                    if (designer.Report == null) return;

                    var dockStyle = StiDockStyle.None;
                    if (bottom) dockStyle = StiDockStyle.Bottom;
                    else if (top) dockStyle = StiDockStyle.Top;
                    else if (left) dockStyle = StiDockStyle.Left;
                    else if (right) dockStyle = StiDockStyle.Right;
                    else if (fill) dockStyle = StiDockStyle.Fill;

                    designer.Report.GetCurrentPage().SetDockStyle(dockStyle);

                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            public static void InvokeDockStyleFill(StiDesignerControl designer)
            {
                // UndoRedoSave runs before SetDockStyle changes the page, so the recorded undo
                // step comes before the edit.
                designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "StiDockStyleFill"), true);
                SetDockStyle(designer, true, false, false, false, false, false);
            }

            public static void InvokeDockStyleNone(StiDesignerControl designer)
            {
                designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "StiDockStyleNone"), true);
                SetDockStyle(designer, false, true, false, false, false, false);
            }

            public static void InvokeDockStyleTop(StiDesignerControl designer)
            {
                designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "StiDockStyleTop"), true);
                SetDockStyle(designer, false, false, false, false, true, false);
            }

            public static void InvokeDockStyleLeft(StiDesignerControl designer)
            {
                designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "StiDockStyleLeft"), true);
                SetDockStyle(designer, false, false, true, false, false, false);
            }

            public static void InvokeDockStyleBottom(StiDesignerControl designer)
            {
                designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "StiDockStyleBottom"), true);
                SetDockStyle(designer, false, false, false, false, false, true);
            }

            public static void InvokeDockStyleRight(StiDesignerControl designer)
            {
                designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "StiDockStyleRight"), true);
                SetDockStyle(designer, false, false, false, true, false, false);
            }
            #endregion

            #region State
            public sealed partial class States
            {
                public static bool GetDockStyleFillChecked(StiDesignerControl designer)
                {
                    // With the null-conditional chain, a missing Report or page gives null. The
                    // is-check then returns false for null or for any value that is not a
                    // StiDockStyle, before the cast is made.
                    object dockStyle = designer.Report?.GetCurrentPage()?.GetDockStyle();
                    return dockStyle is StiDockStyle && (StiDockStyle)dockStyle == StiDockStyle.Fill;
                }

                public static bool GetDockStyleNoneChecked(StiDesignerControl designer)
                {
                    object dockStyle = designer.Report?.GetCurrentPage()?.GetDockStyle();
                    return dockStyle is StiDockStyle && (StiDockStyle)dockStyle == StiDockStyle.None;
                }
            }
            #endregion
        }
    }
}
