/*
 * Asks whether to switch to the compilation calculation mode and offers a "do not ask me again"
 * check box. Outside the designer, the constructor sets a warning image and localized texts.
 * Switching records DoNotShowAgain when the box is checked and sets DialogResult to true. Cancel
 * or Escape only closes the window.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Images;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace Stimulsoft.Controls.Wpf
{
    /// <summary>
    /// Логика взаимодействия для StiCompilationModeEnablingWindow.xaml
    /// </summary>
    public partial class StiCompilationModeEnablingWindow : Stimulsoft.Controls.Wpf.ControlsV3.StiWindow
    {
        #region Properties
        public bool DoNotShowAgain { get; private set; }
        #endregion

        #region Methods
        public StiCompilationModeEnablingWindow()
        {
            this.InitializeComponent();
            // In the XAML designer, theming and localization are skipped, so the design surface
            // never calls the image and localization lookups.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            DoTheming();
            Localize();
        }

        private void Localize()
        {
            // The button caption is built once and also put into the message, so the message names
            // the button with the same words the button shows.
            var buttonText = string.Format(Loc.Get("Buttons", "SwitchTo"), Loc.GetEnum("StiCalculationModeCompilation"));

            this.Title = Loc.GetEnum("StiCalculationModeCompilation");
            this.labelMessage.Text = string.Format(Loc.Get("HelpDesigner", "CompilationModeEnabling"), buttonText);
            this.checkBoxDoNotAskMeAgain.Content = Loc.Get("Cloud", "DoNotAskMe");
            this.buttonSwitch.Content = buttonText;
            // Here "&" is removed rather than turned into "_", so the Cancel caption has no access
            // key.
            this.buttonCancel.Content = Loc.Get("Buttons", "Cancel").Replace("&", "");
        }

        private void DoTheming()
        {
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Actions.Warning(StiImageSize.Large), this.imageIcon, StiScaleImageMode.None, false);
        }
        #endregion

        #region Handlers
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Activate();
        }

        private void ButtonSwitch_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // DoNotShowAgain is set only on this path; checking the box and then cancelling leaves
            // it false.
            if (this.checkBoxDoNotAskMeAgain.IsChecked == true)
                this.DoNotShowAgain = true;            

            // Setting DialogResult closes a window opened with ShowDialog and makes that call
            // return true; WPF throws InvalidOperationException if the window was opened with
            // Show.
            this.DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Closing without setting DialogResult makes ShowDialog return false.
            this.Close();
        }
        #endregion
    }
}
