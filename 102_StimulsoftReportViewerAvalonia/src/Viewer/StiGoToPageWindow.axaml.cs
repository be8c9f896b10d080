/*
 * A modal dialog that asks for a page number and returns it as the dialog result. The constructor
 * loads the markup, finds the controls, then applies theme colours and localized text that
 * includes the total page count. When the window opens it fills the text box with CurrentPage and
 * focuses it. OK closes with the checked number or -1, while Cancel or Escape close with no
 * result.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;
using Stimulsoft.Report.Viewer.Avalonia.Theme;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using System;

namespace Stimulsoft.Report.Viewer.Avalonia.Viewer
{
    public class StiGoToPageWindow : Window
    {
        public int CurrentPage { get; set; } = 1;
        /// <summary>
        /// Upper bound for PageNumber and the value shown in the "of M" label.
        /// </summary>
        public int totalPages;

        #region Controls
        internal TextBlock labelPageN;
        internal TextBox textBoxPageN;
        internal TextBlock labelOfM;
        internal Button buttonOk;
        internal Button buttonCancel;
        #endregion
        
        public StiGoToPageWindow() : this(0)
        {
        }
        
        public StiGoToPageWindow(int totalPages)
        {
            // Must run before DoTheming and Localize, which use the control fields found here.
            InitializeComponent();
            Icon = StiWindowIconHelper.Get();
            this.totalPages = totalPages;

            DoTheming();
            Localize();

            this.Opened += This_Opened;
        }
        
        void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);
            labelPageN = this.FindControl<TextBlock>("labelPageN");
            textBoxPageN = this.FindControl<TextBox>("textBoxPageN");
            labelOfM = this.FindControl<TextBlock>("labelOfM");
            buttonOk = this.FindControl<Button>("buttonOk");
            buttonCancel = this.FindControl<Button>("buttonCancel");
        }
        
        /// <summary>
        /// Returns the trimmed entry if it is an integer from 1 to totalPages, else -1; with
        /// totalPages 10, " 7 " gives 7 while "12" or "abc" give -1.
        /// </summary>
        private int PageNumber
        {
            get
            {
                int pageNumber;
                if (!int.TryParse(textBoxPageN.Text.Trim(), out pageNumber)) return -1;
                if (pageNumber > this.totalPages) return -1;
                if (pageNumber < 1) return -1;
                return pageNumber;
            }
        }

        void Localize()
        {
            this.Title = StiLocalization.Get("FormViewer", "GoToPage");
            // Avalonia marks access keys with "_", so "&" markers in the localized strings are
            // converted.
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
            this.labelPageN.Text = StiLocalization.Get("FormViewer", "LabelPageN").Replace(":", "");
            // The localized pattern's placeholder receives totalPages after colons are stripped.
            this.labelOfM.Text = string.Format(StiLocalization.Get("FormViewer", "PageofM").Replace(":", ""), this.totalPages);
        }

        void DoTheming()
        {
            this.Background = StiAvaloniaTheme.Current.WindowBrush;
            this.labelPageN.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
            this.labelOfM.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
        }

        #region Events
        void This_Opened(object sender, EventArgs e)
        {
            // Unsubscribing makes the setup run only on the first opening.
            this.Opened -= This_Opened;
            // Reading CurrentPage here picks up a value assigned after construction but before the
            // window is shown.
            this.textBoxPageN.Text = this.CurrentPage.ToString();
            textBoxPageN.Focus();
        }

        void InputElement_KeyDown(object sender, global::Avalonia.Input.KeyEventArgs e)
        {
            if (e.Key == global::Avalonia.Input.Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        void ButtonOk_Click(object sender, global::Avalonia.Interactivity.RoutedEventArgs e)
        {
            e.Handled = true;
            // The caller receives the validated page number, or -1 for invalid input.
            Close(this.PageNumber);
        }

        void ButtonCancel_Click(object sender, global::Avalonia.Interactivity.RoutedEventArgs e)
        {
            e.Handled = true;
            Close();
        }
        #endregion
    }
}
