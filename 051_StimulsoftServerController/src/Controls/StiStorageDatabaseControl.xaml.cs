using System.Windows.Controls;
using Stimulsoft.Base;

namespace Stimulsoft.Server.Controller.Controls
{
    /// <summary>
    /// The server's database: its type and connection string. The binary storage panel reads the selected type
    /// (binary resources cannot go to an SQL CE database).
    /// </summary>
    public partial class StiStorageDatabaseControl : UserControl
    {
        #region Properties
        public StiStorageControl StorageControl
        {
            get
            {
                return storageControl;
            }
            set
            {
                storageControl = value;
                Build();
            }
        }
        #endregion

        #region Methods
        private void Build()
        {
            this.comboBoxDataSourceType.Items.Add("MS SQL");
            this.comboBoxDataSourceType.Items.Add("MySQL");
            this.comboBoxDataSourceType.Items.Add("SQL CE");

            switch (StiServerConfig.Storage.DatabaseType)
            {
                case PriviVelType.MsSql:
                    this.comboBoxDataSourceType.SelectedItem = "MS SQL";
                    break;

                case PriviVelType.MySql:
                    this.comboBoxDataSourceType.SelectedItem = "MySQL";
                    break;

                case PriviVelType.SqlCe:
                    this.comboBoxDataSourceType.SelectedItem = "SQL CE";
                    break;
            }
        }

        private static string GetConnectionString(string type)
        {
            switch (type)
            {
                case "MS SQL":
                    return StiServerConfig.Storage.MsSqlConnectionString;

                case "MySQL":
                    return StiServerConfig.Storage.MySqlConnectionString;

                case "SQL CE":
                    return StiServerConfig.Storage.SqlCeConnectionString;
            }
            return null;
        }

        /// <summary>
        /// True when the selected type or its connection string differs from the configuration.
        /// </summary>
        public bool CheckSaveButton()
        {
            var type = this.comboBoxDataSourceType.SelectedItem as string;
            return type != null && (ToType(type) != StiServerConfig.Storage.DatabaseType || this.textBoxConnectionString.Text != GetConnectionString(type));
        }

        private static PriviVelType ToType(string type)
        {
            return type == "MS SQL" ? PriviVelType.MsSql : type == "MySQL" ? PriviVelType.MySql : PriviVelType.SqlCe;
        }

        public void Save()
        {
            var type = this.comboBoxDataSourceType.SelectedItem as string;
            if (type == null) return;

            StiServerConfig.Storage.DatabaseType = ToType(type);
            switch (type)
            {
                case "MS SQL":
                    StiServerConfig.Storage.MsSqlConnectionString = this.textBoxConnectionString.Text;
                    break;

                case "MySQL":
                    StiServerConfig.Storage.MySqlConnectionString = this.textBoxConnectionString.Text;
                    break;

                case "SQL CE":
                    StiServerConfig.Storage.SqlCeConnectionString = this.textBoxConnectionString.Text;
                    break;
            }
        }
        #endregion

        #region Handlers
        private void ComboBoxDataSourceType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.textBoxConnectionString.Text = GetConnectionString(this.comboBoxDataSourceType.SelectedItem as string);
            this.storageControl?.CheckStateSaveButton();
        }

        private void TextBoxConnectionString_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.storageControl?.CheckStateSaveButton();
        }
        #endregion

        #region Fields
        private StiStorageControl storageControl;
        #endregion

        #region Constructors
        public StiStorageDatabaseControl()
        {
            InitializeComponent();
        }
        #endregion
    }
}
