/*
 * Builds and localizes the dictionary panel of the WPF designer. Init first lets the base class
 * create the docking tab. It then registers this panel with the designer, creates the dictionary
 * tree and wires its mouse, key and selection events, and builds the toolbar and menus. Finally it
 * lays everything out in a three-row grid that becomes the tab's content. Localize rewrites button
 * hints and menu captions for the current culture, skipping controls not yet created, then
 * rebuilds the tree. Dispose clears the control references after the base disposal.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Stimulsoft.Data;

using System.Collections;
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Plans;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dictionary.Design;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using ScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility;
using Stack = System.Windows.Controls.StackPanel;

namespace Stimulsoft.Report.WpfDesign
{
    public partial class StiWpfDictionaryPanelService : StiWpfPanelService
    {
        #region Methods
        /// <summary>
        /// Does its work at most once per culture, so it is cheap to call again without a culture
        /// change.
        /// </summary>
        public override void Localize()
        {
            // Compares against the culture cached on the last run; an unchanged culture returns
            // before any control is touched or the tree is rebuilt.
            if (this.loadedCultureName == StiLocalization.CultureName)
                return;

            // The cache is updated before the work below, so a second call in the same culture
            // returns early even if this run stops partway.
            this.loadedCultureName = StiLocalization.CultureName;
            // The base refreshes the docking tab header and does nothing when the tab does not
            // exist yet, so this method is usable before Init.
            base.Localize();

            if (btActions != null)
            {
                // A new header panel is built on each culture change so that the label text and
                // the drop-down arrow are rendered together in the new language.
                Stack stack = new Stack { Orientation = System.Windows.Controls.Orientation.Horizontal };

                // The 6-unit right margin keeps the label text apart from the arrow that follows
                // it.
                TextBlock textBlockActions= new TextBlock
                {
                    Margin = new Thickness(0, 0, 6, 0),
                    Text = StiLocalization.Get("FormDictionaryDesigner", "Actions")
                };

                stack.Children.Add(textBlockActions);
                stack.Children.Add(new DropDownArrow());

                // The Actions item's header is replaced as a whole rather than edited in place.
                btActionsItem.Header = stack;

                btActions.ToolTip = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "Actions"));
            }

            if (btNew != null)
                btNewItem.ToolTip = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "NewItem"));

            if (btEdit != null)
                btEdit.ToolTip = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuEditEdit"));

            if (btDelete != null)
                btDelete.ToolTip = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuEditDelete"));

            if (btUp != null)
                btUp.ToolTip = StiHint.CreateHint(StiLocalization.Get("Buttons", "Up"));

            if (btDown != null)
                btDown.ToolTip = StiHint.CreateHint(StiLocalization.Get("Buttons", "Down"));

            if (btSettings != null)
                btSettings.ToolTip = StiHint.CreateHint(StiLocalization.Get("Export", "Settings"));

            // Captions of the dictionary file commands: new, open, save as, merge, and the XML
            // schema merge, export and import.
            if (miDictNew != null)
                miDictNew.Header = StiLocalization.Get("FormDictionaryDesigner", "DictionaryNew");

            if (miDictOpen != null)
                miDictOpen.Header = StiLocalization.Get("FormDictionaryDesigner", "DictionaryOpen");

            if (miDictSave != null)
                miDictSave.Header = StiLocalization.Get("FormDictionaryDesigner", "DictionarySaveAs");

            if (miDictMerge != null)
                miDictMerge.Header = StiLocalization.Get("FormDictionaryDesigner", "DictionaryMerge");

            if (miDictXmlMerge != null)
                miDictXmlMerge.Header = StiLocalization.Get("MainMenu", "menuFileMergeXMLSchema");

            if (miDictXmlExport != null)
                miDictXmlExport.Header = StiLocalization.Get("MainMenu", "menuFileExportXMLSchema");

            if (miDictXmlImport != null)
                miDictXmlImport.Header = StiLocalization.Get("MainMenu", "menuFileImportXMLSchema");


            // The "mi" items and the matching "ci" items below use the same localization keys, so
            // the toolbar menu and the context menu show identical captions.
            if (miDatabaseNew != null)
                miDatabaseNew.Header = StiLocalization.Get("MainMenu", "menuEditDataSourceNew");

            if (miBusinessObjectNew != null)
                miBusinessObjectNew.Header = StiLocalization.Get("MainMenu", "menuEditBusinessObjectNew");

            if (miColumnNew != null)
                miColumnNew.Header = StiLocalization.Get("MainMenu", "menuEditColumnNew");

            if (miCalcColumnNew != null)
                miCalcColumnNew.Header = StiLocalization.Get("MainMenu", "menuEditCalcColumnNew");

            if (miDataParameterNew != null)
                miDataParameterNew.Header = StiLocalization.Get("MainMenu", "menuEditDataParameterNew");

            if (miRelationNew != null)
                miRelationNew.Header = StiLocalization.Get("MainMenu", "menuEditRelationNew");

            if (miCategoryNew != null)
                miCategoryNew.Header = StiLocalization.Get("MainMenu", "menuEditCategoryNew");

            if (miVariableNew != null)
                miVariableNew.Header = StiLocalization.Get("MainMenu", "menuEditVariableNew");

            if (miSynchronize != null)
                miSynchronize.Header = StiLocalization.Get("MainMenu", "menuEditSynchronize");

            if (ciViewData != null)
                ciViewData.Header = StiLocalization.Get("MainMenu", "menuEditViewData");

            if (ciDatabaseNew != null)
                ciDatabaseNew.Header = StiLocalization.Get("MainMenu", "menuEditDataSourceNew");

            if (ciColumnNew != null)
                ciColumnNew.Header = StiLocalization.Get("MainMenu", "menuEditColumnNew");

            if (ciCalcColumnNew != null)
                ciCalcColumnNew.Header = StiLocalization.Get("MainMenu", "menuEditCalcColumnNew");

            if (ciDataParameterNew != null)
                ciDataParameterNew.Header = StiLocalization.Get("MainMenu", "menuEditDataParameterNew");

            if (ciRelationNew != null)
                ciRelationNew.Header = StiLocalization.Get("MainMenu", "menuEditRelationNew");

            if (ciCategoryNew != null)
                ciCategoryNew.Header = StiLocalization.Get("MainMenu", "menuEditCategoryNew");

            if (ciVariableNew != null)
                ciVariableNew.Header = StiLocalization.Get("MainMenu", "menuEditVariableNew");

            if (ciSaveResource != null)
                ciSaveResource.Header = StiLocalization.Get("Buttons", "Save");

            if (ciEdit != null)
                ciEdit.Header = StiLocalization.Get("MainMenu", "menuEditEdit");

            if (ciMakeThisRelationActive != null)
                ciMakeThisRelationActive.Header = StiLocalization.Get("MainMenu", "menuMakeThisRelationActive");

            if (ciProperties != null)
                ciProperties.Header = StiLocalization.Get("Panels", "Properties");

            // Every '&' is removed from the localized Delete text, so that character never appears
            // in this context item's caption.
            if (ciDelete != null)
                ciDelete.Header = StiLocalization.Get("MainMenu", "menuEditDelete").Replace("&", "");

            if (miMarkUsed != null)
                miMarkUsed.Header = StiLocalization.Get("FormDictionaryDesigner", "MarkUsedItems");

            if (miRemoveUnused != null)
                miRemoveUnused.Header = StiLocalization.Get("MainMenu", "menuEditRemoveUnused");

            if (ciExpandAll != null)
                ciExpandAll.Header = StiLocalization.Get("Report", "ExpandAll");

            if (ciCollapseAll != null) 
                ciCollapseAll.Header = StiLocalization.Get("Report", "CollapseAll");

            // The empty-dictionary control localizes its own texts.
            if (noDataControl != null) 
                noDataControl.Localize();

            if (buttonShowMore != null) 
                buttonShowMore.Content = StiLocalization.Get("Buttons", "ShowMore");

            // Rebuilds the tree from the report so node texts are regenerated in the new culture;
            // this is the most expensive step and is skipped when the culture has not changed.
            if (DictionaryControl != null)
                DictionaryControl.Build(Report, false);
        }

        /// <summary>
        /// The order matters: base.Init creates DockingItem, which the last line fills with the
        /// assembled grid.
        /// </summary>
        public override void Init(StiWpfDesignerControl designer)
        {
            base.Init(designer);
            
            // Registers this panel with the designer before any controls are built.
            designer.DictionaryPanelService = this;
            // NodesMemory is taken from the designer, so the tree's node memory is shared with it
            // rather than owned by this panel.
            DictionaryControl = new StiWpfDictionaryControl
            {
                BorderBrush = null,
                NodesMemory = designer.WpfNodesMemory,
                CanBuildDatabase = true,
                CanBuildParameters = true,
                CanDragDrop = true,
                Designer = designer
            };

            // Dropping onto the tree is enabled here; the panel area below handles the drag events
            // themselves.
            DictionaryControl.tvData.AllowDrop = true;
            DictionaryControl.tvData.MouseDoubleClick += tvData_MouseDoubleClick;
            DictionaryControl.tvData.MouseDown += tvData_MouseDown;
            DictionaryControl.tvData.SelectedItemChanged += tvData_SelectedItemChanged;
            // Mouse moves are handled through the tunnelling preview event, so this handler sees
            // them before child tree items can handle them.
            DictionaryControl.tvData.AddHandler(UIElement.PreviewMouseMoveEvent, new MouseEventHandler(OnTvDataPreviewMouseMove));
            DictionaryControl.tvData.KeyDown += OnTvDataKeyDown;

            // Toolbar and menus are created after the tree exists and before DictionaryCheck and
            // the first layout.
            CreateToolbar();
            CreateActionsMenu();
            CreateNewMenu();
            CreateEditMenu();

            DictionaryCheck();
            // After this subscription, every designer dictionary refresh reaches this panel.
            designer.RefreshDictionary += OnRefreshDictionary;
                        
            // The empty-state control receives this service as its owner.
            noDataControl = new StiNoDataControl(this);

            // The Show More link sits centered at the bottom of the content area, 12 units above
            // the edge.
            buttonShowMore = new StiLinkButton
            {
                HorizontalAlignment = System.Windows.HorizontalAlignment.Center,
                VerticalAlignment = System.Windows.VerticalAlignment.Bottom,
                Margin = new Thickness(0, 0, 0, 12)
            };
            buttonShowMore.Click += OnShowMoreClick;

            // Row 0 (Auto) holds the toolbar, row 1 (Auto) the separator, and row 2 (Star) the
            // content, which takes all remaining height.
            Grid grid = new Grid();
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Auto) });
            grid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

            // These three controls go into panelContent, which has no row definitions, so WPF
            // clamps row 1 to its only row and they overlap in one cell.
            DictionaryControl.SetValue(Grid.RowProperty, 1);
            noDataControl.SetValue(Grid.RowProperty, 1);
            buttonShowMore.SetValue(Grid.RowProperty, 1);

            // A transparent brush, unlike a null one, makes empty space hit-testable, so drag
            // events fire over the whole area and not only over the tree.
            panelContent = new Grid
            {
                Background = Brushes.Transparent,
                AllowDrop = true
            };

            panelContent.SetValue(Grid.RowProperty, 2);
            // Drag-over and drop use preview events so the panel sees them before the tree or
            // other child controls.
            panelContent.DragEnter += OnPanelDragEnter;
            panelContent.DragLeave += OnPanelDragLeave;
            panelContent.PreviewDragOver += OnPanelDragOver;
            panelContent.PreviewDrop += OnPanelDrop;
            panelContent.Children.Add(DictionaryControl);
            panelContent.Children.Add(noDataControl);
            panelContent.Children.Add(buttonShowMore);

            var separator = new StiHorizontalSeparator
            {
                Margin = new Thickness(0, 6, 0, 0)
            };
            separator.SetValue(Grid.RowProperty, 1);

            // The toolbar carries no row setting in this method, so it takes the default row 0.
            grid.Children.Add(ToolBar);
            grid.Children.Add(separator);            
            grid.Children.Add(panelContent);

            // Runs only after the tree, the empty-state control and the link all exist in the
            // layout.
            UpdateDictionaryEmptyState();
            DockingItem.Content = grid;
        }

        /// <summary>
        /// The base disposal runs first. The control fields are then set to null so this panel no
        /// longer refers to the toolbar, buttons or menu items.
        /// </summary>
        public override void Dispose()
        {            
            base.Dispose();

            this.ToolBar = null;

            this.btActions = null;
            this.btNew = null;
            this.btEdit = null;
            this.btDelete = null;
            this.btUp = null;
            this.btDown = null;
            this.btSettings = null;
            this.miDictXmlMerge = null;
            this.miDictXmlExport = null;
            this.miDictXmlImport = null;
            this.miDictSave = null;
            this.miDictMerge = null;
            this.miDictOpen = null;
            this.miDictNew = null;
            this.miSynchronize = null;
            this.miRemoveUnused = null;
            this.miMarkUsed = null;
            this.miDatabaseNew = null;
            this.miColumnNew = null;
            this.miRelationNew = null;
            this.miCategoryNew = null;
            this.miVariableNew = null;
            this.miCalcColumnNew = null;
            this.miDataParameterNew = null;
            

            this.ciEditMenu = null;
            this.ciDatabaseNew = null;
            this.ciDatabaseNewFromResource = null;
            this.ciColumnNew = null;
            this.ciRelationNew = null;
            this.ciCategoryNew = null;
            this.ciVariableNew = null;
            this.ciCalcColumnNew = null;
            this.ciDataParameterNew = null;
            this.ciViewData = null;
            this.ciMakeThisRelationActive = null;
            this.ciEdit = null;
            this.ciProperties = null;
            this.ciDelete = null;
            this.ciExpandAll = null;
            this.ciCollapseAll = null;
        }
        #endregion
    }
}
