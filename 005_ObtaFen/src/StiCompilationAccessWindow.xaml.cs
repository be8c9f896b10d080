/*
 * Shows a modal prompt before opening a report that uses compilation, and reports the user's
 * choice through Result. Open sets OK and open-in-safe-mode sets Yes; both close the dialog with a
 * true DialogResult. Cancel and Escape close it with Result still at None. When the do-not-ask box
 * is checked, the chosen button also stores a matching value in the global designer option, so
 * later reports skip the prompt. The constructor builds the XAML, then sets the icon and localized
 * texts unless it runs inside a designer.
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
    public partial class StiCompilationAccessWindow : StiWindow
    {
        #region Enums

        public enum AccessResult
        {
            /// <summary>
            /// Default value, kept when the window is closed by Cancel, Escape or the title bar.
            /// </summary>
            None,
            OK,
            Yes
        }

        #endregion

        #region Properties
        
        /// <summary>
        /// Only the two open handlers change this, so callers read it after ShowDialog returns.
        /// </summary>
        public AccessResult Result { get; private set; }

        #endregion

        #region Methods

        private void Localize()
        {
            this.Title = Loc.GetEnum("StiCalculationModeCompilation");
            this.labelMessage1.Text = Loc.Get("HelpDesigner", "CompilationAccess1");
            this.labelMessage2.Text = Loc.Get("HelpDesigner", "CompilationAccess2");
            this.checkBoxDoNotAskMeAgain.Content = Loc.Get("Cloud", "DoNotAskMe");
            this.buttonOpenInSafeMode.Content = Loc.Get("Buttons", "OpenInSafeMode");
            this.buttonOpen.Content = Loc.Get("Buttons", "Open");
            // Strips the ampersand from the localized caption so it does not appear as a literal
            // character in the WPF button.
            this.buttonCancel.Content = Loc.Get("Buttons", "Cancel").Replace("&", "");
            // The tooltip opens below the button and explains that this choice forces
            // interpretation.
            this.buttonOpenInSafeMode.ToolTip = StiToolTipHelper.Get(Loc.GetEnum("StiCompilationAccessForceInterpretation"), System.Windows.Controls.Primitives.PlacementMode.Bottom);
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

        private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (this.checkBoxDoNotAskMeAgain.IsChecked == true) StiOptions.Designer.CompilationAccess = StiCompilationAccess.Allow;
            this.Result = AccessResult.OK;
            // Setting DialogResult on a window shown with ShowDialog also closes it.
            this.DialogResult = true;
        }

        private void ButtonOpenInSafeMode_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (this.checkBoxDoNotAskMeAgain.IsChecked == true) StiOptions.Designer.CompilationAccess = StiCompilationAccess.ForceInterpretation;
            this.Result = AccessResult.Yes;
            this.DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }

        #endregion

        public StiCompilationAccessWindow()
        {
            this.InitializeComponent();
            // In the XAML designer the constructor stops here, so no images or localization calls
            // run.
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            DoTheming();
            Localize();
        }
    }
}
