/*
 * Applies a style picked in the designer's style gallery and reports whether the style, condition
 * and interaction commands are enabled or marked. The public InvokeSelectStyle does one of two
 * things. It sets a dashboard style on the current page, or it walks the selected components and
 * sets each one's style by component type, as a name, an identifier or a cloned style object.
 * Dashboard elements and UI elements go to the private overload, which turns the style into an
 * element's Style ident plus CustomStyleName. After a change the report is flagged modified and
 * the designer is refreshed and notified. The nested States class holds predicates over the loaded
 * report and the current selection.
 */
using System;
using System.Linq;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Chart.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Maps;

namespace Stimulsoft.Report.Design
{
    public static partial class StiActions
    {
        public sealed partial class Style
        {
            /// <summary>
            /// Entry point for picking a gallery style. A null style clears the style on component
            /// types that accept null. Every exit path except the no-report return refreshes the
            /// designer and raises change events, even when no component changed.
            /// </summary>
            public static void InvokeSelectStyle(StiDesignerControl designer, StiBaseStyle style)
            {
                try
                {
                    // With no report loaded the method returns at once: no undo entry, no refresh
                    // and no events.
                    if (designer.Report == null) return;

                    // On a dashboard or screen page with the inplace editor open, only the
                    // editor's editable component is restyled. Returning here skips the undo
                    // snapshot and the dashboard-style and selection handling below.
                    // InvokeStyleApplied is raised before the designer is refreshed.
                    if (StiInplaceDesigner.IsEditorActivated && StiInplaceDesigner.EditableComponent != null && designer.Report.GetCurrentPage().IsDashboardOrScreen)
                    {
                        InvokeSelectStyle(StiInplaceDesigner.EditableComponent, style);
                        StiInplaceDesigner.InvokeStyleApplied();
                        designer.Refresh();
                        designer.InvokeSelectedObjectsChanged();
                        return;
                    }

                    // The undo snapshot is skipped only while the inplace editor is active and one
                    // of its open forms is the chart editor form. In every other case the whole
                    // style change, across all selected components, becomes one undo step.
                    if (!StiInplaceDesigner.IsEditorActivated || !StiInplaceDesigner.AllForms.Any(f => f is StiChartEditorFormV2))
                    {
                        designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Style"), true);
                    }

                    #region StiDashboardStyle
                    // A dashboard style restyles the current page, not the selection, by storing
                    // its Ident. The page is checked as both a dashboard and a screen. If it is
                    // neither, nothing is set, but the report is still flagged modified below.
                    if (style is StiDashboardStyle)
                    {
                        var dashboardStyle = style as StiDashboardStyle;

                        if (dashboardStyle != null)
                        {
                            var page = designer.Report.GetCurrentPage() as IStiDashboard;
                            if (page != null)
                                page.Style = dashboardStyle.Ident;

                            var screen = designer.Report.GetCurrentPage() as IStiScreen;
                            if (screen != null)
                                screen.Style = dashboardStyle.Ident;
                        }
                    }
                    #endregion
                    else
                    {
                        // Each selected component is tested against the branches below in order,
                        // and only the first matching branch runs. For example, a component that
                        // is both IStiElement and StiChart takes the IStiElement path. A component
                        // that matches no type branch is restyled only when the style is StiStyle,
                        // StiIndicatorStyle or null; otherwise it is left as it is.
                        foreach (StiComponent comp in designer.SelectedComponentsOnPage)
                        {
                            #region IStiElement
                            if (comp is IStiElement)
                            {
                                var component = comp;
                                // When the inplace editor is open on this very component, the
                                // style goes to the editable component the editor works on rather
                                // than to the component stored in the report.
                                bool inplaceVisible = StiInplaceDesigner.IsEditorActivated && StiInplaceDesigner.OriginalComponent == component;
                                if (inplaceVisible)
                                {
                                    component = StiInplaceDesigner.EditableComponent;
                                }

                                InvokeSelectStyle(component, style);
                            }
                            #endregion

                            #region IStiElementUI
                            else if (comp is IStiElementUI)
                            {
                                // Same redirection as for IStiElement, so a UI component being
                                // edited inplace receives the style through the editor's editable
                                // component.
                                var component = comp;
                                bool inplaceVisible = StiInplaceDesigner.IsEditorActivated && StiInplaceDesigner.OriginalComponent == component;
                                if (inplaceVisible)
                                {
                                    component = StiInplaceDesigner.EditableComponent;
                                }

                                InvokeSelectStyle(component, style);
                            }
                            #endregion

                            #region StiChart
                            else if (comp is StiChart)
                            {
                                StiChart chart = (StiChart)comp;

                                // Report chart styles and custom styles are referenced by name:
                                // the name is stored on the chart and a StiCustomStyle built from
                                // that name is applied to the chart core. Built-in chart styles
                                // instead clear the custom name and apply a clone of the gallery
                                // object. Any other style type leaves the chart unchanged.
                                if (style is StiChartStyle || style is StiCustomStyle)
                                {
                                    chart.CustomStyleName = style.Name;
                                    chart.Core.ApplyStyle(new StiCustomStyle(style.Name));
                                }

                                else if (style is IStiChartStyle)
                                {
                                    chart.CustomStyleName = "";
                                    chart.Core.ApplyStyle(((ICloneable)style).Clone() as IStiChartStyle);
                                }
                            }
                            #endregion

                            #region StiMap
                            else if (comp is StiMap)
                            {
                                StiMap map = (StiMap)comp;

                                // An FX map style is stored by its StyleId and clears both
                                // name-based settings. A report map style is stored as the
                                // component style name and clears only the custom name. A null
                                // style matches neither branch and changes nothing.
                                if (style is StiMapStyleFX)
                                {
                                    map.ComponentStyle = null;
                                    map.CustomStyleName = null;
                                    map.MapStyle = ((StiMapStyleFX)style).StyleId;
                                }

                                else if (style is StiMapStyle)
                                {
                                    map.CustomStyleName = null;
                                    map.ComponentStyle = style.Name;
                                }
                            }
                            #endregion

                            #region StiMarkdown
                            else if (comp is StiMarkdown)
                            {
                                // Only markdown FX styles are applied, and the style writes itself
                                // to the component through SetStyleToComponent. Any other style,
                                // null included, leaves the markdown component as it is.
                                if (style is StiMarkdownStyleFX)
                                {
                                    style.SetStyleToComponent(comp);
                                }
                            }
                            #endregion

                            #region StiGauge
                            else if (comp is StiGauge)
                            {
                                var gauge = (StiGauge)comp;

                                // A built-in gauge style is applied as a clone (the gauge takes its
                                // colors) and clears the custom name. A StiGaugeStyle is set by name
                                // only and leaves Style untouched. A null style matches neither
                                // branch and changes nothing.
                                if (style is IStiGaugeStyle)
                                {
                                    gauge.Style = (IStiGaugeStyle)((ICloneable)style).Clone();
                                    gauge.CustomStyleName = null;
                                    gauge.ApplyStyle(gauge.Style);
                                }
                                else if (style is StiGaugeStyle)
                                {
                                    gauge.CustomStyleName = ((StiGaugeStyle)style).Name;
                                }
                            }
                            #endregion

                            #region StiCrossTab
                            else if (comp is StiCrossTab)
                            {
                                var crossTab = (StiCrossTab)comp;

                                // A null style clears the cross-tab style name. Any style that is
                                // not a StiCrossTabStyle is ignored.
                                if (style == null)
                                    crossTab.CrossTabStyle = null;

                                else if (style is StiCrossTabStyle)
                                {
                                    var crossTabStyle = (StiCrossTabStyle)style;
                                    // A cross-tab style without a name is matched by its color
                                    // against StiOptions.Designer.CrossTab.StyleColors, and the
                                    // first matching position becomes the style index. For
                                    // example, a color equal to the entry at position 2 sets
                                    // CrossTabStyleIndex to 2. If no entry matches, nothing is
                                    // set. A named style is stored by name instead.
                                    if (string.IsNullOrEmpty(crossTabStyle.Name))
                                    {
                                        var colors = StiOptions.Designer.CrossTab.StyleColors;
                                        for (int i = 0; i < colors.Length; i++)
                                        {
                                            if (colors[i] == crossTabStyle.Color)
                                            {
                                                crossTab.CrossTabStyleIndex = i;
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        crossTab.CrossTabStyle = crossTabStyle.Name;
                                    }
                                }
                            }
                            #endregion

                            #region StiTable
                            else if (comp is StiTable)
                            {
                                var table = (StiTable)comp;

                                // The table keeps either an FX style object or a component style
                                // name, and each branch clears the other one. An FX style sets a
                                // clone and an empty name, null clears both, and any other
                                // non-null style is stored by name with TableStyleFX set to null.
                                if (style is StiTableStyleFX)
                                {
                                    table.ComponentStyle = string.Empty;
                                    table.TableStyleFX = (StiTableStyleFX)((ICloneable)style).Clone();
                                }

                                else if (style == null)
                                {
                                    table.ComponentStyle = string.Empty;
                                    table.TableStyleFX = null;
                                }

                                else
                                {
                                    table.ComponentStyle = style.Name;
                                    table.TableStyleFX = null;
                                }
                            }
                            #endregion

                            #region other styles
                            else if (style is StiStyle
                                || style is StiIndicatorStyle
                                || style == null)
                            {
                                // Fallback for component types not handled above. Null clears the
                                // style with an empty string rather than null, and a report or
                                // indicator style is stored by its name.
                                if (style == null)
                                {
                                    comp.ComponentStyle = string.Empty;
                                }
                                else
                                {
                                    comp.ComponentStyle = style.Name;
                                }
                            }
                            #endregion
                        }
                    }

                    // Runs on every path that did not return early, including when the dashboard
                    // page was neither dashboard nor screen or no selected component took the
                    // style. Both selection and style listeners are notified after the redraw.
                    designer.Report.IsModified = true;
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                    designer.InvokeSelectedStylesChanged();
                }
                catch (Exception e)
                {
                    // The exception is shown to the user and the method ends. Components already
                    // restyled before the failure keep their new style, and the refresh and events
                    // above do not run.
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Sets one dashboard or UI element's style from a gallery style. Each typed branch
            /// follows the same rule. A style of the element's own kind stores its built-in ident
            /// and clears CustomStyleName. Any other style stores StiElementStyleIdent.Custom
            /// together with the style's Name. Only the first matching interface in the else-if
            /// chain applies.
            /// </summary>
            private static void InvokeSelectStyle(StiComponent component, StiBaseStyle style)
            {
                // This check stands apart from the else-if chain below, so an element matching it
                // is still tested against the later interfaces. Here a null style becomes an empty
                // name.
                if (component is IStiTextElement || component is IStiImageElement || component is IStiImageUI || component is IStiPanel)
                {
                    component.ComponentStyle = style == null ? "" : style.Name;
                }

                #region StiGaugeElement
                if (component is IStiGaugeElement)
                {
                    var element = (IStiGaugeElement)component;

                    #region StiGaugeStyleXF
                    // A StiGaugeStyleXF carries a built-in ident. Every other style is stored as a
                    // custom style referenced by its name.
                    if (style is StiGaugeStyleXF)
                    {
                        element.Style = ((StiGaugeStyleXF)style).StyleIdent;
                        element.CustomStyleName = null;
                    }
                    #endregion

                    #region other styles
                    else
                    {
                        // Custom is always paired with the style's name, while built-in idents are
                        // paired with a null name, so the two properties change together in every
                        // branch.
                        element.Style = StiElementStyleIdent.Custom;
                        element.CustomStyleName = style.Name;
                    }
                    #endregion
                }
                #endregion

                #region StiChartElement
                else if (component is IStiChartElement)
                {
                    var element = (IStiChartElement)component;

                    #region StiChartStyle
                    // Only the report-level Stimulsoft.Report.Chart.StiChartStyle is turned into
                    // an ident here. Any other style becomes a custom chart style by name.
                    if (style is Stimulsoft.Report.Chart.StiChartStyle)
                    {
                        element.Style = ((Stimulsoft.Report.Chart.StiChartStyle)style).StyleIdent;
                        element.CustomStyleName = null;
                    }
                    #endregion

                    #region other styles
                    else
                    {
                        element.Style = StiElementStyleIdent.Custom;
                        element.CustomStyleName = style.Name;
                    }
                    #endregion
                }
                #endregion

                #region StiRegionMapElement
                else if (component is IStiRegionMapElement)
                {
                    var element = (IStiRegionMapElement)component;

                    #region StiMapStyleFX
                    // An FX map style gives the region map its built-in StyleIdent. Any other
                    // style is referenced by name as a custom style.
                    if (style is StiMapStyleFX)
                    {
                        element.Style = ((StiMapStyleFX)style).StyleIdent;
                        element.CustomStyleName = null;
                    }
                    #endregion

                    #region other styles
                    else
                    {
                        element.Style = StiElementStyleIdent.Custom;
                        element.CustomStyleName = style.Name;
                    }
                    #endregion
                }
                #endregion

                #region StiControlElement
                else if (component is IStiControlElement)
                {
                    var element = (IStiControlElement)component;

                    #region StiControlElementStyle
                    // Control elements take their ident from StiControlElementStyle. The same
                    // style type is used again for UI components in the last branch.
                    if (style is StiControlElementStyle)
                    {
                        var controlStyle = (StiControlElementStyle)style;
                        element.Style = controlStyle.Ident;
                        element.CustomStyleName = null;
                    }
                    #endregion

                    #region other styles
                    else
                    {
                        element.Style = StiElementStyleIdent.Custom;
                        element.CustomStyleName = style.Name;
                    }
                    #endregion
                }
                #endregion

                #region StiIndicatorElement
                else if (component is IStiIndicatorElement)
                {
                    var element = (IStiIndicatorElement)component;

                    #region StiIndicatorElementStyle
                    // Indicator elements accept their own element style by ident. A report-level
                    // indicator style falls to the custom-by-name branch.
                    if (style is StiIndicatorElementStyle)
                    {
                        var indicatorStyle = (StiIndicatorElementStyle)style;
                        element.Style = indicatorStyle.Ident;
                        element.CustomStyleName = null;
                    }
                    #endregion

                    #region other styles
                    else
                    {
                        element.Style = StiElementStyleIdent.Custom;
                        element.CustomStyleName = style.Name;
                    }
                    #endregion
                }
                #endregion

                #region StiProgressElement
                else if (component is IStiProgressElement)
                {
                    var element = (IStiProgressElement)component;

                    #region StiProgressElementStyle
                    // Progress elements follow the same ident-or-custom-name rule with
                    // StiProgressElementStyle.
                    if (style is StiProgressElementStyle)
                    {
                        var progressStyle = (StiProgressElementStyle)style;
                        element.Style = progressStyle.Ident;
                        element.CustomStyleName = null;
                    }
                    #endregion

                    #region other styles
                    else
                    {
                        element.Style = StiElementStyleIdent.Custom;
                        element.CustomStyleName = style.Name;
                    }
                    #endregion
                }
                #endregion

                #region StiTableElement
                else if (component is IStiTableElement)
                {
                    var element = (IStiTableElement)component;

                    #region StiCustomTableElementStyle
                    // StiCustomTableElementStyle is tested first and is stored as Custom with its
                    // name, not by ident. Only a plain StiTableElementStyle sets a built-in ident.
                    if (style is StiCustomTableElementStyle)
                    {
                        element.Style = StiElementStyleIdent.Custom;
                        element.CustomStyleName = style.Name;
                    }
                    #endregion

                    #region StiTableElementStyle
                    else if (style is StiTableElementStyle)
                    {
                        var tableElementStyle = (StiTableElementStyle)style;
                        element.Style = tableElementStyle.Ident;
                        element.CustomStyleName = null;
                    }
                    #endregion

                    #region other styles
                    else
                    {
                        element.Style = StiElementStyleIdent.Custom;
                        element.CustomStyleName = style.Name;
                    }
                    #endregion
                }
                #endregion

                #region StiCardsElement
                else if (component is IStiCardsElement cardsElement)
                {
                    #region StiCardsElementStyle
                    // The cards element is bound by the pattern variable in the condition, so no
                    // separate cast is needed before setting its style.
                    if (style is StiCardsElementStyle)
                    {
                        var cardsStyle = (StiCardsElementStyle)style;
                        cardsElement.Style = cardsStyle.Ident;
                        cardsElement.CustomStyleName = null;
                    }
                    #endregion

                    #region other styles
                    else
                    {
                        cardsElement.Style = StiElementStyleIdent.Custom;
                        cardsElement.CustomStyleName = style.Name;
                    }
                    #endregion
                }
                #endregion

                #region IStiPivotTableElement
                else if (component is IStiPivotTableElement)
                {
                    var element = (IStiPivotTableElement)component;
                    #region StiPivotTableElementStyle
                    // Pivot table elements take an ident only from StiPivotElementStyle. Any other
                    // style becomes a custom style by name.
                    if (style is StiPivotElementStyle)
                    {
                        var pivotTableStyle = (StiPivotElementStyle)style;
                        element.Style = pivotTableStyle.Ident;
                        element.CustomStyleName = null;
                    }
                    #endregion

                    #region other styles
                    else
                    {
                        element.Style = StiElementStyleIdent.Custom;
                        element.CustomStyleName = style.Name;
                    }
                    #endregion
                }
                #endregion

                #region IStiTableUI
                else if (component is IStiTableUI)
                {
                    var element = (IStiTableUI)component;

                    #region StiCustomTableElementStyle
                    // Table UI components repeat the table element rule: the custom table style
                    // goes by name, and a table element style goes by ident.
                    if (style is StiCustomTableElementStyle)
                    {
                        element.Style = StiElementStyleIdent.Custom;
                        element.CustomStyleName = style.Name;
                    }
                    #endregion

                    #region StiTableElementStyle
                    else if (style is StiTableElementStyle)
                    {
                        var tableElementStyle = (StiTableElementStyle)style;
                        element.Style = tableElementStyle.Ident;
                        element.CustomStyleName = null;
                    }
                    #endregion

                    #region other styles
                    else
                    {
                        element.Style = StiElementStyleIdent.Custom;
                        element.CustomStyleName = style.Name;
                    }
                    #endregion
                }
                #endregion

                #region IStiElementUI && IStiDashboardElementStyle
                else if (component is IStiElementUI &&
                    component is IStiDashboardElementStyle)
                {
                    // Reached only by UI components that also expose dashboard element style
                    // settings and matched none of the interfaces above. Only a control element
                    // style turns into an ident here.
                    var element = (IStiDashboardElementStyle)component;

                    #region StiControlElementStyle
                    if (style is StiControlElementStyle)
                    {
                        var elementStyle = (StiControlElementStyle)style;
                        element.Style = elementStyle.Ident;
                        element.CustomStyleName = null;
                    }
                    #endregion

                    #region other styles
                    else
                    {
                        element.Style = StiElementStyleIdent.Custom;
                        element.CustomStyleName = style.Name;
                    }
                    #endregion
                }
                #endregion
            }

            /// <summary>
            /// Predicates that decide whether the style, condition and interaction commands are
            /// enabled or shown as marked. They are based on the loaded report and the current
            /// selection.
            /// </summary>
            public sealed class States
            {
                /// <summary>
                /// The style designer is available whenever a report is loaded and the designer is
                /// not in page-designer mode.
                /// </summary>
                public static bool GetStyleDesignerEnabled(StiDesignerControl designer)
                {
                    return
                        designer.Report != null &&
                        !designer.Report.IsPageDesigner;
                }

                public static bool GetCopyStyleEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null;
                }

                public static bool GetStylesEnabled(StiDesignerControl designer)
                {
                    // The predicate returns false with no report, a null selection array,
                    // page-designer mode, or a selection of a single page or the report itself. An
                    // empty selection array also gives false through the length check at the end.
                    if (designer.Report == null) return false;

                    if (designer.SelectedObjects == null ||
                        (designer.SelectedObjects.Length == 1 && (designer.SelectedObjects.FirstOrDefault() is StiPage || designer.SelectedObjects.FirstOrDefault() is StiReport)) ||
                        designer.Report.IsPageDesigner)
                        return false;

                    return designer.SelectedObjects.Length > 0;
                }

                public static bool GetConditionsEnabled(StiDesignerControl designer)
                {
                    // On a dashboard the decision rests on one component: the first selected on
                    // the page, or the current page when nothing is selected. Because && binds
                    // tighter than ||, the single-selection check applies only to the pivot table
                    // case.
                    if (designer.IsDashboardSelected)
                    {
                        var comp = designer.SelectedComponentsOnPage.ToList().FirstOrDefault() ?? designer.Report.GetCurrentPage();
                        var isConditions = comp is IStiChartElement
                                           || comp is IStiIndicatorElement
                                           || comp is IStiProgressElement
                                           || comp is IStiTableElement
                                           || comp is IStiPivotTableElement && (designer.SelectedObjects == null || designer.SelectedObjects.Length == 1 && designer.SelectedObjects.FirstOrDefault() is IStiPivotTableElement);

                        // The non-short-circuit & evaluates both sides. The result is true only
                        // with exactly one selected component of a supported type. With nothing
                        // selected the page takes part in the type test, but the count is 0, so
                        // the result is false.
                        return designer.SelectedComponentsOnPage.ToList().Count == 1 & isConditions;
                    }

                    if (designer.Report == null)
                        return false;

                    // Outside dashboards the rules match GetStylesEnabled, except that a single
                    // selected page is allowed here.
                    if (designer.SelectedObjects == null ||
                        (designer.SelectedObjects.Length == 1 && (designer.SelectedObjects.FirstOrDefault() is StiReport)) ||
                        designer.Report.IsPageDesigner)
                        return false;

                    return designer.SelectedObjects.Length > 0;
                }

                /// <summary>
                /// Marked means conditions already exist for the selection. GetConditionsEnabled
                /// runs first, so on a dashboard the component is always one of the five types
                /// checked below.
                /// </summary>
                public static bool GetConditionsMarked(StiDesignerControl designer)
                {
                    if (!GetConditionsEnabled(designer)) return false;

                    if (designer.IsDashboardSelected)
                    {
                        var comp = designer.SelectedComponentsOnPage.ToList().FirstOrDefault() ?? designer.Report.GetCurrentPage();

                        if (comp is IStiChartElement element)
                        {
                            return element.FetchChartConditions().Count > 0;
                        }

                        if (comp is IStiIndicatorElement indicator)
                        {
                            return indicator.FetchIndicatorConditions().Count > 0;
                        }

                        if (comp is IStiProgressElement progress)
                        {
                            return progress.FetchProgressConditions().Count > 0;
                        }

                        if (comp is IStiTableElement table)
                        {
                            return table.TableConditions.Count > 0;
                        }

                        if (comp is IStiPivotTableElement pivotTable)
                        {
                            return pivotTable.PivotTableConditions.Count > 0;
                        }
                    }

                    // Outside dashboards the command is marked when the selection holds components
                    // and at least one selected component has one or more conditions.
                    var components = designer.SelectedObjects?.Where(c => c is StiComponent);
                    if (components != null && components.Count() > 0)
                    {
                        return designer.SelectedObjects.Cast<StiComponent>().Any(c => c.Conditions.Count > 0);
                    }

                    return false;
                }

                /// <summary>
                /// The predicate returns false with no report, a null selection, a lone selected
                /// report or page-designer mode. A table of contents never offers interaction. On
                /// dashboards the inplace editor decides for the component, which is cast to
                /// IStiElement and becomes null for other types.
                /// </summary>
                public static bool GetInteractionEnabled(StiDesignerControl designer)
                {
                    if (designer.Report == null) return false;

                    if (designer.SelectedObjects == null ||
                        (designer.SelectedObjects.Length == 1 && designer.SelectedObjects.FirstOrDefault() is StiReport) ||
                        designer.Report.IsPageDesigner)
                        return false;

                    var comp = designer.SelectedComponentsOnPage.ToList().FirstOrDefault() ?? designer.Report.GetCurrentPage();

                    if (comp is StiTableOfContents)
                        return false;

                    if (designer.IsDashboardSelected)
                        return StiInplaceEditor.IsInteractionEditorAllowed(comp as IStiElement);

                    return designer.SelectedObjects.Length > 0;
                }

                /// <summary>
                /// The command is marked when the interaction differs from its defaults. A
                /// dashboard element without an interaction object, or a component that is null, is
                /// unmarked.
                /// </summary>
                public static bool GetInteractionMarked(StiDesignerControl designer)
                {
                    if (!GetInteractionEnabled(designer)) return false;

                    var comp = designer.SelectedComponentsOnPage.ToList().FirstOrDefault() ?? designer.Report.GetCurrentPage();

                    if (comp == null) return false;

                    if (designer.IsDashboardSelected)
                    {
                        var interaction = (comp as IStiElementInteraction)?.DashboardInteraction;
                        if (interaction == null) return false;

                        return !interaction.IsDefault;
                    }

                    // Report components use IsDefaultExt on their Interaction, while dashboard
                    // elements use IsDefault on DashboardInteraction.
                    return !comp.Interaction.IsDefaultExt;
                }
            }
        }
    }
}
