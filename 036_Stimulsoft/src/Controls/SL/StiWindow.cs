using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Stimulsoft.Controls.SL
{
    /// <summary>The dialog window of the Silverlight controls (Show, Close, DialogResult, Title): AcceptControl takes the
    /// keyboard when the window opens; with HasHelpButton, F1 raises HelpButtonClick; dragging the
    /// AdditionalAreaOfMovement (a toolbar, a ribbon's header) moves the window as its title bar does.</summary>
    public class StiWindow : Window
    {
        #region Events
        public event EventHandler HelpButtonClick;
        #endregion

        #region Properties
        public Control AcceptControl { get; set; }

        public bool HasHelpButton { get; set; }

        private bool dialogResult;
        /// <summary>
        /// True when the window was accepted. The window is shown without waiting (Show), so setting the result
        /// closes it and the caller reads it when the window has closed.
        /// </summary>
        public new bool DialogResult
        {
            get { return dialogResult; }
            set
            {
                dialogResult = value;
                Close();
            }
        }

        private FrameworkElement additionalAreaOfMovement;
        public FrameworkElement AdditionalAreaOfMovement
        {
            get { return additionalAreaOfMovement; }
            set
            {
                if (additionalAreaOfMovement != null) additionalAreaOfMovement.MouseLeftButtonDown -= AreaMouseLeftButtonDown;
                additionalAreaOfMovement = value;
                if (additionalAreaOfMovement != null) additionalAreaOfMovement.MouseLeftButtonDown += AreaMouseLeftButtonDown;
            }
        }
        #endregion

        #region Methods
        private void AreaMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Key == Key.F1 && HasHelpButton)
            {
                e.Handled = true;
                HelpButtonClick?.Invoke(this, EventArgs.Empty);
            }
        }
        #endregion

        public StiWindow()
        {
            Loaded += (sender, e) => AcceptControl?.Focus();
        }
    }
}
