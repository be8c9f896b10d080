/*
 * A CheckBox that carries extra header values for its template or bindings to show. ShowLeft,
 * Title and Number are dependency properties, so they can be bound, styled and animated.
 * Description is a plain property and cannot be.
 */
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Wizard.Wpf.Controls
{
    public class WizardHeaderCheckBox : CheckBox
    {
        /// <summary>
        /// When nothing sets ShowLeft, it reads as Visibility.Visible.
        /// </summary>
        public static readonly DependencyProperty ShowLeftProperty =
            DependencyProperty.Register("ShowLeft", typeof(Visibility), typeof(WizardHeaderCheckBox), new PropertyMetadata(Visibility.Visible));

        public Visibility ShowLeft
        {
            get { return (Visibility)GetValue(WizardHeaderCheckBox.ShowLeftProperty); }
            set { SetValue(ShowLeftProperty, value); }
        }

        /// <summary>
        /// Registered without metadata, so Title reads as null until something sets it. The same
        /// holds for Number.
        /// </summary>
        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(string), typeof(WizardHeaderCheckBox));

        public string Title
        {
            get { return (string)GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public static readonly DependencyProperty NumberProperty =
            DependencyProperty.Register("Number", typeof(string), typeof(WizardHeaderCheckBox));

        public string Number
        {
            get { return (string)GetValue(NumberProperty); }
            set { SetValue(NumberProperty, value); }
        }

        /// <summary>
        /// An ordinary auto-property, so it cannot be a binding target and raises no change
        /// notification.
        /// </summary>
        public string Description
        {
            get;
            set;
        }
    }
}
