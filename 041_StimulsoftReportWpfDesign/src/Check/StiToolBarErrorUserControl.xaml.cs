/*
 * Restores a toolbar's four toggle buttons to their saved checked states, reading each from the
 * "CheckSettings" section under the button's Tag text and defaulting to checked.
 */
#region Using directives

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using System.Windows.Controls;
using System.Windows;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Check;

#endregion

namespace Stimulsoft.Report.WpfDesign.Check
{
    /// <summary>
    /// Interaction logic for StiToolBarErrorUserControl.xaml
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public partial class StiToolBarErrorUserControl : UserControl
    {
        public StiToolBarErrorUserControl()
        {
            // This must run first because it creates the buttons read below.
            this.InitializeComponent();

            // Settings are loaded before any GetBool call so stored values are seen.
            StiSettings.Load();

            // Each button's Tag must be set, since ToString is called on it.
            buttonErrors.IsChecked = StiSettings.GetBool("CheckSettings", buttonErrors.Tag.ToString(), true);
            buttonWarnings.IsChecked = StiSettings.GetBool("CheckSettings", buttonWarnings.Tag.ToString(), true);
            buttonInformations.IsChecked = StiSettings.GetBool("CheckSettings", buttonInformations.Tag.ToString(), true);
            buttonReportRenderingMessages.IsChecked = StiSettings.GetBool("CheckSettings", buttonReportRenderingMessages.Tag.ToString(), true);
        }
    }
}
