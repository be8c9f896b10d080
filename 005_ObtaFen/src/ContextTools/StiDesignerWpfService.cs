/*
 * Supplies the designer's context-tool entries for selected report components and pages. Each
 * sealed class tells where it may appear through PageType, AllowTopPanel and GroupCategory, and
 * builds either a 26-by-26 top-panel button or a menu item. Every builder first stores the
 * designer it receives, and the click handlers later act on that stored designer, so a builder
 * must run before its control can be clicked. Button handlers close the OfficeContextMenu held in
 * the button's Tag, then hand the work to a StiCloudActions call or, for Design, to the
 * component's own designer. The Interaction item opens an editor and copies its result across the
 * selection, while Order builds its submenu lazily on first open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Editors.Interaction;
using ObtaFen.Images;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report;

namespace ObtaFen.ContextTools
{
    #region Design
    /// <summary>
    /// Offers a Design button in the top panel that opens the component-specific designer for the
    /// first selected component.
    /// </summary>
    public sealed class StiDesignComponentCTService : StiCTService
    {
        #region Properties
        public override StiPageType PageType
        {
            get
            {
                // Only the Page flag is set, unlike the object and page services below, which also
                // return ContextMenu.
                return StiPageType.Page;
            }
        }

        public override StiCTServiceID GroupCategory
        {
            get
            {
                return StiCTServiceID.Design;
            }
        }

        public override bool AllowTopPanel
        {
            get
            {
                return true;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Ties the service to components whose designer implements IStiComponentDesigner.
        /// </summary>
        public override Type GetInterfaceType()
        {
            return typeof(IStiComponentDesigner);
        }

        /// <summary>
        /// Stores the designer for the click handler, then builds the button only when at least one
        /// component is selected.
        /// </summary>
        public override StiButton2 CreateTopMenuButton(StiDesignerControl designer)
        {
            this.designer = designer;

            var components = designer.GetSelected();

            // With an empty selection the method returns null, so no Design button is produced.
            if (components.Count > 0)
            {
                #region StiButton2
                var button = new StiButton2();
                button.Width = 26;
                button.Height = 26;
                // StiImageSize.Small gives the icon a size that fits the 26-pixel button.
                button.Content = StiDesignerWpfImages.Actions.Design(StiImageSize.Small).ToImage();
                button.ToolTip = StiLocalization.Get("MainMenu", "menuContextDesign");
                button.Click += ButtonDesignComponent_Click;
                #endregion

                return button;
            }

            return null;
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Precondition: the hosting code has put the OfficeContextMenu that shows the button into
        /// its Tag, because both casts and the IsOpen call depend on it.
        /// </summary>
        private void ButtonDesignComponent_Click(object sender, EventArgs e)
        {
            #region Get params
            var button = (Button)sender;
            var menu = (OfficeContextMenu)button.Tag;
            // The menu is closed before the designer window opens, so it is not left showing
            // behind it.
            menu.IsOpen = false;

            var selectedComponents = designer.GetSelected();
            // Only the first selected component is designed; any other selected components are
            // left untouched.
            var componentSelected = selectedComponents[0];
            // The undo state is saved before Design runs, so whatever the component designer
            // changes can be undone as one step under the localized "Design" caption.
            designer.UndoRedoSave(StiLocalization.Get("Buttons", "Design"), true);
            #endregion

            // The designer is looked up by the component's runtime type for the WPF GUI mode, so a
            // text, band or chart each gets its own editor.
            var designerOfComponent = StiComponentDesigner.GetComponentDesigner(designer, componentSelected.GetType(), StiGuiMode.Wpf);
            designerOfComponent.Design(componentSelected);

            // Selecting the component again after the editor closes puts it back into the
            // designer's selection.
            componentSelected.Select();
        }
        #endregion
    }
    #endregion Desing

    #region Interaction
    /// <summary>
    /// Offers an Interaction menu item that edits the interaction settings of the first selected
    /// component and copies them to the other selected components of a compatible kind.
    /// </summary>
    public sealed class StiInteractionCTService : StiCTService
    {
        #region Properties
        public override StiPageType PageType
        {
            get
            {
                return StiPageType.Page;
            }
        }

        public override StiCTServiceID GroupCategory
        {
            get
            {
                return StiCTServiceID.Tools;
            }
        }
        #endregion
    
        #region Methods
        public override Type GetInterfaceType()
        {
            // Returns null, so the service is bound to no designer interface, unlike the Design
            // service.
            return null;
        }

        /// <summary>
        /// Returns a menu item only when the selection has a first component; with nothing selected
        /// it returns null.
        /// </summary>
        public override StiMenuItem CreateMenuItem(StiDesignerControl designer)
        {
            this.designer = designer;
        
            var componets = designer.GetSelected().ToList();
            StiComponent component = componets.FirstOrDefault();
            if (component != null)
            {
                var item = new StiMenuItem();
                item.Header = Loc.Get("PropertyMain", "Interaction");
                item.Icon = StiDesignerWpfImages.Actions.Interaction(StiImageSize.Small).ToImage();
                item.Click += MenuItem_Click;

                return item;
            }

            return null;
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Order of steps: save undo, narrow the selection, edit the first component, then copy its
        /// result to the rest. Any exception is shown through StiExceptionProvider and does not
        /// escape the click handler.
        /// </summary>
        private void MenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                // The undo point is saved before the editor opens, so it is recorded even when the
                // dialog is later cancelled.
                designer.UndoRedoSave(Stimulsoft.Base.Localization.Loc.Get("PropertyMain", "Interaction"), true);

                // The selection is read again at click time, not reused from menu creation, so
                // changes made since then are respected.
                List<StiComponent> comps = designer.GetSelected().ToList();
                StiComponent comp = comps.FirstOrDefault();

                // The first component sets the kind that may share its settings. For example, a
                // selection of [DataBand, Text, HeaderBand] becomes [DataBand, HeaderBand], and
                // the Text is not changed.
                if (comp is StiBand)
                    comps = comps.Where(c => c is StiBand).ToList();

                // Cross headers are narrowed the same way. When the first component is neither a
                // band nor a cross header, every selected component stays in the list.
                if (comp is StiCrossHeader)
                    comps = comps.Where(c => c is StiCrossHeader).ToList();

                // The editor works only on the first component and opens on its PageBookmark tab.
                var form = new StiInteractionEditorWindow(designer, comp, StiInteractionEditorWindow.StartTab.PageBookmark);
                // The owner is found from the designer's root window so the modal dialog stays in
                // front of the designer.
                form.Owner = StiWindowHelper.FindWindow(designer.Parameters.GetRootWindow());
                form.ShowDialog();

                // Nothing is copied unless the dialog was confirmed.
                if (form.DialogResultValue)
                {
                    // The edited interaction is saved once to a JSON object in Report mode, and
                    // that same object is then loaded into each of the other components.
                    var jInteraction = comp.Interaction.SaveToJsonObject(StiJsonSaveMode.Report);
                    // The first component is skipped because it is the source of the copy.
                    comps.Where(c => c != comp).ToList().ForEach(c =>
                    {
                        c.Interaction.LoadFromJsonObject(jInteraction);
                        // Bookmark, ToolTip, Tag and Hyperlink values are assigned after the JSON
                        // load, so these four always match the edited component whatever the load
                        // sets.
                        c.Interaction.Bookmark.Value = comp.Interaction.Bookmark.Value;
                        c.Interaction.ToolTip.Value = comp.Interaction.ToolTip.Value;
                        c.Interaction.Tag.Value = comp.Interaction.Tag.Value;
                        c.Interaction.Hyperlink.Value = comp.Interaction.Hyperlink.Value;
                    });
                }
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex, false, null);
            }
        }
        #endregion
    }
    #endregion

    #region Object
    /// <summary>
    /// Top-panel and context-menu Copy button that passes the current designer selection to the
    /// clipboard copy action.
    /// </summary>
    public sealed class StiObjectCopyCTService : StiCTService
    {
        #region Properties
        public override StiPageType PageType
        {
            get
            {
                return StiPageType.Page | StiPageType.ContextMenu;
            }
        }

        public override bool AllowTopPanel
        {
            get
            {
                return true;
            }
        }

        public override StiCTServiceID GroupCategory
        {
            get
            {
                return StiCTServiceID.Object;
            }
        }
        #endregion

        #region Methods
        public override StiButton2 CreateTopMenuButton(StiDesignerControl designer)
        {
            this.designer = designer;

            #region StiButton2
            var button = new StiButton2();
            button.Width = 26;
            button.Height = 26;
            button.Content = StiControlsWpfImages.Editor.ClipboardCopy().ToInteractiveImage();
            // Removing '&' drops the access-key marker from the localized caption, because a
            // tooltip shows the text as it is.
            button.ToolTip = StiLocalization.Get("MainMenu", "menuEditCopy").Replace("&", string.Empty);
            // Enabled only while at least one component is selected on the page; the state is
            // fixed when the button is built.
            button.IsEnabled = designer.SelectedComponentsOnPage.Count > 0;
            button.Click += ButtonObjectCopy_Click;
            #endregion

            return button;
        }
        #endregion

        #region Handlers
        private void ButtonObjectCopy_Click(object sender, EventArgs e)
        {
            #region Get params
            var button = (Button)sender;
            var menu = (OfficeContextMenu)button.Tag;
            menu.IsOpen = false;
            #endregion

            // The copy itself and the selection it uses are handled by the StiCloudActions
            // clipboard action.
            StiCloudActions.Clipboard.InvokeCopy(designer);
        }
        #endregion
    }

    /// <summary>
    /// Cut button built like Copy, with the same selection-based enabling.
    /// </summary>
    public sealed class StiObjectCutCTService : StiCTService
    {
        #region Properties
        public override StiPageType PageType
        {
            get
            {
                return StiPageType.Page | StiPageType.ContextMenu;
            }
        }

        public override bool AllowTopPanel
        {
            get
            {
                return true;
            }
        }

        public override StiCTServiceID GroupCategory
        {
            get
            {
                return StiCTServiceID.Object;
            }
        }
        #endregion

        #region Methods
        public override StiButton2 CreateTopMenuButton(StiDesignerControl designer)
        {
            this.designer = designer;

            #region StiButton2
            var button = new StiButton2();
            button.Width = 26;
            button.Height = 26;
            button.Content = StiControlsWpfImages.Editor.ClipboardCut().ToInteractiveImage();
            button.ToolTip = StiLocalization.Get("MainMenu", "menuEditCut").Replace("&", string.Empty);
            button.IsEnabled = designer.SelectedComponentsOnPage.Count > 0;
            button.Click += ButtonObjectCut_Click;
            #endregion

            return button;
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Precondition: the button's Tag holds the OfficeContextMenu to close, as in the other
        /// button handlers.
        /// </summary>
        private void ButtonObjectCut_Click(object sender, RoutedEventArgs e)
        {
            #region Get params
            var button = (Button)sender;
            var menu = (OfficeContextMenu)button.Tag;
            menu.IsOpen = false;
            #endregion

            StiCloudActions.Clipboard.InvokeCut(designer);
        }
        #endregion
    }

    /// <summary>
    /// Delete button for the selected components on the page.
    /// </summary>
    public sealed class StiObjectDeleteCTService : StiCTService
    {
        #region Properties
        public override StiPageType PageType
        {
            get
            {
                return StiPageType.Page | StiPageType.ContextMenu;
            }
        }

        public override bool AllowTopPanel
        {
            get
            {
                return true;
            }
        }

        public override StiCTServiceID GroupCategory
        {
            get
            {
                return StiCTServiceID.Object;
            }
        }
        #endregion

        #region Methods
        public override StiButton2 CreateTopMenuButton(StiDesignerControl designer)
        {
            this.designer = designer;

            #region StiButton2
            var button = new StiButton2();
            button.Width = 26;
            button.Height = 26;
            button.Content = StiDesignerWpfImages.Actions.Remove().ToInteractiveImage();
            button.ToolTip = StiLocalization.Get("MainMenu", "menuEditDelete").Replace("&", string.Empty);
            button.IsEnabled = designer.SelectedComponentsOnPage.Count > 0;
            button.Click += ButtonObjectDelete_Click;
            #endregion

            return button;
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Marks the routed Click as handled before anything else, so it does not bubble to parent
        /// elements after the delete runs.
        /// </summary>
        private void ButtonObjectDelete_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            #region Get params
            var button = (Button)sender;
            var menu = (OfficeContextMenu)button.Tag;
            menu.IsOpen = false;
            #endregion

            StiCloudActions.Clipboard.InvokeDelete(designer);
        }
        #endregion
    }

    /// <summary>
    /// Paste button, enabled by clipboard content rather than by the selection.
    /// </summary>
    public sealed class StiObjectPasteCTService : StiCTService
    {
        #region Properties
        public override StiPageType PageType
        {
            get
            {
                return StiPageType.Page | StiPageType.ContextMenu;
            }
        }

        public override bool AllowTopPanel
        {
            get
            {
                return true;
            }
        }

        public override StiCTServiceID GroupCategory
        {
            get
            {
                return StiCTServiceID.Object;
            }
        }
        #endregion

        #region Methods
        public override StiButton2 CreateTopMenuButton(StiDesignerControl designer)
        {
            this.designer = designer;

            #region StiButton2
            var button = new StiButton2();
            button.Width = 26;
            button.Height = 26;
            button.Content = StiControlsWpfImages.Editor.ClipboardPaste(StiImageSize.Small).ToInteractiveImage();
            button.ToolTip = StiLocalization.Get("MainMenu", "menuEditPaste").Replace("&", string.Empty);
            // Enabled only when the designer clipboard holds something, so an empty clipboard
            // gives a disabled Paste button.
            button.IsEnabled = StiDesignerClipboard.Get() != null;
            button.Click += ButtonObjectPaste_Click;
            #endregion

            return button;
        }
        #endregion

        #region Handlers
        private void ButtonObjectPaste_Click(object sender, RoutedEventArgs e)
        {
            #region Get params
            var button = (Button)sender;
            var menu = (OfficeContextMenu)button.Tag;
            menu.IsOpen = false;
            #endregion

            StiCloudActions.Clipboard.InvokePaste(designer);
        }
        #endregion
    }

    /// <summary>
    /// Select All button, placed in its own SelectAll group.
    /// </summary>
    public sealed class StiObjectSelectAllCTService : StiCTService
    {
        #region Properties
        public override StiPageType PageType
        {
            get
            {
                return StiPageType.Page | StiPageType.ContextMenu;
            }
        }

        public override bool AllowTopPanel
        {
            get
            {
                return true;
            }
        }

        public override StiCTServiceID GroupCategory
        {
            get
            {
                return StiCTServiceID.SelectAll;
            }
        }
        #endregion

        #region Methods
        public override StiButton2 CreateTopMenuButton(StiDesignerControl designer)
        {
            this.designer = designer;

            #region StiButton2
            var button = new StiButton2();
            button.Width = 26;
            button.Height = 26;
            button.Content = StiDesignerWpfImages.Editor.SelectAll().ToInteractiveImage();
            button.ToolTip = StiLocalization.Get("MainMenu", "menuEditSelectAll").Replace("&", string.Empty);
            // No IsEnabled is set, so this button stays enabled even when nothing is selected.
            button.Click += ButtonSelectAll_Click;
            #endregion

            return button;
        }
        #endregion

        #region Handlers
        private void ButtonSelectAll_Click(object sender, EventArgs e)
        {
            #region Get params
            var button = (Button)sender;
            var menu = (OfficeContextMenu)button.Tag;
            menu.IsOpen = false;
            #endregion

            StiCloudActions.Clipboard.InvokeSelectAll(designer);
        }
        #endregion
    }
    #endregion

    #region Layout
    /// <summary>
    /// Order menu item whose submenu holds the four z-order commands.
    /// </summary>
    public sealed class StiOrderCTService : StiCTService
    {
        #region Properties
        public override StiPageType PageType
        {
            get
            {
                return StiPageType.Page | StiPageType.ContextMenu;
            }
        }

        public override StiCTServiceID GroupCategory
        {
            get
            {
                return StiCTServiceID.Layout;
            }
        }
        #endregion

        #region Methods
        public override StiMenuItem CreateMenuItem(StiDesignerControl designer)
        {
            this.designer = designer;

            // The item is built only when something is selected and the first selected item is not
            // a StiPage, since a page has no stacking order among components.
            if (designer.SelectedComponentsOnPage.Count > 0 && !(designer.SelectedComponentsOnPage[0] is StiPage))
            {
                #region StiCTMenuItem
                var item = new StiMenuItem();
                item.Header = StiLocalization.Get("Toolbars", "Order");
                item.SubmenuOpened += MenuItem_SuMmenuOpened;
                // The placeholder entry gives the item a submenu, so SubmenuOpened fires; the real
                // entries are added on first open.
                item.Items.Add("Loading...");
                #endregion

                return item;
            }

            return null;
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Runs once: the handler unsubscribes itself and swaps the placeholder for the four
        /// commands. Later openings show the items built here.
        /// </summary>
        private void MenuItem_SuMmenuOpened(object sender, RoutedEventArgs e)
        {
            var miMain = (StiMenuItem)sender;
            miMain.SubmenuOpened -= MenuItem_SuMmenuOpened;
            miMain.Items.Clear();

            #region StiCTMenuItem
            var itemBringToFront = new StiMenuItem();
            // Replacing '&' with '_' turns the localized access-key marker into the WPF form, so
            // the letter after it becomes the menu mnemonic.
            itemBringToFront.Header = StiLocalization.Get("Toolbars", "BringToFront").Replace("&", "_");
            itemBringToFront.Icon = StiDesignerWpfImages.Layout.BringToFront(StiImageSize.Small).ToImage();
            itemBringToFront.Click += ButtonBringToFront_Click;
            miMain.Items.Add(itemBringToFront);
            #endregion

            #region StiCTMenuItem
            var itemSendToBack = new StiMenuItem();
            itemSendToBack.Header = StiLocalization.Get("Toolbars", "SendToBack").Replace("&", "_");
            itemSendToBack.Icon = StiDesignerWpfImages.Layout.SendToBack(StiImageSize.Small).ToImage();
            itemSendToBack.Click += ButtonSendToBack_Click;
            miMain.Items.Add(itemSendToBack);
            #endregion

            #region StiCTMenuItem
            var itemMoveForward = new StiMenuItem();
            itemMoveForward.Header = StiLocalization.Get("Toolbars", "MoveForward").Replace("&", "_");
            itemMoveForward.Icon = StiDesignerWpfImages.Layout.MoveForward(StiImageSize.Small).ToImage();
            itemMoveForward.Click += ButtonMoveForward_Click;
            miMain.Items.Add(itemMoveForward);
            #endregion

            #region StiCTMenuItem
            var itemMoveBackward = new StiMenuItem();
            itemMoveBackward.Header = StiLocalization.Get("Toolbars", "MoveBackward").Replace("&", "_");
            itemMoveBackward.Icon = StiDesignerWpfImages.Layout.MoveBackward(StiImageSize.Small).ToImage();
            itemMoveBackward.Click += ButtonMoveBackward_Click;
            miMain.Items.Add(itemMoveBackward);
            #endregion
        }

        /// <summary>
        /// Each z-order handler passes the stored designer to the matching StiCloudActions.Layout
        /// command, which works on the current selection.
        /// </summary>
        private void ButtonBringToFront_Click(object sender, RoutedEventArgs e)
        {
            StiCloudActions.Layout.InvokeBringToFront(designer);
        }

        private void ButtonSendToBack_Click(object sender, RoutedEventArgs e)
        {
            StiCloudActions.Layout.InvokeSendToBack(designer);
        }

        private void ButtonMoveForward_Click(object sender, RoutedEventArgs e)
        {
            StiCloudActions.Layout.InvokeMoveForward(designer);
        }

        private void ButtonMoveBackward_Click(object sender, RoutedEventArgs e)
        {
            StiCloudActions.Layout.InvokeMoveBackward(designer);
        }
        #endregion
    }
    #endregion

    #region Page
    /// <summary>
    /// Page-context Delete Page menu item.
    /// </summary>
    public sealed class StiPageDeleteCTService : StiCTService
    {
        #region Properties
        public override StiPageType PageType
        {
            get
            {
                return StiPageType.Page | StiPageType.ContextMenu;
            }
        }

        public override StiCTServiceID GroupCategory
        {
            get
            {
                return StiCTServiceID.Page;
            }
        }
        #endregion

        #region Methods
        public override StiMenuItem CreateMenuItem(StiDesignerControl designer)
        {
            this.designer = designer;

            #region StiCTMenuItem
            var item = new StiMenuItem();
            item.Header = StiLocalization.Get("MainMenu", "menuFilePageDelete");
            item.Icon = StiDesignerWpfImages.Actions.Remove().ToImage();
            // Disabled when the report has a single page, so the last page cannot be deleted from
            // here. For example, 1 page disables the item and 2 pages enable it.
            item.IsEnabled = designer.Report.Pages.Count > 1;
            item.Click += MenuItem_Click;
            #endregion

            return item;
        }
        #endregion

        #region Handlers
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            // The delete runs through the main-menu action, the same command used by the main
            // menu.
            StiCloudActions.MainMenu.InvokePageDelete(designer);
        }
        #endregion
    }

    /// <summary>
    /// Page-context Duplicate menu item, always enabled.
    /// </summary>
    public sealed class StiPageDuplicateCTService : StiCTService
    {
        #region Properties
        public override StiPageType PageType
        {
            get
            {
                return StiPageType.Page | StiPageType.ContextMenu;
            }
        }

        public override StiCTServiceID GroupCategory
        {
            get
            {
                return StiCTServiceID.Page;
            }
        }
        #endregion

        #region Methods
        public override StiMenuItem CreateMenuItem(StiDesignerControl designer)
        {
            this.designer = designer;

            #region StiCTMenuItem
            var item = new StiMenuItem();
            item.Header = StiLocalization.Get("Buttons", "Duplicate");
            item.Icon = StiDesignerWpfImages.Actions.Duplicate().ToImage();
            item.Click += MenuItem_Click;
            #endregion

            return item;
        }
        #endregion

        #region Handlers
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            StiCloudActions.MainMenu.InvokePageDuplicate(designer);
        }
        #endregion
    }

    /// <summary>
    /// Page-context New Page menu item, always enabled.
    /// </summary>
    public sealed class StiPageNewCTService : StiCTService
    {
        #region Properties
        public override StiPageType PageType
        {
            get
            {
                return StiPageType.Page | StiPageType.ContextMenu;
            }
        }

        public override StiCTServiceID GroupCategory
        {
            get
            {
                return StiCTServiceID.Page;
            }
        }
        #endregion

        #region Methods
        public override StiMenuItem CreateMenuItem(StiDesignerControl designer)
        {
            this.designer = designer;

            #region StiCTMenuItem
            var item = new StiMenuItem();
            item.Header = StiLocalization.Get("MainMenu", "menuFilePageNew");
            item.Icon = StiDesignerWpfImages.Actions.NewPage().ToImage();
            item.Click += ButtonPageNew_Click;
            #endregion

            return item;
        }
        #endregion

        #region Handlers
        private void ButtonPageNew_Click(object sender, RoutedEventArgs e)
        {
            // The new page is added through the main-menu action, so it behaves like the File
            // menu's New Page command.
            StiCloudActions.MainMenu.InvokePageNew(designer);
        }
        #endregion
    }
    #endregion Page
}
