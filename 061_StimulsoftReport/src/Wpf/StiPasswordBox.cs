/*
 * Holds a password string in the Password dependency property of a plain WPF Control, so a
 * template or binding can read and set it. No default value is given, so it starts as null.
 */
#region Using
using System.Windows;
using System.Windows.Controls;
#endregion

namespace Stimulsoft.Report.Wpf
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiPasswordBox : Control
    {
        #region Properties
        public string Password
        {
            get
            {
                return (string)GetValue(PasswordProperty);
            }
            set
            {
                SetValue(PasswordProperty, value);
            }
        }
        #endregion

        #region Properties statics
        public static readonly DependencyProperty PasswordProperty = DependencyProperty.Register(
            "Password",
            typeof(string),
            typeof(StiPasswordBox));
        #endregion
    }
}
