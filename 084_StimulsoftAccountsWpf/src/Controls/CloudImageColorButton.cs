/*
 * Button with an Icon dependency property holding a BitmapImage. No default value is registered,
 * so Icon starts null until set.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Stimulsoft.Accounts.Wpf.Controls
{
    [DesignTimeVisible(false)]
    public class CloudImageColorButton : Button
    {
        #region Fields
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register(
            nameof(Icon), typeof(BitmapImage), typeof(CloudImageColorButton));
        #endregion

        #region Properties
        public BitmapImage Icon
        {
            get
            {
                return (BitmapImage)this.GetValue(IconProperty);
            }
            set
            {
                this.SetValue(IconProperty, value);
            }
        }
        #endregion
    }
}
