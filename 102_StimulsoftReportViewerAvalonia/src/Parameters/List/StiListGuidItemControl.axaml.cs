/*
 * Holds one editable Guid row of a parameter list: a text box with the Guid text, a button that
 * fills it with a newly generated Guid, and a remove button. The constructor keeps the shared
 * ButtonListInfo, builds the XAML content, then sets the button images, the read-only state and
 * the starting text. Value parses the text on every read, and ToString reports that parsed value.
 */
using Avalonia.Controls;
using Avalonia.Interactivity;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Viewer.Avalonia.Images;
using System;

namespace Stimulsoft.Report.Viewer.Avalonia.Parameters.List
{
    public partial class StiListGuidItemControl : UserControl, IStiListItemControl
    {
        #region Fields
        private ButtonListInfo buttonInfo;
        #endregion

        #region IStiListItemControl.Properties
        public object Value
        {
            get
            {
                // Text that is not a valid Guid, such as "abc", reads as Guid.Empty rather than
                // throwing.
                if (!Guid.TryParse(textBox.Text, out var guid)) 
                    guid = Guid.Empty;

                return guid;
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
            // Removal is handed to the owning list control held in the shared ButtonListInfo.
            this.buttonInfo.Control.RemoveItem(this);
            return;
        }

        private void ButtonNewGuid_Click(object sender, RoutedEventArgs e)
        {
            this.textBox.Text = Guid.NewGuid().ToString();
            return;
        }
        #endregion

        public StiListGuidItemControl()
            : this(new ButtonListInfo(), new StiGuidDialogInfoItem(), true)
        {
        }

        public StiListGuidItemControl(ButtonListInfo btInfo, StiDialogInfoItem infoItem, bool isEnabled)
        {
            this.buttonInfo = btInfo;

            // The named controls used below exist only after InitializeComponent has run.
            InitializeComponent();

            this.btNewGuid.Content = StiReportViewerImages.SystemParts.SmallRefresh().ToImage();
            this.buttonRemove.Content = StiReportViewerImages.Actions.Remove().ToImage();

            // A disabled row also hides the new-Guid button, so its text cannot change either way.
            if (!isEnabled)
            {
                this.textBox.IsReadOnly = true;
                this.btNewGuid.IsVisible = false;
            }

            if (infoItem is StiGuidDialogInfoItem guidInfoItem)
            {
                this.textBox.Text = guidInfoItem.Key.ToString();
                this.textBox.Width = 204;
            }
        }
    }
}
