/*
 * Account-styled password field that wraps a templated PasswordBox named PART_PasswordBox.
 * Password keeps the value in a field until the template is applied. OnApplyTemplate then copies
 * that value into the inner box, focuses it, and raises the box's PasswordChanged and KeyDown as
 * this control's own events, with this control as sender.
 */
using System;

using System.Windows;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiPasswordBox : System.Windows.Controls.Control, IStiAccountV2Control
    {
        #region IStiAccountV2Control.override

        public StiAccountV2ControlID GetV2ID() => StiAccountV2ControlID.StiPasswordBox;

        #endregion

        #region Fields

        private System.Windows.Controls.PasswordBox? passwordBox;

        private string password = string.Empty;

        #endregion

        #region Properties
        /// <summary>
        /// Before the template is applied, or when the template lacks the part, reads and writes
        /// use the private field. After that they go straight to the inner PasswordBox, and the
        /// field is no longer updated.
        /// </summary>
        public string Password
        {
            get
            {
                return passwordBox == null ? password : passwordBox.Password;
            }
            set
            {
                if (passwordBox != null)
                {
                    passwordBox.Password = value;
                }
                else
                {
                    password = value;
                }
            }
        }
        #endregion

        #region Methods
        #region override

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            passwordBox = GetTemplateChild("PART_PasswordBox") as System.Windows.Controls.PasswordBox;
            if (passwordBox != null)
            {
                passwordBox.Password = password;
                // Focus is taken again every time the template is applied.
                passwordBox.Focus();
                passwordBox.PasswordChanged += PasswordBox_PasswordChanged;

                // внутреннее событие
                passwordBox.KeyDown += PasswordBox_KeyDown;
            }
        }
        #endregion

        #region StiPasswordBox
        private void PasswordBox_PasswordChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            PasswordChanged?.Invoke(this, EventArgs.Empty);
        }

        // внутреннее событие
        private void PasswordBox_KeyDown(object? sender, System.Windows.Input.KeyEventArgs e)
        {
            // Subscribers learn only that a key went down, not which key, because EventArgs.Empty
            // carries no key data.
            KeyDownInternal?.Invoke(this, EventArgs.Empty);
        }
        #endregion
        #endregion

        #region Events

        public event EventHandler PasswordChanged;

        // внутреннее событие
        public event EventHandler KeyDownInternal;

        #endregion

        #region Constructors

        public StiPasswordBox()
        {
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            StiAccountV2ThemeHelper.LoadControlTheme(this, StiAccountV2ThemeMode.Default);

            // On Windows 11 the border thickness is replaced with the uniform scaled value from
            // StiScale.
            if (Stimulsoft.Base.Helpers.StiOSVersion.IsWindows11())
            {
                // пересчитать толщину border. Образовалась на Windows 11
                BorderThickness = new System.Windows.Thickness(Base.StiScale.ScaleThickness);
            }
        }
        #endregion
    }
}
