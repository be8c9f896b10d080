/*
 * Computes enabled states for the border and fill commands of the designer toolbar. Most checks
 * come in pairs. A one-argument overload reads the current page's border or brush and hands it to
 * an overload that takes the object directly, so a caller that already holds the value can skip
 * the lookup. Every overload first asks IsNotAvailable, except the second shadow overload, which
 * tests the report and the in-place editor itself. The side toggles and line style reject border
 * frames, and fill brush also depends on the first selected component.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Export;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design
{
    public static partial class StiActions
    {
        public sealed partial class Borders
        {            
            public sealed partial class States
            {
                /// <summary>
                /// Only the object's presence matters here: any non-null border object enables the
                /// command, a border frame included.
                /// </summary>
                public static bool GetBordersNoneEnabled(StiDesignerControl designer, object borderObject)
                {
                    if (IsNotAvailable(designer))
                        return false;

                    return borderObject != null;
                }

                public static bool GetBordersLeftEnabled(StiDesignerControl designer)
                {
                    if (IsNotAvailable(designer))
                        return false;

                    // The null-conditional chain yields null when no report is loaded, and the
                    // overload then returns false.
                    var borderObject = designer.Report?.GetCurrentPage().GetBorder();

                    // A border frame disables the side toggle. The overload below repeats this
                    // test, so calling it directly gives the same answer.
                    if (borderObject is Stimulsoft.App.Components.IStiBorderFrame)
                        return false;

                    return GetBordersLeftEnabled(designer, borderObject);
                }

                public static bool GetBordersLeftEnabled(StiDesignerControl designer, object borderObject)
                {
                    if (IsNotAvailable(designer))
                        return false;

                    // Enabled only for a non-null object that is not an IStiBorderFrame. Right,
                    // top and bottom follow the same rule.
                    return borderObject != null && !(borderObject is Stimulsoft.App.Components.IStiBorderFrame);
                }

                public static bool GetBordersRightEnabled(StiDesignerControl designer)
                {
                    if (IsNotAvailable(designer))
                        return false;

                    var borderObject = designer.Report?.GetCurrentPage().GetBorder();

                    if (borderObject is Stimulsoft.App.Components.IStiBorderFrame)
                        return false;

                    return GetBordersRightEnabled(designer, borderObject);
                }

                public static bool GetBordersRightEnabled(StiDesignerControl designer, object borderObject)
                {
                    if (IsNotAvailable(designer))
                        return false;

                    return borderObject != null && !(borderObject is Stimulsoft.App.Components.IStiBorderFrame);
                }

                public static bool GetBordersTopEnabled(StiDesignerControl designer)
                {
                    if (IsNotAvailable(designer))
                        return false;

                    var borderObject = designer.Report?.GetCurrentPage().GetBorder();

                    if (borderObject is Stimulsoft.App.Components.IStiBorderFrame)
                        return false;

                    return GetBordersTopEnabled(designer, borderObject);
                }

                public static bool GetBordersTopEnabled(StiDesignerControl designer, object borderObject)
                {
                    if (IsNotAvailable(designer))
                        return false;

                    return borderObject != null && !(borderObject is Stimulsoft.App.Components.IStiBorderFrame);
                }

                public static bool GetBordersBottomEnabled(StiDesignerControl designer)
                {
                    if (IsNotAvailable(designer))
                        return false;

                    var borderObject = designer.Report?.GetCurrentPage().GetBorder();

                    if (borderObject is Stimulsoft.App.Components.IStiBorderFrame)
                        return false;

                    return GetBordersBottomEnabled(designer, borderObject);
                }

                public static bool GetBordersBottomEnabled(StiDesignerControl designer, object borderObject)
                {
                    if (IsNotAvailable(designer))
                        return false;

                    return borderObject != null && !(borderObject is Stimulsoft.App.Components.IStiBorderFrame);
                }

                public static bool GetBordersShadowEnabled(StiDesignerControl designer)
                {
                    if (IsNotAvailable(designer))
                        return false;

                    // Unlike the side toggles, a border frame is not filtered out here; the
                    // overload decides by type alone.
                    var borderObject = designer.Report?.GetCurrentPage().GetBorder();

                    return GetBordersShadowEnabled(designer, borderObject);
                }

                public static bool GetBordersShadowEnabled(StiDesignerControl designer, object borderObject)
                {
                    // Skips IsNotAvailable and disables the command only on a missing report or
                    // while the in-place editor is active.
                    if (designer.Report == null || StiInplaceEditor.IsEditorActivated)
                        return false;

                    // Enabled only when the object is a StiBorder or a StiSimpleShadow; null or
                    // any other type gives false.
                    return borderObject is StiBorder || borderObject is StiSimpleShadow;
                }

                public static bool GetBordersFillBrushEnabled(StiDesignerControl designer)
                {
                    if (IsNotAvailable(designer))
                        return false;

                    var borderObject = designer.Report?.GetCurrentPage().GetBorder();

                    return GetBordersFillBrushEnabled(designer, borderObject);
                }

                public static bool GetBordersFillBrushEnabled(StiDesignerControl designer, object borderObject)
                {
                    if (IsNotAvailable(designer))
                        return false;

                    // Any non-null border object enables the fill brush command, border frames
                    // included.
                    return borderObject != null;
                }

                public static bool GetBordersColorEnabled(StiDesignerControl designer)
                {
                    if (IsNotAvailable(designer))
                        return false;

                    var borderObject = designer.Report?.GetCurrentPage().GetBorder();

                    return GetBordersColorEnabled(designer, borderObject);
                }

                public static bool GetBordersColorEnabled(StiDesignerControl designer, object borderObject)
                {
                    if (IsNotAvailable(designer))
                        return false;

                    return borderObject != null;
                }

                public static bool GetBordersStyleEnabled(StiDesignerControl designer)
                {
                    if (IsNotAvailable(designer))
                        return false;

                    var borderObject = designer.Report?.GetCurrentPage().GetBorder();

                    return GetBordersStyleEnabled(designer, borderObject);
                }

                public static bool GetBordersStyleEnabled(StiDesignerControl designer, object borderObject)
                {
                    if (IsNotAvailable(designer))
                        return false;

                    // Line style is unavailable for border frames even though they are non-null.
                    if (borderObject is Stimulsoft.App.Components.IStiBorderFrame)
                        return false;

                    return borderObject != null;
                }

                public static bool GetFillBrushEnabled(StiDesignerControl designer)
                {
                    if (IsNotAvailable(designer))
                        return false;

                    // The as-cast turns any brush that is not a StiBrush into null, and a missing
                    // report also gives null; either way the command is disabled.
                    var brush = designer.Report?.GetCurrentPage().GetBrush() as StiBrush;

                    return GetFillBrushEnabled(designer, brush);
                }

                public static bool GetFillBrushEnabled(StiDesignerControl designer, StiBrush brush)
                {
                    if (IsNotAvailable(designer))
                        return false;

                    // Only the first selected component is inspected below. With nothing selected,
                    // the expression and chart checks are skipped and the result rests on the
                    // brush alone.
                    var selectedComponents = designer.SelectedComponentsOnPage;

                    #region Expressions
                    if (selectedComponents.Count > 0)
                    {
                        var selectedComponent = selectedComponents[0];

                        // A color or brush driven by an expression disables the fixed fill. Each
                        // of the three interfaces is checked against its own property name, so a
                        // component with an expression on BackColor gives false even if its brush
                        // is plain.
                        if (selectedComponent is IStiBackColor && StiAppExpressionHelper.IsExpressionSpecified(selectedComponent, "BackColor"))
                            return false;

                        if (selectedComponent is IStiBackgroundColor && StiAppExpressionHelper.IsExpressionSpecified(selectedComponent, "BackgroundColor"))
                            return false;

                        if (selectedComponent is IStiBrush && StiAppExpressionHelper.IsExpressionSpecified(selectedComponent, "Brush"))
                            return false;
                    }
                    #endregion

                    #region StiChart
                    // A chart with AllowApplyStyle set disables manual fill; with it false, the
                    // brush decides.
                    var chart = selectedComponents.Count > 0 ? selectedComponents[0] as Stimulsoft.Report.Chart.StiChart : null;
                    if (chart != null && chart.AllowApplyStyle)
                        return false;
                    #endregion

                    return brush != null;
                }
            }
        }
    }
}
