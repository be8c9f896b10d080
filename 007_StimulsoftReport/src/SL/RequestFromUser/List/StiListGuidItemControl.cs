/*
 * A list-entry editor for a Guid request-from-user variable, with buttons to remove the entry or
 * to fill in a freshly generated Guid. Value hands the raw text to StiGuidHelper.Parse. The
 * constructor seeds the text from a Guid dialog item and then lets a global event set the box
 * width.
 */
namespace Stimulsoft.Report.SL.RequestFromUser.List
{
	public partial class StiListGuidItemControl : System.Windows.Controls.UserControl, Stimulsoft.Report.SL.RequestFromUser.List.IStiListItemControl
	{
		#region IStiListItemControl
		public object Value
		{
            get
            {
                return StiGuidHelper.Parse(this.textBox.Text);
            }
		}

        public void SetFocus()
        {
            this.textBox.Focus();
        }
		#endregion

        private void btRemove_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            this.btInfo.buttonXControl.RemoveItem(this);
        }

        private void btNewGuid_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Overwrites whatever the user typed with a new random Guid in its default hyphenated
            // form.
            this.textBox.Text = System.Guid.NewGuid().ToString();
        }

        private ButtonListInfo btInfo;
        public StiListGuidItemControl(ButtonListInfo btInfo, Stimulsoft.Report.Dictionary.StiDialogInfoItem infoItem)
		{
			this.btInfo = btInfo;
			this.InitializeComponent();

			// The 204 width is set only when a Guid item is supplied; otherwise the text and the
			// width keep their InitializeComponent values.
			if (infoItem is Stimulsoft.Report.Dictionary.StiGuidDialogInfoItem)
			{
				this.textBox.Text = ((Stimulsoft.Report.Dictionary.StiGuidDialogInfoItem)infoItem).Key.ToString();
                this.textBox.Width = 204;
			}

            // The width passed in, and possibly changed by handlers, is either 204 or the initial
            // layout width, depending on the branch above.
            Stimulsoft.Report.Events.StiNewRequestFromUserDialogCreatingEventArgs args = new Stimulsoft.Report.Events.StiNewRequestFromUserDialogCreatingEventArgs(this.btInfo.variable, (int)this.textBox.Width);
            Stimulsoft.Report.StiOptions.Engine.GlobalEvents.InvokeNewRequestFromUserDialogCreating(args);
            this.textBox.Width = args.Width;
		}
	}
}
