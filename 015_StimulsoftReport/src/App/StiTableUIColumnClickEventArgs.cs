/*
 * Event data for a table header click, carrying the clicked column as an untyped object.
 */
using System;

namespace Stimulsoft.Report.App
{
    public class StiTableUIColumnClickEventArgs : EventArgs
    {
        #region Fields
        #endregion

        #region Properties
        public object Column
        {
            get;
            set;
        }
        #endregion

    }
}
