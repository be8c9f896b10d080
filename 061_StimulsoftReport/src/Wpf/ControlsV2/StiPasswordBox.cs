/*
 * Control wrapping a PasswordBox taken from the template part PART_PasswordBox. Before the
 * template is applied, Password is kept in a private field. OnApplyTemplate copies that value into
 * the inner box, focuses it and forwards its PasswordChanged events.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class StiPasswordBox : Control, IStiWpfV2Control
    {
        #region Properties
        public StiWpfV2ControlID GetV2ID()
        {
            return StiWpfV2ControlID.StiPasswordBox;
        }

        /// <summary>
        /// Reads and writes go to the inner box once it exists and to the field before that, so a
        /// value set early is not lost.
        /// </summary>
        public string Password 
        {
            get
            {
                return this.passwordBox != null ? this.passwordBox.Password : this.password;
            }
            set
            {
                if (this.passwordBox != null)
                    this.passwordBox.Password = value;
                else
                    this.password = value;
            }
        }
        #endregion

        #region Fields
        private PasswordBox passwordBox;
        /// <summary>
        /// Starts empty, so the getter returns an empty string rather than null before the template
        /// is applied.
        /// </summary>
        private string password = string.Empty;
        #endregion

        #region Events
        public event EventHandler PasswordChanged;
        #endregion

        public StiPasswordBox()
        {
            if (DesignerProperties.GetIsInDesignMode(this)) return;
            StiWpfV2ThemeHelper.LoadControlTheme(this, StiWpfV2ThemeMode.Default);
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            this.passwordBox = this.GetTemplateChild("PART_PasswordBox") as PasswordBox;
            if (this.passwordBox != null)
            {
                this.passwordBox.Password = this.password;
                // The inner box gets focus every time the template is applied.
                this.passwordBox.Focus();
                // Attached after the copy above, so restoring the stored value raises no
                // PasswordChanged.
                this.passwordBox.PasswordChanged += this.PasswordBox_PasswordChanged;
            }
        }

        /// <summary>
        /// Re-raises with this control as sender and empty arguments.
        /// </summary>
        private void PasswordBox_PasswordChanged(object sender, RoutedEventArgs e)
        {
            this.PasswordChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
