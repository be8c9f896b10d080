/*
 * A list-entry editor for a floating-point or decimal request-from-user variable. The constructor
 * fills the text box from an existing dialog item and lets a global event resize the box. Value
 * parses the current text into the numeric type that the owning list's btInfo.type names. The
 * remove button asks the owning list control to drop this entry.
 */
namespace Stimulsoft.Report.SL.RequestFromUser.List
{
	public partial class StiListDoubleItemControl : System.Windows.Controls.UserControl, Stimulsoft.Report.SL.RequestFromUser.List.IStiListItemControl
	{
		#region IStiListItemControl
		public object Value
		{
			get
			{
				// The list type picks the boxed result type: FloatList gives float, DoubleList
				// gives double, and any other type falls through to decimal.
				if (this.btInfo.type == StiListType.FloatList)
				{
					float valueFloat = 0;
					// If parsing fails, TryParse sets the out value to 0, so text such as "abc"
					// comes back as 0f rather than throwing.
					float.TryParse(this.textBox.Text, out valueFloat);
					return valueFloat;
				}
				else if (this.btInfo.type == StiListType.DoubleList)
				{
					double valueDouble = 0;
					double.TryParse(this.textBox.Text, out valueDouble);
					return valueDouble;
				}
				else
				{
					decimal valueDecimal = 0;
					decimal.TryParse(this.textBox.Text, out valueDecimal);
					return valueDecimal;
				}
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

        private ButtonListInfo btInfo;
		public StiListDoubleItemControl(
			ButtonListInfo btInfo,
			Stimulsoft.Report.Dictionary.StiDialogInfoItem infoItem)
		{
			this.btInfo = btInfo;
			this.InitializeComponent();

			// Only double and decimal dialog items seed the text from their Key; any other item,
			// or null, starts the entry at "0".
			if (infoItem is Stimulsoft.Report.Dictionary.StiDoubleDialogInfoItem)
			{
				this.textBox.Text = ((Stimulsoft.Report.Dictionary.StiDoubleDialogInfoItem)infoItem).Key.ToString();
			}
			else if (infoItem is Stimulsoft.Report.Dictionary.StiDecimalDialogInfoItem)
			{
				this.textBox.Text = ((Stimulsoft.Report.Dictionary.StiDecimalDialogInfoItem)infoItem).Key.ToString();
			}
			else
			{
				this.textBox.Text = "0";
			}

            // Global handlers get the variable and the box's current width, and whatever Width
            // they leave in args is applied back to the box.
            Stimulsoft.Report.Events.StiNewRequestFromUserDialogCreatingEventArgs args = new Stimulsoft.Report.Events.StiNewRequestFromUserDialogCreatingEventArgs(this.btInfo.variable, (int)this.textBox.Width);
            Stimulsoft.Report.StiOptions.Engine.GlobalEvents.InvokeNewRequestFromUserDialogCreating(args);
            this.textBox.Width = args.Width;
		}
	}
}
