using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Server.Controller.Controls
{
    /// <summary>
    /// The storage tab: the server's database and binary storage, saved together to the current configuration's file.
    /// </summary>
    public partial class StiStorageControl : UserControl
    {
        #region Methods
        /// <summary>
        /// Save is enabled while the database or the binary storage panel differs from the configuration.
        /// </summary>
        public void CheckStateSaveButton()
        {
            this.buttonSave.IsEnabled = this.storageDatabase.CheckSaveButton() || this.storageBinary.CheckSaveButton();
        }
        #endregion

        #region Handlers
        private void OnSaveClick(object sender, RoutedEventArgs e)
        {
            this.storageDatabase.Save();
            this.storageBinary.Save();
            StiServerConfigFromFileLoader.Save();
            CheckStateSaveButton();
        }
        #endregion

        #region Constructors
        public StiStorageControl()
        {
            InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.storageDatabase.StorageControl = this;
            this.storageBinary.StorageControl = this;
        }
        #endregion
    }
}
