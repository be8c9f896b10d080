/*
 * Context-menu entries for objects and table cells in the WPF report designer. Each class is a
 * StiWpfCTService whose CreateMenuItem stores the designer in the inherited field and returns a
 * StiMenuItem, or null when it has nothing to offer. Click handlers read that stored designer
 * later, so CreateMenuItem must run before any click, and they forward the work to StiActions or
 * to designer services. GetService finds the registered instance of each class in
 * StiWpfDesignerOptions.ContextMenu. The table-join service differs: its base CreateMenuItem
 * returns null, and a three-argument overload stores the table and check state that its click
 * handler uses and then clears.
 */
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.WpfDesign.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Wpf.Images;
using System;
using System.Linq;

namespace Stimulsoft.Report.WpfDesign
{
    #region StiWpfObjectDeleteCTService
    /// <summary>
    /// Attaches resource image names to the service: the first string is from the light image set
    /// and the last from the dark set.
    /// </summary>
    [StiServiceBitmap(typeof(StiWpfCTService), "Stimulsoft.Report.WpfDesign.ImagesLight.Actions.Remove.png", null, "Stimulsoft.Report.WpfDesign.ImagesDark.Actions.Remove.png")]
    public class StiWpfObjectDeleteCTService : StiWpfCTService
    {
        #region Properties
        /// <summary>
        /// Object page type, unlike the table-join service further down, which uses Table.
        /// </summary>
        public override StiPageType PageType => StiPageType.Object;

        public override string GroupCategory => "Object";

        /// <summary>
        /// Numerically this sits between paste (23) and select all (25), which share the same base
        /// properties.
        /// </summary>
        public override int Position => 24;
        #endregion

        #region Methods.Menus
        /// <summary>
        /// Uses the designer stored by the latest CreateMenuItem call rather than anything passed
        /// with the event.
        /// </summary>
        private void miObjectDelete_Click(object sender, EventArgs e)
        {
            StiActions.Clipboard.InvokeDelete(this.designer);
        }
        #endregion
        
        #region override
        /// <summary>
        /// No interface type is reported for this service; every class in this file returns null
        /// here.
        /// </summary>
        public override Type GetInterfaceType()
        {
            return null;
        }

        /// <summary>
        /// Matches on the exact runtime type, so a subclass registered in ContextMenu is not
        /// returned; yields null when no such entry is registered.
        /// </summary>
        public static StiWpfObjectDeleteCTService GetService()
        {
            return StiWpfDesignerOptions.ContextMenu.FirstOrDefault(c => c.GetType() == typeof(StiWpfObjectDeleteCTService)) as StiWpfObjectDeleteCTService;
        }

        /// <summary>
        /// IsEnabled is computed once from CanDelete when the item is built, so it reflects the
        /// selection at menu-creation time and is not re-evaluated while the menu stays open.
        /// </summary>
        public override StiMenuItem CreateMenuItem(StiWpfDesignerControl designer)
        {
            this.designer = designer;

            // Each ampersand in the localized text becomes an underscore, so a string such as
            // "&Delete" becomes "_Delete".
            var miObjectDelete = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuEditDelete").Replace("&", "_"),
                Icon = StiControlsWpfImages.Actions.Remove().ToImage(),
                IsEnabled = StiActions.Clipboard.States.CanDelete(designer)
            };
            // The handler is an instance method, so the click acts on the designer this instance
            // holds at that moment.
            miObjectDelete.Click += miObjectDelete_Click;

            return miObjectDelete;
        }
        #endregion
    }
    #endregion

    #region StiWpfObjectPasteCTService
    [StiServiceBitmap(typeof(StiWpfCTService), "Stimulsoft.Report.WpfDesign.ImagesLight.Editor.ClipboardPaste.png", null, "Stimulsoft.Report.WpfDesign.ImagesDark.Editor.ClipboardPaste.png")]
    public class StiWpfObjectPasteCTService : StiWpfCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.Object;

        public override string GroupCategory => "Object";

        /// <summary>
        /// Placed just before delete (24) within the same "Object" group.
        /// </summary>
        public override int Position => 23;
        #endregion

        #region Methods.Menus
        /// <summary>
        /// Pastes into the designer stored by CreateMenuItem.
        /// </summary>
        private void miObjectPaste_Click(object sender, EventArgs e)
        {
            StiActions.Clipboard.InvokePaste(this.designer);
        }
        #endregion
        
        #region override
        public override Type GetInterfaceType()
        {
            return null;
        }

        public static StiWpfObjectPasteCTService GetService()
        {
            return StiWpfDesignerOptions.ContextMenu.FirstOrDefault(c => c.GetType() == typeof(StiWpfObjectPasteCTService)) as StiWpfObjectPasteCTService;
        }

        /// <summary>
        /// As with delete, the enabled state comes from CanPaste at build time only.
        /// </summary>
        public override StiMenuItem CreateMenuItem(StiWpfDesignerControl designer)
        {
            this.designer = designer;

            var miObjectPaste = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuEditPaste").Replace("&", "_"),
                Icon = StiControlsWpfImages.Editor.ClipboardPaste().ToImage(),
                IsEnabled = StiActions.Clipboard.States.CanPaste(designer)
            };
            miObjectPaste.Click += miObjectPaste_Click;

            return miObjectPaste;
        }
        #endregion
    }
    #endregion

    #region StiWpfObjectSelectAllCTService
    [StiServiceBitmap(typeof(StiWpfCTService), "Stimulsoft.Report.WpfDesign.ImagesLight.Editor.SelectAll.png", null, "Stimulsoft.Report.WpfDesign.ImagesDark.Editor.SelectAll.png")]
    public class StiWpfObjectSelectAllCTService : StiWpfCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.Object;

        /// <summary>
        /// Uses its own "SelectAll" group instead of "Object", although its Position value follows
        /// delete.
        /// </summary>
        public override string GroupCategory => "SelectAll";

        public override int Position => 25;
        #endregion

        #region Methods.Menus
        private void miObjectSelectAll_Click(object sender, EventArgs e)
        {
            // Select all is routed through the clipboard actions, the same path as delete and
            // paste.
            StiActions.Clipboard.InvokeSelectAll(this.designer);
        }
        #endregion
        
        #region override
        public override Type GetInterfaceType()
        {
            return null;
        }

        public static StiWpfObjectSelectAllCTService GetService()
        {
            return StiWpfDesignerOptions.ContextMenu.FirstOrDefault(c => c.GetType() == typeof(StiWpfObjectSelectAllCTService)) as StiWpfObjectSelectAllCTService;
        }

        public override StiMenuItem CreateMenuItem(StiWpfDesignerControl designer)
        {
            this.designer = designer;

            // IsEnabled is not set here, so the item keeps the StiMenuItem default instead of
            // consulting a state check.
            var miObjectSelectAll = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuEditSelectAll").Replace("&", "_"),
                Icon = StiDesignerWpfImages.Editor.SelectAll().ToImage()
            };
            miObjectSelectAll.Click += miObjectSelectAll_Click;

            return miObjectSelectAll;
        }
        #endregion
    }
    #endregion

    #region StiWpfOrderCTService
    /// <summary>
    /// Has no StiServiceBitmap attribute, unlike the single-item services above; its icons sit on
    /// the subitems.
    /// </summary>
    public class StiWpfOrderCTService : StiWpfCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.Object;

        public override string GroupCategory => "Layout";

        public override int Position => 30;
        #endregion

        #region Methods.Menus
        /// <summary>
        /// Each of the four handlers forwards one z-order action to StiActions.Layout for the
        /// stored designer.
        /// </summary>
        private void OnBringToFront_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeBringToFront(this.designer);
        }
        private void OnSendToBack_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeSendToBack(this.designer);
        }
        private void OnMoveForward_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeMoveForward(this.designer);
        }
        private void OnMoveBackward_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeMoveBackward(this.designer);
        }
        #endregion
        
        #region override
        public override Type GetInterfaceType()
        {
            return null;
        }

        public static StiWpfOrderCTService GetService()
        {
            return StiWpfDesignerOptions.ContextMenu.FirstOrDefault(c => c.GetType() == typeof(StiWpfOrderCTService)) as StiWpfOrderCTService;
        }

        /// <summary>
        /// Returns null, which produces no Order submenu, when nothing is selected or when the
        /// first selected component is a page. Only the first entry is tested, so a selection that
        /// starts with any other component gets the submenu.
        /// </summary>
        public override StiMenuItem CreateMenuItem(StiWpfDesignerControl designer)
        {
            this.designer = designer;

            if (designer.SelectedComponentsOnPage.Count > 0 && !(designer.SelectedComponentsOnPage[0] is StiPage))
            {
                // The parent header is a plain container; only the four subitems have click
                // handlers.
                var miOrder = new StiMenuItem { Header = StiLocalization.Get("Toolbars", "Order") };

                // Each subitem follows the same pattern: localized header with ampersands turned
                // into underscores, a layout icon, a handler, then it is appended to the parent in
                // display order.
                var miBringToFront = new StiMenuItem { Header = StiLocalization.Get("Toolbars", "BringToFront").Replace("&", "_"), Icon = StiDesignerWpfImages.Layout.BringToFront().ToImage() };
                miBringToFront.Click += OnBringToFront_Click;
                miOrder.Items.Add(miBringToFront);

                var miSendToBack = new StiMenuItem { Header = StiLocalization.Get("Toolbars", "SendToBack").Replace("&", "_"), Icon = StiDesignerWpfImages.Layout.SendToBack().ToImage() };
                miSendToBack.Click += OnSendToBack_Click;
                miOrder.Items.Add(miSendToBack);

                var miMoveForward = new StiMenuItem { Header = StiLocalization.Get("Toolbars", "MoveForward").Replace("&", "_"), Icon = StiDesignerWpfImages.Layout.MoveForward().ToImage() };
                miMoveForward.Click += OnMoveForward_Click;
                miOrder.Items.Add(miMoveForward);

                var miMoveBackward = new StiMenuItem { Header = StiLocalization.Get("Toolbars", "MoveBackward").Replace("&", "_"), Icon = StiDesignerWpfImages.Layout.MoveBackward().ToImage() };
                miMoveBackward.Click += OnMoveBackward_Click;
                miOrder.Items.Add(miMoveBackward);

                return miOrder;
            }
            return null;
        }
        #endregion
    }
    #endregion

    #region StiWpfPropertiesCTService
    [StiServiceBitmap(typeof(StiWpfCTService), "Stimulsoft.Report.WpfDesign.ImagesLight.Actions.Properties.png", null, "Stimulsoft.Report.WpfDesign.ImagesDark.Actions.Properties.png")]
    public class StiWpfPropertiesCTService : StiWpfCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.Object;

        public override string GroupCategory => "Properties";

        public override int Position => 102;
        #endregion

        #region Methods.Menus
        private void miProperties_Click(object sender, EventArgs e)
        {
            // Both services are looked up per click for the stored designer.
            var mainMenuService = StiWpfMainMenuService.GetService(this.designer);
            var panelService = StiWpfPropertiesPanelService.GetService(this.designer);

            // The main menu service is asked to select the properties panel; the meaning of the
            // second argument is not visible here.
            mainMenuService.PanelSelect(panelService, true);
        }
        #endregion
        
        #region override
        public override Type GetInterfaceType()
        {
            return null;
        }

        public static StiWpfPropertiesCTService GetService()
        {
            return StiWpfDesignerOptions.ContextMenu.FirstOrDefault(c => c.GetType() == typeof(StiWpfPropertiesCTService)) as StiWpfPropertiesCTService;
        }

        public override StiMenuItem CreateMenuItem(StiWpfDesignerControl designer)
        {
            // The properties item is always built and enabled, whatever is selected.
            this.designer = designer;

            var miProperties = new StiMenuItem
            {
                Header = StiLocalization.Get("Panels", "Properties").Replace("&", "_"),
                Icon = StiDesignerWpfImages.Actions.Properties().ToImage()
            };
            miProperties.Click += miProperties_Click;

            return miProperties;
        }
        #endregion
    }
    #endregion

    #region StiWpfSizeCTService
    public class StiWpfSizeCTService : StiWpfCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.Object;

        public override string GroupCategory => "Layout";

        /// <summary>
        /// Placed after the Order submenu (30) in the same "Layout" group.
        /// </summary>
        public override int Position => 32;
        #endregion

        #region Methods.Menus
        private void OnMakeSameSize_Click(object sender, EventArgs e)
        {
            // The handlers pass only the designer; the filtered component list built in
            // CreateMenuItem is not handed to them.
            StiActions.Layout.InvokeMakeSameSize(this.designer);
        }

        private void OnMakeSameWidth_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeMakeSameWidth(this.designer);
        }
        private void OnMakeSameHeight_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeMakeSameHeight(this.designer);
        }

        private void OnMakeHorizontalSpacingEqual_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeMakeHorizontalSpacingEqual(this.designer);
        }
        private void OnMakeVerticalSpacingEqual_Click(object sender, EventArgs e)
        {
            StiActions.Layout.InvokeMakeVerticalSpacingEqual(this.designer);
        }
        #endregion
        
        #region override
        public override Type GetInterfaceType()
        {
            return null;
        }

        public static StiWpfSizeCTService GetService()
        {
            return StiWpfDesignerOptions.ContextMenu.FirstOrDefault(c => c.GetType() == typeof(StiWpfSizeCTService)) as StiWpfSizeCTService;
        }

        public override StiMenuItem CreateMenuItem(StiWpfDesignerControl designer)
        {
            this.designer = designer;

            // Size and spacing actions need at least two selected components; with one or none the
            // method returns null and no submenu appears.
            if (designer.SelectedComponentsOnPage.Count > 1)
            {
                var components = new Report.Components.StiComponentsCollection();

                foreach (Report.Components.StiComponent component in designer.SelectedComponentsOnPage)
                {
                    // Components that restrictions forbid changing are left out of the list. If
                    // every selected component is restricted, the list is empty and no submenu is
                    // made.
                    if (Report.Components.StiRestrictionsHelper.IsAllowChange(component)) components.Add(component);
                }
                if (components.Count == 0) return null;
                // After sorting, components[0] supplies the name shown in the three "make same"
                // headers.
                components.SortBySelectionTick();

                var miSize = new StiMenuItem { Header = StiLocalization.Get("Toolbars", "Size") };

                // The localized text is a format string whose {0} receives components[0].Name, so
                // with a reference component named "Text1" the header names Text1.
                var miSizeMakeSameSize = new StiMenuItem
                {
                    Header = string.Format(StiLocalization.Get("Toolbars", "MakeSameSize"), components[0].Name).Replace("&", "_"),
                    Icon = StiDesignerWpfImages.Layout.MakeSameSizeAs().ToImage()
                };
                miSizeMakeSameSize.Click += OnMakeSameSize_Click;
                miSize.Items.Add(miSizeMakeSameSize);

                var miSizeMakeSameWidth = new StiMenuItem
                {
                    Header = string.Format(StiLocalization.Get("Toolbars", "MakeSameWidth"), components[0].Name).Replace("&", "_"),
                    Icon = StiDesignerWpfImages.Layout.MakeSameWidthAs().ToImage()
                };
                miSizeMakeSameWidth.Click += OnMakeSameWidth_Click;
                miSize.Items.Add(miSizeMakeSameWidth);

                var miSizeMakeSameHeight = new StiMenuItem
                {
                    Header = string.Format(StiLocalization.Get("Toolbars", "MakeSameHeight"), components[0].Name).Replace("&", "_"),
                    Icon = StiDesignerWpfImages.Layout.MakeSameHeightAs().ToImage()
                };
                miSizeMakeSameHeight.Click += OnMakeSameHeight_Click;
                miSize.Items.Add(miSizeMakeSameHeight);

                // The separator divides the three size items from the two spacing items.
                miSize.Items.Add(new StiMenuItemSeparator());

                // The spacing headers take no component name, so they are not passed through
                // string.Format.
                var miSizeHorSpacing = new StiMenuItem
                {
                    Header = StiLocalization.Get("Toolbars", "MakeHorizontalSpacingEqual").Replace("&", "_"),
                    Icon = StiDesignerWpfImages.Layout.MakeHorizontalSpacingEqual().ToImage()
                };
                miSizeHorSpacing.Click += OnMakeHorizontalSpacingEqual_Click;
                miSize.Items.Add(miSizeHorSpacing);

                var miSizeVertSpacing = new StiMenuItem
                {
                    Header = StiLocalization.Get("Toolbars", "MakeVerticalSpacingEqual").Replace("&", "_"),
                    Icon = StiDesignerWpfImages.Layout.MakeVerticalSpacingEqual().ToImage()
                };
                miSizeVertSpacing.Click += OnMakeVerticalSpacingEqual_Click;
                miSize.Items.Add(miSizeVertSpacing);

                return miSize;
            }

            return null;
        }
        #endregion
    }
    #endregion

    #region StiWpfTableCellJoinCTService
    public class StiWpfTableCellJoinCTService : StiWpfCTService
    {
        #region Fields
        /// <summary>
        /// Set by the three-argument CreateMenuItem and read by CreateJoin and the click handler;
        /// the handler sets it back to null after each click.
        /// </summary>
        private Report.Components.Table.StiTable table;
        /// <summary>
        /// Copy of the join flag given when the item was built; it decides whether a click joins
        /// cells or removes existing joins.
        /// </summary>
        private bool itemChecked;
        #endregion

        #region Properties
        public override StiPageType PageType => StiPageType.Table;
        public override string GroupCategory => "object";
        public override int Position => 35;
        #endregion

        #region Methods.Menus
        /// <summary>
        /// Saves an undo point before any change, so the join or unjoin can be reverted as one
        /// step.
        /// </summary>
        private void miJoinCell_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            designer.UndoRedoSave(StiLocalization.Get("MainMenu", "menuJoinCells"), true);
            // Not checked means create a join; checked means clear existing joins among the
            // selected cells.
            if (!itemChecked)
            {
                this.CreateJoin();
            }
            else
            {
                // foreach casts each selected text component to IStiTableCell explicitly, so a
                // selected component that is not a table cell raises InvalidCastException.
                var list = designer.SelectedTextComponentsOnPage;
                foreach (Report.Components.Table.IStiTableCell cell in list)
                {
                    if (cell.Join)
                    {
                        cell.Join = false;
                        // Invert is called once for every cell whose Join flag is cleared, so
                        // clearing two joined cells calls it twice.
                        this.table.Invert();
                    }
                }
            }
            // Refresh runs in both branches before the stored table is dropped.
            designer.Refresh();
            this.table = null;
        }
        /// <summary>
        /// Converts each selected component's flat position in table.Components into a row (index
        /// divided by ColumnCount) and a column (the remainder), then marks the cell at the largest
        /// row and largest column as joined. The two maxima are taken separately: with ColumnCount
        /// 4 and selected indexes 6 and 9, rows are 1 and 2, columns 2 and 1, so the cell at 2*4+2
        /// = 10 is marked. Reading indexs[0] needs at least one selected component.
        /// </summary>
        private void CreateJoin()
        {
            var selection = designer.SelectedComponentsOnPage;
            var indexs = new int[selection.Count];
            var tops = new int[selection.Count];
            for (int index = 0; index < selection.Count; index++)
            {
                int idx = this.table.Components.IndexOf(selection[index]);
                tops[index] = idx / this.table.ColumnCount;
                indexs[index] = idx - (tops[index] * this.table.ColumnCount);
            }

            var indexMax = indexs[0];
            var topMax = tops[0];
            for (int index = 1; index < indexs.Length; index++)
            {
                if (indexMax < indexs[index]) indexMax = indexs[index];
                if (topMax < tops[index]) topMax = tops[index];
            }

            var cell = this.table.Components[topMax * this.table.ColumnCount + indexMax];
            (cell as Report.Components.Table.IStiTableCell).Join = true;
            // Tells the designer that the joined cell changed so its display is updated.
            StiWpfDesignerUpdate.Update(designer, cell);
        }
        #endregion

        #region override
        public override Type GetInterfaceType()
        {
            return null;
        }

        public static StiWpfTableCellJoinCTService GetService()
        {
            return StiWpfDesignerOptions.ContextMenu.FirstOrDefault(c => c.GetType() == typeof(StiWpfTableCellJoinCTService)) as StiWpfTableCellJoinCTService;
        }

        /// <summary>
        /// The generic entry point produces nothing; this item is only available through the
        /// overload that receives the table.
        /// </summary>
        public override StiMenuItem CreateMenuItem(StiWpfDesignerControl designer)
        {
            return null;
        }

        /// <summary>
        /// The join flag becomes both the item's check mark and itemChecked, so the click handler
        /// acts on the state shown when the menu opened.
        /// </summary>
        public StiMenuItem CreateMenuItem(StiWpfDesignerControl designer, Report.Components.Table.StiTable parent, bool join)
        {
            this.designer = designer;
            table = parent;

            var miJoinCell = new StiMenuItem
            {
                Header = StiLocalization.Get("MainMenu", "menuJoinCells"),
                Icon = StiDesignerWpfImages.Actions.JoinCells().ToImage()
            };

            // A single selected cell that is not already joined leaves nothing to join or unjoin,
            // so the item is disabled and gets no handler; itemChecked then keeps its previous
            // value. The cast assumes the lone selected component is a table cell.
            if ((designer.SelectedComponentsOnPage.Count == 1) && (!((Report.Components.Table.IStiTableCell)designer.SelectedComponentsOnPage[0]).Join))
            {
                miJoinCell.IsEnabled = false;
            }
            else
            {
                miJoinCell.IsEnabled = true;
                // Set only when the item is enabled, together with the click subscription.
                itemChecked = miJoinCell.IsChecked = join;
                miJoinCell.Click += miJoinCell_Click;
            }

            return miJoinCell;
        }
        #endregion
    }
    #endregion
}
