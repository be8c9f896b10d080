/*
 * Backs six dock commands and their button states in the designer. Each public Invoke method
 * passes one StiDockStyle to a shared private Invoke. That method records an undo step, applies
 * the style through the current page, docks to the container, then refreshes the designer and
 * raises a selection change. The nested States class supplies button state: enabled when a
 * selected component is dockable and unlocked, checked when the page's dock style matches.
 */
using System;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.SLDesign
{
    public sealed partial class StiActions
    {
        /// <summary>
        /// The dock commands of the ribbon: dock the selected components that can dock to a side of their
        /// container, fill it, or undock them.
        /// </summary>
        public sealed class DockStyle
        {
            #region Methods
            /// <summary>
            /// Returns without acting when the designer, its report or the current page is null.
            /// The undo point is saved before any change, so undo goes back to the layout from
            /// before SetDockStyle.
            /// </summary>
            private static void Invoke(StiSLDesignerControl designer, StiDockStyle dockStyle)
            {
                var page = designer?.Report?.GetCurrentPage();
                if (page == null) return;
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "DockStyle"), true);
                    page.SetDockStyle(dockStyle);
                    // Docking to the container comes after the style is set, and the refresh and
                    // selection-changed notice come last, so they follow the finished steps.
                    page.DockToContainer();
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    // A failure in any step is passed to StiExceptionProvider.Show and not
                    // rethrown to the command's caller.
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// The six public commands differ only in the StiDockStyle they forward.
            /// </summary>
            public static void InvokeDockStyleNone(StiSLDesignerControl designer) => Invoke(designer, StiDockStyle.None);

            public static void InvokeDockStyleFill(StiSLDesignerControl designer) => Invoke(designer, StiDockStyle.Fill);

            public static void InvokeDockStyleLeft(StiSLDesignerControl designer) => Invoke(designer, StiDockStyle.Left);

            public static void InvokeDockStyleRight(StiSLDesignerControl designer) => Invoke(designer, StiDockStyle.Right);

            public static void InvokeDockStyleTop(StiSLDesignerControl designer) => Invoke(designer, StiDockStyle.Top);

            public static void InvokeDockStyleBottom(StiSLDesignerControl designer) => Invoke(designer, StiDockStyle.Bottom);
            #endregion

            #region States
            public sealed class States
            {
                /// <summary>
                /// The dock buttons work where a selected component can dock.
                /// </summary>
                private static bool GetEnabled(StiSLDesignerControl designer)
                {
                    // With no designer or report, every button is disabled. Otherwise one
                    // dockable, unlocked component in the selection is enough, so a mixed
                    // selection enables all six buttons.
                    if (designer?.Report == null) return false;
                    foreach (StiComponent comp in designer.SelectedComponentsOnPage)
                        if (comp.Dockable && !comp.Locked) return true;
                    return false;
                }

                private static bool GetChecked(StiSLDesignerControl designer, StiDockStyle dockStyle)
                {
                    var value = designer?.Report?.GetCurrentPage()?.GetDockStyle();
                    // The null-conditional chain gives null when the designer, report or page is
                    // missing, and the pattern match turns that into false. Example: a page
                    // reporting Left makes only GetDockStyleLeftChecked return true.
                    return value is StiDockStyle style && style == dockStyle;
                }

                public static bool GetDockStyleNoneEnabled(StiSLDesignerControl designer) => GetEnabled(designer);

                public static bool GetDockStyleFillEnabled(StiSLDesignerControl designer) => GetEnabled(designer);

                public static bool GetDockStyleLeftEnabled(StiSLDesignerControl designer) => GetEnabled(designer);

                public static bool GetDockStyleRightEnabled(StiSLDesignerControl designer) => GetEnabled(designer);

                public static bool GetDockStyleTopEnabled(StiSLDesignerControl designer) => GetEnabled(designer);

                public static bool GetDockStyleBottomEnabled(StiSLDesignerControl designer) => GetEnabled(designer);

                public static bool GetDockStyleNoneChecked(StiSLDesignerControl designer) => GetChecked(designer, StiDockStyle.None);

                public static bool GetDockStyleFillChecked(StiSLDesignerControl designer) => GetChecked(designer, StiDockStyle.Fill);

                public static bool GetDockStyleLeftChecked(StiSLDesignerControl designer) => GetChecked(designer, StiDockStyle.Left);

                public static bool GetDockStyleRightChecked(StiSLDesignerControl designer) => GetChecked(designer, StiDockStyle.Right);

                public static bool GetDockStyleTopChecked(StiSLDesignerControl designer) => GetChecked(designer, StiDockStyle.Top);

                public static bool GetDockStyleBottomChecked(StiSLDesignerControl designer) => GetChecked(designer, StiDockStyle.Bottom);
            }
            #endregion
        }
    }
}
