/*
 * A plain control whose only state is a bool IsChecked dependency property. It loads its theme on
 * construction and reports the RibbonStateRect ID.
 */
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Stimulsoft.Base;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class RibbonStateRect : Control, IStiWpfV3Control
    {
        #region IStiWpfv3Control
        public RibbonStateRect()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.RibbonStateRect;
        }
        #endregion

        #region Properties
        public bool IsChecked
        {
            get
            {
                return (bool)GetValue(IsCheckedProperty);
            }
            set
            {
                SetValue(IsCheckedProperty, value);
            }
        }
        /// <summary>
        /// Without metadata, IsChecked defaults to false. Nothing in this class changes it on user
        /// input, so only callers or bindings set it.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool), typeof(RibbonStateRect));
        #endregion

        #region Methods
        #endregion
    }
}
