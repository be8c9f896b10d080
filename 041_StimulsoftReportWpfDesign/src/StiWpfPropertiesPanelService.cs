/*
 * Builds and runs the designer's properties panel, which is a combo box listing the report and its
 * components above a property grid, with an optional overlay that first asks for a property level.
 * Init creates the controls and subscribes to the designer's refresh and selection events. Those
 * events push the designer's selection into the grid and rebuild the combo box list. Picking an
 * entry in the combo box selects that object in the designer. Edits made in the grid mark the
 * report modified, record an undo step and trigger follow-up work chosen by property name. The
 * combo box and a hashtable share display strings as keys, so RefreshComponent rebuilds both
 * together.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.WpfDesign.Images;
using System.Windows.Documents;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CodeDom;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace Stimulsoft.Report.WpfDesign
{
    [StiServiceBitmapAttribute(typeof(StiWpfPropertiesPanelService), "Stimulsoft.Report.WpfDesign.ImagesLight.Actions.Properties.png", "Stimulsoft.Report.WpfDesign.ImagesDark.Actions.Properties.png")]
    public class StiWpfPropertiesPanelService : StiWpfPanelService
    {
        #region Properties
        public override string ServiceName
        {
            get
            {
                return StiLocalization.Get("Panels", "Properties");
            }
        }

        public override Key HotKey
        {
            get
            {
                return Key.F4;
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Overlay that covers the panel until a property level is chosen; it is created only when
        /// Init finds no level set.
        /// </summary>
        private StackPanel configurationPanel = null;
        internal StiPropertyGrid PropertyGrid = null;
        /// <summary>
        /// Its items are plain strings from GetName, and those same strings are the keys into
        /// components.
        /// </summary>
        private StiComboBox cbComponents;
        /// <summary>
        /// Set only in Dispose, so a late selection change from the designer no longer touches the
        /// grid.
        /// </summary>
        private bool refreshLock = false;
        /// <summary>
        /// Set in Dispose, so changes raised while the grid is being cleared are not handled as
        /// user edits.
        /// </summary>
        private bool propertyValueChangedLock = false;
        /// <summary>
        /// Static, so every instance shares it; OnRefreshDesigner rebuilds the list only while it
        /// is true.
        /// </summary>
        internal static bool IsActive = false;
        private StiMenuItem btSortItems = null;
        /// <summary>
        /// Raised around programmatic changes of the combo box selection so that
        /// cbComponents_SelectionChanged ignores them.
        /// </summary>
        private bool lockComponent = false;
        /// <summary>
        /// Guards RefreshComponent against re-entry while it rebuilds the list.
        /// </summary>
        private bool lockRefresh = false;
        /// <summary>
        /// Maps each display string from GetName to its report or component; when two strings are
        /// equal, the later object replaces the earlier one.
        /// </summary>
        private Hashtable components = null;
        #endregion

        /// <summary>
        /// Returns component Name: LocalizedName
        /// </summary>
        private string GetName(object value)
        {
            // An object that is neither a component nor a report yields " : " because both parts
            // stay empty; a component named Text1 yields its name, " : " and its localized type
            // name.
            string name = string.Empty;
            string localizedName = string.Empty;
            var c = value as StiComponent;
            if (c != null)
            {
                name = c.Name;
                localizedName = c.LocalizedName;
            }
            var r = value as StiReport;
            if (r != null)
            {
                name = r.ReportName;
                localizedName = StiLocalization.Get("Components", "StiReport");
            }

            return name + " : " + localizedName;
        }

        private object GetNameContent(object value)
        {
            string name = string.Empty;
            string localizedName = string.Empty;
            var c = value as StiComponent;
            if (c != null)
            {
                name = c.Name;
                localizedName = c.LocalizedName;
            }
            var r = value as StiReport;
            if (r != null)
            {
                name = r.ReportName;
                localizedName = StiLocalization.Get("Components", "StiReport");
            }

            // Holds the same text pair as GetName, but with the name in bold and the object kept
            // in Tag.
            var txt = new TextBlock() { Tag = value };
            txt.Inlines.Add(new Bold(new Run(name)));
            txt.Inlines.Add(new Run(" " + localizedName));

            return txt;
        }

        /// <summary>
        /// Refresh component in ComboBox
        /// </summary>
        public void RefreshComponent()
        {
            // Without a report or a component list, the controls are only enabled or disabled to
            // match whether a report exists.
            if ((this.Report != null) && (this.Designer.ComponentsOnReport != null))
            {
                #region Try Catch
                try
                {
                    if (!this.lockRefresh)
                    {
                        // A fresh table is built each time, so keys of renamed or deleted
                        // components do not linger.
                        components = new Hashtable();
                        this.lockRefresh = true;
                        var indexComp = 0;
                        var selectedItemsIndex = -1;

                        var rep = GetNameContent(this.Designer.Report);
                        if (Report.IsSelected) selectedItemsIndex = indexComp;
                        indexComp++;

                        cbComponents.Items.Clear();

                        var listComps = new List<object>();
                        // The report is added first, so in the unsorted list it sits at index 0
                        // and the components follow in ComponentsOnReport order.
                        components[GetName(this.Designer.Report)] = this.Designer.Report;
                        listComps.Add(this.Designer.Report);

                        StiComponent selectedComponents = null;
                        foreach (StiComponent comp in this.Designer.ComponentsOnReport)
                        {
                            // Components marked to stay hidden from the report tree are left out
                            // of both the list and the table.
                            if (comp is IStiHideFromReportTree) continue;

                            // When several components are selected, only the first one decides the
                            // combo box selection.
                            if (comp.IsSelected && selectedComponents == null) selectedComponents = comp;
                            components[GetName(comp)] = comp;
                            listComps.Add(comp);
                        }

                        if (btSortItems.IsChecked)
                        {
                            // Sorts the report and the components together by name; for example,
                            // Text2, Band1 and a report named Report become Band1, Report, Text2.
                            listComps = listComps.OrderBy(x => x is StiComponent ? ((StiComponent)x).Name : ((StiReport)x).ReportName).ToList();
                        }

                        foreach (var comp in listComps)
                        {
                            cbComponents.Items.Add(GetName(comp));
                        }

                        // With no selected component, index 0 is used, which holds the report
                        // while the list is unsorted.
                        if (selectedComponents == null) selectedItemsIndex = 0;
                        else selectedItemsIndex = listComps.IndexOf(selectedComponents);

                        // The lock makes the selection handler skip this change, so rebuilding the
                        // list does not alter the designer's selection.
                        this.lockComponent = true;
                        this.cbComponents.SelectedIndex = selectedItemsIndex;
                        this.lockComponent = false;
                        this.lockRefresh = false;
                    }
                }
                catch
                {
                }
                #endregion
                // The controls are re-enabled even when the rebuild threw, because the exception
                // is swallowed above.
                cbComponents.IsEnabled = true;
                this.PropertyGrid.IsEnabled = true;
            }
            else
            {
                cbComponents.IsEnabled = this.PropertyGrid.IsEnabled = this.Report != null;
            }
        }

        #region StiWpfPropertiesPanelService override
        public static StiWpfPropertiesPanelService GetService()
        {
            return GetService(null);
        }

        public static StiWpfPropertiesPanelService GetService(StiWpfDesignerControl designer)
        {
            if (designer == null)
            {
                // Without a designer, the global panel list is searched for this exact type, so
                // subclasses do not match here.
                return StiWpfDesignerOptions.Panels.FirstOrDefault(c => c.GetType() == typeof(StiWpfPropertiesPanelService)) as StiWpfPropertiesPanelService;
            }
            else 
            {
                // With a designer, its services are searched, and OfType also accepts subclasses.
                return designer.Services.GetServices(typeof(StiWpfPanelService)).OfType<StiWpfPropertiesPanelService>().FirstOrDefault();
            }
        }

        public override void Localize()
        {
            #region Is Localized
            // Skips all work when the panel is already localized for the current culture.
            if (this.loadedCultureName == StiLocalization.CultureName) return;
            this.loadedCultureName = StiLocalization.CultureName;
            #endregion

            base.Localize();

            var objs = this.PropertyGrid.SelectedObjects;
            // Clearing and then restoring the selection makes the grid rebuild its rows with the
            // new culture's texts.
            this.PropertyGrid.SelectedObjects = null;
            this.PropertyGrid.SelectedObjects = objs;

            this.DockingItem.Header = GetDockingTitle();

            if (btSortItems != null) btSortItems.Header = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "SortItems"));

            if (this.PropertyGrid != null) this.PropertyGrid.Localize();
            // Rebuilds the combo box so that the localized type name in each entry follows the new
            // culture.
            this.RefreshComponent();
        }

        public override void Init(StiWpfDesignerControl designer)
        {
            base.Init(designer);

            this.PropertyGrid = new StiPropertyGrid(designer);
            this.PropertyGrid.PropertyChanged += new StiPropertyChangedEventHandler(propertyGrid_PropertyChanged);

            #region Container
            Grid container = new Grid();
            // Row 0 sizes to the combo box, row 1 later becomes the 5-pixel separator row, and a
            // third row added below takes the remaining height for the grid.
            RowDefinition rowDef0 = new RowDefinition();
                          rowDef0.Height = new GridLength(0, GridUnitType.Auto);
            RowDefinition rowDef1 = new RowDefinition();
            container.RowDefinitions.Add(rowDef0);
            container.RowDefinitions.Add(rowDef1);

            container.SetValue(DockPanel.DockProperty, Dock.Top);
            #endregion

            #region Context Menu
            var pocm = new StiContextMenu();
            this.btSortItems = new StiMenuItem
            {
                IsCheckable = true,
                Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.SortAZ()),
                Header = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "SortItems"))
            };

            // Toggling the sort option rebuilds the list in the new order.
            btSortItems.Click += (a, b) =>
            {
                this.RefreshComponent();
            };
            pocm.Items.Add(btSortItems);
            #endregion

            #region Components Panel
            this.cbComponents = new StiComboBox()
            {
                Height = 24,
                ContextMenu = pocm
            };
            cbComponents.SelectionChanged += new SelectionChangedEventHandler(cbComponents_SelectionChanged);
            container.Children.Add(cbComponents);
            #endregion

            #region Separator
            rowDef1.Height = new GridLength(5);
            // This added star-sized row is row 2, which holds the property grid.
            container.RowDefinitions.Add(new RowDefinition());
            var separator = new StiHorizontalSeparator()
            {
                VerticalAlignment = VerticalAlignment.Bottom,
                Margin = new Thickness(-4, 0, -4, 0)
            };
            Grid.SetRow(separator, 1);
            Grid.SetColumnSpan(separator, 2);
            container.Children.Add(separator);
            #endregion

            #region PropertyGrid
            Grid.SetRow(this.PropertyGrid, 2);
            this.PropertyGrid.Margin = new Thickness(0, 3, 0, 0);
            container.Children.Add(this.PropertyGrid);
            #endregion
            
            this.DockingItem.Content = container;

            this.Designer.RefreshDesigner += new EventHandler(OnRefreshDesigner);
            this.Designer.SelectedObjectsChanged += new EventHandler(OnSelectedObjectsChanged);

            // While no property level has been chosen, an overlay with three level buttons covers
            // the panel.
            if (StiOptions.Designer.PropertyGrid.PropertyLevel == null)
            {
                configurationPanel = new StackPanel { Background = Brushes.White };

                var txtWarning = new TextBlock
                {
                    Padding = new Thickness(5),
                    TextWrapping = TextWrapping.Wrap,
                    TextAlignment = TextAlignment.Justify,
                    Text = StiLocalization.Get("Questions", "qnConfiguration")
                };

                var btnBasic = new StiButton() { Margin = new Thickness(5), MinHeight = 32, Content = StiLocalization.Get("Report", "Basic") };
                // Each level button stores its level, resets the designer selection and raises the
                // selection event, so OnSelectedObjectsChanged now passes the selection to the
                // grid; then the overlay is hidden.
                btnBasic.Click += (a, b) =>
                {
                    StiOptions.Designer.PropertyGrid.PropertyLevel = StiLevel.Basic;
                    var selection = this.Designer.SelectedObjects;
                    this.Designer.SelectedObject = null;
                    this.Designer.SelectedObjects = selection;
                    this.Designer.InvokeSelectedObjectsChanged();
                    configurationPanel.Visibility = Visibility.Collapsed;
                };
                designer.ToolTipService.SetDesignerToolTip(btnBasic, null, StiLocalization.Get("Report", "Basic"), StiLocalization.Get("Report", "BasicConfiguration"));

                var btnStandard = new StiButton() { Margin = new Thickness(5), Height = 32, Content = StiLocalization.Get("Report", "Standard") };
                // Takes the same steps as the Basic button, using the Standard level.
                btnStandard.Click += (a, b) =>
                {
                    StiOptions.Designer.PropertyGrid.PropertyLevel = StiLevel.Standard;
                    var selection = this.Designer.SelectedObjects;
                    this.Designer.SelectedObject = null;
                    this.Designer.SelectedObjects = selection;
                    this.Designer.InvokeSelectedObjectsChanged();
                    configurationPanel.Visibility = Visibility.Collapsed;
                };
                designer.ToolTipService.SetDesignerToolTip(btnStandard, null, StiLocalization.Get("Report", "Standard"), StiLocalization.Get("Report", "StandardConfiguration"));

                var btnPro = new StiButton() { Margin = new Thickness(5), Height = 32, Content = StiLocalization.Get("Report", "Professional") };
                // Takes the same steps as the other buttons, using the Professional level.
                btnPro.Click += (a, b) =>
                {
                    StiOptions.Designer.PropertyGrid.PropertyLevel = StiLevel.Professional;
                    var selection = this.Designer.SelectedObjects;
                    this.Designer.SelectedObject = null;
                    this.Designer.SelectedObjects = selection;
                    this.Designer.InvokeSelectedObjectsChanged();
                    configurationPanel.Visibility = Visibility.Collapsed;
                };
                designer.ToolTipService.SetDesignerToolTip(btnPro, null, StiLocalization.Get("Report", "Professional"), StiLocalization.Get("Report", "ProfessionalConfiguration"));

                configurationPanel.Children.Add(txtWarning);
                configurationPanel.Children.Add(btnBasic);
                configurationPanel.Children.Add(btnStandard);
                configurationPanel.Children.Add(btnPro);

                // Spanning all three rows lets the overlay cover the combo box, the separator and
                // the grid.
                configurationPanel.SetValue(Grid.RowSpanProperty, container.RowDefinitions.Count);
                container.Children.Add(configurationPanel);
            }
        }

        public override void Activate()
        {
            // The grid raises updatePanel when it needs refreshing; the flag is cleared first and
            // the refresh runs once on activation.
            if (this.PropertyGrid.updatePanel)
            {
                this.PropertyGrid.updatePanel = false;
                this.PropertyGrid.RefreshPropertyGrid();
                this.OnRefreshDesigner(null, null);
            }
        }

        public override void Dispose()
        {
            base.Dispose();

            if (this.PropertyGrid != null)
            {
                // The locks are raised before the grid is cleared, so handlers triggered by the
                // clearing do nothing.
                this.refreshLock = true;
                this.propertyValueChangedLock = true;
                this.PropertyGrid.SelectedObjects = new object[0];
                this.PropertyGrid = null;
            }
            this.cbComponents = null;
            if (this.components != null)
            {
                this.components.Clear();
                this.components = null;
            }
        }
        #endregion

        #region Events
        private void cbComponents_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            #region try/catch
            try
            {
                // Changes made while lockComponent is set come from RefreshComponent or from this
                // handler itself.
                if (!this.lockComponent && this.cbComponents.SelectedValue != null)
                {
                    // The lookup uses the selected text. The report's entry is no component, so
                    // it gives null here and is handled apart below.
                    var comp = components[this.cbComponents.SelectedItem] as StiComponent;
                    this.PropertyGrid.SelectedObjects = new object[] { comp };
                    // The lock is held until the designer is refreshed, so selection events raised
                    // along the way do not re-enter here.
                    this.lockComponent = true;
                    // The report is found by its entry, so it is recognised at any position of a
                    // sorted list.
                    if (components[this.cbComponents.SelectedItem] is StiReport)
                    {
                        this.Report.ResetSelection();
                        this.Report.Select();
                        this.PropertyGrid.SelectedObjects = new object[] { this.Report };
                    }
                    else
                    {
                        // Subtracts one for the report entry; the result is used only as a bound
                        // against the component count.
                        var index = this.cbComponents.SelectedIndex - 1;
                        if (index < this.Designer.ComponentsOnReport.Count)
                        {
                            this.Report.ResetSelection();
                            comp.Select();
                            this.PropertyGrid.SelectedObjects = new object[] { comp };

                            // Switching to the component's page makes the new selection visible in
                            // the designer.
                            if (comp.Page != this.Report.GetCurrentPage())
                                this.Designer.SelectTabPage(comp.Page);
                        }
                    }

                    this.Designer.Refresh();
                    this.lockComponent = false;
                }
            }
            catch
            {
                // Releases the lock after a failure so that later picks by the user still work.
                this.lockComponent = false;
            }
            #endregion
        }

        private void OnRefreshDesigner(object sender, EventArgs e)
        {
            if (StiWpfPropertiesPanelService.IsActive)
            {
                // The list is usable only while the selected designer tab comes before the tab at
                // PageCodeIndex.
                this.cbComponents.IsEnabled = this.Designer.tabControlDesigner.SelectedIndex < this.Designer.PageCodeIndex;
                if (this.Report == null || this.Designer.Report.IsPageDesigner)
                    this.cbComponents.IsEnabled = false;

                if (this.cbComponents.IsEnabled)
                    this.RefreshComponent();
            }
        }

        private void OnSelectedObjectsChanged(object sender, EventArgs e)
        {
            #region try/catch
            try
            {
                if (!this.refreshLock && this.PropertyGrid != null && this.Designer != null && this.Designer.SelectedObjects != null)
                {
                    // With no property level chosen, the overlay is showing, so the grid keeps its
                    // current selection and only the event is passed on.
                    if (StiOptions.Designer.PropertyGrid.PropertyLevel != null)
                    {
                        this.PropertyGrid.SelectedObjects = this.Designer.SelectedObjects;
                    }
                    this.PropertyGrid.InvokeSelectedObjectsChanged();
                }
            }
            catch
            {
            }
            #endregion
        }

        private void propertyGrid_PropertyChanged(object sender, StiPropertyChangedEventArgs e)
        {
            if (!this.propertyValueChangedLock)
            {
                // Each accepted edit marks the report modified and records an undo step before any
                // of the follow-up work below.
                this.Designer.Report.IsModified = true;
                this.Designer.CreateUndoRedoProperty();

                #region Sets PropertyValue
                if (e.PropertyName == "Color")
                {
                    var comps = this.Designer.GetSelected();
                    // Update page watermark
                    if (comps.Count == 1 && comps[0] is StiPage)
                    {
                        StiWpfUpdater.UpdatePageWatermark(this.Designer);
                    }
                }

                else if (e.PropertyName == "EngineVersion")
                {
                    // A change of engine version rebuilds the toolbox and the dictionary view.
                    this.Designer.InvokeBuidingToolbox();
                    this.Designer.InvokeRefreshDictionary();
                }

                else if (e.PropertyName == "SegmentPerWidth" ||
                         e.PropertyName == "SegmentPerHeight" ||
                         e.PropertyName == "LargeHeight" ||
                         e.PropertyName == "LargeHeightFactor")
                {
                    // These properties change the report's layout, so the report is rebuilt.
                    this.Designer.Builder.BuildReport();
                }

                else if (e.PropertyName == "Name" || e.PropertyName == "ReportName")
                {

                    var newName = (string)e.NewValue;

                    if (this.PropertyGrid.SelectedObjects != null)
                    {
                        // For a report rename, the new name is corrected first and then replaced
                        // in the script wherever the old name follows the language's class keyword
                        // or "public".
                        if (this.PropertyGrid.SelectedObjects[0] == this.Report)
                        {
                            newName = StiNameValidator.CorrectName(newName, false);
                            var scriptSyntax = ((StiCodeGenerator)this.Report.Language.GetProvider().CreateGenerator()).GetClassKeyword();
                            this.Designer.Report.Script = StiLexer.ReplaceWithPrefix(this.Designer.Report.Script, scriptSyntax, (string)e.OldValue, newName);
                            this.Designer.Report.Script = StiLexer.ReplaceWithPrefix(this.Designer.Report.Script, "public", (string)e.OldValue, newName);
                        }
                        else if (this.PropertyGrid.SelectedObjects[0] is StiComponent)
                        {
                            var comp = this.PropertyGrid.SelectedObjects[0] as StiComponent;
                            // For a component rename, the globalization strings that refer to the
                            // component by name are updated.
                            this.Report.GlobalizationStrings.RenameComponent(comp, e.OldValue as string, newName);
                        }
                    }
                }

                else if (e.PropertyName == "Orientation" ||
                         e.PropertyName == "PaperSize")
                {
                    // Reloading the grid lets it show property values as they stand after the
                    // change.
                    this.PropertyGrid.RefreshPropertyGrid();
                }
                #endregion

                this.Designer.Refresh();
            }
            // Runs even while edits are locked, so the designer's text alias cache is cleared
            // after every property change.
            this.Report.Designer.TextAliasesHash.Clear();
        }
        #endregion
    }
}
