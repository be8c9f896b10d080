/*
 * A WPF user control that acts as the dictionary panel's view and forwards its button, menu and
 * context-menu clicks to the StiCloudDictionaryPanelService it is given. The constructor stores
 * that service, builds the XAML tree, moves the edit context menu onto the dictionary tree
 * control, hands the service to the no-data control and loads every icon. Localize fills captions
 * and tooltips from StiLocalization, and DoScaling rebuilds the images. The two menu-opening
 * handlers recompute item visibility on each opening from the report's engine version, the
 * dictionary's emptiness and a designer option. The service reference is the only state shared by
 * the handlers.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.Panels;

/// <summary>
/// Interaction logic for StiDictionaryPanelServiceView.xaml
/// </summary>
[DesignTimeVisible(false)]
public partial class StiDictionaryPanelServiceView : UserControl
{
    #region Fields
    /// <summary>
    /// Set once in the constructor and read by every handler and both opening handlers, which
    /// dereference it without a null check, so the view needs a non-null service before any click
    /// or menu opening.
    /// </summary>
    private StiCloudDictionaryPanelService service;
    #endregion

    #region Methods
    /// <summary>
    /// The field is assigned before InitializeComponent, but everything after that call touches
    /// XAML-generated members such as dictionaryControl and noDataControl, which exist only once
    /// InitializeComponent has run, so those steps must stay below it.
    /// </summary>
    public StiDictionaryPanelServiceView(StiCloudDictionaryPanelService service)
    {
        this.service = service;
        this.InitializeComponent();
        // Clearing the UserControl's own menu and attaching contextMenuEdit to dictionaryControl
        // makes right-clicks over the dictionary tree open the edit menu, whose Opened handler
        // then sets item visibility.
        this.ContextMenu = null;
        this.dictionaryControl.ContextMenu = this.contextMenuEdit;
        this.noDataControl.SetService(service);

        // Icons are built here, but Localize is not called, so captions keep their XAML values
        // until a caller invokes Localize.
        this.DoScaling();
    }

    /// <summary>
    /// Each caption is looked up by a category and key pair, for example ("Buttons", "ShowMore")
    /// for the show-more button. Calling it again after the localization changes simply overwrites
    /// every caption and tooltip, so repeated calls are harmless.
    /// </summary>
    internal void Localize()
    {
        this.buttonShowMore.Content = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "ShowMore");
        this.noDataControl.Localize();

        // Strings from the "MainMenu" category can carry an ampersand as an access-key marker;
        // Replace drops it, so a value such as "&New" would show as "New".
        this.menuItemNewLabel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuFileNew").Replace("&", "");
        this.menuItemActionsItemLabel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "Actions");
        this.miDictNew.Header = Stimulsoft.Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "DictionaryNew");
        this.miDictOpen.Header = Stimulsoft.Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "DictionaryOpen");
        this.miDictMerge.Header = Stimulsoft.Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "DictionaryMerge");
        this.miDictSave.Header = Stimulsoft.Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "DictionarySaveAs");
        this.miDictXmlImport.Header = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuFileImportXMLSchema");
        this.miDictXmlExport.Header = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuFileExportXMLSchema");
        this.miDictXmlMerge.Header = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuFileMergeXMLSchema");
        this.miSynchronize.Header = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEditSynchronize");
        // The plain new-data-source item and the from-resource item on the next line read the same
        // key, so both show the same caption and differ only by their click handlers.
        this.miDatabaseNew.Header = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEditDataSourceNew");
        this.miDatabaseNewFromResource.Header = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEditDataSourceNew");
        this.miBusinessObjectNew.Header = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEditBusinessObjectNew");
        this.miColumnNew.Header = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEditColumnNew");
        this.miCalcColumnNew.Header = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEditCalcColumnNew");
        this.miDataParameterNew.Header = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEditDataParameterNew");
        this.miRelationNew.Header = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEditRelationNew");
        this.miCategoryNew.Header = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEditCategoryNew");
        this.miVariableNew.Header = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEditVariableNew");
        this.miResourceNew.Header = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEditResourceNew");
        this.miEmbedAllData.Header = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEmbedAllDataToResources");

        // The context-menu items from here on mirror the toolbar menu items above, with separate
        // instances that need their own captions; ciFunctionNew, ciViewData and the edit/delete
        // items exist only in the context menu.
        this.ciDatabaseNew.Header = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEditDataSourceNew");
        this.ciDatabaseNewFromResource.Header = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEditDataSourceNew");
        this.ciBusinessObjectNew.Header = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEditBusinessObjectNew");
        this.ciColumnNew.Header = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEditColumnNew");
        this.ciCalcColumnNew.Header = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEditCalcColumnNew");
        this.ciDataParameterNew.Header = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEditDataParameterNew");
        this.ciRelationNew.Header = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEditRelationNew");
        this.ciCategoryNew.Header = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEditCategoryNew");
        this.ciVariableNew.Header = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEditVariableNew");
        this.ciFunctionNew.Header = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEditFunctionNew");
        this.ciResourceNew.Header = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEditResourceNew").Replace("&", "");
        this.ciViewData.Header = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEditViewData");
        this.ciMakeThisRelationActive.Header = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuMakeThisRelationActive");
        this.ciEdit.Header = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEditEdit");
        this.ciDuplicate.Header = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Duplicate");
        this.ciSaveResource.Header = Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Save");
        this.ciProperties.Header = Stimulsoft.Base.Localization.StiLocalization.Get("Panels", "Properties");
        // The ampersand is stripped here the same way as above, only with string.Empty instead of
        // "".
        this.ciDelete.Header = Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEditDelete").Replace("&", string.Empty);
        this.ciExpandAll.Header = Stimulsoft.Base.Localization.StiLocalization.Get("Report", "ExpandAll");
        this.ciCollapseAll.Header = Stimulsoft.Base.Localization.StiLocalization.Get("Report", "CollapseAll");


        // Tooltips are wrapped by StiHint.CreateHint rather than set as raw strings, while menu
        // item headers above take the plain localized text.
        this.menuItemNew.ToolTip = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "NewItem"));
        this.buttonEdit.ToolTip = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEditEdit"));
        this.buttonDelete.ToolTip = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("MainMenu", "menuEditDelete"));
        this.buttonUp.ToolTip = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Up"));
        this.buttonDown.ToolTip = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("Buttons", "Down"));
        this.buttonSettings.ToolTip = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("Export", "Settings"));

        this.menuItemActionsItemLabel.Text = Stimulsoft.Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "Actions");
        // The Actions menu reuses the localized "Actions" text both as its label and, wrapped as a
        // hint, as its tooltip.
        this.menuActions.ToolTip = Stimulsoft.Base.StiHint.CreateHint(Stimulsoft.Base.Localization.StiLocalization.Get("FormDictionaryDesigner", "Actions"));
    }

    /// <summary>
    /// Each call creates new image objects through ToInteractiveImage and assigns them, so calling
    /// it again replaces every button content and menu icon with freshly built images.
    /// </summary>
    internal void DoScaling()
    {
        this.buttonEdit.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Actions.EditData());
        this.buttonDelete.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Actions.Remove());
        this.buttonUp.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Actions.MoveUp());
        this.buttonDown.Content = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Actions.MoveDown());
        // The settings button keeps its existing imageSettings element, which InitInteractiveImage
        // fills in place, whereas the other buttons get a new image as their Content.
        Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.InitInteractiveImage(Images.StiDesignerWpfImages.Actions.Settings(), this.imageSettings);

        this.miDictNew.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Actions.NewFile());
        this.miDictOpen.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Actions.OpenFile());
        this.miDictMerge.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Actions.MergeDictionary());
        this.miDictSave.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Actions.SaveFile());
        this.miDictXmlImport.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Actions.ImportXml());
        this.miDictXmlExport.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Actions.ExportXml());
        this.miDictXmlMerge.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Actions.MergeXml());
        this.miSynchronize.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Actions.Synchronize());
        this.miEmbedAllData.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Actions.EmbedAllData());
        this.miDatabaseNew.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Actions.NewDataSource());
        this.miBusinessObjectNew.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Actions.NewBusinessObject());
        this.miColumnNew.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Actions.NewDataColumn());
        this.miCalcColumnNew.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Actions.NewCalculatedColumn());
        this.miDataParameterNew.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Actions.NewDataParameter());
        this.miRelationNew.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Actions.NewDataRelation());
        this.miCategoryNew.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Actions.NewCategory());
        this.miVariableNew.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Actions.NewVariable());
        this.miResourceNew.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Actions.NewResource());

        // The context-menu icons repeat the toolbar menu icons item by item, because WPF needs a
        // separate image instance for each menu item.
        this.ciDatabaseNew.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Actions.NewDataSource());
        this.ciDatabaseNewFromResource.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Actions.NewDataSource());
        this.ciBusinessObjectNew.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Actions.NewBusinessObject());
        this.ciColumnNew.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Actions.NewDataColumn());
        this.ciCalcColumnNew.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Actions.NewCalculatedColumn());
        this.ciDataParameterNew.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Actions.NewDataParameter());
        this.ciRelationNew.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Actions.NewDataRelation());
        this.ciCategoryNew.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Actions.NewCategory());
        this.ciVariableNew.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Actions.NewVariable());
        this.ciFunctionNew.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Actions.FunctionNew());
        this.ciResourceNew.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Actions.NewResource());
        this.ciViewData.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Actions.ViewData());
        this.ciMakeThisRelationActive.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Actions.MakeRelationActive());
        this.ciEdit.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Actions.EditData());
        this.ciDuplicate.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Actions.Duplicate());
        this.ciSaveResource.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Actions.SaveFile());
        this.ciProperties.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Actions.Properties());
        // Delete takes its Remove image from the shared controls image set, while the toolbar
        // delete button above uses the designer's own Remove image.
        this.ciDelete.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Actions.Remove());
        this.ciExpandAll.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Actions.ExpandAll());
        this.ciCollapseAll.Icon = Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToInteractiveImage(Images.StiDesignerWpfImages.Actions.CollapseAll());
    }
    #endregion

    #region Handlers
    /// <summary>
    /// The handler is async void because a routed event handler must return void; an exception from
    /// the awaited task is raised on the dispatcher's context instead of being returned to the
    /// caller.
    /// </summary>
    private async void ButtonEdit_Click(object sender, RoutedEventArgs e)
    {
        await this.service.ProcessEditAsync();
    }

    /// <summary>
    /// This toolbar button and the context-menu Delete item both call ProcessDelete, so they behave
    /// the same.
    /// </summary>
    private void ButtonDelete_Click(object sender, RoutedEventArgs e)
    {
        this.service.ProcessDelete();
    }

    private void ButtonUp_Click(object sender, RoutedEventArgs e)
    {
        this.service.ProcessUp();
    }

    private void ButtonDown_Click(object sender, RoutedEventArgs e)
    {
        this.service.ProcessDown();
    }

    /// <summary>
    /// The settings button does not open a settings dialog here; it calls ProcessSortItems on the
    /// service.
    /// </summary>
    private void ButtonSettings_Click(object sender, RoutedEventArgs e)
    {
        this.service.ProcessSortItems();
    }

    /// <summary>
    /// The dictionary-level file actions that follow (new, open, merge, save, XML import, export
    /// and merge, synchronize) each forward directly to one service method and pass no arguments.
    /// </summary>
    private void MiDictNew_Click(object sender, RoutedEventArgs e)
    {
        this.service.ProcessDictNew();
    }

    private void MiDictOpen_Click(object sender, RoutedEventArgs e)
    {
        this.service.ProcessDictOpen();
    }

    private void MiDictMerge_Click(object sender, RoutedEventArgs e)
    {
        this.service.ProcessDictMergeClick();
    }

    private void MiDictSave_Click(object sender, RoutedEventArgs e)
    {
        this.service.ProcessDictSave();
    }

    private void MiDictXmlImport_Click(object sender, RoutedEventArgs e)
    {
        this.service.ProcessDictXmlImport();
    }

    private void MiDictXmlExport_Click(object sender, RoutedEventArgs e)
    {
        this.service.ProcessDictXmlExport();
    }

    private void MiDictXmlMerge_Click(object sender, RoutedEventArgs e)
    {
        this.service.ProcessDictXmlMerge();
    }

    private void MiSynchronize_Click(object sender, RoutedEventArgs e)
    {
        this.service.ProcessSynchronize();
    }

    /// <summary>
    /// Runs every time the New submenu opens, so the visibility it sets always reflects the report
    /// and dictionary as they are at that moment.
    /// </summary>
    private void BtNewItem_SubmenuOpened(object sender, RoutedEventArgs e)
    {
        // The separator is visible when at least one of the two new-data-source items is visible;
        // if both are collapsed, it collapses too, so the menu never starts with a lone separator.
        this.menuNewSeparator1.Visibility = this.miDatabaseNew.Visibility == Visibility.Visible || this.miDatabaseNewFromResource.Visibility == Visibility.Visible ? Visibility.Visible : Visibility.Collapsed;
        // Business objects are offered only when a report is present and uses EngineV2; a null
        // report or any other engine version hides the item.
        this.miBusinessObjectNew.Visibility = this.service.Report != null && this.service.Report.EngineVersion == Stimulsoft.Report.Engine.StiEngineVersion.EngineV2 ? Visibility.Visible : Visibility.Collapsed;

        // DictionaryCheck must run before IsEmptyDictionary is read on the next line, so the
        // relation item is decided on a freshly checked state and not on a stale one.
        this.service.DictionaryCheck();
        // A new relation is offered only when the dictionary is not empty.
        this.miRelationNew.Visibility = this.service.IsEmptyDictionary == false ? Visibility.Visible : Visibility.Collapsed;
    }

    /// <summary>
    /// The toolbar menu and the context menu each have their own new-item handlers, but both pairs
    /// call the same service methods, so one action behaves the same from either menu.
    /// </summary>
    private async void MiDatabaseNew_Click(object sender, RoutedEventArgs e)
    {
        await this.service.InvokeDataSourceNewAsync();
    }

    /// <summary>
    /// The lower-case method name must match the handler name wired in the XAML, so it must not be
    /// renamed on its own.
    /// </summary>
    private async void miDatabaseNewFromResource_Click(object sender, RoutedEventArgs e)
    {
        await this.service.ProcessConnectionNewFromResourceAsync();
    }

    private void MiBusinessObjectNew_Click(object sender, RoutedEventArgs e)
    {
        this.service.InvokeBusinessObjectNew();
    }

    private void MiColumnNew_Click(object sender, RoutedEventArgs e)
    {
        this.service.ProcessColumnNew();
    }

    private async void MiCalcColumnNew_Click(object sender, RoutedEventArgs e)
    {
        await this.service.ProcessCalcColumnNewAsync();
    }

    private async void MiDataParameterNew_Click(object sender, RoutedEventArgs e)
    {
        await this.service.ProcessDataParameterNewAsync();
    }

    private void MiRelationNew_Click(object sender, RoutedEventArgs e)
    {
        this.service.ProcessRelationNew();
    }

    private void MiCategoryNew_Click(object sender, RoutedEventArgs e)
    {
        this.service.ProcessCategoryNew();
    }

    private void MiVariableNew_Click(object sender, RoutedEventArgs e)
    {
        this.service.ProcessVariableNew();
    }

    private void MiResourceNew_Click(object sender, RoutedEventArgs e)
    {
        this.service.ProcessResourceNew();
    }

    /// <summary>
    /// Runs each time the edit menu opens and decides which items to show before the user sees the
    /// menu.
    /// </summary>
    private void ContextMenuEdit_Opened(object sender, RoutedEventArgs e)
    {
        // When the service's LockState is false the menu is closed right after opening and no
        // visibility is updated, so in that state the context menu never stays open.
        if (!this.service.LockState)
        {
            this.contextMenuEdit.IsOpen = false;
            return;
        }

        //NEW
        this.ciDatabaseNew.Visibility = Stimulsoft.Report.StiOptions.Designer.Panels.Dictionary.ShowConnectionNewMenuItem ? Visibility.Visible : Visibility.Collapsed;

        // The visibility of these four items is not set in this handler, so it reflects whatever
        // it holds when the menu opens. If all four are not visible, the result is Collapsed; if
        // any one is visible, it is Visible. For example, only Delete visible gives Visible.
        var visibility = this.ciSaveResource.Visibility != Visibility.Visible &&
             this.ciEdit.Visibility != Visibility.Visible &&
             this.ciProperties.Visibility != Visibility.Visible &&
             this.ciDelete.Visibility != Visibility.Visible
             ? Visibility.Collapsed
             : Visibility.Visible;

        // The loop walks the items from the end and stops at the first StiMenuItemSeparator it
        // finds, so only the last separator in the menu takes the computed visibility.
        // Non-separator items fail the as-cast and are skipped, and a menu with no separator is
        // left unchanged.
        for (int index = this.contextMenuEdit.Items.Count - 1; index >= 0; index--)
        {
            var item = this.contextMenuEdit.Items[index] as Stimulsoft.Controls.Wpf.ControlsV3.StiMenuItemSeparator;
            if (item != null)
            {
                item.Visibility = visibility;
                break;
            }
        }

        // Same rule as in the New submenu: business objects appear only for a non-null report that
        // uses EngineV2.
        this.ciBusinessObjectNew.Visibility = this.service.Report != null && this.service.Report.EngineVersion == Stimulsoft.Report.Engine.StiEngineVersion.EngineV2 ? Visibility.Visible : Visibility.Collapsed;

        // As in the submenu handler, DictionaryCheck has to come before the IsEmptyDictionary read
        // that decides the relation item.
        this.service.DictionaryCheck();
        this.ciRelationNew.Visibility = this.service.IsEmptyDictionary == false ? Visibility.Visible : Visibility.Collapsed;

        // This runs after ciDatabaseNew's visibility has been taken from the designer option
        // above, so the separator uses the current option value. It stays visible while either
        // new-data-source item is visible.
        this.contextMenuEditSeparator1.Visibility = this.ciDatabaseNew.Visibility == Visibility.Visible || this.ciDatabaseNewFromResource.Visibility == Visibility.Visible ? Visibility.Visible : Visibility.Collapsed;
    }

    private async void CiDatabaseNew_Click(object sender, RoutedEventArgs e)
    {
        await this.service.InvokeDataSourceNewAsync();
    }

    private async void CiDatabaseNewFromResource_Click(object sender, RoutedEventArgs e)
    {
        await this.service.ProcessConnectionNewFromResourceAsync();
    }

    private void CiBusinessObjectNew_Click(object sender, RoutedEventArgs e)
    {
        this.service.InvokeBusinessObjectNew();
    }

    private void CiColumnNew_Click(object sender, RoutedEventArgs e)
    {
        this.service.ProcessColumnNew();
    }

    private async void CiCalcColumnNew_Click(object sender, RoutedEventArgs e)
    {
        await this.service.ProcessCalcColumnNewAsync();
    }

    private async void CiDataParameterNew_Click(object sender, RoutedEventArgs e)
    {
        await this.service.ProcessDataParameterNewAsync();
    }

    private void CiRelationNew_Click(object sender, RoutedEventArgs e)
    {
        this.service.ProcessRelationNew();
    }

    private void CiCategoryNew_Click(object sender, RoutedEventArgs e)
    {
        this.service.ProcessCategoryNew();
    }

    private void CiVariableNew_Click(object sender, RoutedEventArgs e)
    {
        this.service.ProcessVariableNew();
    }

    /// <summary>
    /// Only the context menu offers a new function; the toolbar New submenu has no matching item.
    /// </summary>
    private void CiFunctionNew_Click(object sender, RoutedEventArgs e)
    {
        this.service.ProcessFunctionNew();
    }

    private void CiResourceNew_Click(object sender, RoutedEventArgs e)
    {
        this.service.ProcessResourceNew();
    }

    /// <summary>
    /// Viewing data and making a relation active are context-menu-only actions, and both forward
    /// with no arguments.
    /// </summary>
    private void CiViewData_Click(object sender, RoutedEventArgs e)
    {
        this.service.ProcessViewData();
    }

    private void CiMakeThisRelationActive_Click(object sender, RoutedEventArgs e)
    {
        this.service.ProcessMakeThisRelationActive();
    }

    /// <summary>
    /// Edit from the context menu and the toolbar edit button both await the same ProcessEditAsync
    /// call.
    /// </summary>
    private async void CiEdit_Click(object sender, RoutedEventArgs e)
    {
        await this.service.ProcessEditAsync();
    }

    /// <summary>
    /// The handler and service method keep the spelling "Dublicate"; the handler name must match
    /// the XAML wiring.
    /// </summary>
    private void CiDublicate_Click(object sender, RoutedEventArgs e)
    {
        this.service.ProcessDublicate();
    }

    /// <summary>
    /// Saving a resource is offered only from the context menu and is one of the four items whose
    /// visibility decides the separator in the Opened handler.
    /// </summary>
    private void CiSaveResource_Click(object sender, RoutedEventArgs e)
    {
        this.service.ProcessSaveResource();
    }

    private void CiProperties_Click(object sender, RoutedEventArgs e)
    {
        this.service.ProcessProperties();
    }

    private void CiDelete_Click(object sender, RoutedEventArgs e)
    {
        this.service.ProcessDelete();
    }

    /// <summary>
    /// Expand and collapse work on the dictionary control's tvData tree directly through
    /// StiTreeViewHelper and do not go through the service.
    /// </summary>
    private void CiExpandAll_Click(object sender, RoutedEventArgs e)
    {
        Stimulsoft.Report.Wpf.StiTreeViewHelper.ExpandAll(this.dictionaryControl.tvData);
    }

    private void CiCollapseAll_Click(object sender, RoutedEventArgs e)
    {
        Stimulsoft.Report.Wpf.StiTreeViewHelper.CollapseAll(this.dictionaryControl.tvData);
    }

    /// <summary>
    /// The show-more button, whose caption comes from Localize, hands the request to the service
    /// unchanged.
    /// </summary>
    private void ButtonShowMore_Click(object sender, RoutedEventArgs e)
    {
        this.service.ProcessShowMore();
    }

    /// <summary>
    /// Embedding all data into resources is awaited like the other async handlers, so an exception
    /// from it surfaces on the dispatcher's context.
    /// </summary>
    private async void MiEmbedAllData_Click(object sender, RoutedEventArgs e)
    {
        await this.service.ProcessEmbedAllDataAsync();
    }
    #endregion
}
