using System;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;

namespace Stimulsoft.Report.SLDesign
{
    public sealed partial class StiActions
    {
        /// <summary>
        /// The text format commands of the ribbon: each gives the selected components with a text format a new
        /// format of its kind (the engine's format services).
        /// </summary>
        public sealed class TextFormat
        {
            #region Methods
            private static void SetFormat(StiSLDesignerControl designer, StiFormatService format)
            {
                var page = designer?.Report?.GetCurrentPage();
                if (page == null) return;
                try
                {
                    designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "TextFormat"), true);
                    page.SetTextFormat(format);
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            public static void InvokeGeneralTextFormat(StiSLDesignerControl designer) => SetFormat(designer, new StiGeneralFormatService());

            public static void InvokeNumberTextFormat(StiSLDesignerControl designer) => SetFormat(designer, new StiNumberFormatService());

            public static void InvokeCurrencyTextFormat(StiSLDesignerControl designer) => SetFormat(designer, new StiCurrencyFormatService());

            public static void InvokeDateTextFormat(StiSLDesignerControl designer) => SetFormat(designer, new StiDateFormatService());

            public static void InvokeTimeTextFormat(StiSLDesignerControl designer) => SetFormat(designer, new StiTimeFormatService());

            public static void InvokePercentageTextFormat(StiSLDesignerControl designer) => SetFormat(designer, new StiPercentageFormatService());

            public static void InvokeBooleanTextFormat(StiSLDesignerControl designer) => SetFormat(designer, new StiBooleanFormatService());
            #endregion

            #region States
            public sealed class States
            {
                public static bool GetTextFormatEnabled(StiSLDesignerControl designer, StiFormatService textFormat)
                {
                    return designer?.Report != null && textFormat != null;
                }

                /// <summary>
                /// The name of the format of the selection (empty where it has none).
                /// </summary>
                public static string GetTextFormatString(StiSLDesignerControl designer, StiFormatService textFormat)
                {
                    return textFormat?.ServiceName ?? string.Empty;
                }
            }
            #endregion
        }
    }
}
