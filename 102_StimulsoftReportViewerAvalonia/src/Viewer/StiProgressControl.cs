using Stimulsoft.Report.Viewer.Avalonia.Theme;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Threading;
using System;
using Avalonia.Media;

namespace Stimulsoft.Report.Viewer.Avalonia.Viewer
{
    /// <summary>
    /// Provides the progress information-dependent dialog browser for rendering processes.
    /// </summary>
    public partial class StiProgressControl : UserControl
    {
        #region Properties
        /// <summary>
        /// Gets or sets upper maximum value of the progress bar.
        /// </summary>
        public int Maximum
        {
            get
            {
                return (int)this.progressBarInformation.Maximum;
            }
            set
            {
                // The setter posts to the UI thread, so a read right after a write can still
                // return the old value.
                Dispatcher.UIThread.Post(() =>
                {
                    this.progressBarInformation.Maximum = value;
                }, DispatcherPriority.Background);
            }
        }

        /// <summary>
        /// Gets or sets lower maximum value of the progress bar.
        /// </summary>
        public int Minimum
        {
            get
            {
                return (int)this.progressBarInformation.Minimum;
            }
            set
            {
                Dispatcher.UIThread.Post(() =>
                {
                    this.progressBarInformation.Minimum = value;
                }, DispatcherPriority.Background);
            }
        }

        /// <summary>
        /// Gets or sets current value of the progress bar.
        /// </summary>
        public int Value
        {
            get
            {
                return (int)this.progressBarInformation.Value;
            }
            set
            {
                Dispatcher.UIThread.Post(() =>
                {
                    this.progressBarInformation.Value = value;
                }, DispatcherPriority.Background);
            }
        }

        /// <summary>
        /// Gets or sets text of the label with the message about progress.
        /// </summary>
        public string ProgressText
        {
            get
            {
                return this.labelProgress.Text;
            }
            set
            {
                Dispatcher.UIThread.Post(() =>
                {
                    this.labelProgress.Text = value;
                }, DispatcherPriority.Background);
            }
        }

        /// <summary>
        /// Gets or sets flag brokenness process.
        /// </summary>
        public bool IsBreaked { get; set; }

        /// <summary>
        /// Gets or sets value indicating whether the progress bar is in indeterminate mode.
        /// </summary>
        public bool IsIndeterminate
        {
            get
            {
                return this.progressBarInformation.IsIndeterminate;
            }
            set
            {
                Dispatcher.UIThread.Post(() =>
                {
                    this.progressBarInformation.IsIndeterminate = value;
                }, DispatcherPriority.Background);
            }
        }

        /// <summary>
        /// Gets or sets value indicates whether the progress bar is visible.
        /// </summary>
        public bool ProgressBarVisible
        {
            get
            {
                return this.progressBarInformation.IsVisible;
            }
            set
            {
                Dispatcher.UIThread.Post(() =>
                {
                    this.progressBarInformation.IsVisible = value;
                }, DispatcherPriority.Background);
            }
        }

        /// <summary>
        /// Gets or sets value indicates whether the button "cancel" is active.
        /// </summary>
        public bool CancelButtonEnabled
        {
            get
            {
                return this.buttonCancel.IsEnabled;
            }
            set
            {
                Dispatcher.UIThread.Post(() =>
                {
                    this.buttonCancel.IsEnabled = value;
                }, DispatcherPriority.Background);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Sets up localization strings in controls.
        /// </summary>
        private void Localize()
        {
            // Access-key markers "&" are turned into "_", the mnemonic prefix used by Avalonia.
            buttonCancel.Content = Base.Localization.StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        /// <summary>
        /// Sets up theme colors.
        /// </summary>
        private void DoTheming()
        {
            this.border.Background = StiAvaloniaTheme.Current.WindowBrush;
            this.border.BorderBrush = StiAvaloniaTheme.Current.WindowStroke;
        }

        /// <summary>
        /// Specifies to refresh a visual text about progress.
        /// </summary>
        public void InvalidateProgress()
        {
            this.labelProgress.InvalidateVisual();
        }

        #region Handlers
        private void InputElement_KeyDown(object sender, KeyEventArgs e)
        {
            // Escape acts like the Cancel button. The flag is only read at the next Loading
            // callback.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                IsBreaked = true;
            }
        }

        private void This_DetachedFromLogicalTree(object sender, global::Avalonia.LogicalTree.LogicalTreeAttachmentEventArgs e)
        {
            this.DetachedFromLogicalTree -= This_DetachedFromLogicalTree;

            // Removing the panel from the tree counts as a cancel, so a load still running stops
            // when its panel is cleared or replaced. The handler unsubscribes itself, so this
            // happens only once.
            IsBreaked = true;
        }

        private void ButtonCancel_Click(object sender, global::Avalonia.Interactivity.RoutedEventArgs e)
        {
            IsBreaked = true;
        }
        #endregion
        #endregion

        /// <summary>
        /// Initialize a new instance of <b>StiProgressControl</b> with default parameters.
        /// </summary>
        public StiProgressControl()
        {
            InitializeComponent();
            Localize();
            DoTheming();

            this.DetachedFromLogicalTree += This_DetachedFromLogicalTree;
        }
    }
}
