using System;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.SLDesign
{
    public sealed partial class StiActions
    {
        /// <summary>
        /// The content alignment commands of the ribbon: the horizontal alignment of the text (or of the content of
        /// components without text: images, bar codes), justify, the vertical alignment, the rotation of the text
        /// and word wrap, over the selected components that are not locked.
        /// </summary>
        public sealed class ContentAlignment
        {
            #region Methods
            private static void Run(StiSLDesignerControl designer, string undoName, Action<StiPage> action)
            {
                var page = designer?.Report?.GetCurrentPage();
                if (page == null) return;
                try
                {
                    designer.UndoRedoSave(undoName, true);
                    action(page);
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                    designer.DesignerSLMenu?.RefreshRibbonContentAlignment();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            private static void SetHorizontal(StiSLDesignerControl designer, string key, StiTextHorAlignment textAlignment, StiHorAlignment alignment)
            {
                Run(designer, StiLocalization.Get("Toolbars", key), page =>
                {
                    page.SetTextHorAlign(textAlignment);
                    page.SetHorAlign(alignment);
                });
            }

            public static void InvokeAlignLeft(StiSLDesignerControl designer) => SetHorizontal(designer, "AlignLeft", StiTextHorAlignment.Left, StiHorAlignment.Left);

            public static void InvokeAlignCenter(StiSLDesignerControl designer) => SetHorizontal(designer, "AlignCenter", StiTextHorAlignment.Center, StiHorAlignment.Center);

            public static void InvokeAlignRight(StiSLDesignerControl designer) => SetHorizontal(designer, "AlignRight", StiTextHorAlignment.Right, StiHorAlignment.Right);

            public static void InvokeAlignWidth(StiSLDesignerControl designer) =>
                Run(designer, StiLocalization.Get("Toolbars", "AlignWidth"), page => page.SetTextHorAlign(StiTextHorAlignment.Width));

            public static void InvokeAlignTop(StiSLDesignerControl designer) =>
                Run(designer, StiLocalization.Get("Toolbars", "AlignTop"), page => page.SetVertAlign(StiVertAlignment.Top));

            public static void InvokeAlignMiddle(StiSLDesignerControl designer) =>
                Run(designer, StiLocalization.Get("Toolbars", "AlignMiddle"), page => page.SetVertAlign(StiVertAlignment.Center));

            public static void InvokeAlignBottom(StiSLDesignerControl designer) =>
                Run(designer, StiLocalization.Get("Toolbars", "AlignBottom"), page => page.SetVertAlign(StiVertAlignment.Bottom));

            public static void InvokeWordWrap(StiSLDesignerControl designer, bool isChecked) =>
                Run(designer, StiLocalization.Get("PropertyMain", "WordWrap"), page => page.SetWordWrap(isChecked));

            /// <summary>
            /// Turns the text of the selected text components to the angle (in degrees, counter-clockwise).
            /// </summary>
            private static void Rotate(StiSLDesignerControl designer, float angle)
            {
                Run(designer, StiLocalization.Get("PropertyMain", "Angle"), page =>
                {
                    foreach (var comp in designer.SelectedComponentsOnPage.ToList().Where(c => !c.Locked).OfType<IStiTextOptions>())
                    {
                        var options = (StiTextOptions)(comp.TextOptions?.Clone() ?? new StiTextOptions());
                        options.Angle = angle;
                        comp.TextOptions = options;
                    }
                });
            }

            public static void InvokeRotate0(StiSLDesignerControl designer) => Rotate(designer, 0f);

            public static void InvokeRotate45(StiSLDesignerControl designer) => Rotate(designer, 45f);

            public static void InvokeRotate90(StiSLDesignerControl designer) => Rotate(designer, 90f);

            public static void InvokeRotate180(StiSLDesignerControl designer) => Rotate(designer, 180f);

            public static void InvokeRotate270(StiSLDesignerControl designer) => Rotate(designer, 270f);
            #endregion

            #region States
            public sealed class States
            {
                private static bool HasReport(StiSLDesignerControl designer) => designer?.Report != null;

                public static bool GetAlignLeftEnabled(StiSLDesignerControl designer, object textHorAlignment, object horAlignment) =>
                    HasReport(designer) && (textHorAlignment != null || horAlignment != null);

                public static bool GetAlignCenterEnabled(StiSLDesignerControl designer, object textHorAlignment, object horAlignment) =>
                    GetAlignLeftEnabled(designer, textHorAlignment, horAlignment);

                public static bool GetAlignRightEnabled(StiSLDesignerControl designer, object textHorAlignment, object horAlignment) =>
                    GetAlignLeftEnabled(designer, textHorAlignment, horAlignment);

                public static bool GetAlignWidthEnabled(StiSLDesignerControl designer, object textHorAlignment) =>
                    HasReport(designer) && textHorAlignment != null;

                public static bool GetAlignTopEnabled(StiSLDesignerControl designer, object vertAlignment) =>
                    HasReport(designer) && vertAlignment != null;

                public static bool GetAlignMiddleEnabled(StiSLDesignerControl designer, object vertAlignment) => GetAlignTopEnabled(designer, vertAlignment);

                public static bool GetAlignBottomEnabled(StiSLDesignerControl designer, object vertAlignment) => GetAlignTopEnabled(designer, vertAlignment);

                /// <summary>
                /// The text's alignment where the first selected component has text, else the content's.
                /// </summary>
                private static bool IsHorizontal(object textHorAlignment, object horAlignment, StiTextHorAlignment text, StiHorAlignment content)
                {
                    if (textHorAlignment is StiTextHorAlignment textValue) return textValue == text;
                    return horAlignment is StiHorAlignment value && value == content;
                }

                public static bool GetAlignLeftChecked(StiSLDesignerControl designer, object textHorAlignment, object horAlignment) =>
                    IsHorizontal(textHorAlignment, horAlignment, StiTextHorAlignment.Left, StiHorAlignment.Left);

                public static bool GetAlignCenterChecked(StiSLDesignerControl designer, object textHorAlignment, object horAlignment) =>
                    IsHorizontal(textHorAlignment, horAlignment, StiTextHorAlignment.Center, StiHorAlignment.Center);

                public static bool GetAlignRightChecked(StiSLDesignerControl designer, object textHorAlignment, object horAlignment) =>
                    IsHorizontal(textHorAlignment, horAlignment, StiTextHorAlignment.Right, StiHorAlignment.Right);

                public static bool GetAlignWidthChecked(StiSLDesignerControl designer, object textHorAlignment) =>
                    textHorAlignment is StiTextHorAlignment value && value == StiTextHorAlignment.Width;

                public static bool GetAlignTopChecked(StiSLDesignerControl designer, object vertAlignment) =>
                    vertAlignment is StiVertAlignment value && value == StiVertAlignment.Top;

                public static bool GetAlignMiddleChecked(StiSLDesignerControl designer, object vertAlignment) =>
                    vertAlignment is StiVertAlignment value && value == StiVertAlignment.Center;

                public static bool GetAlignBottomChecked(StiSLDesignerControl designer, object vertAlignment) =>
                    vertAlignment is StiVertAlignment value && value == StiVertAlignment.Bottom;

                public static bool GetRotateTextEnabled(StiSLDesignerControl designer) =>
                    HasReport(designer) && designer.SelectedComponentsOnPage.ToList().Any(c => c is IStiTextOptions);

                public static bool GetWordWrapEnabled(StiSLDesignerControl designer) =>
                    HasReport(designer) && designer.Report.GetCurrentPage()?.GetWordWrap() != null;

                public static bool GetWordWrapChecked(StiSLDesignerControl designer) =>
                    designer?.Report?.GetCurrentPage()?.GetWordWrap() as bool? == true;
            }
            #endregion
        }
    }
}
