/*
 * Shows a modal warning with an icon, two localized messages and two buttons, then reports the
 * user's choice through DialogResult. The constructor builds the XAML controls before filling
 * them, because the icon and text steps write into named controls. Only the safe-mode button sets
 * a true result; Cancel and Escape just close the window.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using System.Windows.Markup;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;

namespace Stimulsoft.Report.Viewer
{
    public partial class StiSafeWarningWindow : StiWindow
    {

        #region Constructors
        public StiSafeWarningWindow()
        {
            InitializeComponent();

            // In a designer the constructor stops here, so only the XAML layout is rendered.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            DoTheming();
            Localize();
        }
        #endregion

        #region Methods
        private void Localize()
        {
            this.Title = Loc.GetEnum("StiCalculationModeCompilation");
            this.labelMessage1.Text = Loc.Get("HelpDesigner", "CompilationAccess1");
            this.labelMessage2.Text = Loc.Get("HelpDesigner", "CompilationAccess2");
            this.buttonOpenInSafeMode.Content = Loc.Get("Buttons", "OpenInSafeMode");
            // The localized caption may contain ampersands, which are stripped so they are not
            // shown as text.
            this.buttonCancel.Content = Loc.Get("Buttons", "Cancel").Replace("&", "");
        }

        private void DoTheming()
        {
            StiControlsWpfImages.InitImage(StiControlsWpfImages.Actions.Warning(), this.imageIcon);
        }

        #endregion

        #region  Handlers       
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
            // Bringing the window to the foreground once loaded lets it receive keys such as
            // Escape.
            this.Activate();
        }

        private void ButtonOpenInSafeMode_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Setting DialogResult closes a window opened with ShowDialog and makes that call
            // return true.
            DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }
        #endregion
    }
}
