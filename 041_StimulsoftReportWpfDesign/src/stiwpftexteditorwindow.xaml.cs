/*
 * Modal window that edits a text expression in a code editor. When a report is present and packing
 * is allowed, the text is packed for display and unpacked when read back. The constructor fills
 * the editor and records the starting text in TextValue. OK copies the unpacked editor text into
 * TextValue, and closing compares the two so it can ask before discarding changes. The window size
 * is restored on open and saved on close, with 650 by 400 as the default.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Help;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Logique d'interaction pour StiWpfTextEditorWindow.xaml
    /// </summary>
    public partial class StiWpfTextEditorWindow : StiWindow
    {
        #region Fields
        private StiReport report;
        private bool allowPackExpression = false;
        #endregion

        #region Properties
        public string TextValue { get; private set; } = string.Empty;
        #endregion

        #region Methods
        public StiWpfTextEditorWindow(StiReport report, string text, StiCodeEditorMode editorMode, bool allowPackExpression = true, string hint = null)
        {
            InitializeComponent();
            
            // At design time the remaining setup is skipped, which leaves report null and
            // TextValue empty.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            HelpUrl = StiHelpProvider.Report.Expressions;
            Name = StiWindowHelper.GetName(this);
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(650, 400), true);

            this.report = report;
            this.allowPackExpression = allowPackExpression;

            if (!string.IsNullOrEmpty(hint))
            {
                this.labelSample2.Text = hint;
                this.labelSample2.Visibility = Visibility.Visible;
            }

            CodeEditor.Report = report;
            CodeEditor.Init(report, editorMode);
            this.CodeEditor.dictionaryControl.Build(report, false);

            // This must come after report and allowPackExpression are assigned, because the setter
            // reads both to decide whether to pack. TextValue stores the unpacked text as it was
            // given.
            this.CodeEditorText = text;
            this.TextValue = text;
            this.CodeEditor.editor.Focus();
            Localize();
        }

        /// <summary>
        /// Text is packed on write and unpacked on read, so TextValue and callers work with the
        /// unpacked form.
        /// </summary>
        private string CodeEditorText
        {
            get
            {
                return report != null && allowPackExpression ?
                    Report.Design.StiExpressionPacker.UnPackExpression(CodeEditor.Text, report, true) :
                    CodeEditor.Text;
            }
            set
            {
                CodeEditor.Text = report != null && allowPackExpression ?
                    Report.Design.StiExpressionPacker.PackExpression(value, report.Designer, true) :
                    value;
            }
        }

        private void Localize()
        {
            Title = StiLocalization.Get("FormTitles", "TextEditorForm");            

            // Replace turns the ampersand access-key marker into the underscore that WPF uses for
            // access keys.
            btOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            btCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }        
        #endregion

        #region Handlers
        private void btOkClick(object sender, RoutedEventArgs e)
        {
            // TextValue is updated before DialogResult because setting DialogResult closes the
            // window. The Closing check then finds no difference and does not prompt.
            this.TextValue = CodeEditorText;
            this.DialogResult = true;
        }

        private void WindowKeyDown(object sender, KeyEventArgs e)
        {
            // Escape closes without updating TextValue, so WindowClosing prompts if the text was
            // edited.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                Close();
            }
        }

        private void WindowClosing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Answering No cancels the close, while Yes lets it proceed with TextValue unchanged.
            if (this.CodeEditorText != this.TextValue)
                e.Cancel = StiMessageBox.Show(
                    this, 
                    StiLocalization.Get("DesignerFx", "CloseEditor"), 
                    this.Title,
                    MessageBoxButton.YesNo, 
                    MessageBoxImage.Question) == MessageBoxResult.No;
        }

        private void ThisClosed(object sender, EventArgs e)
        {
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(650, 400));
        }
        #endregion
    }
}
