/*
 * Shows a dialog where the user picks one of the dictionary's databases from a tree whose single
 * root stands for no database. The constructor stores the dictionary and the starting name, then
 * fills the tree and preselects the matching node. OK writes the chosen node's text, or an empty
 * string for the root or no selection, into NameInSource and sets DialogResult to true. Cancel and
 * Escape close the dialog and leave NameInSource as it was passed in.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.Dictionary;
using system = System.Windows;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.SLDesign.Helpers;
using Stimulsoft.Report.SL;

namespace Stimulsoft.Report.SLDesign
{
    [System.ComponentModel.DesignTimeVisibleAttribute(false)]
    public partial class StiDataControlWindow : StiWindow
    {
        #region Fields
        private StiDictionary dict;
        /// <summary>
        /// Holds the passed-in name until OK replaces it with the selection.
        /// </summary>
        private string nameInSource;
        #endregion

        #region Properties
        public string NameInSource
        {
            get
            {
                return nameInSource;
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of StiDataControlWindow.
        /// </summary>
        /// <param name="dict">A dictionary with information on which you will build a control.</param>
        public StiDataControlWindow(StiDictionary dict, string nameInSource)
        {
            this.InitializeComponent();
            // In design mode the fields stay null and the tree stays empty.
            if (StiApplicationHelper.IsInDesignMode) return;

            this.dict = dict;
            this.nameInSource = nameInSource;

            Localize();
            Build();
        }

        private void Localize()
        {
            this.Title = StiLocalization.Get("PropertyMain", "NameInSource");

            this.btOk.Content = StiLocalization.GetEx("Buttons", "Ok");
            this.btCancel.Content = StiLocalization.GetEx("Buttons", "Cancel");
        }

        /// <summary>
        /// Builds list node.
        /// </summary>
        private void Build()
        {
            // The root is the only top-level item, so it is always Items[0] when OK reads it.
            StiTreeViewItem root = new StiTreeViewItem()
            {
                Header = StiHeaderHelper.GetNodeContent(StiLocalization.Get("Database", "Connection"), StiDictionaryImageId.Connection)
            };

            StiTreeViewItem selectedNode = root;

            foreach (PriviVel database in dict.Databases)
            {
                StiTreeViewItem dataItemNode = new StiTreeViewItem()
                {
                    Header = StiHeaderHelper.GetNodeContent(database.Name, StiDictionaryImageId.Database)
                };

                root.Items.Add(dataItemNode);
                // The match is exact and case-sensitive. If several databases share the name, the
                // last one wins because each match overwrites selectedNode.
                if (database.Name == nameInSource) selectedNode = dataItemNode;
            }

            this.tvDataControl.Items.Add(root);
            // Expanding shows every database node, so the preselected one is visible.
            this.tvDataControl.ExpandAll();

            // The node with the passed-in name is preselected, so OK without a change keeps that
            // name; without a match the root is preselected.
            this.tvDataControl.SelectedItem = selectedNode;
        }

        #region Events
        private void btOkClick(object sender, RoutedEventArgs e)
        {
            // Selecting the root or nothing gives an empty string, meaning no database is chosen.
            if (this.tvDataControl.SelectedItem != null && this.tvDataControl.SelectedItem != this.tvDataControl.Items[0])
            {
                nameInSource = this.tvDataControl.SelectedItem.GetTextFromNode();
            }
            else nameInSource = string.Empty;

            this.DialogResult = true;
        }

        private void btCancelClick(object sender, RoutedEventArgs e)
        {
            // DialogResult is not set to true here, so nameInSource keeps the name it was given.
            this.Close();
        }
        #endregion

        private void thisWindowKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marking the key handled stops Escape from going on to other handlers. The dialog
                // then closes just as Cancel does.
                e.Handled = true;
                this.Close();
            }
        }
    }
}
