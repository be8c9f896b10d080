/*
 * Provides a themed content host whose only state is the ShowProgress flag, a dependency property
 * the template can bind to. Outside the designer the constructor loads the Default theme, and
 * GetV2ID reports the control's ID.
 */
using Stimulsoft.Base;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Stimulsoft.Report.Wpf;
using System.ComponentModel;
using System.Windows.Markup;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiDockingPopupPanelV2 : ContentControl, IStiWpfV2Control
    {
        #region Fields
        /// <summary>
        /// Registered with no default metadata, so the flag starts false.
        /// </summary>
        public static readonly DependencyProperty ShowProgressProperty = DependencyProperty.Register("ShowProgress", typeof(bool), typeof(StiDockingPopupPanelV2));

        public bool ShowProgress
        {
            get
            {
                return (bool)GetValue(ShowProgressProperty);
            }
            set
            {
                SetValue(ShowProgressProperty, value);
            }
        }
        #endregion

        #region Methods
        public StiDockingPopupPanelV2()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }

        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiDockingPopupPanelV2;
        }
        #endregion
    }
}
