/*
 * A list row that edits one date or time value. The constructor loads the picker from a dialog
 * info item, chooses a display format, lets a global event change the picker width, and then
 * places the remove button and sizes the row to fit. Value reads the entry back, and the remove
 * button hands this row to its owning list control.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Win.RequestFromUser.List
{
    [System.ComponentModel.ToolboxItem(false)]
	public partial class StiListDateTimeItemControl : UserControl, IStiListItemControl
	{
		#region Properties
        public object Value
        {
            get
            {
                // Lists of any other type return only the time of day as a TimeSpan, so the
                // picker's date part is ignored.
                if (btInfo.type == ButtonListInfo.ButtonListType.DateTime)
                    return dateTimePicker.Value;
                else
                    return dateTimePicker.Value.TimeOfDay;                    
            }
        }
		#endregion

		#region Methods
        public void SetFocus()
        {
            dateTimePicker.Focus();
        }


        private void btRemove_Click(object sender, EventArgs e)
        {
            btInfo.buttonXControl.RemoveItem(this);
        }

        private DateTime ConvertTimeSpanToDateTime(object obj)
        {
            if (obj is TimeSpan)
            {
                TimeSpan timeSpan = (TimeSpan)obj;
                try
                {
                    // Days become the day of January 2010, so 1 day 02:30:00 gives 2 January 2010
                    // 02:30:00; more than 30 days or any negative part throws and falls back to
                    // the current time.
                    return new DateTime(2010, 1, timeSpan.Days + 1, timeSpan.Hours, timeSpan.Minutes, timeSpan.Seconds, timeSpan.Milliseconds);
                }
                catch
                {
                    return DateTime.Now;
                }
            }
            else 
                return DateTime.Now;
        }

		#endregion

        #region ctor

        private ButtonListInfo btInfo;

        public StiListDateTimeItemControl(ButtonListInfo btInfo, StiDialogInfoItem infoItem)
        {
            InitializeComponent();
            this.btInfo = btInfo;

            // Other item types leave the picker at its default value.
            if (infoItem is StiDateTimeDialogInfoItem)
                dateTimePicker.Value = (DateTime)((StiDateTimeDialogInfoItem)infoItem).Key;
            else if (infoItem is StiTimeSpanDialogInfoItem)
                dateTimePicker.Value = ConvertTimeSpanToDateTime(((StiTimeSpanDialogInfoItem)infoItem).Key);

            if (btInfo.type == ButtonListInfo.ButtonListType.DateTime)
            {
                switch (btInfo.variable.DialogInfo.DateTimeType)
                {
                    case StiDateTimeType.DateAndTime:
                        dateTimePicker.CustomFormat = "MM.dd.yyyy; HH:mm:ss";
                        break;

                    case StiDateTimeType.Date:
                        dateTimePicker.CustomFormat = "MM.dd.yyyy";
                        break;

                    case StiDateTimeType.Time:
                        dateTimePicker.CustomFormat = "HH:mm:ss";
                        break;

                    // Other DateTimeType values keep the picker's existing CustomFormat.
                    default:
                        break;
                }
            }
            else
                dateTimePicker.CustomFormat = "HH:mm:ss";
            
            // Handlers may change args.Width, and the picker takes that width.
            Report.Events.StiNewRequestFromUserDialogCreatingEventArgs args = new Report.Events.StiNewRequestFromUserDialogCreatingEventArgs(btInfo.variable, this.dateTimePicker.Width);
            StiOptions.Engine.GlobalEvents.InvokeNewRequestFromUserDialogCreating(args);
            dateTimePicker.Width = args.Width;
            
            // This runs after the width event so the button and row follow the final picker width.
            btRemove.Left = this.dateTimePicker.Right + 3;
            this.Width = btRemove.Right + 3;
        }

        #endregion
    }
}
