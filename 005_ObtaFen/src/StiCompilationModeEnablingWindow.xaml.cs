/*
 * Shows a modal prompt offering to switch to the compilation calculation mode. Switch closes the
 * dialog with a true DialogResult and, if the do-not-ask box is checked, sets the global
 * compilation access option to Allow. Cancel and Escape only close the window, so ShowDialog
 * returns false. The warning icon and localized texts are applied after the XAML is built, except
 * inside a designer.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;

using Stimulsoft.Report;

namespace ObtaFen
{
	public partial class StiCompilationModeEnablingWindow : StiWindow
	{
        #region Methods

        private void Localize()
        {
            // The formatted switch-to caption is built once so the message text and the button
            // show the same wording.
            var calculationModeTitle = string.Format(Loc.Get("Buttons", "SwitchTo"), Loc.GetEnum("StiCalculationModeCompilation"));
            this.Title = Loc.GetEnum("StiCalculationModeCompilation");
            // The localized template takes the caption as its only format argument.
            this.labelMessage.Text = string.Format(Loc.Get("HelpDesigner", "CompilationModeEnabling"), calculationModeTitle);
            this.checkBoxDoNotAskMeAgain.Content = Loc.Get("Cloud", "DoNotAskMe");
            this.buttonSwitch.Content = calculationModeTitle;
            this.buttonCancel.Content = Loc.Get("Buttons", "Cancel").Replace("&", "");
        }

		private void DoTheming()
		{
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Actions.Warning(), this.imageIcon);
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
            // A checked box makes later compiled reports open without asking.
            if (this.checkBoxDoNotAskMeAgain.IsChecked == true) StiOptions.Designer.CompilationAccess = StiCompilationAccess.Allow;
            // Setting DialogResult closes the modal window and makes ShowDialog return true.
            this.DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }

        #endregion

        public StiCompilationModeEnablingWindow()
        {
			this.InitializeComponent();
			// Skips theming and localization when hosted by a visual designer.
			if (DesignerProperties.GetIsInDesignMode(this)) return;
			this.DoTheming();
            this.Localize();
        }
    }
}
