/*
 * Exposes the dictionary panel's menu-visibility settings as service parameters and handles the
 * panel's menu, refresh and mouse events. Each parameter property reads and writes a static flag
 * in StiOptions.Designer.Panels.Dictionary, so every instance of the service and any other code
 * reading those options share one value. The popup handlers raise a global designer event and then
 * run BusinessObjectsCheck and RelationCheck. The refresh handler rebuilds the dictionary tree
 * from the current report, or disables the panel when there is none. The mouse handlers select the
 * clicked tree node and, on double-click, either drop a text or image component into a data band,
 * with titles in its header bands, or open the item editor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.WpfDesign;
using Stimulsoft.Report.WpfDesign.Dictionary;
using Stimulsoft.Controls.Wpf.ControlsV3;


namespace Stimulsoft.Report.WpfDesign 
{
    /// <summary>
    /// Represents a dictionary control panel.
    /// </summary>
    public partial class StiWpfDictionaryPanelService : StiWpfPanelService
    {
        #region Parameters
        /// <summary>
        /// There is no backing field: the getter and setter forward to a static option, so setting
        /// it on one panel changes it for all panels. DefaultValue only informs designers and
        /// serializers; the real starting value is whatever the static option holds. The other Show
        /// properties below follow the same pattern.
        /// </summary>
        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDictXmlImportMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDictXmlImportMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDictXmlImportMenuItem = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDictSaveMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDictSaveMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDictSaveMenuItem = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDictMergeMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDictMergeMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDictMergeMenuItem = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDictOpenMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDictOpenMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDictOpenMenuItem = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDictNewMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDictNewMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDictNewMenuItem = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowConnectionNewMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowConnectionNewMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowConnectionNewMenuItem = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowRelationNewMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowRelationNewMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowRelationNewMenuItem = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDataSourceNewMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDataSourceNewMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDataSourceNewMenuItem = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowBusinessObjectNewMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowBusinessObjectNewMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowBusinessObjectNewMenuItem = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowColumnNewMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowColumnNewMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowColumnNewMenuItem = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDataParameterNewMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDataParameterNewMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDataParameterNewMenuItem = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowSynchronizeMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowSynchronizeMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowSynchronizeMenuItem = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowViewDataMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowViewDataMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowViewDataMenuItem = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowPropertiesMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowPropertiesMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowPropertiesMenuItem = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowCategoryNewMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowCategoryNewMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowCategoryNewMenuItem = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowVariableNewMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowVariableNewMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowVariableNewMenuItem = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowResourceNewMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowResourceNewMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowResourceNewMenuItem = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowEditMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowEditMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowEditMenuItem = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDeleteMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowDeleteMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowDeleteMenuItem = value;
            }
        }

        /// <summary>
        /// Controls whether the panel's context menu is shown at all, independently of the per-item
        /// flags around it, through the same shared static option.
        /// </summary>
        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowContextMenu
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowContextMenu;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowContextMenu = value;
            }
        }

        /// <summary>
        /// Unlike most flags here, this one and ShowRemoveUnusedMenuItem declare
        /// DefaultValue(false), so serializers treat false as the unchanged state for them.
        /// </summary>
        [StiServiceParam, Browsable(false), DefaultValue(false)]
        [StiCategory("Parameters")]
        public bool ShowMarkUsedMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowMarkUsedMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowMarkUsedMenuItem = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(false)]
        [StiCategory("Parameters")]
        public bool ShowRemoveUnusedMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowRemoveUnusedMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowRemoveUnusedMenuItem = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowCalcColumnNewMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowCalcColumnNewMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowCalcColumnNewMenuItem = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowExpandAllMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowExpandAllMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowExpandAllMenuItem = value;
            }
        }

        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowCollapseAllMenuItem
        {
            get
            {
                return StiOptions.Designer.Panels.Dictionary.ShowCollapseAllMenuItem;
            }
            set
            {
                StiOptions.Designer.Panels.Dictionary.ShowCollapseAllMenuItem = value;
            }
        }
        #endregion

        #region Custom Components & Methods
        /// <summary>
        /// True while the dropFilesControl field holds an instance, and false once it is null.
        /// </summary>
        public bool IsDropFilesWizardActive => this.dropFilesControl != null;

        /// <summary>
        /// The global event is raised first, so external handlers see the menu before
        /// BusinessObjectsCheck and RelationCheck run. The New and Edit menu handlers below follow
        /// the same order.
        /// </summary>
        private void ActionsMenu_PopupOpen(object sender, RoutedEventArgs e)
        {
            StiOptions.Engine.GlobalEvents.InvokeDictionaryMenuActionsOpenInDesigner(sender);
            BusinessObjectsCheck();
            RelationCheck();
        }

        private void NewMenu_PopupOpen(object sender, RoutedEventArgs e)
        {
            StiOptions.Engine.GlobalEvents.InvokeDictionaryMenuNewOpenInDesigner(sender);
            BusinessObjectsCheck();
            RelationCheck();
        }

        /// <summary>
        /// The separator work runs only when at least one of the edit, properties or delete buttons
        /// is enabled by its flag.
        /// </summary>
        private void EditMenu_PopupOpen(object sender, RoutedEventArgs e)
        {
            if (ShowEditButton || ShowPropertiesMenuItem || ShowDeleteButton)
            {
                // Collapsed only when all four of save-resource, edit, properties and delete are
                // not Visible. For example, if ciEdit alone is Visible, the result is Visible.
                var visibility = 
                    ciSaveResource.Visibility != Visibility.Visible && ciEdit.Visibility != Visibility.Visible && 
                    ciProperties.Visibility != Visibility.Visible && ciDelete.Visibility != Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;

                // Scans from the end and stops at the first separator found, so only the separator
                // nearest the bottom of the Edit menu is shown or hidden.
                for (var index = ciEditMenu.Items.Count - 1; index >= 0; index--)
                {
                    if (ciEditMenu.Items[index] is StiMenuItemSeparator)
                    {
                        (ciEditMenu.Items[index] as StiMenuItemSeparator).Visibility = visibility;
                        break;
                    }
                }
            }

            StiOptions.Engine.GlobalEvents.InvokeDictionaryMenuEditOpenInDesigner(sender);
            BusinessObjectsCheck();
            RelationCheck();
        }

        /// <summary>
        /// Runs when the dictionary must be rebuilt. With a report it builds the tree and enables
        /// the tree, toolbar and settings button; without one it disables them, so the panel cannot
        /// act on a missing report.
        /// </summary>
        private void OnRefreshDictionary(object sender, EventArgs e)
        {
            if (this.Report != null)
            {
                // Format and HTML-tag entries are switched off before Build, so this rebuild does
                // not produce those parts of the tree.
                DictionaryControl.CanBuildFormats = false;
                DictionaryControl.CanBuildHtmlTags = false;

                // The empty-state check runs here before Build, and again at the end after the
                // enable/disable step. The final call happens whether or not a report exists.
                UpdateDictionaryEmptyState();
                DictionaryControl.Build(this.Report, false);

                // btSettings can be null, so it is checked before use; the tree and toolbar are
                // used without a check.
                if (this.btSettings != null)
                    this.btSettings.IsEnabled = true;

                this.DictionaryControl.IsEnabled = true;
                this.ToolBar.IsEnabled = true;
            }
            else
            {
                if (this.btSettings != null)
                    this.btSettings.IsEnabled = false;

                this.DictionaryControl.IsEnabled = false;
                this.ToolBar.IsEnabled = false;
            }

            UpdateDictionaryEmptyState();
        }

        /// <summary>
        /// Fires for any mouse button, so the node under the pointer becomes selected before any
        /// other handling, such as a context menu or double-click, reads SelectedItem.
        /// </summary>
        private void tvData_MouseDown(object sender, MouseButtonEventArgs e)
        {
            FrameworkElement originalElement = e.OriginalSource as FrameworkElement;
            // Walks up the logical Parent chain from the element that was hit to the enclosing
            // tree item. If the chain reaches null first, for example at an element without a
            // logical parent, nothing is selected.
            while (originalElement != null && !(originalElement is StiTreeViewItem))
            {
                originalElement = originalElement.Parent as FrameworkElement;
            }

            var treeViewItem = originalElement as StiTreeViewItem;
            if (treeViewItem != null)
                treeViewItem.IsSelected = true;
        }

        /// <summary>
        /// If CreateFieldOnDoubleClick is on, only column, parameter and resource nodes do
        /// anything; other node types are ignored. If it is off, the edit command runs when the
        /// Edit button is enabled.
        /// </summary>
        private void tvData_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var node = DictionaryControl.tvData.SelectedItem as StiTreeViewItem;

            if (node == null) return;

            if (this.Designer.CreateFieldOnDoubleClick)
            {
                if (node.Tag is StiDataColumn ||
                    node.Tag is StiDataParameter ||
                    node.Tag is StiResource)
                {
                    #region Create text component
                    var column = node.Tag as StiDataColumn;
                    var parameter = node.Tag as StiDataParameter;
                    var resource = node.Tag as StiResource;

                    // Resources have no data source, so dataSource stays null for them. The band
                    // match below then picks bands whose DataSource is also null.
                    StiDataSource dataSource = null;
                    if (column != null) dataSource = column.DataSource;
                    if (parameter != null) dataSource = parameter.DataSource;

                    StiDataBand dataBand = null;
                    StiDataBand firstDataBand = null;
                    StiDataBand selectedDataBand = null;
                    var foundDataBands = new List<StiDataBand>();
                    // One pass over the current page's components records three candidates: the
                    // first data band, the first selected data band, and every band bound to the
                    // node's data source.
                    var comps = this.Designer.Report.GetCurrentPage().GetComponents();
                    foreach (StiComponent comp in comps)
                    {
                        if (comp is StiDataBand dBand)
                        {
                            if (firstDataBand == null)
                                firstDataBand = dBand;

                            if (selectedDataBand == null && dBand.IsSelected)
                                selectedDataBand = dBand;

                            if (dBand.DataSource == dataSource)
                                foundDataBands.Add(dBand);
                        }
                    }
                    // Takes the first matching band, then moves to a later match only if the first
                    // is not selected and that later one is. For example, with matches A (not
                    // selected) and B (selected) the result is B. If A is selected, the result
                    // stays A.
                    if (foundDataBands.Count > 0)
                    {
                        foreach (StiDataBand band in foundDataBands)
                        {
                            if (dataBand == null)
                            {
                                dataBand = band;
                                continue;
                            }

                            if (dataBand == null || (!dataBand.IsSelected && band.IsSelected))
                            {
                                dataBand = band;
                                break;
                            }
                        }
                    }

                    // When no band uses the node's data source, the selected band is preferred,
                    // otherwise the first data band. If the page has no data band, nothing is
                    // created, but the designer is still refreshed.
                    if (dataBand == null)
                    {
                        if (selectedDataBand != null)
                            dataBand = selectedDataBand;
                        else
                            dataBand = firstDataBand;
                    }

                    if (dataBand != null)
                    {
                        StiBaseStyle style = new StiStyle();
                        double posX = 0;
                        // posX ends at the largest Right of the band's components, so the new
                        // component is placed after the rightmost one. For example, components
                        // ending at 2 and 5 give posX 5. The style is copied from the component
                        // that last raised posX, unless that component ignores styles.
                        foreach (StiComponent comp in dataBand.Components)
                        {
                            if (posX < comp.Right)
                            {
                                posX = comp.Right;
                                if (!(comp is IStiIgnoreStyle))
                                    style = StiBaseStyle.GetStyle(comp);
                            }
                        }

                        // An empty band has nothing to copy a style from, so the designer's
                        // current style is used when the report asks to reuse the last format.
                        if (dataBand.Components.Count == 0 && this.Designer.Report.Info.UseLastFormat)
                            style = this.Designer.CurrentStyle;

                        // The undo point is saved before any component is added, so a single undo
                        // removes both the new field and its header titles. The label is built
                        // from localized strings.
                        if (resource != null)
                            this.Designer.UndoRedoSave($"{StiLocalization.Get("PropertyMain", "Create")} {StiLocalization.Get("PropertyMain", "Resource")}", true);
                        else
                            this.Designer.UndoRedoSave($"{StiLocalization.Get("PropertyMain", "Create")} {StiLocalization.Get("Components", "StiText")}", true);

                        // The width is one eighth of the band's width, snapped to the page grid.
                        // For example, a band 16 units wide gives 2 before snapping.
                        var compWidth = StiAlignValue.AlignToMaxGrid(dataBand.Width / 8, this.Designer.Report.GetCurrentPage().GridSize, true);

                        // Y is 0 because the rectangle is relative to the band, and the height
                        // fills the whole band.
                        var compRect = new RectangleD(posX, 0, compWidth, dataBand.Height);

                        // Only one of the two is created: an image for a resource, a text
                        // otherwise. The concrete types come from the configured component types
                        // in StiOptions rather than being fixed here.
                        var txtComp = resource == null ? Stimulsoft.Base.StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Text, compRect) as StiText : null;
                        var imgComp = resource != null ? Stimulsoft.Base.StiActivator.CreateObject(StiOptions.Designer.ComponentsTypes.SimpleComponents.Image, compRect) as StiImage : null;

                        if (txtComp != null) 
                            style.SetStyleToComponent(txtComp);

                        if (imgComp != null)
                            style.SetStyleToComponent(imgComp);

                        if (resource != null)
                        {
                            // The image is bound to the resource by a resource-name reference
                            // built from its name, rather than by copying the image data.
                            imgComp.ImageURL.Value = StiHyperlinkProcessor.CreateResourceName(resource.Name);
                            dataBand.Components.Add(imgComp);
                        }
                        else if (column != null)
                        {
                            // The text becomes an expression in braces. For a column path P, the
                            // text is "{P}". Parameters follow the same form below, and both are
                            // typed as DataColumn.
                            txtComp.Text = $"{{{StiWpfDataBuilderEx.GetColumnPathFromNode(node, false)}}}";
                            txtComp.Type = StiSystemTextType.DataColumn;
                            dataBand.Components.Add(txtComp);
                        }
                        else
                        {
                            txtComp.Text = $"{{{StiWpfDataBuilderEx.GetParameterPathFromNode(node)}}}";
                            txtComp.Type = StiSystemTextType.DataColumn;
                            dataBand.Components.Add(txtComp);
                        }

                        // For each header band attached to the chosen data band, a title is added
                        // above the new field.
                        var dbV1Builder = StiV1Builder.GetBuilder(typeof(StiDataBand)) as StiDataBandV1Builder;
                        var headers = dbV1Builder.GetHeaders(dataBand);
                        // The scan over the header's components here only updates the style. The
                        // title reuses compRect, so it shares the data component's X and width and
                        // takes the header band's height.
                        foreach (StiHeaderBand hBand in headers)
                        {
                            posX = 0;
                            foreach (StiComponent comp in hBand.Components)
                            {
                                if (posX < comp.Right)
                                {
                                    posX = comp.Right;
                                    if (!(comp is IStiIgnoreStyle))
                                        style = StiBaseStyle.GetStyle(comp);
                                }
                            }

                            var hTxtComp = new StiText(compRect)
                            {
                                Height = hBand.Height,
                                HorAlignment = Base.Drawing.StiTextHorAlignment.Center
                            };
                            // From here txtComp refers to the header title, not to the component
                            // placed in the data band.
                            txtComp = hTxtComp;

                            if (!(txtComp is IStiIgnoreStyle))
                                style.SetStyleToComponent(txtComp);

                            // The title shows the resource or column alias. For a parameter it
                            // shows the name without a leading "@", so "@Id" becomes "Id".
                            if (resource != null)
                                txtComp.Text = (node.Tag as StiResource).Alias;
                            else if (column != null)
                                txtComp.Text = (node.Tag as StiDataColumn).Alias;
                            else
                            {
                                var paramName = (node.Tag as StiDataParameter).Name;
                                if (paramName.StartsWith("@", StringComparison.InvariantCulture))
                                    paramName = paramName.Substring(1);
                                txtComp.Text = paramName;
                            }

                            hBand.Components.Add(txtComp);
                        }
                    }

                    // Runs whether or not a band was found, so the designer redraws after any
                    // double-click on these node types.
                    this.Designer.Refresh();
                    #endregion
                }
            }
            else if (this.btEdit.IsEnabled)
            {
                // Reuses the Edit menu's click handler with an empty EventArgs, so double-clicking
                // behaves like choosing Edit.
                this.ciEdit_Click(sender, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Only variable nodes can qualify; any other tag returns false. A variable counts as a
        /// category when its node has children or its name is null or empty. For example, a
        /// variable named "Total" with no children returns false.
        /// </summary>
        private bool IsCategoryVariable(StiTreeViewItem node)
        {
            StiVariable variable = node.Tag as StiVariable;
            if (variable == null)
                return false;
            if (node.Items.Count > 0)
                return true;
            if (String.IsNullOrEmpty(variable.Name))
                return true;
            return false;
        }
        #endregion
    }
}
