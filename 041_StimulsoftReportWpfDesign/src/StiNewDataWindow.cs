/*
 * Dialog for choosing what a new data source is built on: a connection from the report dictionary
 * or a registered data adapter service. The constructor stores the designer and an object to
 * preselect, then builds a two-folder tree, sets the Edit button's state and localizes the text.
 * New and Edit hand off to the dictionary panel service, then rebuild the tree and reselect the
 * affected connection. OK copies the selected node's Tag into SelectedDatabase or
 * SelectedDataAdapterService and closes with DialogResult true, so the caller reads those public
 * fields and must allow for both being null.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.ComponentModel;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Services;
using Stimulsoft.Base;
using StiWindow = Stimulsoft.Report.Wpf.ControlsV2.StiWindow;

namespace Stimulsoft.Report.WpfDesign
{
    public partial class StiNewDataWindow : StiWindow
    {
        #region Methods.Localization
        public void Localize()
        {
            // The title comes from menu text, so the "&" accelerator marker and the trailing "..."
            // are stripped. The button captions turn "&" into "_", the WPF access-key marker.
            this.Title = StiLocalization.Get("MainMenu", "menuEditDataSourceNew").Replace("&", "").Replace("...", "");
            this.textBlockConnectionNew.Text = StiLocalization.Get("MainMenu", "menuEditConnectionNew");
            this.textBlockConnectionEdit.Text = StiLocalization.Get("MainMenu", "menuEditEdit");
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }
        #endregion

        #region Fields
        private StiWpfDesignerControl designer;
        /// <summary>
        /// Set only by buttonOkClick, when the selected node's Tag is a PriviVel.
        /// </summary>
        public PriviVel SelectedDatabase;
        public StiDataAdapterService SelectedDataAdapterService;
        /// <summary>
        /// The object whose node is selected on the first tree build. It is cleared after a match,
        /// so rebuilds after New or Edit do not force that selection again.
        /// </summary>
        private object selectedObject;
        /// <summary>
        /// Holds "Office2013/" under the Office2013 theme, otherwise empty. It is prefixed to every
        /// image file name.
        /// </summary>
        private string path2013 = string.Empty;
        #endregion

        #region Methods
        private void InitImage()
        {
            this.imageConnectionNew.Source = GetBitmapImage("ConnectionNew");
            this.imageProperties.Source = GetBitmapImage("Properties");
        }

        /// <summary>
        /// Example: name "Properties" under the Office2013 theme gives
        /// ".../Dictionary/Images/Office2013/Properties.png", a relative pack URI into this
        /// assembly.
        /// </summary>
        private BitmapImage GetBitmapImage(string name)
        {
            string path = string.Format("/Stimulsoft.Report.WpfDesign;component/Dictionary/Images/{0}{1}.png", path2013, name);
            return new BitmapImage(new Uri(path, UriKind.Relative));
        }

        /// <summary>
        /// Rebuilds the tree from scratch. The first root folder holds the dictionary databases
        /// that restrictions allow to be shown, sorted. The second root folder holds every
        /// registered data adapter service.
        /// </summary>
        private void BuildConnections()
        {
            this.treeViewConnections.Items.Clear();
            var itemRoot = new StiTreeViewItem { Header = StiTreeViewHelper.GetNodeContent(StiLocalization.Get("PropertyMain", "CategoryConnections"), path2013 + "Folder.png") };
            this.treeViewConnections.Items.Add(itemRoot);

            var items = new List<StiWpfDictionaryControl.DataInfo>();
            foreach (PriviVel database in designer.Report.Dictionary.Databases)
            {
                if (designer.Report.Dictionary.Restrictions.IsAllowShow(database.Name, StiDataType.Database))
                {
                    var item = new StiWpfDictionaryControl.DataInfo(database.Name.ToLowerInvariant(), database.ToString(), database);
                    items.Add(item);
                }
            }
            // A DataInfo instance doubles as the comparer for the sort.
            items.Sort(new StiWpfDictionaryControl.DataInfo());

            foreach (StiWpfDictionaryControl.DataInfo info in items)
            {
                StiTreeViewItem itemData = null;
                if (info.Database != null)
                    itemData = new StiTreeViewItem { Header = StiTreeViewHelper.GetNodeContent(info.Database.ToString(), GetCategoryImagePath(info)), Tag = info.Database };

                itemRoot.Items.Add(itemData);
                // Matching is by reference on the Tag, not by name.
                if (itemData.Tag == this.selectedObject && selectedObject != null)
                {
                    itemData.IsSelected = true;
                    this.selectedObject = null;
                }
            }


            var itemData2 = new StiTreeViewItem { Header = StiTreeViewHelper.GetNodeContent(StiLocalization.Get("PropertyMain", "DataAdapters"), this.path2013 + "Folder.png") };
            this.treeViewConnections.Items.Add(itemData2);
            {
                // Each adapter node's Tag is the service object itself, which buttonOkClick tells
                // apart from databases by type.
                var list = StiConfig.Services.GetServices(typeof(StiDataAdapterService));
                foreach (StiDataAdapterService service in list)
                {
                    StiTreeViewItem item = new StiTreeViewItem { Header = StiTreeViewHelper.GetNodeContent(service.ToString(), path2013 + "Connection.png"), Tag = service };
                    itemData2.Items.Add(item);
                }


                StiTreeViewHelper.ExpandAll(this.treeViewConnections);

                // Falls back to the first connection when no preselected node matched. With no
                // visible connections nothing is selected, and CheckState then keeps Edit
                // disabled.
                if (itemRoot.Items.Count > 0 && this.treeViewConnections.SelectedItem == null)
                {
                    ((StiTreeViewItem)itemRoot.Items[0]).IsSelected = true;
                }
            }
        }

        /// <summary>
        /// Static, so the theme is read again here instead of from path2013. Undefined is tested
        /// before Inherited, so an inherited undefined database gets the undefined icon.
        /// </summary>
        private static string GetCategoryImagePath(StiWpfDictionaryControl.DataInfo info)
        {
            string path = StiOptions.Wpf.CurrentTheme == StiOptions.Wpf.Themes.Office2013Theme ? "Office2013/" : String.Empty;

            if (info.Database != null)
            {
                if (info.Database is StiUndefinedDatabase) return path + "UndefinedConnection.png";
                if (info.Database.Inherited) return path + "LockedConnection.png";
                return path + "Connection.png";
            }

            if (info.DataInStore) return path + "DataStore.png";

            return path + "ConnectionFail.png";
        }

        public StiNewDataWindow(StiWpfDesignerControl designer, object selectedObject)
        {
            this.InitializeComponent();
            // In the visual designer it stops right after loading the XAML, so no designer or
            // report is touched.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeViewConnections);

            this.HelpUrl = "user-manual/data_data_dictionary_datasources_creating_data_source.htm";
            // Must be set before InitImage and BuildConnections, which both build image paths from
            // it.
            this.path2013 = StiOptions.Wpf.CurrentTheme == StiOptions.Wpf.Themes.Office2013Theme ? "Office2013/" : String.Empty;
            this.designer = designer;
            this.selectedObject = selectedObject;

            StiThemesHelper.LoadTheme(this);
            this.Name = StiWindowHelper.GetName(this);

            this.InitImage();
            this.BuildConnections();
            // Runs after BuildConnections because it reads the selection that the build just made.
            this.CheckState();
            this.Localize();

            var service = StiWpfDictionaryPanelService.GetService();
            if (!service.ShowConnectionNewMenuItem)
                this.tbConnectionNew.Visibility = Visibility.Collapsed;

            this.treeViewConnections.Focus();
        }

        /// <summary>
        /// Edit is enabled only when the selected node's Tag is a PriviVel. Folder nodes have no
        /// Tag, and adapter nodes hold a service.
        /// </summary>
        private void CheckState()
        {
            if (this.treeViewConnections.SelectedItem != null)
            {
                var database = (((StiTreeViewItem)this.treeViewConnections.SelectedItem).Tag as PriviVel);
                if (database != null)
                {
                    this.tbConnectionEdit.IsEnabled = true;
                }
                else
                {
                    this.tbConnectionEdit.IsEnabled = false;
                }
            }
            else
            {
                this.tbConnectionEdit.IsEnabled = false;
            }
        }

        private void buttonOkClick(object sender, RoutedEventArgs e)
        {
            if (this.treeViewConnections.SelectedItem != null)
            {
                var selectedTag = ((StiTreeViewItem)this.treeViewConnections.SelectedItem).Tag;

                if (selectedTag is PriviVel)
                {
                    this.SelectedDatabase = selectedTag as PriviVel;
                }

                else if (selectedTag is StiDataAdapterService)
                {
                    this.SelectedDataAdapterService = selectedTag as StiDataAdapterService;
                }
            }

            // Set even when nothing or only a folder is selected. In that case both result fields
            // keep their previous values.
            this.DialogResult = true;
        }

        private void tbConnectionNewClick(object sender, RoutedEventArgs e)
        {
            // The count before the dialog opens is used to find the added connection. With 3
            // databases before and 4 after, Databases[3] is the one selected.
            int countOld = designer.Report.Dictionary.Databases.Count;
            var formService = StiWpfDictionaryPanelService.GetService(designer);
            formService.InvokeConnectionNew();
            this.BuildConnections();

            if (countOld != designer.Report.Dictionary.Databases.Count)
            {
                var database = designer.Report.Dictionary.Databases[countOld];
                // Searches only the first root node, the connections folder.
                foreach (StiTreeViewItem itemType in ((StiTreeViewItem)this.treeViewConnections.Items[0]).Items)
                {
                    if (itemType.Tag == database)
                    {
                        itemType.IsSelected = true;
                        break;
                    }
                }
            }
            this.CheckState();
        }

        private void tbConnectionEditClick(object sender, RoutedEventArgs e)
        {
            // Relies on CheckState having enabled this button only when a PriviVel node is
            // selected.
            var database = ((StiTreeViewItem)this.treeViewConnections.SelectedItem).Tag as PriviVel;
            var formService = StiWpfDictionaryPanelService.GetService(designer);
            formService.InvokeConnectionEdit(database);
            // The rebuild refreshes the node text after the edit, and the edited connection is
            // then reselected by its Tag.
            this.BuildConnections();

            StiTreeViewHelper.SelectNodeByTag(this.treeViewConnections, database);
        }

        private void treeViewConnectionsSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            this.CheckState();
        }

        private void treeViewConnectionsMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // Double-click behaves exactly like OK, including on folder nodes.
            this.buttonOkClick(sender, new RoutedEventArgs());
        }
        #endregion
    }
}
