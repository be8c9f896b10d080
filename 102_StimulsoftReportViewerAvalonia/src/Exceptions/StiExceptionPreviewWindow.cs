/*
 * Modal preview dialog that shows an exception's message and lets the user choose between
 * reporting it and continuing. The constructor loads the XAML layout and binds the named controls
 * before localizing and theming, because both of those steps write to the controls. The dialog
 * result is true for the report button and false for continue or Escape, so the caller can decide
 * whether to show details.
 */
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Images;
using Stimulsoft.Report.Viewer.Avalonia.Theme;
using System;

namespace Stimulsoft.Report.Viewer.Avalonia.Exceptions
{
    public class StiExceptionPreviewWindow : Window
    {
        #region Fields
        private Exception ex;
        internal global::Avalonia.Controls.Image imageMessage;
        internal global::Avalonia.Controls.TextBlock textBlockTitle;
        internal global::Avalonia.Controls.Button buttonReport;
        internal global::Avalonia.Controls.Button buttonContinue;
        #endregion

        #region Loader
        /// <summary>
        /// The parameterless form passes a fresh Exception, so the window can be built without a
        /// real error.
        /// </summary>
        public StiExceptionPreviewWindow() : this(new Exception())
        {
        }

        public StiExceptionPreviewWindow(Exception ex)
        {
            // This call must come first: InitImage and Localize below write to the controls it
            // binds by name.
            this.InitializeComponent();

            this.ex = ex;

            this.Icon = StiWindowIconHelper.Get();
            StiScaleImagesHelper.InitImage(StiReportViewerImages.Trial.Expired(), this.imageMessage);

            this.Localize();
            this.DoTheming();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);

            var nameScope = this.FindNameScope();
            if (nameScope != null)
            {
                imageMessage = nameScope.Find<global::Avalonia.Controls.Image>("imageMessage");
                textBlockTitle = nameScope.Find<global::Avalonia.Controls.TextBlock>("textBlockTitle");
                buttonReport = nameScope.Find<global::Avalonia.Controls.Button>("buttonReport");
                buttonContinue = nameScope.Find<global::Avalonia.Controls.Button>("buttonContinue");
            }
        }

        /// <summary>
        /// This public overload can skip loading the XAML and rebinds the same four named controls,
        /// leaving them null when no name scope is found.
        /// </summary>
        public void InitializeComponent(bool loadXaml = true, bool attachDevTools = true)
        {
            if (loadXaml)
            {
                AvaloniaXamlLoader.Load(this);
            }
            imageMessage = this.FindNameScope()?.Find<global::Avalonia.Controls.Image>("imageMessage");
            textBlockTitle = this.FindNameScope()?.Find<global::Avalonia.Controls.TextBlock>("textBlockTitle");
            buttonReport = this.FindNameScope()?.Find<global::Avalonia.Controls.Button>("buttonReport");
            buttonContinue = this.FindNameScope()?.Find<global::Avalonia.Controls.Button>("buttonContinue");
        }
        #endregion

        #region Methods
        public void Localize()
        {
            this.Title = StiLocalization.Get("ExceptionProvider", "ExceptionReport");

            // Because of the null-conditional, a null exception leaves the title text null.
            this.textBlockTitle.Text = this.ex?.Message;

            this.buttonContinue.Content = Loc.Get("DesignerFx", "Continue");
            this.buttonReport.Content = Loc.Get("Components", "StiReport");
        }

        private void DoTheming()
        {
            this.Background = StiAvaloniaTheme.Current.WindowBrush;
        }
        #endregion

        #region Handlers
        private void InputElement_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                // Escape behaves like Continue and returns false.
                this.Close(false);
            }
        }

        private void ButtonContinue_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close(false);
        }

        private void ButtonReport_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close(true);
        }
        #endregion
    }
}
