/*
 * Lets a user edit a SQL Server connection string in a WinForms property grid hosted in a WPF
 * dialog. The constructor binds a wrapper around a SqlConnectionStringBuilder to the grid, so each
 * grid edit changes the builder's keywords. The grid's change handler then copies the builder's
 * rebuilt string into the preview box. Setting ConnectionString works the other way: the builder
 * parses the text and the grid is refreshed. Pressing OK sets DialogResult, and the caller then
 * reads ConnectionString.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Resources;
using Stimulsoft.Report.Dictionary;
using Microsoft.Data.SqlClient;
using Stimulsoft.Base.Localization;
using System.Linq;
using System.ComponentModel;
using System.Data.Common;
using System.Windows.Forms;
using System.Diagnostics.CodeAnalysis;

namespace Stimulsoft.Database.Connection
{
    /// <summary>
    /// Interaction logic for StiSqlConnectionStringEditorAdvanced.xaml
    /// </summary>
    internal partial class StiSqlConnectionStringEditorAdvanced
    {
        #region Class ConnectionStringBuilderWrapper
        /// <summary>
        /// CustomTypeDescriptor sends descriptor queries to the builder given to the base
        /// constructor, so the grid sees the builder's properties, minus the filtered
        /// ConnectionString entry.
        /// </summary>
        private class ConnectionStringBuilderWrapper : CustomTypeDescriptor
        {
            #region Properties
            internal string ConnectionString
            {
                get
                {
                    return this.builder.ConnectionString;
                }
                set
                {
                    this.builder.ConnectionString = value;
                }
            }
            #endregion

            #region Methods
            /// <summary>
            /// Takes the builder's descriptors and drops ConnectionString, so the grid lists the
            /// keywords without the combined string.
            /// </summary>
            public override PropertyDescriptorCollection GetProperties(Attribute[] attributes)
            {
                PropertyDescriptorCollection properties = base.GetProperties(attributes);
                PropertyDescriptor property = properties.Find("ConnectionString", false);
                properties.Remove(property);
                return properties;
            }
            #endregion

            private readonly SqlConnectionStringBuilder builder;

            internal ConnectionStringBuilderWrapper(SqlConnectionStringBuilder builder) : base(builder)
            {
                this.builder = builder;
            }
        }
        #endregion

        #region Fields
        private readonly ConnectionStringBuilderWrapper builderWrapper;
        #endregion

        #region Properties
        internal string ConnectionString
        {
            get
            {
                return this.builderWrapper.ConnectionString;
            }
            set
            {
                // The builder parses the text, and Refresh makes the grid re-read the parsed
                // values; the preview shows the value as it was passed, not the builder's rebuilt
                // form.
                this.builderWrapper.ConnectionString = value;
                this.propertyGrid.Refresh();
                this.textBoxConnectionStringPreview.Text = value;
            }
        }
        #endregion

        #region Handlers
        private void PropertyGrid_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // Runs after each grid edit so the preview shows the builder's rebuilt string.
            this.textBoxConnectionStringPreview.Text = this.builderWrapper.ConnectionString;
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
        #endregion

        #region Methods
        private void Localize()
        {
            Title = StiLocalization.Get("Database", "DatabaseSql");
            // Replace removes every '&', so a mnemonic marker in the localized text does not
            // appear on the button.
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }
        #endregion

        public StiSqlConnectionStringEditorAdvanced()
        {
            this.InitializeComponent();
            Localize();
            var toolStrip = this.propertyGrid.Controls.OfType<ToolStrip>().FirstOrDefault();
            if (toolStrip == null) return;

            // Removing the tool strip hides the grid's built-in toolbar.
            this.propertyGrid.Controls.Remove(toolStrip);

            this.builderWrapper = new ConnectionStringBuilderWrapper(new SqlConnectionStringBuilder());
            this.propertyGrid.SelectedObject = this.builderWrapper;
        }
    }
}
