/*
 * Holds one integer row of a parameter list, whose width follows the list type in the shared
 * ButtonListInfo. The constructor fills the text box from a long dialog item or with "0". Value
 * parses the text as byte, short, int or long on every read, and ToString formats that parsed
 * number.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Viewer.Avalonia.Images;

namespace Stimulsoft.Report.Viewer.Avalonia.Parameters.List
{
    public partial class StiListLongItemControl : UserControl, IStiListItemControl
    {
        #region Fields
        private ButtonListInfo btInfo;
        #endregion

        #region IStiListItemControl.Properties
        public object Value
        {
            get
            {
                // A failed TryParse leaves value at 0, so bad or out-of-range text reads as 0. For
                // example, "300" gives 0 in a ByteList but 300 in an IntList. Any list type other
                // than byte, short or int is parsed as long.
                if (this.btInfo.Type == StiListType.ByteList)
                {
                    byte.TryParse(textBox.Text, out var value);
                    return value;
                }
                else if (this.btInfo.Type == StiListType.ShortList)
                {
                    short.TryParse(textBox.Text, out var value);
                    return value;
                }
                else if (this.btInfo.Type == StiListType.IntList)
                {
                    int.TryParse(textBox.Text, out var value);
                    return value;
                }
                else
                {
                    long.TryParse(textBox.Text, out var value);
                    return value;
                }
            }
        }
        #endregion

        #region Methods
        public void SetFocus()
        {
            this.textBox.Focus();
        }

        public override string ToString()
        {
            return this.Value.ToString();
        }
        #endregion

        #region Handlers
        private void ButtonRemove_Click(object sender, RoutedEventArgs e)
        {
            // Removal is delegated to the list control stored in the shared ButtonListInfo.
            this.btInfo.Control.RemoveItem(this);
            return;
        }
        #endregion

        public StiListLongItemControl()
            : this(new ButtonListInfo(), new StiLongDialogInfoItem(), true)
        {
        }

        public StiListLongItemControl(ButtonListInfo btInfo, StiDialogInfoItem infoItem, bool isEnabled)
        {
            this.btInfo = btInfo;

            InitializeComponent();

            this.buttonRemove.Content = StiReportViewerImages.Actions.Remove().ToImage();

            // Only the text is locked when disabled; the remove button stays as built.
            this.textBox.IsReadOnly = !isEnabled;

            if (infoItem is StiLongDialogInfoItem longInfoItem)
                this.textBox.Text = longInfoItem.Key.ToString();
            else
                this.textBox.Text = "0";
        }
    }
}
