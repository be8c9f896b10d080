/*
 * Event data holding the value newly chosen in a request-from-user control, set once by the
 * constructor and read through NewValue.
 */
using System;

namespace Stimulsoft.Report.Win.RequestFromUser
{
    public class StiRequestFromUserInfoValueEventArgs : EventArgs
    {
        private object newValue;
        public object NewValue
        {
            get
            {
                return newValue;
            }
        }

        public StiRequestFromUserInfoValueEventArgs(object newValue)
        {
            this.newValue = newValue;
        }
    }
}
