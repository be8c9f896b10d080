/*
 * A link-style button that loads its theme on construction and adds only a string NavigateUri
 * dependency property. GetV3ID is not virtual, so a subclass cannot change the reported
 * StiLinkButton2 ID through an override.
 */
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Controls.Primitives;
using System.Windows;
using Stimulsoft.Base;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public class StiLinkButton2 : Button, IStiWpfV3Control
    {
        #region IStiWpfv3Control
        public StiLinkButton2()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiLinkButton2;
        }
        #endregion

        #region Properties
        /// <summary>
        /// No metadata is supplied, so NavigateUri starts as null. Nothing in this class reads it.
        /// </summary>
        public static readonly DependencyProperty NavigateUriProperty = DependencyProperty.Register("NavigateUri", typeof(string), typeof(StiLinkButton2));
        public string NavigateUri
        {
            get
            {
                return (string)GetValue(NavigateUriProperty);
            }
            set
            {
                SetValue(NavigateUriProperty, value);
            }
        }
        #endregion

        #region Methods
        #endregion
    }
}
