/*
 * Derives a themed radio button from RadioButton. Outside the XAML designer the constructor loads
 * the control's theme, and GetV2ID reports a fixed control ID through IStiWpfV2Control.
 */
#region Using
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class CloudRadioButton : RadioButton, IStiWpfV2Control
    {
        #region Methods
        public CloudRadioButton()
        {
            // In the XAML designer the constructor returns early, so no theme is loaded there.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }

        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.CloudRadioButton;
        }
        #endregion
    }
}
