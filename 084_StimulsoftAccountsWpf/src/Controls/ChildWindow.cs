/*
 * A UserControl that exposes three dependency properties for its template or XAML users to bind
 * to: a description string, plus footer content and error content of any type. The CLR properties
 * only forward to GetValue and SetValue, so they return whatever bindings, styles or templates
 * have set.
 */
using System.ComponentModel;
using System.Windows;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Accounts.Wpf.Controls
{
    [DesignTimeVisible(false)]
    public class ChildWindow : System.Windows.Controls.UserControl
    {
        #region Properties
        public string Description
        {
            get
            {
                return GetValue(DescriptionProperty) as string;
            }
            set
            {
                SetValue(DescriptionProperty, value);
            }
        }

        public object FooterContent
        {
            get
            {
                return GetValue(FooterContentProperty);
            }
            set
            {
                SetValue(FooterContentProperty, value);
            }
        }

        public object ErrorContent
        {
            get
            {
                return GetValue(ErrorContentProperty);
            }
            set
            {
                SetValue(ErrorContentProperty, value);
            }
        }

        #endregion        

        #region Fields
        /// <summary>
        /// All three are registered without metadata, so each defaults to null and has no change
        /// callback; for an unset description, the getter's "as string" also yields null.
        /// </summary>
        public static readonly DependencyProperty DescriptionProperty =
            DependencyProperty.Register("Description", typeof(string), typeof(ChildWindow));

        public static readonly DependencyProperty FooterContentProperty =
            DependencyProperty.Register("FooterContent", typeof(object), typeof(ChildWindow));

        public static readonly DependencyProperty ErrorContentProperty =
            DependencyProperty.Register("ErrorContent", typeof(object), typeof(ChildWindow));
        #endregion
    }
}
