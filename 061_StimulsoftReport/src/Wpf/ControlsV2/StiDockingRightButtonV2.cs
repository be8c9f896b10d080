/*
 * Provides a themed button whose Text dependency property is there for its template to bind.
 * Outside the designer the constructor loads the Default theme, and GetV2ID reports the control's
 * ID.
 */
using Stimulsoft.Base;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report.Wpf;
using System.ComponentModel;
using System.Windows.Markup;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public sealed class StiDockingRightButtonV2 : Button, IStiWpfV2Control
    {
        #region Fields
        /// <summary>
        /// Registered with no default metadata, so Text is null until it is set.
        /// </summary>
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(StiDockingRightButtonV2));

        public string Text
        {
            get
            {
                return (string)GetValue(TextProperty);
            }
            set
            {
                SetValue(TextProperty, value);
            }
        }
        #endregion

        #region Methods
        public StiDockingRightButtonV2()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }

        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiDockingRightButtonV2;
        }
        #endregion
    }
}
