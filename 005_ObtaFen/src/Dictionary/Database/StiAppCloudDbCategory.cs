/*
 * Shows apps databases as selectable items in the database selection window, and ends the list
 * with a blank-database entry and, when the wizards allow it, an entry for creating a database
 * with AI. SetNewDatabases rebuilds both the Databases list and Items, and hooks a right-click
 * handler onto each database button. AddToAllView puts a group label and the items that match the
 * window's search into the window's item panel. Right-clicking a database remembers its item and
 * opens a one-entry context menu. Its Delete entry asks for confirmation and deletes through the
 * shared apps database connector. On success it rebuilds the list and has the window refresh its
 * categories and view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.AppsDatabase;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Base.Wizards;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Dictionary;

namespace ObtaFen.Dictionary.Database
{
    internal class StiAppCloudDbCategory : PriviVelSelectWindow.StiDbCategory
    {
        public List<StiAppsDatabase> Databases { get; private set; }

        protected override double HeaderSpacing => 0;

        public void SetNewDatabases(StiAppsDatabase[] databases)
        {
            // A new list is assigned rather than the old one cleared, so the Databases list from
            // before this call keeps its contents.
            this.Databases = new List<StiAppsDatabase>();
            this.Items.Clear();

            if (databases != null)
            {
                this.Databases.AddRange(databases);

                foreach (var database in databases)
                {
                    var item = new PriviVelSelectWindow.PriviVelItem(Form, database, database.Name, GetDatabaseIcon());
                    item.GetControl().PreviewMouseRightButtonDown += Button_PreviewMouseRightButtonDown;
                    this.Items.Add(item);
                }
            }

            // The blank entry carries no database and is added even for null input, so Items is
            // never empty; the constructor relies on this to show it before any databases are
            // loaded.
            this.Items.Add(new PriviVelSelectWindow.PriviVelItem(Form, null, "Blank apps database", GetDatabaseIcon()) { IsBlankAppsDbDatabase = true });

            if (StiWizardsCreater.AllowCreateTablesWithAIWindow())
                Items.Add(new PriviVelSelectWindow.PriviVelItem(Form, null, "Create apps database with AI", GetDatabaseIcon()) { IsCreateAppsDbDatabaseWithAI = true });
        }

        /// <summary>
        /// Created on the first AddToAllView call and reused after that, so each call adds the same
        /// label instance again.
        /// </summary>
        private Grid labelCloud;

        public void AddToAllView()
        {
            // Only items that pass the window's search filter are shown; when none match, neither
            // the label nor any button is added.
            var buttons = this.Items.Where(x => Form.IsSearchMatch(x)).Select(x => x.GetControl()).ToList();
            if (buttons.Count == 0)
                return;

            if (this.labelCloud == null)
                this.labelCloud = GetGroupLabel(GetName(), HeaderSpacing);

            // The label gets a top margin of 6 only when the panel already has content, so a group
            // placed first sits flush at the top.
            this.labelCloud.Margin = Form.panelItems.Children.Count == 0 ? new Thickness(0) : new Thickness(0, 6, 0, 0);
            Form.panelItems.Children.Add(this.labelCloud);

            foreach (var button in buttons)
            {
                Form.panelItems.Children.Add(button);
            }
        }

        private System.Windows.Controls.Image GetDatabaseIcon()
        {
            return Form.GetDatabaseIcon(typeof(StiAppsDbDatabase));
        }

        private StiContextMenu GetContextMenu()
        {
            var menu = new StiContextMenu();

            var itemDelete = new StiMenuItem
            {
                Header = StiLocalization.Get("Buttons", "Delete")
            };
            itemDelete.Click += ItemDeleteDatabase_Click;

            menu.Items.Add(itemDelete);

            return menu;
        }

        private PriviVelSelectWindow.PriviVelItem currentDatabaseItem = null;

        /// <summary>
        /// Marking the event handled stops the right click from going further. The button's Tag
        /// holds its item, which is kept in a field because the menu's Click handler receives no
        /// item of its own.
        /// </summary>
        private void Button_PreviewMouseRightButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            e.Handled = true;

            var button = (Button)sender;
            this.currentDatabaseItem = (PriviVelSelectWindow.PriviVelItem)button.Tag;

            var contextMenu = GetContextMenu();
            contextMenu.PlacementTarget = button;
            contextMenu.HorizontalOffset = 3;
            contextMenu.VerticalOffset = 3;
            contextMenu.IsOpen = true;
        }

        /// <summary>
        /// Runs only after the user answers Yes. A non-null string from the connector is an error
        /// message; it is shown, and the list is left untouched.
        /// </summary>
        private async void ItemDeleteDatabase_Click(object sender, RoutedEventArgs e)
        {
            var database = this.currentDatabaseItem.AppDatabase;
            var name = string.Format("Do you really want to delete the database '{0}' with all existing tables and data?", database.Name);
            var answer = StiMessageBox.Show(Form, name, StiLocalization.Get("Buttons", "Delete"), System.Windows.MessageBoxButton.YesNo, System.Windows.MessageBoxImage.Question);

            if (answer != System.Windows.MessageBoxResult.Yes)
                return;

            var connector = StiAppDatabaseConnectorHelper.Connector;
            var errorMessage = await connector.DeleteDatabaseAsync(database.Key);
            if (errorMessage != null)
            {
                StiMessageBox.Show(Form, errorMessage, "Error", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                return;
            }

            Databases.Remove(database);
            // ToArray copies the remaining databases before SetNewDatabases replaces the Databases
            // list, so the rebuild reads a snapshot.
            SetNewDatabases(Databases.ToArray());
            Form.RefreshCategoriesList();
            Form.RefreshSelectedViewData();
        }

        public StiAppCloudDbCategory(PriviVelSelectWindow form) : base(PriviVelSelectWindow.StiDbCategoryType.AppCloud, form)
        {
            SetNewDatabases(null);
        }
    }
}
