using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using ObtaFen.Images;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Base.Drawing;
using ObtaFen.Native;

namespace ObtaFen.Password
{
    public sealed partial class StiCloudLoadPasswordWindow : StiWindow
    {
        #region Properties
        /// <summary>
        /// Text currently typed in the password box; may be empty if the window was closed by
        /// Cancel.
        /// </summary>
        public string Password
        {
            get
            {
                return this.passwordBoxPassword.Password;
            }
        }

        /// <summary>
        /// The file whose password is asked, shown in the window.
        /// </summary>
        public string FileName
        {
            get
            {
                return this.labelFileName.Text;
            }
            set
            {
                this.labelFileName.Text = value;
            }
        }
        #endregion

        #region Methods
        public void Localize()
        {
            this.Title = StiLocalization.Get("Password", "StiLoadPasswordForm");
            this.groupBoxPassword.Header = StiLocalization.Get("Password", "lbPasswordLoad");
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        /// <summary>
        /// Detaches itself so focus moves to the password box only on the first load.
        /// </summary>
        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= this.OnWindowLoaded;
            this.passwordBoxPassword.Focus();
        }

        #region Event handlers
        /// <summary>
        /// Enter acts like the OK button.
        /// Escape closes without a result, as Cancel does.
        /// </summary>
        private void ThisKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                this.buttonOKClick(sender, e);
            }
            else if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        /// <summary>
        /// An empty password keeps the window open and returns focus to the box; only a non-empty
        /// one sets DialogResult true, which also closes the dialog.
        /// </summary>
        private void buttonOKClick(object sender, RoutedEventArgs e)
        {
            if (this.passwordBoxPassword.Password.Length == 0)
            {
                this.passwordBoxPassword.Focus();
                return;
            }
            this.DialogResult = true;
        }

        private void buttonCancelClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        #endregion
        #endregion

        #region Fields
        private StiDesignerControl designerControl;
        #endregion

        /// <summary>
        /// Creates the object.
        /// </summary>
        /// <param name="fileName">Path to loaded cloud file.</param>
        /// <summary>
        /// Creates the window before any designer exists (the program's start with an encrypted file); FileName names the file.
        /// </summary>
        public StiCloudLoadPasswordWindow() : this(null, null)
        {
        }

        public StiCloudLoadPasswordWindow(StiDesignerControl designerControl, string fileName)
        {
            InitializeComponent();

            // In the XAML designer only the markup is built; fields and localized texts stay
            // unset.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.designerControl = designerControl;

            // TextTrimming on the label shortens long paths with an ellipsis.
            this.labelFileName.Text = fileName;
            this.Localize();
        }
    }
}
