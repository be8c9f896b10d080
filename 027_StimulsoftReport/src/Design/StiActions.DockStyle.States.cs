/*
 * Computes checked and enabled flags for dock style commands from the current page of the
 * designer's report. Each Checked method compares the page's dock style with one side. Each
 * Enabled method only tests that a dock style is returned at all. A missing report, a missing page
 * or no dock style makes every method return false through the null-conditional chain.
 */
namespace Stimulsoft.Report.Design
{
    public static partial class StiActions
    {
        public sealed partial class DockStyle
        {
            public sealed partial class States
            {
                /// <summary>
                /// The type pattern fails when the chain yields null, so a missing report, page or
                /// dock style reads as unchecked. Otherwise the value must equal Left.
                /// </summary>
                public static bool GetDockStyleLeftChecked(StiDesignerControl designer)
                {
                    return designer.Report?.GetCurrentPage()?.GetDockStyle() is Stimulsoft.Report.Components.StiDockStyle style && style == Stimulsoft.Report.Components.StiDockStyle.Left;
                }

                public static bool GetDockStyleRightChecked(StiDesignerControl designer)
                {
                    return designer.Report?.GetCurrentPage()?.GetDockStyle() is Stimulsoft.Report.Components.StiDockStyle style && style == Stimulsoft.Report.Components.StiDockStyle.Right;
                }

                /// <summary>
                /// Top and Bottom follow the same pattern as Left and differ only in the enum value
                /// compared.
                /// </summary>
                public static bool GetDockStyleTopChecked(StiDesignerControl designer)
                {
                    return designer.Report?.GetCurrentPage()?.GetDockStyle() is Stimulsoft.Report.Components.StiDockStyle style && style == Stimulsoft.Report.Components.StiDockStyle.Top;
                }

                public static bool GetDockStyleBottomChecked(StiDesignerControl designer)
                {
                    return designer.Report?.GetCurrentPage()?.GetDockStyle() is Stimulsoft.Report.Components.StiDockStyle style && style == Stimulsoft.Report.Components.StiDockStyle.Bottom;
                }

                /// <summary>
                /// Enabled whenever GetDockStyle returns a value. The five Enabled methods below
                /// repeat this same test, so all six switch on and off together.
                /// </summary>
                public static bool GetDockStyleFillEnabled(StiDesignerControl designer)
                {
                    return designer.Report?.GetCurrentPage()?.GetDockStyle() != null;
                }

                public static bool GetDockStyleNoneEnabled(StiDesignerControl designer)
                {
                    return designer.Report?.GetCurrentPage()?.GetDockStyle() != null;
                }

                public static bool GetDockStyleLeftEnabled(StiDesignerControl designer)
                {
                    return designer.Report?.GetCurrentPage()?.GetDockStyle() != null;
                }

                public static bool GetDockStyleRightEnabled(StiDesignerControl designer)
                {
                    return designer.Report?.GetCurrentPage()?.GetDockStyle() != null;
                }

                public static bool GetDockStyleTopEnabled(StiDesignerControl designer)
                {
                    return designer.Report?.GetCurrentPage()?.GetDockStyle() != null;
                }

                public static bool GetDockStyleBottomEnabled(StiDesignerControl designer)
                {
                    return designer.Report?.GetCurrentPage()?.GetDockStyle() != null;
                }
            }
        }
    }
}
