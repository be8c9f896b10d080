/*
 * Implements the right and bottom dock-style commands of the designer and the checked and enabled
 * states for all six dock-style buttons. Each command first records an undo step labelled with the
 * localized name of the style, then applies the style through SetDockStyle. Every state query
 * reads the dock style of the report's current page. A missing report, or a page whose dock style
 * comes back null, yields unchecked and disabled buttons.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Units;
using System.Drawing.Design;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design;

public static partial class StiActions
{
    /// <summary>
    /// The class contains information about the selected state of actions.
    /// </summary>
    public sealed partial class DockStyle
    {
        #region InvokeActions

        /// <summary>
        /// Actions: InvokeDockStyleRight
        /// </summary>
        public static void InvokeDockStyleRight(StiDesignerControl designer)
        {
            // The undo step is recorded before the style is applied, and its label is the
            // localized enum name of the style.
            designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "StiDockStyleRight"), true);
            // Only the fourth of the six flags is true here; InvokeDockStyleBottom passes its
            // single true flag in the sixth position instead.
            SetDockStyle(designer, false, false, false, true, false, false);
        }

        /// <summary>
        /// Actions: InvokeDockStyleBottom
        /// </summary>
        public static void InvokeDockStyleBottom(StiDesignerControl designer)
        {
            designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "StiDockStyleBottom"), true);
            // This follows the same pattern as the right command, with the single true flag moved
            // to the last position.
            SetDockStyle(designer, false, false, false, false, false, true);
        }
        #endregion

        #region States
        /// <summary>
        /// The class contains information about the selected state of the Dock Style Actions.
        /// </summary>
        public sealed partial class States
        {
            /// <summary>
            /// DockStyleFill
            /// </summary>
            public static bool GetDockStyleFillChecked(StiDesignerControl designer)
            {
                // Without a report there is no current page to ask, so the button is shown
                // unchecked.
                if (designer.Report == null)
                    return false;

                // GetDockStyle returns a nullable value, and a null result is treated as unchecked
                // for every style.
                var dockStyle = designer.Report?.GetCurrentPage().GetDockStyle();
                // Each sibling getter repeats this comparison against one enum value, so at most
                // one of the six buttons is checked at a time.
                return dockStyle == null ? false : dockStyle.Value == StiDockStyle.Fill;
            }

            /// <summary>
            /// GetDockStyleNoneChecked
            /// </summary>
            public static bool GetDockStyleNoneChecked(StiDesignerControl designer)
            {
                if (designer.Report == null)
                    return false;

                var dockStyle = designer.Report?.GetCurrentPage().GetDockStyle();
                // None is a real value here and is distinct from a null result. A page whose dock
                // style is None checks this button, but a page that returns null does not.
                return dockStyle == null ? false : dockStyle.Value == StiDockStyle.None;
            }

            /// <summary>
            /// GetDockStyleLeftChecked
            /// </summary>
            public static bool GetDockStyleLeftChecked(StiDesignerControl designer)
            {
                if (designer.Report == null)
                    return false;

                var dockStyle = designer.Report?.GetCurrentPage().GetDockStyle();
                return dockStyle == null ? false : dockStyle.Value == StiDockStyle.Left;
            }

            /// <summary>
            /// GetDockStyleRightChecked
            /// </summary>
            public static bool GetDockStyleRightChecked(StiDesignerControl designer)
            {
                if (designer.Report == null)
                    return false;

                var dockStyle = designer.Report?.GetCurrentPage().GetDockStyle();
                return dockStyle == null ? false : dockStyle.Value == StiDockStyle.Right;
            }

            /// <summary>
            /// GetDockStyleTopChecked
            /// </summary>
            public static bool GetDockStyleTopChecked(StiDesignerControl designer)
            {
                if (designer.Report == null)
                    return false;

                var dockStyle = designer.Report?.GetCurrentPage().GetDockStyle();
                return dockStyle == null ? false : dockStyle.Value == StiDockStyle.Top;
            }

            /// <summary>
            /// GetDockStyleBottomChecked
            /// </summary>
            public static bool GetDockStyleBottomChecked(StiDesignerControl designer)
            {
                if (designer.Report == null)
                    return false;

                var dockStyle = designer.Report?.GetCurrentPage().GetDockStyle();
                return dockStyle == null ? false : dockStyle.Value == StiDockStyle.Bottom;
            }

            /// <summary>
            /// DockStyleFill
            /// </summary>
            public static bool GetDockStyleFillEnabled(StiDesignerControl designer)
            {
                // All six Enabled getters share one rule. Every dock-style button becomes
                // available together whenever the current page returns a non-null dock style,
                // whatever its value.
                if (designer.Report == null)
                    return false;

                return designer.Report?.GetCurrentPage().GetDockStyle() != null;
            }

            /// <summary>
            /// GetDockStyleNoneEnabled
            /// </summary>
            public static bool GetDockStyleNoneEnabled(StiDesignerControl designer)
            {
                if (designer.Report == null)
                    return false;

                return designer.Report?.GetCurrentPage().GetDockStyle() != null;
            }

            /// <summary>
            /// GetDockStyleLeftEnabled
            /// </summary>
            public static bool GetDockStyleLeftEnabled(StiDesignerControl designer)
            {
                if (designer.Report == null)
                    return false;

                return designer.Report?.GetCurrentPage().GetDockStyle() != null;
            }

            /// <summary>
            /// GetDockStyleRightEnabled
            /// </summary>
            public static bool GetDockStyleRightEnabled(StiDesignerControl designer)
            {
                if (designer.Report == null)
                    return false;

                return designer.Report?.GetCurrentPage().GetDockStyle() != null;
            }

            /// <summary>
            /// GetDockStyleTopEnabled
            /// </summary>
            public static bool GetDockStyleTopEnabled(StiDesignerControl designer)
            {
                if (designer.Report == null)
                    return false;

                return designer.Report?.GetCurrentPage().GetDockStyle() != null;
            }

            /// <summary>
            /// GetDockStyleBottomEnabled
            /// </summary>
            public static bool GetDockStyleBottomEnabled(StiDesignerControl designer)
            {
                if (designer.Report == null)
                    return false;

                return designer.Report?.GetCurrentPage().GetDockStyle() != null;
            }
        }
        #endregion
    }
}
