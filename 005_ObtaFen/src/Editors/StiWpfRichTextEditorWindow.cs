/*
 * Shows a WPF dialog that wraps a rich text editor control for a report. The constructor restores
 * the saved window size, passes in the report and starting text, localizes the captions, and can
 * hide the editor's open and save buttons. OK copies the edited text into TextValue and closes the
 * dialog. Every close saves the window size.
 */
using System;
using Stimulsoft.Report;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Base.Localization;

namespace ObtaFen.Editors
{
    public partial class StiWpfRichTextEditorWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Stays empty unless OK is clicked, so after Cancel the caller gets an empty string, not
        /// the starting text.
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
            this.Title = Stimulsoft.Base.Localization.StiLocalization.Get("Components", "StiRichText");
            // WPF marks access keys with an underscore, so the ampersand from the localized
            // caption is changed to one.
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }
        #endregion
        #region event handlers
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Runs on Cancel as well as OK.
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(650, 400));
        }
        #endregion
        #region  Constructors
        public StiWpfRichTextEditorWindow(StiReport report, string text, bool showOpenSaveButtons = true)
        {
            this.InitializeComponent();

            // In the designer, the method stops after InitializeComponent, so no report, text or
            // saved state is loaded.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            HelpUrl = "user-manual/report_internals_rich_text_output_rich_text_editor.htm";

            this.Name = StiWindowHelper.GetName(this);
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(650, 400), true);

            this.richTextEditorControl.Report = report;
            this.richTextEditorControl.Text = text;

            Localize();

            // One chained assignment shows or collapses both buttons together.
            this.richTextEditorControl.buttonOpen.Visibility = this.richTextEditorControl.buttonSave.Visibility = showOpenSaveButtons ? Visibility.Visible : Visibility.Collapsed;
        }
        #endregion

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            TextValue = this.richTextEditorControl.Text;
            // TextValue is set first. In a window opened with ShowDialog, setting DialogResult
            // closes it.
            DialogResult = true;
        }
    }
}
