/*
 * Wraps a PasswordBox supplied by the control template and adds a watermark whose visibility
 * follows whether a password is present. Until the template is applied, Password is kept in a
 * private field. OnApplyTemplate copies that value into the inner box, and from then on Password
 * reads and writes the inner box directly. Changes and key presses in the inner box are re-raised
 * as plain EventHandler events on this control.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public class StiPasswordBox : Control, IStiWpfV3Control
    {
        #region Properties
        /// <summary>
        /// The default is Visible. Visibility is switched to Collapsed whenever the password is
        /// non-empty, and this property has no CLR wrapper.
        /// </summary>
        public static readonly DependencyProperty ShowWatermarkProperty = DependencyProperty.Register("ShowWatermark", typeof(Visibility), typeof(StiPasswordBox), new PropertyMetadata(Visibility.Visible));
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.Register("Watermark", typeof(string), typeof(StiPasswordBox));
        public static readonly DependencyProperty WatermarkMarginProperty = DependencyProperty.Register("WatermarkMargin", typeof(Thickness), typeof(StiPasswordBox), new PropertyMetadata(new Thickness(30, 0, 4, 0)));
        #endregion

        /// <summary>
        /// Stays null until OnApplyTemplate finds the template part.
        /// </summary>
        private System.Windows.Controls.PasswordBox passwordBox = null;
        /// <summary>
        /// Holds a value assigned before the template exists, so it can be copied into the inner
        /// box later. It is not updated afterwards.
        /// </summary>
        private string password = string.Empty;

        public StiPasswordBox()
        {
            // In the designer, the theme is not loaded.
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            StiWpfV3ThemeHelper.LoadControlTheme(this);
        }

        #region Methods
        public virtual StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiPasswordBox;
        }
        #endregion

        #region Properties
        public string Password
        {
            get
            {
                if (passwordBox != null)
                    return passwordBox.Password;

                return this.password;
            }
            set
            {
                if (passwordBox != null)
                    passwordBox.Password = value;

                else this.password = value;
            }
        }

        public string Watermark
        {
            get
            {
                return (string)this.GetValue(WatermarkProperty);
            }
            set
            {
                this.SetValue(WatermarkProperty, value);
            }
        }

        public Thickness WatermarkMargin
        {
            get
            {
                return (Thickness)this.GetValue(WatermarkMarginProperty);
            }
            set
            {
                this.SetValue(WatermarkMarginProperty, value);
            }
        }
        #endregion

        #region Event Handling
        public event EventHandler PasswordChanged;
        public event EventHandler KeyDownInternal;
        #endregion

        #region Methods.Override
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.passwordBox = this.GetTemplateChild("PART_PasswordBox") as System.Windows.Controls.PasswordBox;

            if (passwordBox != null)
            {
                // The pending value is copied before the handlers are attached, so seeding it
                // raises no PasswordChanged event on this control.
                this.passwordBox.Password = this.password;
                this.passwordBox.Focus();
                this.passwordBox.KeyDown += new System.Windows.Input.KeyEventHandler(PasswordBox_KeyDown);
                this.passwordBox.PasswordChanged += new System.Windows.RoutedEventHandler(PasswordBox_PasswordChanged);
                // Set once here because the seeding above bypassed the handler. For example, a
                // pending "abc" gives length 3, so the watermark becomes Collapsed.
                this.SetValue(ShowWatermarkProperty, this.Password.Length > 0 ? Visibility.Collapsed : Visibility.Visible);
            }
        }

        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            // For example, deleting the last character gives length 0, which makes the watermark
            // Visible again.
            this.SetValue(ShowWatermarkProperty, this.Password.Length > 0 ? Visibility.Collapsed : Visibility.Visible);
            this.PasswordChanged?.Invoke(this, EventArgs.Empty);
        }

        private void PasswordBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Every key press is forwarded without the key itself being passed on.
            this.KeyDownInternal?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region Methods
        public void SetFocus()
        {
            // Needs the template to have been applied, because passwordBox is only assigned in
            // OnApplyTemplate.
            this.passwordBox.Focus();
        }
        #endregion
    }
}
