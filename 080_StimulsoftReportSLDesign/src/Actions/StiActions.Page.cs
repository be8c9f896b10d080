/*
 * Ribbon page-setup commands set margins, orientation and column count on the report's current
 * page, and the nested States class reports which of those buttons are enabled or checked. Every
 * command goes through Run, which skips a missing page or a dialog form, records an undo step
 * named after the changed property, applies the change, then redraws the designer and raises a
 * selection change. States reads the same current page and treats a form as no page.
 */
using System;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;

namespace Stimulsoft.Report.SLDesign
{
    public sealed partial class StiActions
    {
        /// <summary>
        /// The page setup commands of the ribbon on the current page: margins (normal is 0.39 inch, which is about
        /// a centimetre, in the report's units; narrow half of it, wide twice), orientation and columns.
        /// </summary>
        public sealed class Page
        {
            #region Methods
            private static void Run(StiSLDesignerControl designer, string undoName, Action<StiPage> action)
            {
                var page = designer?.Report?.GetCurrentPage();
                // Dialog forms are also pages but have no print layout, so the command does
                // nothing on them; a null designer or report ends here too.
                if (page == null || page is StiForm) return;
                try
                {
                    // The undo point is saved before the change so that undo returns to the old
                    // values; if the action throws, the undo step stays recorded anyway.
                    designer.UndoRedoSave(undoName);
                    action(page);
                    designer.Refresh();
                    // Raising the selection change after the refresh lets panels bound to the
                    // selection, such as the property grid, show the new page values.
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            private static void SetMargins(StiSLDesignerControl designer, decimal factor)
            {
                Run(designer, StiLocalization.Get("PropertyMain", "Margins"), page =>
                {
                    // The base margin is rounded to one decimal in the report unit before scaling,
                    // so presets stay round numbers. In centimetres, 0.9906 rounds to 1.0, giving
                    // narrow 0.5 and wide 2.0. Decimal rounding here rounds ties to even.
                    var value = (double)(Math.Round((decimal)designer.Report.Unit.ConvertFromHInches(39.0), 1) * factor);
                    page.Margins = new StiMargins(value, value, value, value);
                });
            }

            public static void InvokeMarginsNormal(StiSLDesignerControl designer) => SetMargins(designer, 1m);

            public static void InvokeMarginsNarrow(StiSLDesignerControl designer) => SetMargins(designer, 0.5m);

            public static void InvokeMarginsWide(StiSLDesignerControl designer) => SetMargins(designer, 2m);

            public static void InvokeOrientationPortrait(StiSLDesignerControl designer) =>
                Run(designer, StiLocalization.Get("PropertyMain", "Orientation"), page => page.Orientation = StiPageOrientation.Portrait);

            public static void InvokeOrientationLandscape(StiSLDesignerControl designer) =>
                Run(designer, StiLocalization.Get("PropertyMain", "Orientation"), page => page.Orientation = StiPageOrientation.Landscape);

            public static void InvokeColumnsOne(StiSLDesignerControl designer) =>
                Run(designer, StiLocalization.Get("PropertyMain", "Columns"), page => page.Columns = 0);

            public static void InvokeColumnsTwo(StiSLDesignerControl designer) =>
                Run(designer, StiLocalization.Get("PropertyMain", "Columns"), page => page.Columns = 2);

            public static void InvokeColumnsThree(StiSLDesignerControl designer) =>
                Run(designer, StiLocalization.Get("PropertyMain", "Columns"), page => page.Columns = 3);

            /// <summary>
            /// The ribbon group's dialog launcher: the page setup of the main menu.
            /// </summary>
            public static void InvokePageSetupDialog(StiSLDesignerControl designer) => MainMenu.InvokePageSetup(designer);
            #endregion

            #region States
            public sealed class States
            {
                private static StiPage GetPage(StiSLDesignerControl designer)
                {
                    var page = designer?.Report?.GetCurrentPage();
                    // Returning null for a form makes every state below false, so the buttons turn
                    // off and show unchecked.
                    return page is StiForm ? null : page;
                }

                public static bool GetOrientationEnabled(StiSLDesignerControl designer) => GetPage(designer) != null;

                public static bool GetPageSetupDialogEnabled(StiSLDesignerControl designer) => GetPage(designer) != null;

                public static bool GetOrientationPortraitChecked(StiSLDesignerControl designer) =>
                    GetPage(designer)?.Orientation == StiPageOrientation.Portrait;

                public static bool GetOrientationLandscapeChecked(StiSLDesignerControl designer) =>
                    GetPage(designer)?.Orientation == StiPageOrientation.Landscape;

                public static bool GetColumnsOneChecked(StiSLDesignerControl designer)
                {
                    var page = GetPage(designer);
                    // Any count below two, including 0 and 1, means a single column.
                    return page != null && page.Columns < 2;
                }

                public static bool GetColumnsTwoChecked(StiSLDesignerControl designer) => GetPage(designer)?.Columns == 2;

                public static bool GetColumnsThreeChecked(StiSLDesignerControl designer) => GetPage(designer)?.Columns == 3;
            }
            #endregion
        }
    }
}
