/*
 * A dialog for entering the name of a new configuration. Clicking OK checks that the name is not
 * blank and does not match, ignoring case, either "local" or any name already in
 * StiControllerSettings.Configurations. A valid name sets DialogResult to true, which closes the
 * window when it was opened with ShowDialog. Escape and Cancel close the window without setting a
 * result.
 */
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace Stimulsoft.Server.Controller
{
    public partial class StiAddConfigurationWindow : StiWindow
    {
        #region Constructors

        public StiAddConfigurationWindow()
        {
            InitializeComponent();
        }
        #endregion


        #region Handlers

        /// <summary>
        /// Focuses the name box as soon as the window loads, so the user can type at once.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            tbConfigName.Focus();
        }

        private void OnKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marking the key handled stops the Escape press from travelling any further.
                // Closing this way leaves DialogResult unset, so ShowDialog returns false.
                e.Handled = true;
                Close();
            }
        }


        private void buttonOkClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            if (string.IsNullOrWhiteSpace(tbConfigName.Text))
            {
                ErrorProviderHelper.ShowError(tbConfigName, this, "Имя конфигурации не задано.", StiErrorAlignment.Left, true);
                tbConfigName.Focus();
                return;
            }

            // Both sides are lowercased with the invariant culture, so "PROD" counts as a
            // duplicate of a stored "prod". The text is not trimmed, so " prod" counts as a
            // different name.
            var newName = tbConfigName.Text.ToLowerInvariant();
            // "local" is rejected even though it is not stored in Configurations.
            if (newName == "local" || StiControllerSettings.Configurations.FirstOrDefault(x => x.ToLowerInvariant() == newName) != null)
            {
                ErrorProviderHelper.ShowError(tbConfigName, this, "Конфигурация с таким именем уже существует.", StiErrorAlignment.Left, true);
                tbConfigName.Focus();
                return;
            }

            DialogResult = true;
        }

        private void buttonCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
        #endregion
    }
}
