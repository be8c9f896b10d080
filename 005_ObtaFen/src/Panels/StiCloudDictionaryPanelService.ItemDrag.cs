/*
 * Turns dictionary tree nodes into report content and handles the panel's other tree commands.
 * StartItemDrag first works out an expression path, a label text and some type flags from the
 * node's Tag. It then picks a report component (or a dialog control on form pages) and passes all
 * three to StiWpfDesignerDragDrop. A double-click on a column, parameter or resource adds a field
 * to a chosen data band and captions to its headers. The other members refresh the tree, embed all
 * data after confirmation, or move the selected node among its siblings.
 */
namespace ObtaFen.Panels {
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Stimulsoft.Base;
    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Base.Localization;
    using Stimulsoft.Base.Services;
    using ObtaFen.Dictionary;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Components;
    using Stimulsoft.Report.Components.TextFormats;
    using Stimulsoft.Report.Dashboard;
    using Stimulsoft.Report.Dialogs;
    using Stimulsoft.Report.Dictionary;
    using Stimulsoft.Report.Engine;
    using Stimulsoft.Report.Helpers;
    using Stimulsoft.Report.Wpf;
    using Stimulsoft.Report.Wpf.ControlsV2;
    using Stimulsoft.Report.Wpf.Designer;
using StiCheckBox = Stimulsoft.Report.Components.StiCheckBox;

    public sealed partial class StiCloudDictionaryPanelService : StiCloudPanelService {

        #region Methods
        /// <summary>
        /// Works in two passes. The first pass reads node.Tag to set path, text and flags, and each
        /// branch runs only if the matching CanDragDrop option allows it. The second pass picks the
        /// component from those results, and later checks override earlier ones. If path stays
        /// null, or no component is chosen, nothing is dragged.
        /// </summary>
        private void StartItemDrag(StiTreeViewItem node) {
            if (node == null)
                return;

            // Null means the node is not draggable; an empty string still allows a drag but gets
            // no braces.
            var path = default(string);
            // Default label is the tag text with braces removed, e.g. "{Today}" becomes "Today".
            var text = node.Tag.ToString().Replace("{", string.Empty).Replace("}", string.Empty);

            var createLabel = default(string);

            var afService = default(StiAggregateFunctionService);
            var varService = default(StiVariable);
            var formatService = default(StiFormatService);
            var dataSource = default(StiDataSource);
            var businessObject = default(StiBusinessObject);

            // A string tag is used directly as the expression path.
            var pathService = node.Tag as string;
            if (pathService != null)
                path = pathService;

            var isFormImage = false;
            var isBool = false;
            var isPictureImage = false;
            var isResource = false;
            var resourceType = StiResourceType.Image;

            // A column that is found but not allowed falls into the else chain, where no cast
            // matches, so path stays null and the drag is cancelled.
            var dataCol = node.Tag as StiDataColumn;
            if (dataCol != null && rootControl.dictionaryControl.CanDragDropDataColumn) {
                path = StiCloudDataBuilderEx.GetColumnPathFromNode(node, false);
                text = dataCol.Alias;

                // A bool column becomes a checkbox control on form pages and a report checkbox
                // elsewhere. Image or byte[] columns become a picture component.
                if (dataCol.Type == typeof(bool) && this.Designer.Report.GetCurrentPage() is IStiForm) {
                    isFormImage = true;

                }
                else if (dataCol.Type == typeof(bool)) {
                    isBool = true;
                }
                else if (dataCol.Type == typeof(Image) || dataCol.Type == typeof(byte[])) {
                    isPictureImage = true;
                }
            }
            else {
                // Only Image, Rtf, Report and ReportSnapshot resources set a path. Other resource
                // types leave path null, so no drag starts.
                var resource = node.Tag as StiResource;
                if (resource != null && rootControl.dictionaryControl.CanDragDropResource) {
                    if (resource.Type == StiResourceType.Image ||
                        resource.Type == StiResourceType.Rtf ||
                        resource.Type == StiResourceType.Report ||
                        resource.Type == StiResourceType.ReportSnapshot) {
                        isResource = true;
                        // The resource name built here is used both as the drag path and, in the
                        // second pass, as the URL of the created component.
                        createLabel = StiHyperlinkProcessor.CreateResourceName(resource.Name);
                        text = resource.Alias;
                        path = createLabel;
                        resourceType = resource.Type;
                    }
                }

                // Parameters give a path but no label text.
                var dataParam = node.Tag as StiDataParameter;
                if (dataParam != null && rootControl.dictionaryControl.CanDragDropDataParameter) {
                    path = StiCloudDataBuilderEx.GetParameterPathFromNode(node);
                    text = null;
                }
                else {
                    var pi = node.Tag as PropertyInfo;
                    if (pi != null && rootControl.dictionaryControl.CanDragDropProperty) {
                        path = StiCloudDataBuilderEx.GetPropertyInfoPathFromNode(node);
                        text = pi.Name;
                    }
                    else {
                        afService = node.Tag as StiAggregateFunctionService;
                        if (afService != null && rootControl.dictionaryControl.CanDragDropTotals) {
                            // For example, a service named Sum gives "Sum()", which becomes
                            // "{Sum()}" when AddParentheses is on.
                            path = $"{afService.ServiceName}()";
                            text = StiLocalization.Get("PropertyMain", "Total");
                        }
                        else {
                            varService = node.Tag as StiVariable;
                            if (varService != null && rootControl.dictionaryControl.CanDragDropVariable) {
                                path = StiVariable.GetExpressionString(varService);
                                text = varService.Alias;
                            }
                            else {
                                var function = node.Tag as StiFunction;
                                if (function != null && rootControl.dictionaryControl.CanDragDropFunction) {
                                    // One comma per extra argument: three argument names give
                                    // "Name(,,)", while none or null give "Name()".
                                    path = $"{function.FunctionName}({(function.ArgumentNames == null || function.ArgumentNames.Length == 0 ? string.Empty : new string(',', function.ArgumentNames.Length - 1))})";
                                    text = function.FunctionName;
                                }
                                else {
                                    formatService = node.Tag as StiFormatService;
                                    if (formatService != null && rootControl.dictionaryControl.CanDragDropTextFormat) {
                                        // Formats, data sources and business objects use an empty
                                        // path. It is non-null, so the drag goes on, but it is
                                        // never wrapped in braces.
                                        path = string.Empty;
                                        text = null;
                                    }
                                    else {
                                        dataSource = node.Tag as StiDataSource;
                                        if (dataSource != null && rootControl.dictionaryControl.CanDragDropDataSource) {
                                            path = string.Empty;
                                            text = null;
                                        }
                                        else {
                                            businessObject = node.Tag as StiBusinessObject;
                                            if (businessObject != null && rootControl.dictionaryControl.CanDragDropBusinessObjectColumn) {
                                                path = string.Empty;
                                                text = null;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            if (path != null) {
                // Wraps only non-empty paths that have no brace yet, e.g. "Customers.Name" becomes
                // "{Customers.Name}". A string tag that already holds "{" is left as it is.
                if (rootControl.dictionaryControl.AddParentheses && path.Length > 0 && path.IndexOf("{") == -1) {
                    path = $"{{{path}}}";
                }

                // Default component by page kind: IStiForm pages get dialog controls from
                // StiDialogsProvider, other pages get report components.
                StiComponent component = null;
                // A node counts as a system variable when its parent's tag text equals the
                // localized SystemVariables label.
                if (node.Parent != null && ((StiTreeViewItem)node.Parent).Tag != null && ((StiTreeViewItem)node.Parent).Tag.ToString() == StiLocalization.Get("PropertyMain", "SystemVariables")) {
                    if (this.Designer.Report.GetCurrentPage() is IStiForm) {
                        component = StiDialogsProvider.GetProvider(this.Designer.Report).CreateTextBoxControl() as StiComponent;
                    }
                    else {
                        component = StiActivator.CreateObject(typeof(StiText)) as StiText;
                    }
                }
                else if (afService != null) {
                    if (this.Designer.Report.GetCurrentPage() is IStiForm) {
                        component = StiDialogsProvider.GetProvider(this.Designer.Report).CreateTextBoxControl() as StiComponent;
                    }
                    else {
                        component = StiActivator.CreateObject(typeof(StiText)) as StiText;
                    }
                }
                else if (varService != null && StiTypeFinder.FindType(varService.Type, typeof(Image))) {
                    if (this.Designer.Report.GetCurrentPage() is IStiForm) {
                        component = StiDialogsProvider.GetProvider(this.Designer.Report).CreatePictureBoxControl() as StiComponent;
                    }
                    else {
                        component = StiActivator.CreateObject(typeof(StiImage)) as StiImage;
                        ((StiImage)component).ImageData.Value = $"{{{varService.Name}}}";
                    }
                }
                else if (formatService != null) {
                    // On form pages a format gives no component, so the drag ends at the null
                    // check below. On report pages the text gets the format returned by Clone().
                    if (this.Designer.Report.GetCurrentPage() is IStiForm) {
                        component = null;
                    }
                    else {
                        component = StiActivator.CreateObject(typeof(StiText)) as StiText;
                        ((StiText)component).TextFormat = formatService.Clone() as StiFormatService;
                    }
                }
                else {
                    if (this.Designer.Report.GetCurrentPage() is IStiForm) {
                        component = StiDialogsProvider.GetProvider(this.Designer.Report).CreateTextBoxControl() as StiComponent;
                    }
                    else {
                        component = StiActivator.CreateObject(typeof(StiText)) as StiText;
                    }
                }

                // The second pass replaces whatever the first pass chose, because these flags are
                // more specific.
                if (isFormImage) {
                    // The checkbox shows the column alias and binds its checked state to the path,
                    // so the separate label text is cleared.
                    component = StiDialogsProvider.GetProvider(this.Designer.Report).CreateCheckBoxControl() as StiComponent;
                    (component as IStiCheckBoxControl).Text = dataCol.Alias;
                    (component as IStiCheckBoxControl).CheckedBinding = path;

                    text = null;
                }
                else if (isPictureImage) {
                    // DataColumn takes the path without braces, e.g. "{Customers.Photo}" becomes
                    // "Customers.Photo".
                    component = StiActivator.CreateObject(typeof(StiImage)) as StiImage;
                    ((StiImage)component).DataColumn = path.Replace("{", string.Empty).Replace("}", string.Empty);
                }
                else if (isResource) {
                    // Each resource kind has its own URL property, all filled with the unbraced
                    // resource name. The component types come from the designer options.
                    switch (resourceType) {
                        case StiResourceType.Image:
                            component = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Image) as StiImage;
                            ((StiImage)component).ImageURL.Value = createLabel;
                            break;

                        case StiResourceType.Rtf:
                            component = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.RickText) as StiRichText;
                            ((StiRichText)component).DataUrl.Value = createLabel;
                            break;

                        case StiResourceType.Report:
                        case StiResourceType.ReportSnapshot:
                            component = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.ComplexComponents.SubReport) as StiSubReport;
                            ((StiSubReport)component).SubReportUrl = createLabel;
                            break;
                    }
                }
                else if (isBool) {
                    // A bool column on a report page becomes a checkbox whose Checked expression
                    // is the path.
                    component = StiActivator.CreateObject(typeof(StiCheckBox)) as StiCheckBox;
                    ((StiCheckBox)component).Checked.Value = path;
                }

                // Data sources and business objects always end up as a data band, which replaces
                // any earlier choice. On form pages they give no component, so the drag is
                // cancelled.
                if (dataSource != null || businessObject != null) {
                    if (this.Designer.Report.GetCurrentPage() is IStiForm) {
                        component = null;
                    }
                    else {
                        // This static flag is set only for data bands and is cleared again after
                        // StartDragDrop returns.
                        StiWpfDesignerDragDrop.DragDropDataBand = true;

                        component = StiActivator.CreateObject(typeof(StiDataBand)) as StiDataBand;
                        if (dataSource != null) {
                            ((StiDataBand)component).DataSourceName = StiNameValidator.CorrectName(dataSource.Name, this.Designer.Report, false);
                        }
                        else {
                            ((StiDataBand)component).BusinessObjectGuid = businessObject.Guid;
                        }
                        // The name is the localized band name plus the data source name, or "Data"
                        // plus that name, e.g. "DataCustomers" for a source named Customers.
                        component.Name = StiNameCreation.CreateName(this.Designer.Report, this.Designer.Report.Info.GenerateLocalizedName ? component.LocalizedName + ((StiDataBand)component).DataSourceName : $"Data{((StiDataBand)component).DataSourceName}", false, false, true);
                    }
                }

                // Reached with null for formats, data sources or business objects on form pages.
                if (component == null)
                    return;

                // When the designer's CreateLabel is off, no caption text goes with the drag.
                if (!this.Designer.CreateLabel) {
                    text = null;
                }
                // Path, label text and the source node are handed over together, so the drag-drop
                // code can place both the component and its label.
                StiWpfDesignerDragDrop.StartDragDrop(this.Designer, component, rootControl.dictionaryControl, node, path, text, StiGuiMode.Wpf);
                StiWpfDesignerDragDrop.DragDropDataBand = false;
            }
        }
        /// <summary>
        /// Clears the show-more flag and redraws the empty-state view to match.
        /// </summary>
        internal void ProcessShowMore() {
            this.isShowMore = false;
            UpdateDictionaryEmptyState();
        }

        /// <summary>
        /// The warning text gets two line breaks as its format argument. Only a Yes answer changes
        /// the report.
        /// </summary>
        internal async Task ProcessEmbedAllDataAsync() {
            var result = StiMessageBox.Show(this.Designer.Parameters.GetRootWindow(), string.Format(StiLocalization.Get("Messages", "ThisFunctionEmbedsAllReportDataToTheReport"), Environment.NewLine + Environment.NewLine), "Stimulsoft Designer", MessageBoxButton.YesNo, MessageBoxImage.Warning);

            if (result == MessageBoxResult.Yes) {
                // The undo point is saved before the snapshot, so the embedding can be undone as
                // one step. The dictionary is rebuilt afterwards to show the new data.
                this.Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEmbedAllDataToResources"));
                await StiDataResourceHelper.SaveSnapshotAsync(this.Designer.Report);
                BuildDictionary();
            }
        }

        /// <summary>
        /// Without a report, the tree is not built and the settings button, tree and toolbar are
        /// disabled. With a report, they are enabled again. The empty state is updated in both
        /// cases.
        /// </summary>
        private void OnRefreshDictionary(object sender, RoutedEventArgs e) {
            if (this.Report != null) {

                rootControl.dictionaryControl.Build(this.Report, false);

                rootControl.buttonSettings.IsEnabled = true;
                rootControl.dictionaryControl.IsEnabled = true;
                rootControl.toolBar.IsEnabled = true;
            }
            else {
                rootControl.buttonSettings.IsEnabled = false;
                rootControl.dictionaryControl.IsEnabled = false;
                rootControl.toolBar.IsEnabled = false;
            }

            UpdateDictionaryEmptyState();
        }

        /// <summary>
        /// Order matters: external DoubleClick handlers run first and can stop all further handling
        /// through Handled. Next comes the LockState check. Then the designer either creates a
        /// field or falls back to editing the node.
        /// </summary>
        private async void tvDataMouseDoubleClick(object sender, MouseButtonEventArgs e) {
            var tvi = rootControl.dictionaryControl.tvData.SelectedItem as StiTreeViewItem;
            if (tvi != null) {
                if (DoubleClick != null) {
                    var evntArgs = new StiDictionaryDoubleClickArgs(tvi);
                    DoubleClick(this, evntArgs);
                    if (evntArgs.Handled)
                        return;
                }
                // Nothing more happens while LockState is false.
                if (!this.LockState)
                    return;

                if (this.Designer.CreateFieldOnDoubleClick) {
                    // Only columns, parameters and resources create fields. Other tags do nothing
                    // in this mode, and the designer is not refreshed.
                    if (tvi.Tag is StiDataColumn || tvi.Tag is StiDataParameter || tvi.Tag is StiResource) {
                        var dataCol = tvi.Tag as StiDataColumn;
                        var dataParam = tvi.Tag as StiDataParameter;
                        var resource = tvi.Tag as StiResource;

                        // A resource leaves dataSource null, so in that case only bands with a
                        // null DataSource count as matches.
                        var dataSource = default(StiDataSource);
                        if (dataCol != null) {
                            dataSource = dataCol.DataSource;
                        }
                        if (dataParam != null) {
                            dataSource = dataParam.DataSource;
                        }

                        StiDataBand dataBand = null;
                        StiDataBand bandLast = null;
                        StiDataBand bandSelected = null;
                        var bands = new List<StiDataBand>();

                        // One scan of the current page collects three things: the first data band
                        // met (kept in bandLast), the first selected band, and all bands bound to
                        // dataSource.
                        var comps = this.Designer.Report.GetCurrentPage().GetComponents();
                        foreach (StiComponent comp in comps) {
                            var band = comp as StiDataBand;
                            if (band != null) {
                                if (bandLast == null) {
                                    bandLast = band;
                                }
                                if (bandSelected == null && band.IsSelected) {
                                    bandSelected = band;
                                }
                                if (band.DataSource == dataSource) {
                                    bands.Add(band);
                                }
                            }
                        }
                        // Among matching bands, the first one wins unless it is not selected and a
                        // later selected one exists. In that case the selected one is taken.
                        if (bands.Count > 0) {
                            foreach (var band in bands) {
                                if (dataBand == null) {
                                    dataBand = band;
                                }
                                else if (!dataBand.IsSelected && band.IsSelected) {
                                    dataBand = band;
                                    break;
                                }
                            }
                        }
                        // If no band matches, the designer uses the selected band of any source,
                        // otherwise the first band. If there is no band at all, nothing is added
                        // but the designer is still refreshed.
                        if (dataBand == null) {
                            if (bandSelected != null) {
                                dataBand = bandSelected;
                            }
                            else {
                                dataBand = bandLast;
                            }
                        }

                        if (dataBand != null) {

                            StiBaseStyle style = new StiStyle();

                            // right ends as the largest Right edge in the band, which is where the
                            // new field starts. The style follows the rightmost component that
                            // does not ignore styles.
                            var right = 0d;
                            foreach (StiComponent cmp in dataBand.Components) {
                                if (right < cmp.Right) {
                                    right = cmp.Right;
                                    if (!(cmp is IStiIgnoryStyle)) {
                                        style = StiBaseStyle.GetStyle(cmp);
                                    }
                                }
                            }

                            // For an empty band, UseLastFormat switches to the designer's current
                            // style instead of a plain new StiStyle.
                            if (dataBand.Components.Count == 0 && this.Designer.Report.Info.UseLastFormat) {
                                style = this.Designer.CurrentStyle;
                            }

                            // The undo point is saved before any component is added, so the whole
                            // insert, captions included, undoes at once.
                            if (resource != null) {
                                this.Designer.UndoRedoSave($"{StiLocalization.Get("PropertyMain", "Create")} {StiLocalization.Get("PropertyMain", "Resource")}", true);
                            }
                            else {
                                this.Designer.UndoRedoSave($"{StiLocalization.Get("PropertyMain", "Create")} {StiLocalization.Get("Components", "StiText")}", true);
                            }

                            // The width is an eighth of the band width, aligned to the page grid.
                            // For example, a band 8 units wide gives 1 unit before alignment.
                            var width = StiAlignValue.AlignToMaxGrid(dataBand.Width / 8, this.Designer.Report.GetCurrentPage().GridSize, true);
                            var rect = new RectangleD(right, 0, width, dataBand.Height);

                            // Exactly one of these is non-null: an image for resources, a text for
                            // columns and parameters.
                            var textItem = resource == null ? StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text, new object[] { rect }) as StiText : null;
                            var imageItem = resource != null ? StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Image, new object[] { rect }) as StiImage : null;

                            if (textItem != null) {
                                style.SetStyleToComponent(textItem);
                            }
                            if (imageItem != null) {
                                style.SetStyleToComponent(imageItem);
                            }

                            if (resource != null) {
                                imageItem.ImageURL.Value = StiHyperlinkProcessor.CreateResourceName(resource.Name);
                                dataBand.Components.Add(imageItem);
                            }
                            else if (dataCol != null) {
                                // Columns and parameters are both written as braced expressions
                                // and marked with the DataColumn text type.
                                textItem.Text = $"{{{StiCloudDataBuilderEx.GetColumnPathFromNode(tvi, false)}}}";
                                textItem.Type = StiSystemTextType.DataColumn;
                                dataBand.Components.Add(textItem);
                            }
                            else {
                                textItem.Text = $"{{{StiCloudDataBuilderEx.GetParameterPathFromNode(tvi)}}}";
                                textItem.Type = StiSystemTextType.DataColumn;
                                dataBand.Components.Add(textItem);
                            }

                            // Each header band that belongs to the data band gets a caption above
                            // the new field.
                            var builder = StiV1Builder.GetBuilder(typeof(StiDataBand)) as StiDataBandV1Builder;
                            var headers = builder.GetHeaders(dataBand);
                            foreach (StiHeaderBand band in headers) {
                                // Per header, only the style is taken from the rightmost
                                // component. The caption keeps the data band's rect for x and
                                // width, so it lines up with the new field.
                                right = 0d;
                                foreach (StiComponent cmp in band.Components) {
                                    if (right < cmp.Right) {
                                        right = cmp.Right;
                                        if (!(cmp is IStiIgnoryStyle)) {
                                            style = StiBaseStyle.GetStyle(cmp);
                                        }
                                    }
                                }

                                // The caption is centred and takes the header's height instead of
                                // the data band's.
                                var textCaption = new StiText(rect) {
                                    Height = band.Height,
                                    HorAlignment = StiTextHorAlignment.Center
                                } as StiText;

                                if (!(textCaption is IStiIgnoryStyle)) {
                                    style.SetStyleToComponent(textCaption);
                                }

                                if (resource != null) {
                                    textCaption.Text = ((StiResource)tvi.Tag).Alias;
                                }
                                else if (dataCol != null) {
                                    textCaption.Text = ((StiDataColumn)tvi.Tag).Alias;
                                }
                                else {
                                    // A leading "@" is dropped from parameter captions, e.g.
                                    // "@CustomerId" becomes "CustomerId".
                                    var pName = ((StiDataParameter)tvi.Tag).Name;

                                    if (pName.StartsWith("@", StringComparison.InvariantCulture))
                                        pName = pName.Substring(1);

                                    textCaption.Text = pName;
                                }

                                band.Components.Add(textCaption);
                            }
                        }
                        // Repaints so that the new field and captions appear.
                        this.Designer.Refresh();
                    }
                }
                else if (rootControl.buttonEdit.IsEnabled) {
                    // With field creation off, a double-click edits the node, but only when the
                    // Edit button is enabled.
                    await ProcessEditAsync();
                }
            }
        }

        /// <summary>
        /// Moves the selected node to the place of its previous sibling in the parent
        /// StiTreeViewItem. This requires that such a sibling exists.
        /// </summary>
        internal void ProcessUp() {
            var node = rootControl.dictionaryControl.tvData.SelectedItem as StiTreeViewItem;
            if (node == null || node.Tag == null)
                return;

            var index = ((StiTreeViewItem)node.Parent).Items.IndexOf(node) - 1;
            MoveNode(node, ((StiTreeViewItem)node.Parent).Items[index] as StiTreeViewItem);
        }

        /// <summary>
        /// Moves the selected node to the place of its next sibling in the parent StiTreeViewItem.
        /// This requires that such a sibling exists.
        /// </summary>
        internal void ProcessDown() {
            var node = rootControl.dictionaryControl.tvData.SelectedItem as StiTreeViewItem;
            if (node == null || node.Tag == null)
                return;

            var index = ((StiTreeViewItem)node.Parent).Items.IndexOf(node) + 1;
            MoveNode(node, ((StiTreeViewItem)node.Parent).Items[index] as StiTreeViewItem);
        }
        #endregion

    }
}
