/*
 * Holds one string row of a parameter list. Value and ToString both return the raw text box text,
 * with no parsing. The constructor keeps the ButtonListInfo for the remove handler, builds the
 * XAML, sets the remove image and the read-only state, and copies a string dialog item's Key into
 * the text box.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Viewer.Avalonia.Images;

namespace Stimulsoft.Report.Viewer.Avalonia.Parameters.List
{
    public partial class StiListStringItemControl : UserControl, IStiListItemControl
    {
        #region Fields
        private ButtonListInfo btInfo;
        #endregion

        #region IStiListItemControl.Properties
        public object Value => this.textBox.Text;
        #endregion

        #region Methods
        public void SetFocus()
        {
            this.textBox.Focus();
        }

        public override string ToString()
        {
            return this.textBox.Text;
        }
        #endregion

        #region Handlers
        private void ButtonRemove_Click(object sender, RoutedEventArgs e)
        {
            // The owning list control in ButtonListInfo performs the removal.
            this.btInfo.Control.RemoveItem(this);
            return;
        }
        #endregion

        public StiListStringItemControl() 
            : this(new ButtonListInfo(), new StiStringDialogInfoItem(), true)
        {
        }

        public StiListStringItemControl(ButtonListInfo btInfo, StiDialogInfoItem infoItem, bool isEnabled)
        {
            this.btInfo = btInfo;

            InitializeComponent();

            this.buttonRemove.Content = StiReportViewerImages.Actions.Remove().ToImage();

            this.textBox.IsReadOnly = !isEnabled;

            // Other kinds of dialog item leave the text box unset by this constructor.
            if (infoItem is StiStringDialogInfoItem stringInfoItem)
                this.textBox.Text = stringInfoItem.Key;
        }
    }
}
