/*
 * A button whose template holds an icon toggle part named buttonIcon and a check box part named
 * checkBox, and each part is reported through its own event. OnApplyTemplate hooks both parts. A
 * click on the check box copies its checked state into IsFavorite and then raises FavoriteClick. A
 * click on the icon raises IconClick. Icon, Text and IsFavorite are dependency properties for the
 * template to bind; IsFavorite starts as false.
 */
#region Using directives

using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
#endregion

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class RibbonFavoriteButton2016 : Button, IStiWpfV2Control
    {
        #region Fields
        public static readonly DependencyProperty IconProperty =
            DependencyProperty.Register("Icon", typeof(Image), typeof(RibbonFavoriteButton2016));

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(RibbonFavoriteButton2016));

        public static readonly DependencyProperty IsFavoriteProperty =
            DependencyProperty.Register("IsFavorite", typeof(bool), typeof(RibbonFavoriteButton2016), new PropertyMetadata(false));
        #endregion

        #region Properties
        public Image Icon
        {
            get { return (Image)GetValue(IconProperty); }
            set { SetValue(IconProperty, value); }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public bool IsFavorite
        {
            get { return (bool)GetValue(IsFavoriteProperty); }
            set { SetValue(IsFavoriteProperty, value); }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Virtual so subclasses such as RibbonFavoriteButton can report their own identifier.
        /// </summary>
        public virtual StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.RibbonFavoriteButton2016;
        }
        #endregion

        #region Methods.Override
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            var buttonIcon = GetTemplateChild("buttonIcon") as RibbonSourceToggleButton2016;
            if (buttonIcon != null)
            {
                // Removing before adding keeps a single subscription when the template is applied
                // more than once, so one click never raises IconClick twice.
                buttonIcon.Click -= ButtonIcon_Click;
                buttonIcon.Click += ButtonIcon_Click;
            }

            var checkBox = GetTemplateChild("checkBox") as CheckBox;
            if (checkBox != null)
            {
                checkBox.Click -= CheckBox_Click;
                checkBox.Click += CheckBox_Click;
            }
        }
        #endregion

        #region Events
        public event EventHandler IconClick;
        private void InvokeIconClick()
        {
            IconClick?.Invoke(this, EventArgs.Empty);
        }

        public event EventHandler FavoriteClick;
        private void InvokeFavoriteClick()
        {
            FavoriteClick?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region EventHandlers
        private void CheckBox_Click(object sender, RoutedEventArgs e)
        {
            // Marking the click handled stops it from bubbling on to handlers of this button's own
            // Click, so ticking the favorite box does not also count as pressing the button.
            e.Handled = true;

            // GetValueOrDefault maps the indeterminate null to false. IsFavorite is set before
            // FavoriteClick is raised, so handlers already read the new value.
            IsFavorite = (sender as CheckBox).IsChecked.GetValueOrDefault();
            InvokeFavoriteClick();
        }

        private void ButtonIcon_Click(object sender, RoutedEventArgs e)
        {
            InvokeIconClick();
        }
        #endregion

        #region Constructors
        public RibbonFavoriteButton2016()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }
        #endregion
    }
}
