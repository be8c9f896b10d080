using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    /// <summary>
    /// The base of the V2 designer's own windows (options, report setup, globalization, new data…): a V2 window whose
    /// subclasses localize themselves, take the key presses first when they ask for it, close on Escape unless they
    /// refuse it, and are told when they are opened, activated and closed.
    /// </summary>
    [DesignTimeVisible(false)]
    public class CloudMainWindow : StiWindow
    {
        #region Properties
        /// <summary>Gets whether the window is opened over another one (a dialog of the designer) rather than being the main one.</summary>
        public virtual bool IsSecondaryWindow => false;

        /// <summary>Gets whether Escape closes the window.</summary>
        public virtual bool AllowEscape => true;

        /// <summary>Gets whether the window's key presses go first to WindowKeyDown.</summary>
        public virtual bool AllowPreviewKeyDown => false;

        /// <summary>Gets or sets the control that takes the focus when the window is opened.</summary>
        public UIElement FocusableControl { get; set; }
        #endregion

        #region Events
        /// <summary>Occurs each time the window is activated.</summary>
        public event RoutedEventHandler Active;
        #endregion

        #region Methods.Virtual
        public virtual void Localize()
        {
        }

        public virtual void WindowKeyDown(KeyEventArgs e)
        {
        }

        protected virtual void OnOpened()
        {
        }

        protected virtual void OnClosed()
        {
        }
        #endregion

        #region Methods.override
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            this.Active?.Invoke(this, new RoutedEventArgs());
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            if (this.AllowPreviewKeyDown)
                this.WindowKeyDown(e);

            if (!e.Handled && e.Key == Key.Escape && this.AllowEscape)
            {
                e.Handled = true;
                this.Close();
            }

            if (!e.Handled)
                base.OnPreviewKeyDown(e);
        }

        protected override void OnClosed(EventArgs e)
        {
            this.OnClosed();
            base.OnClosed(e);
        }
        #endregion

        public CloudMainWindow()
        {
            this.Loaded += (sender, e) =>
            {
                this.FocusableControl?.Focus();
                this.OnOpened();
            };
        }
    }
}
