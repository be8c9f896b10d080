/*
 * An editor for a char-range request-from-user variable, with From and To text boxes and an
 * optional drop-down of preset ranges. The constructor builds the presets from the viewer's static
 * dataColumnsVariables entry for the variable name when one exists, and otherwise from the
 * variable's CharRange dialog items. Picking a preset raises ItemChanged, which copies its bounds
 * into the boxes. Value turns the box text back into a CharRange, and RequestFromUserType always
 * reports RangeChar.
 */
namespace Stimulsoft.Report.SL.RequestFromUser.Range
{
	public partial class StiRangeCharItemControl : System.Windows.Controls.UserControl, Stimulsoft.Report.SL.RequestFromUser.Range.IStiRangeItemControl
	{
		#region IStiRangeItemControl
		public object Value
		{
			get
			{
				// Each bound uses only the first character of its box, and an empty box becomes a
				// space; for example, From "abc" and an empty To give CharRange('a', ' ').
				return new Stimulsoft.Report.CharRange(this.textBoxFrom.Text.Length == 0 ? ' ' : this.textBoxFrom.Text.ToCharArray()[0],
					this.textBoxTo.Text.Length == 0 ? ' ' : this.textBoxTo.Text.ToCharArray()[0]);
			}
		}

		public Stimulsoft.Report.Dictionary.StiRequestFromUserType RequestFromUserType
		{
            get
            {
                return Stimulsoft.Report.Dictionary.StiRequestFromUserType.RangeChar;
            }
		}
		#endregion

		private void dropDownButton_ItemChanged(object sender, Stimulsoft.Report.SL.StiRequestFromUserInfoValueEventArgs e)
		{
			// Selections that are not StiDialogInfoRange are ignored, which leaves both boxes
			// unchanged.
			StiDialogInfoRange dialogInfo = e.NewValue as StiDialogInfoRange;
			if (dialogInfo != null)
			{
				this.textBoxFrom.Text = dialogInfo.From.ToString();
				this.textBoxTo.Text = dialogInfo.To.ToString();
			}
		}

		public StiRangeCharItemControl(Stimulsoft.Report.Dictionary.StiVariable variable)
		{
			this.InitializeComponent();
			this.labelFrom.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "RangeFrom");
			this.labelTo.Text = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "RangeTo");

            Stimulsoft.Report.SL.RequestFromUser.StiRequestFromUserDropDownButton requestFromUserButton = new Stimulsoft.Report.SL.RequestFromUser.StiRequestFromUserDropDownButton();
			Stimulsoft.Controls.SL.DropDownButton dropDownButton = requestFromUserButton.DropDownButton;
			dropDownButton.ShowShadow = false;
			// These offsets and sizes only position and shape the drop-down button placed inside
			// dropDownBorder.
			dropDownButton.AdditionalHorizontalOffset = -225;
			dropDownButton.AdditionalVerticalOffset = 2;
			dropDownButton.Height = 20;
			dropDownButton.Width = 26;
			dropDownButton.Margin = new System.Windows.Thickness(-1);
			this.dropDownBorder.Child = dropDownButton;

			requestFromUserButton.ItemChanged += new Stimulsoft.Report.SL.RequestFromUser.StiRequestFromUserInfoValueEventHandlers(this.dropDownButton_ItemChanged);

			System.Collections.Generic.List<StiDialogInfoRange> items = new System.Collections.Generic.List<StiDialogInfoRange>();

			// When the viewer holds column data for this variable, each string[] is read as From
			// at [0], label at [1] and To at [2].
			if (Stimulsoft.Report.Viewer.StiSLViewerControl.dataColumnsVariables != null && Stimulsoft.Report.Viewer.StiSLViewerControl.dataColumnsVariables.ContainsKey(variable.Name))
			{
				System.Collections.Generic.List<string[]> list = Stimulsoft.Report.Viewer.StiSLViewerControl.dataColumnsVariables[variable.Name] as System.Collections.Generic.List<string[]>;
				if (list != null)
				{
					foreach (string[] itemv in list)
					{
						char from;
						// char.TryParse succeeds only for a string of exactly one character, so
						// "ab" or an empty string becomes a space.
						if (!char.TryParse(itemv[0], out from)) from = ' ';
						char to;
						if (!char.TryParse(itemv[2], out to)) to = ' ';
						StiDialogInfoRange dialogInfo = new StiDialogInfoRange(from, to, itemv[1]);
						items.Add(dialogInfo);
					}
				}
			}
			else
			{
				// Otherwise the presets come from the variable's own dialog items of type
				// CharRange.
				System.Collections.Generic.List<Stimulsoft.Report.Dictionary.StiDialogInfoItem> list = variable.DialogInfo.GetDialogInfoItems(typeof(Stimulsoft.Report.CharRange));
				foreach (Stimulsoft.Report.Dictionary.StiCharRangeDialogInfoItem itemDinfo in list)
				{
					StiDialogInfoRange dialogInfo = new StiDialogInfoRange(itemDinfo.From, itemDinfo.To, itemDinfo.Value);
					items.Add(dialogInfo);
				}
			}

			requestFromUserButton.SetListRanges(items);
			// With no presets the drop-down is collapsed, and the user can only type values.
			this.dropDownBorder.Visibility = items.Count == 0 ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;

			// When user values are not allowed, the boxes become read-only, but presets from the
			// drop-down can still fill them.
			if (!variable.DialogInfo.AllowUserValues)
			{
				this.textBoxFrom.IsReadOnly = true;
				this.textBoxTo.IsReadOnly = true;
			}

			// A current Range value pre-fills both boxes and is applied after the presets are
			// built.
			Stimulsoft.Report.Range rangeValue = variable.ValueObject as Stimulsoft.Report.Range;
			if (rangeValue != null)
			{
				this.textBoxFrom.Text = rangeValue.FromObject.ToString();
				this.textBoxTo.Text = rangeValue.ToObject.ToString();
			}

            // Handlers receive the From box's width, and the returned width is applied to both
            // boxes so that they stay equal.
            Stimulsoft.Report.Events.StiNewRequestFromUserDialogCreatingEventArgs args = new Stimulsoft.Report.Events.StiNewRequestFromUserDialogCreatingEventArgs(variable, (int)this.textBoxFrom.Width);
            Stimulsoft.Report.StiOptions.Engine.GlobalEvents.InvokeNewRequestFromUserDialogCreating(args);
            this.textBoxFrom.Width = args.Width;
            this.textBoxTo.Width = args.Width;
		}
	}
}
