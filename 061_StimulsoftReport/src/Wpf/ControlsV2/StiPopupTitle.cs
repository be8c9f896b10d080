/*
 * Content control for a popup header. It carries a Text dependency property, and outside the
 * designer it loads its Default-mode V2 theme when constructed.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiPopupTitle : ContentControl, IStiWpfV2Control
    {
        #region Properties

        public string Text
        {
            get
            {
                // The cast with "as" returns null while Text is unset, because the registration
                // gives the property no default value.
                return this.GetValue(TextProperty) as string;
            }
            set
            {
                this.SetValue(TextProperty, value);
            }
        }

        /// <summary>
        /// Registered without metadata, so it has no default value and no change callback.
        /// </summary>
        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(StiPopupTitle));

        #endregion

        public StiPopupTitle()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }

        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiPopupTitle;
        }
    }
}
