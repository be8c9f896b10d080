/*
 * Dialog window showing localized labels for the name, alias and data path of a JSON database
 * connection. OK sets DialogResult to true only when the trimmed name is non-empty. Otherwise it
 * shows the required-field error and puts focus back on the name box. Cancel and Escape both call
 * Close. The constructor wires the help button and the accept control, then localizes.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.SL;
using Stimulsoft.Report.SL.HelpOnline;

namespace Stimulsoft.Report.SLDesign
{
	#region Control
	[DesignTimeVisible(false)]
	public partial class StiJsonDatabaseEditWindow : StiWindow
	{
		#region Methods
		public void Localize()
		{
			labelName.Text = StiLocalization.Get("Report", "LabelName");
			labelAlias.Text = StiLocalization.Get("Report", "LabelAlias");
			lbPathData.Text = StiLocalization.Get("FormDatabaseEdit", "PathData");

			buttonOk.Content = StiLocalization.GetEx("Buttons", "Ok");
			buttonCancel.Content = StiLocalization.GetEx("Buttons", "Cancel");
		}
		#endregion

		#region Handlers
		private void ThisHelpButtonClick(object sender, System.EventArgs e)
		{
			StiHelpProvider.ShowHelpViewer("user-manual/data_data_dictionary_connection.htm");
		}

		private void buttonOkClick(object sender, RoutedEventArgs e)
		{
            // Because the text is trimmed first, a name made only of spaces counts as empty.
            if (tbName.Text.Trim().Length == 0)
            {
                this.error.Message = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.GetEx("Report", "LabelName"));
                this.error.Show();
                tbName.Focus();
            }
            else
                this.DialogResult = true;
		}

		private void buttonCancelClick(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		private void ThisKeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				// Marking the event handled keeps Escape from propagating further once the window
				// closes.
				e.Handled = true;
				this.Close();
			}
		}
		#endregion

        public StiJsonDatabaseEditWindow()
		{
			this.InitializeComponent();
			// In the designer the constructor returns right after the layout loads, so help
			// wiring, the accept control and localization are skipped.
			if (StiApplicationHelper.IsInDesignMode)return;

			base.HasHelpButton = true;
			base.HelpButtonClick += new System.EventHandler(this.ThisHelpButtonClick);

			this.AcceptControl = tbName;
			this.Localize();
		}
	}
	#endregion
}
