/*
 * A GroupBox subclass that, outside a designer, loads the Default theme for itself through
 * StiAccountV2ThemeHelper and reports CloudGroupBox as its ID through IStiAccountV2Control.
 */
namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    using System.ComponentModel;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Represents a WPF Account cloud group box control.
    /// </summary>
    [DesignTimeVisible(false)]
    public class CloudGroupBox : GroupBox, IStiAccountV2Control
    {
        public CloudGroupBox()
        {
            // The designer check skips theme loading when the control is shown at design time.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;
            
            StiAccountV2ThemeHelper.LoadControlTheme(this, StiAccountV2ThemeMode.Default);
        }

        #region IStiAccountV2Control
        public StiAccountV2ControlID GetV2ID()
        {
            return StiAccountV2ControlID.CloudGroupBox;
        }
        #endregion
    }
}
