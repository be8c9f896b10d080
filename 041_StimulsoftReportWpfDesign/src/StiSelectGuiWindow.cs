/*
 * Shows a window that lets the user pick the designer's interface style, and exposes it through
 * IStiSelectGui. Each choice stores a blue Office theme in the global StiOptions.Wpf settings,
 * marks the selection as made, and closes the window.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Interaction logic for StiSelectGuiWindow.xaml
    /// </summary>
    public partial class StiSelectGuiWindow : Window, IStiSelectGui
    {
        #region IStiSelectGui
        /// <summary>
        /// GetValueOrDefault turns a null dialog result into false, so only a true result yields OK
        /// and everything else yields Cancel.
        /// </summary>
        public System.Windows.Forms.DialogResult SelectGui()
        {
            if (this.ShowDialog().GetValueOrDefault())
                return System.Windows.Forms.DialogResult.OK;
            else
                return System.Windows.Forms.DialogResult.Cancel;
        }
        #endregion

        public StiSelectGuiWindow()
        {
            // Runs before InitializeComponent, so the theme is loaded before the XAML content is
            // built.
            StiThemesHelper.LoadTheme(this);
            this.Name = StiWindowHelper.GetName(this);
            InitializeComponent();
            Localize();
        }

        #region Methods
        private void Localize()
        {
            this.Title = StiLocalization.Get("FormDesigner", "labelPleaseSelectTypeOfInterface");
        }
        #endregion

        /// <summary>
        /// This handler and the two below it differ only in the theme they store. Each sets
        /// IsGuiTypeSelected before closing.
        /// </summary>
        private void buttonOffice2003_Click(object sender, RoutedEventArgs e)
        {
            StiOptions.Wpf.CurrentTheme = StiOptions.Wpf.Themes.Office2003BlueTheme;
            StiOptions.Wpf.IsGuiTypeSelected = true;
            this.Close();
        }

        private void buttonOffice2007_Click(object sender, RoutedEventArgs e)
        {
            StiOptions.Wpf.CurrentTheme = StiOptions.Wpf.Themes.Office2007BlueTheme;
            StiOptions.Wpf.IsGuiTypeSelected = true;
            this.Close();
        }

        private void buttonOffice2010_Click(object sender, RoutedEventArgs e)
        {
            StiOptions.Wpf.CurrentTheme = StiOptions.Wpf.Themes.Office2010BlueTheme;
            StiOptions.Wpf.IsGuiTypeSelected = true;
            this.Close();
        }
    }
}
