/*
 * A WPF dialog for editing a report's rich text. The constructor passes the report and initial
 * text to the embedded editor control, restores the saved window size, localizes the captions and
 * shows or hides the open/save buttons. On OK the editor's text is copied into TextValue and the
 * dialog result becomes true, so callers should read TextValue only after ShowDialog returns true.
 */
#region Dependencies
using System.ComponentModel;
using Stimulsoft.Report.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Help;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report;
#endregion Dependencies

namespace Stimulsoft.Report.WpfDesign 
{
	public partial class StiWpfRichTextEditorWindow : Stimulsoft.Controls.Wpf.ControlsV3.StiWindow
    {
        #region Fields
        /// <summary>
        /// Starts empty, so cancelling leaves TextValue empty unless the caller assigned it.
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
	        this.Title										= StiLocalization.Get("Components", "StiRichText");
            // WPF marks access keys with an underscore, so the ampersand from the localized text
            // is converted.
            this.btOk.Content                               = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.btCancel.Content                             = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");            
	    }
	    #endregion

        public StiWpfRichTextEditorWindow(StiReport report, string text, bool showOpenSaveButtons = true)
		{
            this.InitializeComponent();

 		    // In the designer only InitializeComponent runs, and no report or helper code is
 		    // called.
 		    if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.HelpUrl = StiHelpProvider.Report.RichTextOutputEditor;
            this.Name = StiWindowHelper.GetName(this);

            // The same default size is used when saving on close, so keep the two values in step.
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(706, 450), true);

		    this.richTextEditorControl.Report = report;
		    this.richTextEditorControl.Text = text;
		    this.Localize();

            this.richTextEditorControl.tbOpen.Visibility = this.richTextEditorControl.tbSave.Visibility = showOpenSaveButtons 
                ? System.Windows.Visibility.Visible 
                : System.Windows.Visibility.Collapsed;
		}

		#region Handlers
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(706, 450));
        }

        private void btOk_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.TextValue = this.richTextEditorControl.Text;
            // Setting DialogResult closes the modal dialog, which raises Window_Closing and saves
            // the window state.
            this.DialogResult = true;
        }
        #endregion
    }
}
