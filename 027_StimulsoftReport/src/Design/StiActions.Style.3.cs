/*
 * Applies a style chosen in the designer and reports whether style, condition and interaction
 * commands are enabled or marked. The public InvokeSelectStyle saves an undo step, then either
 * gives a dashboard style to the current dashboard or screen page, or walks the selected
 * components and sets each one's style fields by its kind. Dashboard and UI elements go to a
 * private overload that stores the style as an ident or as a custom style name. When the in-place
 * editor is working on a component, its editable copy gets the style instead of the original. The
 * States class only reads the designer's report and selection.
 */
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
using System;
using System.Linq;

namespace Stimulsoft.Report.Design
{
    public static partial class StiActions
    {
        #region Style
        public sealed partial class Style
        {
            #region Methods
            /// <summary>
            /// Returns without effect when there is no report. Any exception is caught and shown,
            /// so callers never see it, and the final refresh and notifications run only if every
            /// earlier step succeeded.
            /// </summary>
            public static void InvokeSelectStyle(StiDesignerControl designer, StiBaseStyle style)
            {
                try
                {
                    if (designer.Report == null) return;

                    // On a dashboard or screen page with the in-place editor open, only the
                    // editor's working copy is restyled and the editor is told the style was
                    // applied. This path returns early, so it skips the undo save, the modified
                    // flag and the styles-changed notification further down.
                    if (StiInplaceDesigner.IsEditorActivated && StiInplaceDesigner.EditableComponent != null && designer.Report.GetCurrentPage().IsDashboardOrScreen)
                    {
                        InvokeSelectStyle(StiInplaceDesigner.EditableComponent, style);
                        StiInplaceDesigner.InvokeStyleApplied();

                        designer.Refresh();
                        designer.InvokeSelectedObjectsChanged();
                        return;
                    }

                    // The undo step is skipped while the in-place editor has a chart editor form
                    // open. In every other case the change is recorded under the localized Style
                    // caption before anything is modified.
                    if (!StiInplaceDesigner.IsEditorActivated || !StiInplaceDesigner.AllForms.Any(f => f is StiChartEditorFormV2))
                    {
                        designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Style"), true);
                    }

                    #region Dashboard
                    // A dashboard style is applied to the page, not to components. Its ident is
                    // written to the current page if it is a dashboard and also if it is a screen,
                    // and the selection is ignored.
                    if (style is StiDashboardStyle)
                    {
                        var dashboardStyle = style as StiDashboardStyle;

                        if (dashboardStyle is StiDashboardStyle dashboardStyle2)
                        {
                            if (designer.Report.GetCurrentPage() is IStiDashboard dashboard)
                                dashboard.Style = dashboardStyle2.Ident;

                            if (designer.Report.GetCurrentPage() is App.IStiScreen screen)
                                screen.Style = dashboardStyle2.Ident;
                        }
                    }
                    #endregion

                    #region Component
                    else
                    {
                        // Each selected component is tested against the branches below in order,
                        // and the first kind that matches decides its handling. A component whose
                        // kind matches but whose expected style type does not is left unchanged.
                        foreach (Components.StiComponent component in designer.SelectedComponentsOnPage)
                        {
                            #region Dashboard Element
                            if (component is IStiElement)
                            {
                                var editableComponent = component;
                                // If the in-place editor is editing this very component, the style
                                // goes to the editor's copy, so the editor shows the new style.
                                var isEditorActivated = StiInplaceDesigner.IsEditorActivated && StiInplaceDesigner.OriginalComponent == editableComponent;
                                if (isEditorActivated)
                                    editableComponent = StiInplaceDesigner.EditableComponent;

                                InvokeSelectStyle(editableComponent, style);
                            }
                            #endregion

                            #region IStiElementUI
                            else if (component is IStiElementUI)
                            {
                                var editableComponent = component;
                                var isEditorActivated = StiInplaceDesigner.IsEditorActivated && StiInplaceDesigner.OriginalComponent == editableComponent;
                                if (isEditorActivated)
                                    editableComponent = StiInplaceDesigner.EditableComponent;

                                InvokeSelectStyle(editableComponent, style);
                            }
                            #endregion

                            #region Chart (Legacy)
                            else if (component is StiChart)
                            {
                                var chart = (StiChart)component;

                                // Chart styles and custom styles are stored by name and applied
                                // through a new custom style built from that name. Any other chart
                                // style is applied as a clone, and the custom name is cleared so
                                // the name does not override it.
                                if (style is StiChartStyle || style is StiCustomStyle)
                                {
                                    chart.CustomStyleName = style.Name;
                                    chart.Core.ApplyStyle(new StiCustomStyle(style.Name));
                                }

                                else if (style is IStiChartStyle)
                                {
                                    chart.CustomStyleName = "";
                                    chart.Core.ApplyStyle(((StiService)style).Clone() as IStiChartStyle);
                                }
                            }
                            #endregion

                            #region Map (Legacy)
                            else if (component is StiMap)
                            {
                                var map = (StiMap)component;

                                // An FX map style is referenced by its style id, with both the
                                // component style and the custom name cleared. A plain map style
                                // is referenced through the component style name instead.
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

                            #region Gauge (Legacy)
                            else if (component is StiGauge)
                            {
                                var gauge = (StiGauge)component;

                                // The interface check runs first, so a style that passes both
                                // tests takes the clone branch. The name branch only handles
                                // styles that do not implement the gauge style interface.
                                if (style is IStiGaugeStyle)
                                {
                                    gauge.Style = (IStiGaugeStyle)((StiService)style).Clone();
                                    gauge.CustomStyleName = null;
                                }
                                else if (style is StiGaugeStyle)
                                {
                                    gauge.CustomStyleName = ((StiGaugeStyle)style).Name;
                                }
                            }
                            #endregion

                            #region CrossTab
                            else if (component is StiCrossTab)
                            {
                                var crossTab = (StiCrossTab)component;

                                // A null style clears the cross-tab style name.
                                if (style == null)
                                {
                                    crossTab.CrossTabStyle = null;
                                }
                                else if (style is StiCrossTabStyle)
                                {
                                    var darkStyle = (StiCrossTabStyle)style;
                                    // A cross-tab style without a name is looked up by color in
                                    // the designer's configured palette and stored as its index.
                                    // For example, if its color equals the third palette entry,
                                    // CrossTabStyleIndex becomes 2. When no entry matches, the
                                    // current index is kept.
                                    if (string.IsNullOrEmpty(darkStyle.Name))
                                    {
                                        for (var styleIndex = 0; styleIndex < StiOptions.Designer.CrossTab.StyleColors.Length; styleIndex++)
                                        {
                                            if (StiOptions.Designer.CrossTab.StyleColors[styleIndex] == darkStyle.Color)
                                            {
                                                crossTab.CrossTabStyleIndex = styleIndex;
                                                break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        crossTab.CrossTabStyle = darkStyle.Name;
                                    }
                                }
                            }
                            #endregion

                            #region Table
                            else if (component is StiTable)
                            {
                                var table = (StiTable)component;

                                // Each branch sets one of the table's two style fields and clears
                                // the other: an FX style is stored as a clone, a null style clears
                                // both, and any other style is stored by name.
                                if (style is StiTableStyleFX)
                                {
                                    table.ComponentStyle = string.Empty;
                                    table.TableStyleFX = (StiTableStyleFX)((StiService)style).Clone();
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

                            #region StiStyle, StiIndicatorStyle, null
                            else if (style is StiStyle || style is StiIndicatorStyle || style == null)
                            {
                                if (style == null)
                                {
                                    component.ComponentStyle = string.Empty;
                                }
                                else
                                {
                                    component.ComponentStyle = style.Name;
                                }
                            }
                            #endregion
                        }
                    }
                    #endregion

                    // The modified flag, the refresh and both change notifications run once, after
                    // all selected components have been handled.
                    designer.Report.IsModified = true;
                    designer.Refresh();
                    designer.InvokeSelectedObjectsChanged();
                    designer.InvokeSelectedStylesChanged();
                }
                catch (Exception e)
                {
                    StiExceptionProvider.Show(e);
                }
            }

            /// <summary>
            /// Applies a style to one dashboard or UI element. Most element kinds follow the same
            /// rule: a style of the element's own built-in type is stored by its ident with the
            /// custom name cleared, and any other style sets the ident to Custom and stores the
            /// style's name.
            /// </summary>
            private static void InvokeSelectStyle(Components.StiComponent component, StiBaseStyle style)
            {
                // Text, image, image UI and panel elements use the component style name, which is
                // empty for a null style. This test stands apart from the chain below, so an
                // element that also implements one of the later interfaces is styled by that
                // branch as well.
                if (component is IStiTextElement || component is IStiImageElement || component is IStiImageUI || component is IStiPanel)
                {
                    component.ComponentStyle = style == null ? "" : style.Name;
                }

                #region Gauge Widget
                if (component is IStiGaugeElement)
                {
                    var gaugeElement = (IStiGaugeElement)component;

                    // Only the gauge's own XF style maps to a built-in ident. For example, a chart
                    // style given to a gauge widget becomes Custom with that style's name.
                    if (style is StiGaugeStyleXF)
                    {
                        gaugeElement.Style = ((StiGaugeStyleXF)style).StyleIdent;
                        gaugeElement.CustomStyleName = null;
                    }
                    else
                    {
                        gaugeElement.Style = StiElementStyleIdent.Custom;
                        gaugeElement.CustomStyleName = style.Name;
                    }
                }
                #endregion

                #region Chart Widget
                else if (component is IStiChartElement)
                {
                    var chartElement = (IStiChartElement)component;

                    // The chart style is named in full so it resolves to the chart namespace type,
                    // as the legacy chart branch above does.
                    if (style is Stimulsoft.Report.Chart.StiChartStyle)
                    {
                        chartElement.Style = ((Stimulsoft.Report.Chart.StiChartStyle)style).StyleIdent;
                        chartElement.CustomStyleName = null;
                    }
                    else
                    {
                        chartElement.Style = StiElementStyleIdent.Custom;
                        chartElement.CustomStyleName = style.Name;
                    }
                }
                #endregion

                #region RegionMap Widget
                else if (component is IStiRegionMapElement)
                {
                    var mapElement = (IStiRegionMapElement)component;

                    // FX map styles map to an ident, and any other style becomes a custom style
                    // name on the region map.
                    if (style is StiMapStyleFX)
                    {
                        mapElement.Style = ((StiMapStyleFX)style).StyleIdent;
                        mapElement.CustomStyleName = null;
                    }
                    else
                    {
                        mapElement.Style = StiElementStyleIdent.Custom;
                        mapElement.CustomStyleName = style.Name;
                    }
                }
                #endregion

                #region Control Widget
                else if (component is IStiControlElement)
                {
                    var controlElement = (IStiControlElement)component;

                    // Control, indicator, progress, cards and pivot elements each accept only
                    // their own element style type as a built-in ident.
                    if (style is StiControlElementStyle baseStyle)
                    {
                        controlElement.Style = baseStyle.Ident;
                        controlElement.CustomStyleName = null;
                    }
                    else
                    {
                        controlElement.Style = StiElementStyleIdent.Custom;
                        controlElement.CustomStyleName = style.Name;
                    }
                }
                #endregion

                #region Indicator Widget
                else if (component is IStiIndicatorElement)
                {
                    var indicatorElement = (IStiIndicatorElement)component;

                    if (style is StiIndicatorElementStyle baseStyle)
                    {
                        indicatorElement.Style = baseStyle.Ident;
                        indicatorElement.CustomStyleName = null;
                    }
                    else
                    {
                        indicatorElement.Style = StiElementStyleIdent.Custom;
                        indicatorElement.CustomStyleName = style.Name;
                    }
                }
                #endregion

                #region Progress Widget
                else if (component is IStiProgressElement)
                {
                    var progressElement = (IStiProgressElement)component;

                    if (style is StiProgressElementStyle baseStyle)
                    {
                        progressElement.Style = baseStyle.Ident;
                        progressElement.CustomStyleName = null;
                    }
                    else
                    {
                        progressElement.Style = StiElementStyleIdent.Custom;
                        progressElement.CustomStyleName = style.Name;
                    }
                }
                #endregion

                #region Table
                else if (component is IStiTableElement)
                {
                    var tableElement = (IStiTableElement)component;

                    // The custom table element style is tested before the built-in table element
                    // style. A style that passes both tests is therefore stored by name as Custom,
                    // not by its ident.
                    if (style is StiCustomTableElementStyle)
                    {
                        tableElement.Style = StiElementStyleIdent.Custom;
                        tableElement.CustomStyleName = style.Name;
                    }
                    else if (style is StiTableElementStyle baseStyle)
                    {
                        tableElement.Style = baseStyle.Ident;
                        tableElement.CustomStyleName = null;
                    }
                    else
                    {
                        tableElement.Style = StiElementStyleIdent.Custom;
                        tableElement.CustomStyleName = style.Name;
                    }
                }
                #endregion

                #region Cards
                else if (component is IStiCardsElement cardsElement)
                {
                    if (style is StiCardsElementStyle baseStyle)
                    {
                        cardsElement.Style = baseStyle.Ident;
                        cardsElement.CustomStyleName = null;
                    }
                    else
                    {
                        cardsElement.Style = StiElementStyleIdent.Custom;
                        cardsElement.CustomStyleName = style.Name;
                    }
                }
                #endregion

                #region Pivot Table
                else if (component is IStiPivotTableElement)
                {
                    var tableElement = (IStiPivotTableElement)component;

                    if (style is StiPivotElementStyle baseStyle)
                    {
                        tableElement.Style = baseStyle.Ident;
                        tableElement.CustomStyleName = null;
                    }
                    else
                    {
                        tableElement.Style = StiElementStyleIdent.Custom;
                        tableElement.CustomStyleName = style.Name;
                    }
                }
                #endregion

                #region Screen Table
                else if (component is IStiTableUI)
                {
                    var tableElement = (IStiTableUI)component;

                    // Screen tables follow the same order as dashboard table elements: custom
                    // styles first, then built-in table styles, then anything else as Custom.
                    if (style is StiCustomTableElementStyle)
                    {
                        tableElement.Style = StiElementStyleIdent.Custom;
                        tableElement.CustomStyleName = style.Name;
                    }
                    else if (style is StiTableElementStyle)
                    {
                        var baseStyle = (StiTableElementStyle)style;
                        tableElement.Style = baseStyle.Ident;
                        tableElement.CustomStyleName = null;
                    }
                    else
                    {
                        tableElement.Style = StiElementStyleIdent.Custom;
                        tableElement.CustomStyleName = style.Name;
                    }
                }
                #endregion

                #region UI Elements
                else if (component is IStiElementUI)
                {
                    var screenElement = (IStiElementUI)component;

                    // A UI element is styled only if it also exposes dashboard element style
                    // properties. In that case only a control element style maps to an ident, and
                    // any other style becomes Custom with the style's name.
                    if (screenElement is IStiDashboardElementStyle)
                    {
                        var dashboardElement = (IStiDashboardElementStyle)screenElement;

                        if (style is StiControlElementStyle)
                        {
                            var ctrlElement = (StiControlElementStyle)style;
                            dashboardElement.Style = ctrlElement.Ident;
                            dashboardElement.CustomStyleName = null;
                        }
                        else
                        {
                            dashboardElement.Style = StiElementStyleIdent.Custom;
                            dashboardElement.CustomStyleName = style.Name;
                        }
                    }
                }
                #endregion
            }
            #endregion

            #region Classes
            /// <summary>
            /// Read-only checks that decide whether style-related commands are enabled and whether
            /// they are shown as marked. None of them change the designer or the report.
            /// </summary>
            public sealed class States
            {
                #region Methods
                public static bool GetStyleDesignerEnabled(StiDesignerControl designer)
                {
                    // The style designer needs a loaded report that is not in page designer mode.
                    return designer.Report != null && !designer.Report.IsPageDesigner;
                }

                public static bool GetCopyStyleEnabled(StiDesignerControl designer)
                {
                    return designer.Report != null;
                }

                public static bool GetStylesEnabled(StiDesignerControl designer)
                {
                    // Styles are unavailable with no report, no selection array, page designer
                    // mode, or a selection made up only of the page or only of the report. For
                    // example, one selected text box passes, while a selection holding just the
                    // page fails.
                    if (designer.Report == null || ((designer.SelectedObjects == null || ((designer.SelectedObjects.Length == 1 && designer.SelectedObjects.FirstOrDefault() is StiPage) || (designer.SelectedObjects.Length == 1 && designer.SelectedObjects.FirstOrDefault() is StiReport))) || designer.Report.IsPageDesigner))
                        return false;

                    // An empty selection array passes the check above, so it is rejected here.
                    if (designer.SelectedObjects.Length == 0)
                        return false;

                    return true;
                }

                public static bool GetConditionsEnabled(StiDesignerControl designer)
                {
                    // On dashboards, the first selected component, or the current page when
                    // nothing is selected, must be a chart, indicator, progress, table or pivot
                    // table element, and exactly one component must be selected. A pivot table
                    // counts only when the selection array is null or holds just that pivot table.
                    if (designer.IsDashboardSelected)
                    {
                        var selectedWidget = designer.SelectedComponentsOnPage.ToList().FirstOrDefault();
                        if (selectedWidget == null) selectedWidget = designer.Report.GetCurrentPage();

                        bool isAvailableElement = selectedWidget is IStiChartElement || selectedWidget is IStiIndicatorElement ||
                            selectedWidget is IStiProgressElement || selectedWidget is IStiTableElement ||
                                (selectedWidget is IStiPivotTableElement && (designer.SelectedObjects == null || (designer.SelectedObjects.Length == 1 && designer.SelectedObjects.FirstOrDefault() is IStiPivotTableElement)));

                        return designer.SelectedComponentsOnPage.ToList().Count == 1 && isAvailableElement;
                    }

                    // Outside dashboards, conditions need a report, a selection array, no page
                    // designer mode, and a selection other than the report alone. Unlike
                    // GetStylesEnabled, a single selected page is allowed here.
                    if (designer.Report == null || ((designer.SelectedObjects == null || ((designer.SelectedObjects.Length == 1 && designer.SelectedObjects.FirstOrDefault() is StiReport) || (designer.Report.IsPageDesigner)))))
                        return false;

                    if (designer.SelectedObjects.Length == 0)
                        return false;

                    return true;
                }

                public static bool GetConditionsMarked(StiDesignerControl designer)
                {
                    // The command is marked only when it is enabled and the selection already has
                    // at least one condition.
                    if (!GetConditionsEnabled(designer))
                        return false;

                    if (designer.IsDashboardSelected)
                    {
                        var selectedWidget = designer.SelectedComponentsOnPage.ToList().FirstOrDefault();
                        if (selectedWidget == null) selectedWidget = designer.Report.GetCurrentPage();

                        #region IStiChart
                        // Each dashboard widget kind keeps its own condition collection, and the
                        // widget is marked when that collection is not empty. A widget of another
                        // kind falls through to the component check below.
                        if (selectedWidget is IStiChartElement)
                        {
                            var chartComponent = selectedWidget as IStiChartElement;
                            return chartComponent.FetchChartConditions().Count > 0;
                        }
                        #endregion

                        #region IStiIndicator
                        else if (selectedWidget is IStiIndicatorElement)
                        {
                            var indicatorComponent = selectedWidget as IStiIndicatorElement;
                            return indicatorComponent.FetchIndicatorConditions().Count > 0;
                        }
                        #endregion

                        #region IStiProgress
                        else if (selectedWidget is IStiProgressElement)
                        {
                            var progressComponent = selectedWidget as IStiProgressElement;
                            return progressComponent.FetchProgressConditions().Count > 0;
                        }
                        #endregion

                        #region IStiTable
                        else if (selectedWidget is IStiTableElement)
                        {
                            var tableComponent = selectedWidget as IStiTableElement;
                            return tableComponent.TableConditions.Count > 0;
                        }
                        #endregion

                        #region IStiPivotTable
                        else if (selectedWidget is IStiPivotTableElement)
                        {
                            var tableComponent = selectedWidget as IStiPivotTableElement;
                            return tableComponent.PivotTableConditions.Count > 0;
                        }
                        #endregion
                    }

                    // When the selection holds components, the result is true if any of them has
                    // at least one condition. With no components selected, the result is false.
                    var comp = designer.SelectedObjects?.Where(c => c is StiComponent);
                    if (comp != null && comp.Count() > 0)
                        return designer.SelectedObjects.Cast<StiComponent>().Any(c => c.Conditions.Count > 0);

                    return false;
                }

                public static bool GetInteractionEnabled(StiDesignerControl designer)
                {
                    // Uses the same report, selection and page designer checks as
                    // GetConditionsEnabled.
                    if (designer.Report == null || ((designer.SelectedObjects == null || ((designer.SelectedObjects.Length == 1 && designer.SelectedObjects.FirstOrDefault() is StiReport) || (designer.Report.IsPageDesigner)))))
                        return false;

                    var selectedWidget = designer.SelectedComponentsOnPage.ToList().FirstOrDefault();
                    if (selectedWidget == null) selectedWidget = designer.Report.GetCurrentPage();

                    // A table of contents never offers interaction editing.
                    if (selectedWidget is StiTableOfContents)
                        return false;

                    // On dashboards, the in-place editor decides whether this widget, cast to an
                    // element, allows the interaction editor.
                    if (designer.IsDashboardSelected)
                    {
                        return StiInplaceEditor.IsInteractionEditorAllowed(selectedWidget as IStiElement);
                    }

                    if (designer.SelectedObjects.Length == 0)
                        return false;

                    return true;
                }

                public static bool GetInteractionMarked(StiDesignerControl designer)
                {
                    if (!GetInteractionEnabled(designer))
                        return false;

                    // The widget is chosen as in GetInteractionEnabled: the first selected
                    // component, or the current page if none is selected.
                    var selectedWidget = designer.SelectedComponentsOnPage.ToList().FirstOrDefault();
                    if (selectedWidget == null) selectedWidget = designer.Report.GetCurrentPage();
                    if (selectedWidget == null) return false;

                    if (designer.IsDashboardSelected)
                    {
                        // A dashboard widget is marked when it has a dashboard interaction that
                        // differs from the default. A widget without an interaction is not marked.
                        var interaction = (selectedWidget as IStiElementInteraction)?.DashboardInteraction;
                        if (interaction == null) return false;

                        return !interaction.IsDefault;
                    }

                    // A report component or page is marked when its interaction differs from the
                    // extended default.
                    return !selectedWidget.Interaction.IsDefaultExt;
                }
                #endregion
            }
            #endregion
        }
        #endregion
    }
}
