/*
 * Provides a button that hosts two inner template parts: an icon button and a favorite check box.
 * Each inner part reports clicks through its own plain CLR event instead of the outer button's
 * Click. OnApplyTemplate finds the parts named buttonIcon and checkBox and wires their Click
 * events to private handlers. The check box handler first writes the new state into IsFavorite and
 * then raises FavoriteClick. The icon handler only raises IconClick.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public class DatabaseButtonWithFavorite : Button, IStiWpfV3Control
    {
        #region IStiWpfv3Control
        /// <summary>
        /// The constructor passes the new instance to StiWpfV3ThemeHelper.LoadControlTheme, as
        /// every control in this folder does.
        /// </summary>
        public DatabaseButtonWithFavorite()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        /// <summary>
        /// This is virtual so that DatabaseButtonWithPin can report its own ID while reusing all of
        /// this behaviour.
        /// </summary>
        public virtual StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.DatabaseButtonWithFavorite;
        }
        #endregion

        #region Properties
        public Image Icon
        {
            get
            {
                return (Image)GetValue(IconProperty);
            }
            set
            {
                SetValue(IconProperty, value);
            }
        }
        /// <summary>
        /// IconClick is raised only by the templated buttonIcon part, not by clicks elsewhere on
        /// this button.
        /// </summary>
        public event EventHandler IconClick;
        public static readonly DependencyProperty IconProperty = DependencyProperty.Register("Icon", typeof(Image), typeof(DatabaseButtonWithFavorite));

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
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(DatabaseButtonWithFavorite));

        public bool IsFavorite
        {
            get
            {
                return (bool)GetValue(IsFavoriteProperty);
            }
            set
            {
                SetValue(IsFavoriteProperty, value);
            }
        }
        public event EventHandler FavoriteClick;
        /// <summary>
        /// IsFavorite defaults to false. The check box handler writes it, but nothing here pushes
        /// its value back into the check box.
        /// </summary>
        public static readonly DependencyProperty IsFavoriteProperty = 
            DependencyProperty.Register("IsFavorite", typeof(bool), typeof(DatabaseButtonWithFavorite), new PropertyMetadata(false));
        #endregion

        #region Methods
        /// <summary>
        /// Both parts are optional. If a template lacks one of them, that event never fires.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            Button iconButton = GetTemplateChild("buttonIcon") as Button;
            if (iconButton != null)
            {
                // Removing the handler before adding it keeps a single subscription when the
                // template is applied again to the same part, so each click raises the event once.
                iconButton.Click -= ButtonIcon_Click;
                iconButton.Click += ButtonIcon_Click;
            }
            
            CheckBox checkBox = GetTemplateChild("checkBox") as CheckBox;
            if (checkBox != null)
            {
                checkBox.Click -= CheckBox_Click;
                checkBox.Click += CheckBox_Click;
            }
        }

        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Marking the click handled stops this inner Click from bubbling up to Click handlers
            // on the outer button. A favorite toggle therefore does not also count as a button
            // press.
            e.Handled = true;
            // A null (indeterminate) IsChecked becomes false. IsFavorite is set before
            // FavoriteClick fires, so subscribers already read the new value.
            IsFavorite = ((CheckBox)sender).IsChecked.GetValueOrDefault() ? true : false;
            FavoriteClick?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// The click is left unhandled here, so it keeps bubbling and also reaches Click handlers
        /// on this button.
        /// </summary>
        private void ButtonIcon_Click(object sender, RoutedEventArgs e)
        {
            IconClick?.Invoke(this, EventArgs.Empty);
        }
        #endregion
    }
}
