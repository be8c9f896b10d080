using System;
using System.Windows;
using System.Windows.Input;
using Stimulsoft.Controls.Wpf.Helpers;

namespace ObtaFen.Designer
{
    /// <summary>
    /// The window of an in-place component editor: it stays on top of the designer, takes its
    /// events and fills its controls once loaded, closes on Escape, and closing it by hand ends the
    /// editing session of its component.
    /// </summary>
    public abstract class StiWpfInplaceEditorWindow : Window
    {
        #region Fields
        private bool skipEditorDeactivation;
        #endregion

        #region Properties
        /// <summary>True: closing this window leaves the editing session open.</summary>
        public bool LockInplaceEditorClosing { get; set; }

        public bool LockRefresh { get; set; }

        public virtual bool AllowResize => true;

        /// <summary>Whether the edited component has the data the window's option panels show.</summary>
        public virtual bool IsAnyPresent => false;

        protected bool IsFormClosed { get; set; }

        protected static object FormClosingObject = new object();
        #endregion

        #region Methods
        public virtual void Localize()
        {
        }

        protected virtual void AttachEvents()
        {
        }

        /// <summary>Fits the window's height to the panels it shows.</summary>
        protected virtual void CalculateWindowHeight()
        {
        }

        /// <summary>Moves the window up when it would pass the bottom of the primary working area.</summary>
        public virtual void CalculateWindowPosition()
        {
            if (Top + ActualHeight > System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Bottom)
                Top = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Bottom - Height;
        }

        /// <summary>Fills the window's controls from the edited component.</summary>
        public virtual void RefreshUiPanel()
        {
        }

        /// <summary>Closes the window as part of closing every editor (no second session close).</summary>
        public virtual void DeactivateForm()
        {
            this.skipEditorDeactivation = true;
            Close();
        }
        #endregion

        #region Handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= This_Loaded;
            AttachEvents();
            RefreshUiPanel();

            if (AllowResize)
                StiWindowHelper.LoadStateWindow(this);
        }

        private void This_Closed(object sender, EventArgs e)
        {
            if (AllowResize)
                StiWindowHelper.SaveStateWindow(this);

            if (!this.skipEditorDeactivation && !LockInplaceEditorClosing)
                StiWpfInplaceDesigner.Close(false);
        }

        private void This_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Escape) return;
            e.Handled = true;
            Close();
        }
        #endregion

        protected StiWpfInplaceEditorWindow()
        {
            Topmost = true;
            Loaded += This_Loaded;
            Closed += This_Closed;
            PreviewKeyDown += This_PreviewKeyDown;
        }
    }
}
