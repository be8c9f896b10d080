/*
 * Builds the two drop-down menus of the dictionary panel's toolbar: an Actions menu for
 * whole-dictionary operations and a New menu for adding dictionary items. Each method wraps a
 * single ribbon menu item in an existing host control and gives it a header of a label plus a
 * drop-down arrow. It then fills that item with localized, iconed menu entries whose click
 * handlers and visibility are wired at creation. Separators go in between groups of entries
 * depending on the Show* flags. Each method ends by hooking a handler that runs whenever its
 * submenu opens.
 */
using Stimulsoft.Base.Services;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

using Stimulsoft.Report.WpfDesign.Images;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using DropDownArrow = Stimulsoft.Report.Wpf.DropDownArrow;


namespace Stimulsoft.Report.WpfDesign
{
    public partial class StiWpfDictionaryPanelService : StiWpfPanelService
    {
        #region Methods

        /// <summary>
        /// Fills btActions with one drop-down item whose entries come in a fixed order:
        /// new/open/merge dictionary, save as, XML schema import/export/merge, synchronize, then
        /// mark used and remove unused. Every entry is created and stored in its field whatever the
        /// flags say, so its field refers to an instance after this runs; the Show* flags only
        /// decide whether it is visible.
        /// </summary>
        private void CreateActionsMenu()
        {
            // The right margin of 6 separates this button from neighbouring content. The
            // horizontal padding of 12 keeps the header text off the item's edges.
            this.btActionsItem = new RibbonMenuItem2();
            this.btActionsItem.Margin = new Thickness(6, 0, 0, 0);
            this.btActionsItem.Padding = new Thickness(12, 0, 12, 0);
            // Collapsed, unlike Hidden, also frees the layout space, so a hidden Actions item
            // leaves no gap in the toolbar. Only this inner item is switched; btActions itself
            // keeps its own visibility.
            this.btActionsItem.Visibility = ShowActionsButton ? Visibility.Visible : Visibility.Collapsed;
            var tbLabel = new TextBlock();
            // The right margin of 6 keeps the label text from touching the drop-down arrow added
            // next to it.
            tbLabel.Margin = new Thickness(0, 0, 6, 0);
            tbLabel.Text = StiLocalization.Get("FormDictionaryDesigner", "Actions");
            
            // Children of a horizontal StackPanel are laid out left to right in the order they are
            // added, so the label comes first and the arrow second.
            var pData = new StackPanel() { Orientation = Orientation.Horizontal };
            pData.Children.Add(tbLabel);
            pData.Children.Add(new DropDownArrow());

            this.btActionsItem.Header = pData;
            // The host control receives only this one item. All the actions below become children
            // of btActionsItem, so they show in its submenu rather than directly in the host.
            this.btActions.Items.Add(btActionsItem);

            // Each entry follows the same pattern: a localized header from the
            // "FormDictionaryDesigner" or "MainMenu" table, an icon, a visibility taken from its
            // Show* flag, and a Click handler. Because the handler is attached even when the entry
            // is collapsed, making it visible later needs no further wiring.
            this.miDictNew = new StiMenuItem();
            this.miDictNew.Icon = Images.StiDesignerWpfImages.Actions.NewFile().ToInteractiveImage();
            this.miDictNew.Header = StiLocalization.Get("FormDictionaryDesigner", "DictionaryNew");
            this.miDictNew.Visibility = ShowDictNewMenuItem ? Visibility.Visible : Visibility.Collapsed;
            this.miDictNew.Click += new System.Windows.RoutedEventHandler(this.ciDictNew_Click);
            // Entries appear in the submenu in the order they are added, so the sequence of
            // Items.Add calls, separators included, fixes the visual layout.
            this.btActionsItem.Items.Add(this.miDictNew);

            this.miDictOpen = new StiMenuItem();
            this.miDictOpen.Header = StiLocalization.Get("FormDictionaryDesigner", "DictionaryOpen");
            this.miDictOpen.Icon = StiControlsWpfImages.Actions.OpenFile().ToInteractiveImage();
            this.miDictOpen.Visibility = ShowDictOpenMenuItem ? Visibility.Visible : Visibility.Collapsed;
            this.miDictOpen.Click += new System.Windows.RoutedEventHandler(this.ciDictOpen_Click);
            this.btActionsItem.Items.Add(this.miDictOpen);
            
            this.miDictMerge = new StiMenuItem();
            this.miDictMerge.Header = StiLocalization.Get("FormDictionaryDesigner", "DictionaryMerge");
            this.miDictMerge.Click += new System.Windows.RoutedEventHandler(this.ciDictMerge_Click);
            this.miDictMerge.Icon = Images.StiDesignerWpfImages.Actions.MergeDictionary().ToInteractiveImage();
            this.miDictMerge.Visibility = ShowDictMergeMenuItem ? Visibility.Visible : Visibility.Collapsed;
            this.btActionsItem.Items.Add(this.miDictMerge);

            // A separator closes the first group only if at least one of its three entries is
            // shown. Example: with only ShowDictOpenMenuItem true, the line follows Open. With all
            // three false, no line is added, so the submenu does not begin with a separator.
            if (ShowDictNewMenuItem || ShowDictOpenMenuItem || ShowDictMergeMenuItem)
            {
                this.btActionsItem.Items.Add(new StiMenuItemSeparator());
            }

            // Save as forms a group of its own. The separator after it depends on nothing but its
            // own flag.
            this.miDictSave = new StiMenuItem();
            this.miDictSave.Header = StiLocalization.Get("FormDictionaryDesigner", "DictionarySaveAs");
            this.miDictSave.Click += new System.Windows.RoutedEventHandler(this.ciDictSave_Click);
            this.miDictSave.Icon = StiControlsWpfImages.Actions.SaveFile().ToInteractiveImage();
            this.miDictSave.Visibility = ShowDictSaveMenuItem ? Visibility.Visible : Visibility.Collapsed;
            this.btActionsItem.Items.Add(this.miDictSave);
            
            if (ShowDictSaveMenuItem)
            {
                this.btActionsItem.Items.Add(new StiMenuItemSeparator());
            }

            // The three XML schema entries take their headers from the "MainMenu" table and not
            // the dictionary designer's table.
            this.miDictXmlImport = new StiMenuItem();
            this.miDictXmlImport.Header = StiLocalization.Get("MainMenu", "menuFileImportXMLSchema");
            this.miDictXmlImport.Click += new System.Windows.RoutedEventHandler(this.ciDictXmlImport_Click);
            this.miDictXmlImport.Icon = Images.StiDesignerWpfImages.Actions.ImportXml().ToInteractiveImage();
            this.miDictXmlImport.Visibility = ShowDictXmlImportMenuItem ? Visibility.Visible : Visibility.Collapsed;
            this.btActionsItem.Items.Add(this.miDictXmlImport);

            this.miDictXmlExport = new StiMenuItem();
            this.miDictXmlExport.Header = StiLocalization.Get("MainMenu", "menuFileExportXMLSchema");
            this.miDictXmlExport.Click += new System.Windows.RoutedEventHandler(this.ciDictXmlExport_Click);
            this.miDictXmlExport.Icon = Images.StiDesignerWpfImages.Actions.ExportXml().ToInteractiveImage();
            this.miDictXmlExport.Visibility = ShowDictXmlExportMenuItem ? Visibility.Visible : Visibility.Collapsed;
            this.btActionsItem.Items.Add(this.miDictXmlExport);

            this.miDictXmlMerge = new StiMenuItem();
            this.miDictXmlMerge.Header = StiLocalization.Get("MainMenu", "menuFileMergeXMLSchema");
            this.miDictXmlMerge.Click += new System.Windows.RoutedEventHandler(this.ciDictXmlMerge_Click);
            this.miDictXmlMerge.Icon = Images.StiDesignerWpfImages.Actions.MergeXml().ToInteractiveImage();
            this.miDictXmlMerge.Visibility = ShowDictXmlMergeMenuItem ? Visibility.Visible : Visibility.Collapsed;
            this.btActionsItem.Items.Add(this.miDictXmlMerge);
            
            // As with the first group, this separator is added when any of the three XML schema
            // entries is visible, and it is skipped when all three are hidden.
            if (ShowDictXmlImportMenuItem || ShowDictXmlExportMenuItem || ShowDictXmlMergeMenuItem)
            {
                this.btActionsItem.Items.Add(new StiMenuItemSeparator());
            }

            // Synchronize is added on its own before the mark-used and remove-unused pair.
            this.miSynchronize = new StiMenuItem();
            this.miSynchronize.Header = StiLocalization.Get("MainMenu", "menuEditSynchronize");
            this.miSynchronize.Click += new System.Windows.RoutedEventHandler(this.ciSynchronize_Click);
            this.miSynchronize.Icon = Images.StiDesignerWpfImages.Actions.Synchronize().ToInteractiveImage();
            this.miSynchronize.Visibility = ShowSynchronizeMenuItem ? Visibility.Visible : Visibility.Collapsed;
            this.btActionsItem.Items.Add(this.miSynchronize);

            if (ShowSynchronizeMenuItem && ShowMarkUsedMenuItem && ShowRemoveUnusedMenuItem)
            {
                this.btActionsItem.Items.Add(new StiMenuItemSeparator());
            }

            // Mark used and remove unused close the menu with no separator after them, so the last
            // visible entry ends the submenu.
            this.miMarkUsed = new StiMenuItem();
            this.miMarkUsed.Header = StiLocalization.Get("FormDictionaryDesigner", "MarkUsedItems");
            this.miMarkUsed.Click += new System.Windows.RoutedEventHandler(this.ciMarkUsed_Click);
            this.miMarkUsed.Icon = Images.StiDesignerWpfImages.Actions.MarkUsedItems().ToInteractiveImage();
            this.miMarkUsed.Visibility = ShowMarkUsedMenuItem ? Visibility.Visible : Visibility.Collapsed;
            this.btActionsItem.Items.Add(this.miMarkUsed);

            this.miRemoveUnused = new StiMenuItem();
            this.miRemoveUnused.Header = StiLocalization.Get("MainMenu", "menuEditRemoveUnused");
            this.miRemoveUnused.Click += new System.Windows.RoutedEventHandler(this.ciRemoveUnused_Click);
            this.miRemoveUnused.Icon = Images.StiDesignerWpfImages.Actions.RemoveUnused().ToInteractiveImage();
            this.miRemoveUnused.Visibility = ShowRemoveUnusedMenuItem ? Visibility.Visible : Visibility.Collapsed;
            this.btActionsItem.Items.Add(this.miRemoveUnused);

            // The handler is attached after every entry exists, so whenever it runs the fields it
            // may read are already set. It fires each time the user opens the Actions submenu, not
            // once at creation.
            this.btActionsItem.SubmenuOpened += this.ActionsMenu_PopupOpen;
        }

        /// <summary>
        /// Fills btNew with one drop-down item holding the New entries: data source and data source
        /// from resource, business object, column, calculated column, data parameter, relation,
        /// category, variable and resource. As in the Actions menu, every field is assigned
        /// whatever the flags, and ShowNewButton governs both the host and the inner item.
        /// </summary>
        private void CreateNewMenu()
        {
            // The host and its inner item are both switched by the same flag, so hiding the New
            // button leaves neither an empty host nor an orphaned item.
            this.btNew.Visibility = ShowNewButton ? Visibility.Visible : Visibility.Collapsed;

            this.btNewItem = new RibbonMenuItem();
            this.btNewItem.Padding = new Thickness(12, 0, 12, 0);
            this.btNewItem.Visibility = ShowNewButton ? Visibility.Visible : Visibility.Collapsed;
            // Any '&' characters are removed from the localized text before it is shown, so a
            // value such as "&New" displays as "New". Unlike the Actions label, this TextBlock is
            // stored in a field.
            this.btNewItemLabel = new TextBlock() { Text = StiLocalization.Get("MainMenu", "menuFileNew").Replace("&", "") };
            this.btNewItemLabel.Margin = new Thickness(0, 0, 6, 0);

            // The header has the same shape as the Actions button: the label on the left, with a
            // 6-unit gap before the drop-down arrow.
            var pData = new StackPanel() { Orientation = Orientation.Horizontal };
            pData.Children.Add(this.btNewItemLabel);
            pData.Children.Add(new DropDownArrow());

            this.btNewItem.Header = pData;
            // As in the Actions menu, the host gets a single item and every entry below becomes
            // part of btNewItem's submenu.
            this.btNew.Items.Add(this.btNewItem);

            // The data source entry's visibility and separator use ShowConnectionNewMenuItem, and
            // its click goes to ciConnectionNew_Click.
            this.miDatabaseNew = new StiMenuItem();
            this.miDatabaseNew.Header = StiLocalization.Get("MainMenu", "menuEditDataSourceNew");
            this.miDatabaseNew.Icon = Images.StiDesignerWpfImages.Actions.NewDataSource().ToInteractiveImage();
            this.miDatabaseNew.Visibility = ShowConnectionNewMenuItem ? Visibility.Visible : Visibility.Collapsed;
            this.miDatabaseNew.Click += new System.Windows.RoutedEventHandler(this.ciConnectionNew_Click);
            this.btNewItem.Items.Add(this.miDatabaseNew);

            this.miDatabaseNewFromResource = new StiMenuItem();
            this.miDatabaseNewFromResource.Header = StiLocalization.Get("MainMenu", "menuEditDataSourceNew");
            this.miDatabaseNewFromResource.Click += new System.Windows.RoutedEventHandler(this.ciConnectionNewFromResource_Click);
            this.btNewItem.Items.Add(this.miDatabaseNewFromResource);

            if (ShowConnectionNewMenuItem)
            {
                this.btNewItem.Items.Add(new StiMenuItemSeparator());
            }

            // From here on, each entry gets a "MainMenu" header, an icon, visibility from its own
            // Show* flag and a Click handler, in that submenu order.
            this.miBusinessObjectNew = new StiMenuItem();
            this.miBusinessObjectNew.Header = StiLocalization.Get("MainMenu", "menuEditBusinessObjectNew");
            this.miBusinessObjectNew.Icon = Images.StiDesignerWpfImages.Actions.NewBusinessObject().ToInteractiveImage();
            this.miBusinessObjectNew.Visibility = ShowBusinessObjectNewMenuItem ? Visibility.Visible : Visibility.Collapsed;
            this.miBusinessObjectNew.Click += new System.Windows.RoutedEventHandler(this.ciBusinessObjectNew_Click);
            this.btNewItem.Items.Add(this.miBusinessObjectNew);

            this.miColumnNew = new StiMenuItem();
            this.miColumnNew.Header = StiLocalization.Get("MainMenu", "menuEditColumnNew");
            this.miColumnNew.Icon = Images.StiDesignerWpfImages.Actions.NewDataColumn().ToInteractiveImage();
            this.miColumnNew.Visibility = ShowColumnNewMenuItem ? Visibility.Visible : Visibility.Collapsed;
            this.miColumnNew.Click += new System.Windows.RoutedEventHandler(this.ciColumnNew_Click);
            this.btNewItem.Items.Add(this.miColumnNew);

            this.miCalcColumnNew = new StiMenuItem();
            this.miCalcColumnNew.Header = StiLocalization.Get("MainMenu", "menuEditCalcColumnNew");
            this.miCalcColumnNew.Click += new System.Windows.RoutedEventHandler(this.ciCalcColumnNew_Click);
            this.miCalcColumnNew.Icon = Images.StiDesignerWpfImages.Actions.NewCalculatedColumn().ToInteractiveImage();
            this.miCalcColumnNew.Visibility = ShowCalcColumnNewMenuItem ? Visibility.Visible : Visibility.Collapsed;
            this.btNewItem.Items.Add(this.miCalcColumnNew);

            this.miDataParameterNew = new StiMenuItem();
            this.miDataParameterNew.Header = StiLocalization.Get("MainMenu", "menuEditDataParameterNew");
            this.miDataParameterNew.Click += new System.Windows.RoutedEventHandler(this.ciDataParameterNew_Click);
            this.miDataParameterNew.Icon = Images.StiDesignerWpfImages.Actions.NewDataParameter().ToInteractiveImage();
            this.miDataParameterNew.Visibility = ShowDataParameterNewMenuItem ? Visibility.Visible : Visibility.Collapsed;
            this.btNewItem.Items.Add(this.miDataParameterNew);

            this.miRelationNew = new StiMenuItem();
            this.miRelationNew.Header = StiLocalization.Get("MainMenu", "menuEditRelationNew");
            this.miRelationNew.Click += new System.Windows.RoutedEventHandler(this.ciRelationNew_Click);
            this.miRelationNew.Icon = Images.StiDesignerWpfImages.Actions.NewDataRelation().ToInteractiveImage();
            this.miRelationNew.Visibility = ShowRelationNewMenuItem ? Visibility.Visible : Visibility.Collapsed;
            this.btNewItem.Items.Add(this.miRelationNew);

            if (ShowDataSourceNewMenuItem || ShowColumnNewMenuItem || ShowCalcColumnNewMenuItem || ShowDataParameterNewMenuItem || ShowRelationNewMenuItem)
            {
                this.btNewItem.Items.Add(new StiMenuItemSeparator());
            }

            // Category and variable entries form the group that follows the data-structure
            // entries.
            this.miCategoryNew = new StiMenuItem();
            this.miCategoryNew.Header = StiLocalization.Get("MainMenu", "menuEditCategoryNew");
            this.miCategoryNew.Click += new System.Windows.RoutedEventHandler(this.ciCategoryNew_Click);
            this.miCategoryNew.Icon = Images.StiDesignerWpfImages.Actions.NewCategory().ToInteractiveImage();
            this.miCategoryNew.Visibility = ShowCategoryNewMenuItem ? Visibility.Visible : Visibility.Collapsed;
            this.btNewItem.Items.Add(this.miCategoryNew);

            this.miVariableNew = new StiMenuItem();
            this.miVariableNew.Header = StiLocalization.Get("MainMenu", "menuEditVariableNew");
            this.miVariableNew.Click += new System.Windows.RoutedEventHandler(this.ciVariableNew_Click);
            this.miVariableNew.Icon = Images.StiDesignerWpfImages.Actions.NewVariable().ToInteractiveImage();
            this.miVariableNew.Visibility = ShowVariableNewMenuItem ? Visibility.Visible : Visibility.Collapsed;
            this.btNewItem.Items.Add(this.miVariableNew);

            if (ShowRelationNewMenuItem)
            {
                this.btNewItem.Items.Add(new StiMenuItemSeparator());
            }

            // The resource entry is the last item in the New submenu, with nothing added after it.
            this.miResourceNew = new StiMenuItem();
            this.miResourceNew.Header = StiLocalization.Get("MainMenu", "menuEditResourceNew");
            this.miResourceNew.Click += new System.Windows.RoutedEventHandler(this.ciResourceNew_Click);
            this.miResourceNew.Icon = Images.StiDesignerWpfImages.Actions.NewResource().ToInteractiveImage();
            this.miResourceNew.Visibility = ShowResourceNewMenuItem ? Visibility.Visible : Visibility.Collapsed;
            this.btNewItem.Items.Add(this.miResourceNew);

            // This runs on every opening of the New submenu, after all the entries above have been
            // created and stored.
            this.btNewItem.SubmenuOpened += this.NewMenu_PopupOpen;
        }
        #endregion
    }
}
