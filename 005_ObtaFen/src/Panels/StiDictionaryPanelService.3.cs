/*
 * Handles user actions on the report dictionary tree in the designer. Dragging a node builds a
 * report component that matches the node's Tag and hands it to the WPF drag-drop helper.
 * Double-clicking a field adds a text or image to a data band and a caption to each of its
 * headers. The remaining handlers refresh the tree and toggle the panel controls, embed all report
 * data after a confirmation, and move a node among its siblings. They all work through the shared
 * rootControl.dictionaryControl and the Designer's current report page. StartItemDrag also sets
 * and clears the static StiWpfDesignerDragDrop.DragDropDataBand flag around its drag call.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using ObtaFen.Dictionary;
using ObtaFen.Designer;
using StiCheckBox = Stimulsoft.Report.Components.StiCheckBox;
using StiMessageBox = Stimulsoft.Controls.Wpf.StiMessageBox;

namespace ObtaFen.Panels
{
    public sealed partial class StiDictionaryPanelService : StiPanelService
    {
        #region Methods.
        /// <summary>
        /// Works in two phases. First it classifies node.Tag by runtime type into an expression
        /// text, a label name and a set of flags, with each type gated by its CanDragDrop switch on
        /// the dictionary control. Then it picks the component from those results and from whether
        /// the current page is a dialog form, and starts the drag. No drag starts when text stays
        /// null or no component is chosen.
        /// </summary>
        private void StartItemDrag(StiTreeViewItem node)
        {
            // A null node has nothing to drag.
            if (node == null) return;

            string text = null;
            // Default label is the Tag's string form with every brace removed, so a Tag of
            // "{Today}" gives "Today". Later branches overwrite it or null it out to suppress the
            // label.
            string name = node.Tag.ToString().Replace("{", string.Empty).Replace("}", string.Empty);
            string url = null;
            StiAggregateFunctionService total = null;
            StiVariable variable = null;
            StiUserFunction function = null;
            StiFormatService textFormatService = null;
            bool isCheck = false;
            bool isImage = false;
            bool isBool = false;
            bool isReport = false;
            StiResourceType resType = StiResourceType.Image;
            StiDataSource dataSource = null;
            StiBusinessObject businessObject = null;

            // A string Tag, such as a system variable entry, is used as the expression text as is.
            var columnSrc = node.Tag as string;
            if (columnSrc != null)
                text = columnSrc;

            var dataColumn = node.Tag as StiDataColumn;
            // A column is used only when column dragging is allowed. Otherwise the else chain
            // runs, and its casts leave text as set above.
            if (dataColumn != null && this.rootControl.dictionaryControl.CanDragDropDataColumn)
            {
                // The expression is the column path built from the node's position in the tree.
                // The label is the column alias.
                text = StiCloudDataBuilderEx.GetColumnPathFromNode(node, false);
                name = dataColumn.Alias;

                // A bool column becomes a dialog checkbox control on a form page and a report
                // check box elsewhere. An Image or byte[] column becomes an image component.
                if (dataColumn.Type == typeof(bool) &&
                    this.Designer.Report.GetCurrentPage() is IStiForm)
                {
                    isCheck = true;
                }
                else if (dataColumn.Type == typeof(bool))
                {
                    isBool = true;
                }
                else if (dataColumn.Type == typeof(Image) ||
                         dataColumn.Type == typeof(byte[]))
                {
                    isImage = true;
                }
            }
            else
            {
                var resource = node.Tag as StiResource;
                if (resource != null && this.rootControl.dictionaryControl.CanDragDropResource)
                {
                    // Only these four resource types can be dragged. All four set isReport, and
                    // resType decides the concrete component later. The same resource reference
                    // string from CreateResourceName serves as both url and text.
                    if (resource.Type == StiResourceType.Image || 
                        resource.Type == StiResourceType.Rtf || 
                        resource.Type == StiResourceType.Report || 
                        resource.Type == StiResourceType.ReportSnapshot)
                    {
                        isReport = true;

                        url = StiHyperlinkProcessor.CreateResourceName(resource.Name);
                        name = resource.Alias;
                        text = url;
                        resType = resource.Type;
                    }
                }

                // Checked after the resource branch, not instead of it, so a parameter Tag is
                // still handled here.
                var dataParameter = node.Tag as StiDataParameter;
                if (dataParameter != null && this.rootControl.dictionaryControl.CanDragDropDataParameter)
                {
                    text = StiCloudDataBuilderEx.GetParameterPathFromNode(node);
                    // A null name means no label is created for a dragged parameter.
                    name = null;

                }
                else
                {
                    var prop = node.Tag as PropertyInfo;
                    if (prop != null && this.rootControl.dictionaryControl.CanDragDropProperty)
                    {
                        text = StiCloudDataBuilderEx.GetPropertyInfoPathFromNode(node);
                        name = prop.Name;
                    }
                    else
                    {
                        
                        total = node.Tag as StiAggregateFunctionService;
                        if (total != null && this.rootControl.dictionaryControl.CanDragDropTotals)
                        {
                            // An aggregate becomes a call with empty parentheses, for example
                            // "Sum()", and gets the localized "Total" label.
                            text = total.ServiceName + "()";
                            name = StiLocalization.Get("PropertyMain", "Total");
                        }
                        else
                        {
                            variable = node.Tag as StiVariable;
                            if (variable != null && this.rootControl.dictionaryControl.CanDragDropVariable)
                            {
                                // A variable contributes its expression string and is labelled by
                                // its alias.
                                text = StiVariable.GetExpressionString(variable);
                                name = variable.Alias;
                            }
                            else
                            {
                                function = node.Tag as StiUserFunction;
                                if (function != null && this.rootControl.dictionaryControl.CanDragDropFunction)
                                {
                                    // The call template holds Count-1 commas as argument slots.
                                    // Three arguments give "Name(,,)", while one, zero or null
                                    // arguments give "Name()".
                                    text = $"{function.Name}({((function.Arguments == null || function.Arguments.Count == 0) ? string.Empty : new string(',', function.Arguments.Count - 1))})";
                                    name = function.Name;
                                }
                                else
                                {
                                    var fn = node.Tag as StiFunction;
                                    if (fn != null && this.rootControl.dictionaryControl.CanDragDropFunction)
                                    {
                                        // Same template built from ArgumentNames. Two names give
                                        // "FunctionName(,)".
                                        text = $"{fn.FunctionName}({((fn.ArgumentNames == null || fn.ArgumentNames.Length == 0) ? string.Empty : new string(',', fn.ArgumentNames.Length - 1))})";
                                        name = fn.FunctionName;
                                    }
                                    else
                                    {
                                        textFormatService = node.Tag as StiFormatService;
                                        if (textFormatService != null && this.rootControl.dictionaryControl.CanDragDropTextFormat)
                                        {
                                            // Text formats, data sources and business objects set
                                            // text to an empty string rather than null, so the
                                            // drag still proceeds. Because the text is empty, the
                                            // brace wrapping below is skipped. Their component is
                                            // chosen later from the remembered object.
                                            text = string.Empty;
                                            name = null;
                                        }
                                        else
                                        {
                                            dataSource = node.Tag as StiDataSource;
                                            if (dataSource != null && this.rootControl.dictionaryControl.CanDragDropDataSource)
                                            {
                                                text = string.Empty;
                                                name = null;
                                            }
                                            else
                                            {
                                                businessObject = node.Tag as StiBusinessObject;
                                                if (businessObject != null && this.rootControl.dictionaryControl.CanDragDropBusinessObjectColumn)
                                                {
                                                    text = string.Empty;
                                                    name = null;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // A null text means no Tag type matched under the allowed switches, so nothing is
            // dragged.
            if (text != null)
            {
                // Text is wrapped only when AddParentheses is on, the text is non-empty and it
                // holds no brace yet. "Customers.Name" becomes "{Customers.Name}", while
                // "{Customers.Name}" stays the same.
                if (this.rootControl.dictionaryControl.AddParentheses && text.Length > 0 && text.IndexOf("{") == -1) text = "{" + text + "}";

                StiComponent component = null;

                // The parent is matched by its Tag's string against the localized
                // "SystemVariables" caption. Children of that category always get a plain text box
                // or text.
                if (node.Parent != null &&
                    ((StiTreeViewItem)node.Parent).Tag != null &&
                    ((StiTreeViewItem)node.Parent).Tag.ToString() == StiLocalization.Get("PropertyMain", "SystemVariables"))
                {
                    // IStiForm pages take controls from the dialogs provider, and report pages get
                    // an StiText.
                    if (Designer.Report.GetCurrentPage() is IStiForm)
                    {
                        component = StiDialogsProvider.GetProvider(Designer.Report).CreateTextBoxControl() as StiComponent;
                    }
                    else
                    {
                        component = StiActivator.CreateObject(typeof(StiText)) as StiText;
                    }
                }
                else if (total != null)
                {
                    // Totals are also shown as a plain text box or text.
                    if (Designer.Report.GetCurrentPage() is IStiForm)
                    {
                        component = StiDialogsProvider.GetProvider(Designer.Report).CreateTextBoxControl() as StiComponent;
                    }
                    else
                    {
                        component = StiActivator.CreateObject(typeof(StiText)) as StiText;
                    }
                }
                else if (variable != null && StiTypeFinder.FindType(variable.Type, typeof(Image)))
                {
                    // An Image-typed variable becomes a picture box on forms. On report pages it
                    // becomes an image whose ImageData is the "{Name}" expression, built from the
                    // variable's Name rather than its alias.
                    if (Designer.Report.GetCurrentPage() is IStiForm)
                    {
                        component = StiDialogsProvider.GetProvider(Designer.Report).CreatePictureBoxControl() as StiComponent;
                    }
                    else
                    {
                        component = StiActivator.CreateObject(typeof(StiImage)) as StiImage;
                        ((StiImage)component).ImageData.Value = "{" + variable.Name + "}";
                    }
                }
                else if (textFormatService != null)
                {
                    if (Designer.Report.GetCurrentPage() is IStiForm)
                    {
                        // A text format has no form-page component, so the drag is abandoned at
                        // the null check below.
                        component = null;
                    }
                    else
                    {
                        // The format is cloned, so the dropped text does not share the
                        // dictionary's format instance.
                        component = StiActivator.CreateObject(typeof(StiText)) as StiText;
                        ((StiText)component).TextFormat = textFormatService.Clone() as StiFormatService;
                    }
                }
                else
                {
                    if (Designer.Report.GetCurrentPage() is IStiForm)
                    {
                        component = StiDialogsProvider.GetProvider(Designer.Report).CreateTextBoxControl() as StiComponent;
                    }
                    else
                    {
                        component = StiActivator.CreateObject(typeof(StiText)) as StiText;
                    }
                }

                // These flags replace the component chosen above. A bool column on a form becomes
                // a checkbox control captioned with the column alias and bound to the expression.
                // Its label is dropped because the caption already shows the name.
                if (isCheck)
                {
                    component = StiDialogsProvider.GetProvider(Designer.Report).CreateCheckBoxControl() as StiComponent;
                    ((IStiCheckBoxControl)component).Text = dataColumn.Alias;
                    ((IStiCheckBoxControl)component).CheckedBinding = text;
                    name = null;
                }
                else if (isImage)
                {
                    // DataColumn takes the path without braces, so "{Products.Picture}" becomes
                    // "Products.Picture". This undoes any wrapping added by AddParentheses.
                    component = StiActivator.CreateObject(typeof(StiImage)) as StiImage;
                    ((StiImage)component).DataColumn = text.Replace("{", string.Empty).Replace("}", string.Empty);
                }
                else if (isReport)
                {
                    // Concrete types are read from StiOptions.Designer.ComponentsTypes rather than
                    // fixed with typeof, and each type gets the resource reference in its own URL
                    // property. Report and ReportSnapshot share one sub-report case.
                    switch (resType)
                    {
                        case StiResourceType.Image:
                            {
                                component = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Image) as StiImage;
                                ((StiImage)component).ImageURL.Value = url;
                                break;
                            }
                        case StiResourceType.Rtf:
                            {
                                component = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.RickText) as StiRichText;
                                ((StiRichText)component).DataUrl.Value = url;
                                break;
                            }
                        case StiResourceType.Report:
                        case StiResourceType.ReportSnapshot:
                            {
                                component = StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.ComplexComponents.SubReport) as StiSubReport;
                                ((StiSubReport)component).SubReportUrl = url;
                                break;
                            }
                    }
                }
                else if (isBool)
                {
                    // A bool column on a report page becomes a check box whose Checked expression
                    // is the column expression.
                    component = StiActivator.CreateObject(typeof(StiCheckBox)) as StiCheckBox;
                    ((StiCheckBox)component).Checked.Value = text;
                }

                // A data source or business object becomes a data band. Dialog forms get no band,
                // which ends the drag without the static flag ever being raised.
                if (dataSource != null || businessObject != null)
                {
                    if (Designer.Report.GetCurrentPage() is IStiForm)
                    {
                        component = null;
                    }
                    else
                    {
                        // Raised before the drag starts and cleared after StartDragDrop returns at
                        // the end of this method.
                        Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DragDropDataBand = true;

                        component = StiActivator.CreateObject(typeof(StiDataBand)) as StiDataBand;

                        // A data source binds by its name, corrected by the name validator against
                        // the report. A business object binds by its Guid instead.
                        if (dataSource != null)
                        {
                            ((StiDataBand)component).DataSourceName = StiNameValidator.CorrectName(dataSource.Name, this.Designer.Report, false);
                        }
                        else
                        {
                            ((StiDataBand)component).BusinessObjectGuid = businessObject.Guid;
                        }

                        // The name seed is the band's localized name plus DataSourceName when
                        // GenerateLocalizedName is set, otherwise "Data" plus DataSourceName, as
                        // in "DataCustomers". The seed is then passed to
                        // StiNameCreation.CreateName with the report.
                        component.Name =
                        StiNameCreation.CreateName(
                            Designer.Report,
                            Designer.Report.Info.GenerateLocalizedName ?
                            (component.LocalizedName + ((StiDataBand)component).DataSourceName) :
                            ("Data" + ((StiDataBand)component).DataSourceName),
                            false, false, true);
                    }
                }

                // Reached as null on form pages for text formats, data sources and business
                // objects.
                if (component == null) return;
                // When the designer's CreateLabel option is off, only the component is dropped,
                // with no label beside it.
                if (!this.Designer.CreateLabel)
                {
                    name = null;
                }

                Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.StartDragDrop(this.Designer, component, this.rootControl.dictionaryControl, node, text, name, StiGuiMode.Wpf);
                // Cleared after the drag call so later drags do not inherit the data-band mode.
                Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DragDropDataBand = false;
            }
        }

        /// <summary>
        /// Clears the show-more state and then recomputes the dictionary's empty-state display.
        /// </summary>
        internal void ProcessShowMore()
        {
            isShowMore = false;
            UpdateDictionaryEmptyState();
        }

        /// <summary>
        /// Asks for confirmation before embedding, passing two line breaks as the message's format
        /// argument. Any exception, including one from the awaited snapshot, is shown through
        /// StiExceptionProvider and not rethrown.
        /// </summary>
        internal async Task ProcessEmbedAllDataAsync()
        {
            try
            {
                var result = StiMessageBox.Show(
                this.Designer.Parameters.GetRootWindow(),
                string.Format(StiLocalization.Get("Messages", "ThisFunctionEmbedsAllReportDataToTheReport"), Environment.NewLine + Environment.NewLine),
                "Stimulsoft Designer",
                MessageBoxButton.YesNo,
                MessageBoxImage.Warning);

                if (result == MessageBoxResult.Yes)
                {
                    // The undo point is saved before the report changes, so undo returns to the
                    // state before embedding.
                    this.Designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuEmbedAllDataToResources"));
                    await StiDataResourceHelper.SaveSnapshotAsync(this.Designer.Report);
                    // The dictionary is rebuilt after the snapshot so the tree reflects the
                    // embedded data.
                    BuildDictionary();
                }
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// A report present means the tree is rebuilt and the settings button, tree and toolbar are
        /// enabled. No report means all three are disabled. The empty state is updated in both
        /// cases.
        /// </summary>
        private void OnRefreshDictionary(object sender, RoutedEventArgs e)
        {
            if (this.Report != null)
            {
                this.rootControl.dictionaryControl.Build(this.Report, false);
                this.rootControl.buttonSettings.IsEnabled = true;
                this.rootControl.dictionaryControl.IsEnabled = true;
                this.rootControl.toolBar.IsEnabled = true;
            }
            else
            {
                this.rootControl.buttonSettings.IsEnabled = false;
                this.rootControl.dictionaryControl.IsEnabled = false;
                this.rootControl.toolBar.IsEnabled = false;
            }
            UpdateDictionaryEmptyState();
        }

        /// <summary>
        /// Subscribers of DoubleClick run first and can cancel the default action by setting
        /// Handled. The default is to create a field when CreateFieldOnDoubleClick is set, or else
        /// to open the editor when the edit button is enabled. Both apply only while LockState is
        /// true.
        /// </summary>
        private async void tvDataMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var selectedItem = this.rootControl.dictionaryControl.treeViewData.SelectedItem as StiTreeViewItem;

            if (selectedItem != null)
            {
                if (DoubleClick != null)
                {
                    var eBefore = new StiDictionaryDoubleClickArgs(selectedItem);
                    DoubleClick(this, eBefore);
                    if (eBefore.Handled) return;
                }

                if (LockState)
                {
                    if (this.Designer.CreateFieldOnDoubleClick)
                    {
                        // Only columns, parameters and resources create a field on double-click.
                        if (selectedItem.Tag is StiDataColumn || 
                            selectedItem.Tag is StiDataParameter || 
                            selectedItem.Tag is StiResource)
                        {
                            var column = selectedItem.Tag as StiDataColumn;
                            var parameter = selectedItem.Tag as StiDataParameter;
                            var resource = selectedItem.Tag as StiResource;
                            StiDataSource source = null;

                            // For a resource, source stays null, so bandList collects the bands
                            // whose DataSource is null.
                            if (column != null) source = column.DataSource;
                            if (parameter != null) source = parameter.DataSource;

                            StiDataBand bandFirst = null;
                            StiDataBand bandCurrent = null;
                            StiDataBand bandSelect = null;
                            var bandList = new System.Collections.Generic.List<StiDataBand>();

                            // A single pass over the page's components records the first data
                            // band, the first selected data band and every band bound to source.
                            StiComponentsCollection components = this.Designer.Report.GetCurrentPage().GetComponents();
                            foreach (StiComponent comp in components)
                            {
                                var bandData = comp as StiDataBand;
                                if (bandData != null)
                                {
                                    if (bandFirst == null) bandFirst = bandData;
                                    if (bandSelect == null && bandData.IsSelected) bandSelect = bandData;

                                    if (bandData.DataSource == source) bandList.Add(bandData);
                                }
                            }

                            // The first matching band is chosen, then switched to the first later
                            // band that is selected when the first is not. With bands A, B and C
                            // and only C selected, C is chosen. If A is selected, A stays.
                            if (bandList.Count > 0)
                            {
                                foreach (var comp in bandList)
                                {
                                    if (bandCurrent == null)
                                    {
                                        bandCurrent = comp;
                                    }
                                    else
                                    {
                                        if (!bandCurrent.IsSelected && comp.IsSelected)
                                        {
                                            bandCurrent = comp;
                                            break;
                                        }
                                    }
                                }
                            }

                            // With no band bound to the source, the selected data band is used,
                            // else the first. A page without data bands creates nothing but is
                            // still refreshed.
                            if (bandCurrent == null)
                            {
                                if (bandSelect != null)
                                {
                                    bandCurrent = bandSelect;
                                }
                                else
                                {
                                    bandCurrent = bandFirst;
                                }
                            }

                            if (bandCurrent != null)
                            {
                                StiBaseStyle style = new StiStyle();
                                double value = 0d;
                                // The new field goes right of the band's rightmost component and
                                // copies that component's style unless it implements
                                // IStiIgnoreStyle. With components ending at 2.0 and 3.5, value
                                // becomes 3.5.
                                foreach (StiComponent comp in bandCurrent.Components)
                                {
                                    if (value < comp.Right)
                                    {
                                        value = comp.Right;
                                        if (!(comp is IStiIgnoreStyle)) style = StiBaseStyle.GetStyle(comp);
                                    }
                                }

                                // An empty band falls back to the designer's current style when
                                // the report's UseLastFormat is set. Otherwise it keeps the
                                // default new StiStyle.
                                if (bandCurrent.Components.Count == 0 && this.Designer.Report.Info.UseLastFormat)
                                {
                                    style = this.Designer.CurrentStyle;
                                }

                                if (resource != null)
                                {
                                    // The undo point is saved before the band changes. Its caption
                                    // names a resource or a text depending on what is created.
                                    this.Designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Create") + " " + StiLocalization.Get("PropertyMain", "Resource"), true);
                                }
                                else
                                {
                                    this.Designer.UndoRedoSave($"{StiLocalization.Get("PropertyMain", "Create")} {StiLocalization.Get("Components", "StiText")}", true);
                                }

                                // The width is one eighth of the band width, aligned with
                                // AlignToMaxGrid to the page grid. The rectangle starts at the
                                // rightmost edge found, at the top of the band, and spans the full
                                // band height.
                                double width = Stimulsoft.Base.StiAlignValue.AlignToMaxGrid(bandCurrent.Width / 8, this.Designer.Report.GetCurrentPage().GridSize, true);
                                var rect = new RectangleD(value, 0, width, bandCurrent.Height);
                                // Exactly one of text and image is created, an image for a
                                // resource and a text otherwise. Both use types from the designer
                                // options.
                                var text = resource == null ? StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text, new object[] { rect }) as StiText : null;
                                var image = resource != null ? StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Image, new object[] { rect }) as StiImage : null;

                                if (text != null) style.SetStyleToComponent(text);
                                if (image != null) style.SetStyleToComponent(image);

                                if (resource != null)
                                {
                                    image.ImageURL.Value = StiHyperlinkProcessor.CreateResourceName(resource.Name);
                                    bandCurrent.Components.Add(image);
                                }
                                else if (column != null)
                                {
                                    // "{{{0}}}" puts the path in single braces, so a column path
                                    // of Orders.Date becomes "{Orders.Date}".
                                    text.Text = string.Format("{{{0}}}", StiCloudDataBuilderEx.GetColumnPathFromNode(selectedItem, false));
                                    text.Type = StiSystemTextType.DataColumn;
                                    bandCurrent.Components.Add(text);
                                }
                                else
                                {
                                    // Reached only for a parameter, because the field types were
                                    // limited to column, parameter and resource above.
                                    text.Text = string.Format("{{{0}}}", StiCloudDataBuilderEx.GetParameterPathFromNode(selectedItem));
                                    text.Type = StiSystemTextType.DataColumn;
                                    bandCurrent.Components.Add(text);
                                }

                                // Each header of the chosen band gets a centered caption. value
                                // and style are recomputed per header, but the caption reuses the
                                // band field's rectangle with the header's height, so it sits
                                // above the new field.
                                var builder = StiV1Builder.GetBuilder(typeof(StiDataBand)) as StiDataBandV1Builder;
                                StiComponentsCollection headers = builder.GetHeaders(bandCurrent);
                                foreach (StiHeaderBand header in headers)
                                {
                                    value = 0d;
                                    foreach (StiComponent comp in header.Components)
                                    {
                                        if (value < comp.Right)
                                        {
                                            value = comp.Right;
                                            if (!(comp is IStiIgnoreStyle)) style = StiBaseStyle.GetStyle(comp);
                                        }
                                    }

                                    // The text variable is reused for the header caption.
                                    text = new StiText(rect)
                                    {
                                        Height = header.Height,
                                        HorAlignment = Stimulsoft.Base.Drawing.StiTextHorAlignment.Center,
                                    };
                                    if (!(text is IStiIgnoreStyle)) style.SetStyleToComponent(text);

                                    if (resource != null)
                                    {
                                        text.Text = ((StiResource)selectedItem.Tag).Alias;
                                    }
                                    else if (column != null)
                                    {
                                        text.Text = ((StiDataColumn)selectedItem.Tag).Alias;
                                    }
                                    else
                                    {
                                        // A leading "@" is dropped from the caption, so
                                        // "@CustomerId" shows as "CustomerId".
                                        string value2 = ((StiDataParameter)selectedItem.Tag).Name;
                                        if (value2.StartsWith("@", StringComparison.InvariantCulture)) value2 = value2.Substring(1);
                                        text.Text = value2;
                                    }

                                    header.Components.Add(text);
                                }
                            }
                            // The designer is refreshed even when no band was found.
                            this.Designer.Refresh();
                        }
                    }
                    else if (rootControl.buttonEdit.IsEnabled)
                    {
                        // Editing is awaited here, inside an async void event handler.
                        await this.ProcessEditAsync();
                    }
                }
            }
        }

        /// <summary>
        /// The target is the sibling just before the selected node in its parent's Items, so index
        /// 3 targets index 2. MoveNode does the move. The parent must be an StiTreeViewItem.
        /// </summary>
        internal void ProcessUp()
        {
            var selectedItem = this.rootControl.dictionaryControl.treeViewData.SelectedItem as StiTreeViewItem;
            if (selectedItem == null || selectedItem.Tag == null) return;
            int index = ((StiTreeViewItem)selectedItem.Parent).Items.IndexOf(selectedItem) - 1;
            MoveNode(selectedItem, ((StiTreeViewItem)selectedItem.Parent).Items[index] as StiTreeViewItem);
        }

        /// <summary>
        /// Same as ProcessUp but targets the following sibling, so index 3 targets index 4.
        /// </summary>
        internal void ProcessDown()
        {
            var selectedItem = this.rootControl.dictionaryControl.treeViewData.SelectedItem as StiTreeViewItem;
            if (selectedItem == null || selectedItem.Tag == null) return;
            int index = ((StiTreeViewItem)selectedItem.Parent).Items.IndexOf(selectedItem) + 1;
            MoveNode(selectedItem, ((StiTreeViewItem)selectedItem.Parent).Items[index] as StiTreeViewItem);
        }

        #endregion
    }
}
