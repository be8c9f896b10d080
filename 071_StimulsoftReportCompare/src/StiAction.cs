/*
 * Base class for every compare action. A subclass supplies a localized Name and Description and
 * overrides Invoke to apply one change between two reports. It calls base.Invoke first, so the
 * shared ActionEvent is raised with the action as sender.
 */
#region Using
using System;
using Stimulsoft.Report.Helper;
#endregion Using

namespace Stimulsoft.Report.Compare
{
	public abstract class StiAction
	{
		#region Events
		/// <summary>
		/// Static, so a single subscriber hears the actions of every subclass and every instance.
		/// </summary>
		public static event EventHandler ActionEvent;		
		private void InvokeClick()
		{
		    if (ActionEvent != null)
		        ActionEvent(this, EventArgs.Empty);
		}
		#endregion

		private bool enable = true;

        public bool Enabled
        {
            get { return enable; }
            set { enable = value; }
        }

		private string comment = "";

	    public string Comment
	    {
            get { return comment; }
            set { comment = value; }
	    }

		public virtual void Invoke(StiReport report1, object element1, StiReport report2, object element2)
	    {
			InvokeClick();
	    }

		#region Properties
		public abstract string Name
		{
			get;
		}		
		
		public abstract string Description
		{
			get;
		}
		#endregion
	}
}
