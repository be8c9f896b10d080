/*
 * A dialog for editing a report's rich text. The constructor builds the window, restores its saved
 * size and position, and hands the report and starting text to the embedded editor control.
 * Pressing OK copies the editor's text into TextValue and sets DialogResult to true, so callers
 * read TextValue only after the dialog returns true. Closing the window by any route saves its
 * state.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using ObtaFen.Helpers;
using Stimulsoft.Report.Help;

namespace ObtaFen.Editors
{
    public partial class StiRichTextEditorWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Starts empty and is not seeded from the constructor's text, so after Cancel TextValue
        /// stays empty instead of holding the original text.
        /// </summary>
        private string textValue = string.Empty;
        #endregion

        #region Properties
        public string TextValue
        {
            get
            {
                return this.textValue;
            }
            set
            {
                this.textValue = value;
            }
        }
        #endregion

        #region Methods
        private void Localize()
        {
            this.Title = StiLocalization.Get("Components", "StiRichText");
            // WPF marks access keys with an underscore, so the ampersand in the localized label is
            // changed to one.
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }
        #endregion

        #region Handlers
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Runs on OK and on Cancel, with the same 650 by 400 default that the constructor uses
            // when loading.
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(650, 400));
        }

        void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            this.TextValue = this.richTextEditorControl.Text;
            // Setting DialogResult on a window shown with ShowDialog closes it, which raises
            // Window_Closing.
            this.DialogResult = true;
        }
        #endregion

        #region Methods
        public StiRichTextEditorWindow(Stimulsoft.Report.StiReport report, string text, bool showOpenSaveButtons = true)
        {
            this.InitializeComponent();

            // In the XAML designer, setup stops here so the report and state helpers are not
            // called.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.Icon = StiDesignerIconHelper.Get();
            this.HelpUrl = StiHelpProvider.Report.RichTextOutputEditor;

            this.Name = StiWindowHelper.GetName(this);
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(650, 400), true);

            richTextEditorControl.Report = report;
            richTextEditorControl.Text = text;

            Localize();

            // One flag shows or collapses both the Open and Save buttons together.
            this.richTextEditorControl.buttonOpen.Visibility = this.richTextEditorControl.buttonSave.Visibility =
                showOpenSaveButtons ? Visibility.Visible : Visibility.Collapsed;
        }
        #endregion
    }
}
