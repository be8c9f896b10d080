using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace ObtaFen.Ribbon
{
    /// <summary>
    /// The context menu of the page tabs (new, duplicate, rename, delete, move left and right, page setup)
    /// and the page navigator's new page button.
    /// </summary>
    public sealed partial class StiRibbonMenuControl
    {
        #region Fields.Pages
        internal MenuItem miPageNew;
        internal MenuItem miPageDuplicate;
        internal MenuItem miPageRename;
        internal MenuItem miPageDelete;
        internal MenuItem miPageMoveLeft;
        internal MenuItem miPageMoveRight;
        internal MenuItem miPageSetup;
        private ContextMenu pagesContextMenu;
        #endregion

        #region Methods.Pages
        private MenuItem AddPageMenuItem(RoutedEventHandler click)
        {
            var item = new MenuItem();
            item.Click += click;
            this.pagesContextMenu.Items.Add(item);
            return item;
        }

        /// <summary>Makes the page tabs' context menu (its headers and icons come from Localize and DoScaling).</summary>
        private void InitContextMenu()
        {
            this.pagesContextMenu = new ContextMenu();
            this.miPageNew = AddPageMenuItem((sender, e) => StiCloudActions.MainMenu.InvokePageNew(this.designerControl));
            this.miPageDuplicate = AddPageMenuItem((sender, e) => StiCloudActions.MainMenu.InvokePageDuplicate(this.designerControl));
            this.miPageRename = AddPageMenuItem(MiPageRename_Click);
            this.miPageDelete = AddPageMenuItem((sender, e) => StiCloudActions.MainMenu.InvokePageDelete(this.designerControl));
            this.pagesContextMenu.Items.Add(new Separator());
            this.miPageMoveLeft = AddPageMenuItem((sender, e) => MovePage(-1));
            this.miPageMoveRight = AddPageMenuItem((sender, e) => MovePage(1));
            this.pagesContextMenu.Items.Add(new Separator());
            this.miPageSetup = AddPageMenuItem((sender, e) =>
                StiCloudActions.MainMenu.InvokePageSetup(this.designerControl, this.designerControl.Report.GetCurrentPage()));
        }

        /// <summary>Moves the current page one place left (-1) or right (1), with its tab.</summary>
        private void MovePage(int step)
        {
            var report = this.designerControl.Report;
            var index = report.CurrentPage;
            if (index + step < 0 || index + step >= report.Pages.Count) return;

            this.designerControl.UndoRedoSave(StiLocalization.Get("Buttons", step < 0 ? "MoveLeft" : "MoveRight"), false);
            var page = report.Pages[index];
            report.Pages.RemoveAt(index);
            report.Pages.Insert(index + step, page);

            if (step < 0) this.designerControl.Builder.PageMoveLeft(index);
            else this.designerControl.Builder.PageMoveRight(index);
        }

        /// <summary>The current page's tab goes into its edit mode; the builder takes the new name.</summary>
        private void MiPageRename_Click(object sender, RoutedEventArgs e)
        {
            var button = this.designerControl.panelPagesNavigator.Children.OfType<RibbonPageButtonV2>()
                .FirstOrDefault(b => b.IsChecked == true && !b.IsCodePage);
            button?.InvokeProcessRename();
        }

        private void panelPagesMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (this.designerControl.Report == null) return;

            var report = this.designerControl.Report;
            this.miPageMoveLeft.IsEnabled = report.CurrentPage > 0;
            this.miPageMoveRight.IsEnabled = report.CurrentPage < report.Pages.Count - 1;
            this.miPageDelete.IsEnabled = report.Pages.Count > 1;

            this.pagesContextMenu.PlacementTarget = sender as UIElement;
            this.pagesContextMenu.IsOpen = true;
            e.Handled = true;
        }

        private void RibbonPagesNavigator_NewPageClick(object sender, EventArgs e) =>
            StiCloudActions.MainMenu.InvokePageNew(this.designerControl);
        #endregion
    }
}
