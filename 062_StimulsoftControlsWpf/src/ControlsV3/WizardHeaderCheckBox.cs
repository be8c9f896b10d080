/*
 * Provides a themed check box used as a numbered wizard header. It adds Title, Number and ShowLeft
 * dependency properties for its template, plus a plain Description property. The constructor loads
 * its theme, and GetV3ID reports its identifier.
 */
#region Using directives
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
#endregion

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class WizardHeaderCheckBox : CheckBox, IStiWpfV3Control
    {
        /// <summary>
        /// A plain CLR property, not a dependency property, so it raises no change notification and
        /// cannot be a binding target.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// ShowLeft defaults to Visible. Title and Number have no metadata, so they default to
        /// null.
        /// </summary>
        public static readonly DependencyProperty ShowLeftProperty =
            DependencyProperty.Register("ShowLeft", typeof(Visibility), typeof(WizardHeaderCheckBox), new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(WizardHeaderCheckBox));

        public static readonly DependencyProperty NumberProperty =
            DependencyProperty.Register("Number", typeof(string), typeof(WizardHeaderCheckBox));

        public WizardHeaderCheckBox()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.WizardHeaderCheckBox;
        }

        public Visibility ShowLeft
        {
            get
            {
                return (Visibility)GetValue(ShowLeftProperty);
            }
            set
            {
                SetValue(ShowLeftProperty, value);
            }
        }

        public string Title
        {
            get
            {
                return (string)GetValue(TitleProperty);
            }
            set
            {
                SetValue(TitleProperty, value);
            }
        }

        public string Number
        {
            get
            {
                return (string)GetValue(NumberProperty);
            }
            set
            {
                SetValue(NumberProperty, value);
            }
        }
    }
}
