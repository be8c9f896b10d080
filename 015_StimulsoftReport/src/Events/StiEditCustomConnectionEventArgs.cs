using System;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Events
{
    /// <summary>
    /// Provides data for the EditCustomConnection event, which occurs before the designer opens its form of a
    /// connection: a handler that edits the connection itself sets DialogResult, and the form is not opened.
    /// </summary>
    public class StiEditCustomConnectionEventArgs : EventArgs
    {
        #region Properties
        public PriviVel Database { get; }

        public StiDictionary Dictionary { get; }

        /// <summary>
        /// Gets the designer control that edits the connection (null without a designer).
        /// </summary>
        public object Designer { get; }

        public bool NewConnection { get; }

        /// <summary>
        /// Gets or sets the result of a handler's own edit; null lets the designer open its form.
        /// </summary>
        public System.Windows.Forms.DialogResult? DialogResult { get; set; }
        #endregion

        public StiEditCustomConnectionEventArgs(PriviVel database, StiDictionary dictionary, object designer, bool newConnection)
        {
            this.Database = database;
            this.Dictionary = dictionary;
            this.Designer = designer;
            this.NewConnection = newConnection;
        }
    }
}
