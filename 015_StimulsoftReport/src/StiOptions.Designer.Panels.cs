#region Using directives
using System;
using System.Globalization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Maps;
#endregion

namespace Stimulsoft.Report
{
    public static partial class StiOptions
    {
        public static partial class Designer
        {
            /// <summary>
            /// Gets or sets whether the designer runs as the business intelligence creator (it then
            /// offers no business objects and no choice of connectors of a family).
            /// </summary>
            public static bool IsBICreatorDesigner { get; set; }

            /// <summary>
            /// Gets or sets whether the designer runs for beginners (it then offers no business objects and
            /// no choice of connectors of a family).
            /// </summary>
            public static bool IsBeginnerDesigner { get; set; }

            /// <summary>
            /// Gets or sets whether the designer's data windows read a connection's tables in the background
            /// (they show their progress meanwhile).
            /// </summary>
            public static bool AllowAsyncDataCommands { get; set; } = true;

            /// <summary>
            /// Gets or sets whether the designer runs for developers: it offers every kind of data.
            /// </summary>
            public static bool IsDeveloperDesigner { get; set; }

            /// <summary>
            /// Gets or sets whether the designer hides its window while it is built (the welcome screen stands in front).
            /// </summary>
            public static bool AllowAntiFlickeringMode { get; set; }

            /// <summary>
            /// Gets or sets the folder that the style designer opens first; empty for the last one used.
            /// </summary>
            public static string DefaultStylesCollectionsPath { get; set; }

            /// <summary>
            /// Occurs when the globalization editor lists the cultures; a handler gives its own list in the arguments.
            /// </summary>
            public static event EventHandler<StiGetCulturesListEventArgs> GetCulturesListForGlobalizationEditor;

            /// <summary>
            /// Returns the cultures that a handler gives, or null (the editor lists all specific cultures then).
            /// </summary>
            public static CultureInfo[] InvokeGetCulturesListForGlobalizationEditor()
            {
                var e = new StiGetCulturesListEventArgs();
                GetCulturesListForGlobalizationEditor?.Invoke(null, e);
                return e.Cultures;
            }

            #region Panels
            /// <summary>
            /// Options of the designer's panels.
            /// </summary>
            public static class Panels
            {
                /// <summary>
                /// What the dictionary panel offers: its commands for each kind of item, its menus
                /// and its empty categories.
                /// </summary>
                public static class Dictionary
                {
                    public static bool ShowBusinessObjectNewMenuItem { get; set; } = true;

                    public static bool ShowClipboardForBusinessObject { get; set; } = true;

                    public static bool ShowClipboardForDataColumn { get; set; } = true;

                    public static bool ShowClipboardForDataConnection { get; set; } = true;

                    public static bool ShowClipboardForDataParameter { get; set; } = true;

                    public static bool ShowClipboardForDataRelation { get; set; } = true;

                    public static bool ShowClipboardForDataSource { get; set; } = true;

                    public static bool ShowClipboardForResource { get; set; } = true;

                    public static bool ShowClipboardForUserFunction { get; set; } = true;

                    public static bool ShowClipboardForVariable { get; set; } = true;

                    public static bool ShowCollapseAllMenuItem { get; set; } = true;

                    public static bool ShowConnectionNewMenuItem { get; set; } = true;

                    public static bool ShowCreateFieldOnDoubleClick { get; set; } = true;

                    public static bool ShowCreateLabel { get; set; } = true;

                    public static bool ShowDataSourceNewMenuItem { get; set; } = true;

                    public static bool ShowDeleteForBusinessObject { get; set; } = true;

                    public static bool ShowDeleteForDataColumn { get; set; } = true;

                    public static bool ShowDeleteForDataConnection { get; set; } = true;

                    public static bool ShowDeleteForDataParameter { get; set; } = true;

                    public static bool ShowDeleteForDataRelation { get; set; } = true;

                    public static bool ShowDeleteForDataSource { get; set; } = true;

                    public static bool ShowDeleteForDataTransformation { get; set; } = true;

                    public static bool ShowDeleteForResource { get; set; } = true;

                    public static bool ShowDeleteForUserFunction { get; set; } = true;

                    public static bool ShowDeleteForVariable { get; set; } = true;

                    public static bool ShowDuplicateForDataColumn { get; set; } = true;

                    public static bool ShowDuplicateForDataConnection { get; set; } = true;

                    public static bool ShowDuplicateForDataParameter { get; set; } = true;

                    public static bool ShowDuplicateForDataRelation { get; set; } = true;

                    public static bool ShowDuplicateForDataSource { get; set; } = true;

                    public static bool ShowDuplicateForResource { get; set; } = true;

                    public static bool ShowDuplicateForVariable { get; set; } = true;

                    public static bool ShowEditForBusinessObject { get; set; } = true;

                    public static bool ShowEditForDataColumn { get; set; } = true;

                    public static bool ShowEditForDataConnection { get; set; } = true;

                    public static bool ShowEditForDataParameter { get; set; } = true;

                    public static bool ShowEditForDataRelation { get; set; } = true;

                    public static bool ShowEditForDataSource { get; set; } = true;

                    public static bool ShowEditForDataTransformation { get; set; } = true;

                    public static bool ShowEditForResource { get; set; } = true;

                    public static bool ShowEditForUserFunction { get; set; } = true;

                    public static bool ShowEditForVariable { get; set; } = true;

                    public static bool ShowEmptyBusinessObjectsCategory { get; set; } = true;

                    public static bool ShowEmptyDataSourcesCategory { get; set; } = true;

                    public static bool ShowEmptyResourcesCategory { get; set; } = true;

                    public static bool ShowEmptyVariablesCategory { get; set; } = true;

                    public static bool ShowExpandAllMenuItem { get; set; } = true;

                    public static bool ShowPropertiesForBusinessObject { get; set; } = true;

                    public static bool ShowPropertiesForDataColumn { get; set; } = true;

                    public static bool ShowPropertiesForDataConnection { get; set; } = true;

                    public static bool ShowPropertiesForDataParameter { get; set; } = true;

                    public static bool ShowPropertiesForDataRelation { get; set; } = true;

                    public static bool ShowPropertiesForDataSource { get; set; } = true;

                    public static bool ShowPropertiesForDataTransformation { get; set; } = true;

                    public static bool ShowPropertiesForVariable { get; set; } = true;

                    public static bool ShowRelationNewMenuItem { get; set; } = true;

                    public static bool ShowUseAliases { get; set; } = true;

                    public static bool ShowActionsButton { get; set; } = true;

                    public static bool ShowCalcColumnNewMenuItem { get; set; } = true;

                    public static bool ShowCategoryNewMenuItem { get; set; } = true;

                    public static bool ShowColumnNewMenuItem { get; set; } = true;

                    public static bool ShowContextMenu { get; set; } = true;

                    public static bool ShowDataParameterNewMenuItem { get; set; } = true;

                    public static bool ShowDataSourcesNewMenuItem { get; set; } = true;

                    public static bool ShowDataTransformationNewMenuItem { get; set; } = true;

                    public static bool ShowDeleteButton { get; set; } = true;

                    public static bool ShowDeleteMenuItem { get; set; } = true;

                    public static bool ShowDictMergeMenuItem { get; set; } = true;

                    public static bool ShowDictNewMenuItem { get; set; } = true;

                    public static bool ShowDictOpenMenuItem { get; set; } = true;

                    public static bool ShowDictSaveMenuItem { get; set; } = true;

                    public static bool ShowDictXmlExportMenuItem { get; set; } = true;

                    public static bool ShowDictXmlImportMenuItem { get; set; } = true;

                    public static bool ShowDictXmlMergeMenuItem { get; set; } = true;

                    public static bool ShowDownButton { get; set; } = true;

                    public static bool ShowDuplicateMenuItem { get; set; } = true;

                    public static bool ShowEditButton { get; set; } = true;

                    public static bool ShowEditMenuItem { get; set; } = true;

                    public static bool ShowMakeThisRelationActive { get; set; } = true;

                    public static bool ShowMarkUsedMenuItem { get; set; } = true;

                    public static bool ShowNewButton { get; set; } = true;

                    public static bool ShowPropertiesMenuItem { get; set; } = true;

                    public static bool ShowRelationsImportMenuItem { get; set; } = true;

                    public static bool ShowRemoveUnusedMenuItem { get; set; } = true;

                    public static bool ShowResourceNewMenuItem { get; set; } = true;

                    public static bool ShowSaveResource { get; set; } = true;

                    public static bool ShowSortItemsButton { get; set; } = true;

                    public static bool ShowSynchronizeMenuItem { get; set; } = true;

                    public static bool ShowUpButton { get; set; } = true;

                    public static bool ShowVariableNewMenuItem { get; set; } = true;

                    public static bool ShowViewDataMenuItem { get; set; } = true;
                }
            }
            #endregion

            #region Toolbars
            /// <summary>
            /// Options of the designer's toolbars: which buttons they show.
            /// </summary>
            public static class Toolbars
            {
                public static class ToolsToolbar
                {
                    public static bool ShowPagesManager { get; set; } = true;

                    public static bool ShowModifiers { get; set; } = true;

                    public static bool ShowDataStore { get; set; } = true;

                    public static bool ShowConfigurator { get; set; } = true;
                }

                public static class BordersToolbar
                {
                    public static bool ShowBorderAll { get; set; } = true;

                    public static bool ShowBorderBottom { get; set; } = true;

                    public static bool ShowBorderColor { get; set; } = true;

                    public static bool ShowBorderLeft { get; set; } = true;

                    public static bool ShowBorderNone { get; set; } = true;

                    public static bool ShowBorderRight { get; set; } = true;

                    public static bool ShowBorderShadow { get; set; } = true;

                    public static bool ShowBorderStyle { get; set; } = true;

                    public static bool ShowBorderTop { get; set; } = true;

                    public static bool ShowFillBrush { get; set; } = true;
                }

                public static class FormattingToolbar
                {
                    public static bool ShowAlignBottom { get; set; } = true;

                    public static bool ShowAlignCenter { get; set; } = true;

                    public static bool ShowAlignLeft { get; set; } = true;

                    public static bool ShowAlignMiddle { get; set; } = true;

                    public static bool ShowAlignRight { get; set; } = true;

                    public static bool ShowAlignTop { get; set; } = true;

                    public static bool ShowAlignWidth { get; set; } = true;

                    public static bool ShowBold { get; set; } = true;

                    public static bool ShowConditions { get; set; } = true;

                    public static bool ShowFont { get; set; } = true;

                    public static bool ShowFontSize { get; set; } = true;

                    public static bool ShowItalic { get; set; } = true;

                    public static bool ShowRotateText { get; set; } = true;

                    public static bool ShowTextBrush { get; set; } = true;

                    public static bool ShowUnderline { get; set; } = true;
                }

                public static class LayoutToolbar
                {
                    public static bool ShowAlignBottom { get; set; } = true;

                    public static bool ShowAlignCenter { get; set; } = true;

                    public static bool ShowAlignLeft { get; set; } = true;

                    public static bool ShowAlignMiddle { get; set; } = true;

                    public static bool ShowAlignRight { get; set; } = true;

                    public static bool ShowAlignToGrid { get; set; } = true;

                    public static bool ShowAlignTop { get; set; } = true;

                    public static bool ShowBringToFront { get; set; } = true;

                    public static bool ShowCenterHorizontally { get; set; } = true;

                    public static bool ShowCenterVertically { get; set; } = true;

                    public static bool ShowLink { get; set; } = true;

                    public static bool ShowLock { get; set; } = true;

                    public static bool ShowMakeHorizontalSpacingEqual { get; set; } = true;

                    public static bool ShowMakeSameHeight { get; set; } = true;

                    public static bool ShowMakeSameSize { get; set; } = true;

                    public static bool ShowMakeSameWidth { get; set; } = true;

                    public static bool ShowMakeVerticalSpacingEqual { get; set; } = true;

                    public static bool ShowMoveBackward { get; set; } = true;

                    public static bool ShowMoveForward { get; set; } = true;

                    public static bool ShowSendToBack { get; set; } = true;
                }

                public static class StandardToolbar
                {
                    public static bool ShowAlignToGrid { get; set; } = true;

                    public static bool ShowClose { get; set; } = true;

                    public static bool ShowCopy { get; set; } = true;

                    public static bool ShowCut { get; set; } = true;

                    public static bool ShowDelete { get; set; } = true;

                    public static bool ShowFormNew { get; set; } = true;

                    public static bool ShowPageDelete { get; set; } = true;

                    public static bool ShowPageNew { get; set; } = true;

                    public static bool ShowPageSetup { get; set; } = true;

                    public static bool ShowPaste { get; set; } = true;

                    public static bool ShowQuickInfo { get; set; } = true;

                    public static bool ShowRedo { get; set; } = true;

                    public static bool ShowReportNew { get; set; } = true;

                    public static bool ShowReportOpen { get; set; } = true;

                    public static bool ShowReportPreview { get; set; } = true;

                    public static bool ShowReportSave { get; set; } = true;

                    public static bool ShowSelectAll { get; set; } = true;

                    public static bool ShowShowGrid { get; set; } = true;

                    public static bool ShowShowHeaders { get; set; } = true;

                    public static bool ShowShowOrder { get; set; } = true;

                    public static bool ShowShowRulers { get; set; } = true;

                    public static bool ShowUndo { get; set; } = true;
                }

                public static class StatusBar
                {
                    public static bool ShowComponentName { get; set; } = true;

                    public static bool ShowLocation { get; set; } = true;

                    public static bool ShowReportChecker { get; set; } = true;

                    public static bool ShowUnits { get; set; } = true;
                }

                public static class StyleToolbar
                {
                    public static bool ShowStyleDesigner { get; set; } = true;

                    public static bool ShowStyles { get; set; } = true;
                }

                public static class ZoomToolbar
                {
                    public static bool ShowZoomModes { get; set; } = true;

                    public static bool ShowZoomSlider { get; set; } = true;
                }

                public static class DockStyleToolbar
                {
                    public static bool ShowDockStyleTop { get; set; } = true;

                    public static bool ShowDockStyleBottom { get; set; } = true;

                    public static bool ShowDockStyleLeft { get; set; } = true;

                    public static bool ShowDockStyleRight { get; set; } = true;

                    public static bool ShowDockStyleFill { get; set; } = true;

                    public static bool ShowDockStyleNone { get; set; } = true;
                }
            }
            #endregion

            #region ComponentsTypes
            /// <summary>
            /// The types of the components that the designer creates when it makes a report (a
            /// dropped column, the wizards): a descendant takes the place of its base.
            /// </summary>
            public static class ComponentsTypes
            {
                public static class SimpleComponents
                {
                    public static Type Text { get; set; } = typeof(StiText);

                    public static Type Image { get; set; } = typeof(StiImage);

                    public static Type RickText { get; set; } = typeof(StiRichText);

                    public static Type CheckBox { get; set; } = typeof(StiCheckBox);

                    public static Type Map { get; set; } = typeof(StiMap);
                }

                public static class ComplexComponents
                {
                    public static Type SubReport { get; set; } = typeof(StiSubReport);

                    public static Type Panel { get; set; } = typeof(StiPanel);
                }

                public static class Bands
                {
                    public static Type ReportTitleBand { get; set; } = typeof(StiReportTitleBand);

                    public static Type HeaderBand { get; set; } = typeof(StiHeaderBand);

                    public static Type DataBand { get; set; } = typeof(StiDataBand);

                    public static Type FooterBand { get; set; } = typeof(StiFooterBand);

                    public static Type GroupHeaderBand { get; set; } = typeof(StiGroupHeaderBand);

                    public static Type GroupFooterBand { get; set; } = typeof(StiGroupFooterBand);

                    public static Type ChildBand { get; set; } = typeof(StiChildBand);
                }
            }
            #endregion

            #region Editors
            /// <summary>
            /// What the editor of a data band shows.
            /// </summary>
            public static class DataBandEditor
            {
                public static bool DataSourceVisible { get; set; } = true;

                public static bool DataRelationVisible { get; set; } = true;

                public static bool MasterComponentVisible { get; set; } = true;

                public static bool SortVisible { get; set; } = true;

                public static bool FiltersVisible { get; set; } = true;
            }

            /// <summary>
            /// What the editor of the business object of a data band shows.
            /// </summary>
            public static class BusinessObjectEditor
            {
                public static bool BusinessObjectVisible { get; set; } = true;
            }

            /// <summary>
            /// What the report wizards offer.
            /// </summary>
            public static class Wizards
            {
                public static bool ShowNewDataSourceButton { get; set; } = true;

                /// <summary>
                /// Gets the labels that the label wizard offers before the built-in ones (Stimulsoft.Report.Labels.StiLabelInfo).
                /// </summary>
                public static System.Collections.ArrayList Labels { get; } = new System.Collections.ArrayList();

                /// <summary>
                /// Gets the papers that the label wizard offers before the built-in ones (Stimulsoft.Report.Labels.StiPaperLabelInfo).
                /// </summary>
                public static System.Collections.ArrayList LabelPageSizes { get; } = new System.Collections.ArrayList();
            }

            /// <summary>
            /// Options of the designer's editors.
            /// </summary>
            public static class Editors
            {
                /// <summary>
                /// Gets or sets whether the text editors' gallery offers to connect to its sample data.
                /// </summary>
                public static bool AllowConnectToDataInGallery { get; set; } = true;

                /// <summary>
                /// Occurs before the designer opens its form of a connection; a handler that edits it sets the result.
                /// </summary>
                public static event EventHandler<Events.StiEditCustomConnectionEventArgs> EditCustomConnection;

                public static void InvokeEditCustomConnection(Events.StiEditCustomConnectionEventArgs e)
                {
                    EditCustomConnection?.Invoke(null, e);
                }

                /// <summary>
                /// Options of the gauge editor.
                /// </summary>
                public static class GaugeEditor
                {
                    /// <summary>
                    /// Gets or sets whether the designer opens the older gauge editor.
                    /// </summary>
                    public static bool AllowOldEditor { get; set; }
                }

                /// <summary>
                /// Occurs before the designer opens its form of a data source; a handler that edits it sets the result.
                /// </summary>
                public static event EventHandler<Events.StiEditDataStoreAdapterEventArgs> EditDataStoreAdapter;

                public static void InvokeEditDataStoreAdapter(Events.StiEditDataStoreAdapterEventArgs e)
                {
                    EditDataStoreAdapter?.Invoke(null, e);
                }

                public static class ImageEditor
                {
                    public static bool ShowImageTabPage { get; set; } = true;

                    public static bool ShowImageURLTabPage { get; set; } = true;

                    public static bool ShowImageDataTabPage { get; set; } = true;

                    public static bool ShowFileTabPage { get; set; } = true;

                    public static bool ShowDataColumnTabPage { get; set; } = true;
                }

                /// <summary>
                /// Options of the editor of the events' scripts.
                /// </summary>
                public static class ScriptEditor
                {
                    /// <summary>
                    /// Gets or sets whether an event opens in the code editor or in the blocks editor.
                    /// </summary>
                    public static StiDefaultScriptMode DefaultScriptMode { get; set; } = StiDefaultScriptMode.Auto;

                    /// <summary>
                    /// Gets or sets whether a new event (no script yet) opens in the blocks editor.
                    /// </summary>
                    public static bool BlocksScriptEditorByDefault { get; set; }
                }

                public static class ChartEditor
                {
                    /// <summary>
                    /// Gets or sets whether a chart opens in the simple editor first.
                    /// </summary>
                    public static bool SimpleEditorByDefault { get; set; } = true;
                }
            }
            #endregion
        }
    }
}
