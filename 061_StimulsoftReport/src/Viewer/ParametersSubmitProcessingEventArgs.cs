/*
 * Carries a Hashtable of control variables through a routed event, with a settable Processed flag
 * that starts false.
 */
using System.Collections;
using System.Windows;


namespace Stimulsoft.Report.Viewer
{
    #region ParametersSubmitProcessingEventArgs
    public sealed class ParametersSubmitProcessingEventArgs : RoutedEventArgs
    {
        #region Properties
        public Hashtable ControlVariables { get; }
        #endregion

        #region Properties.Event
        public bool Processed { get; set; }
        #endregion

        #region Methods
        public ParametersSubmitProcessingEventArgs(RoutedEvent routedEvent, Hashtable controlVariables) : base(routedEvent)
        {
            // Keeps the caller's table reference, so entry changes made through ControlVariables
            // show in that same table.
            this.ControlVariables = controlVariables;
        }
        #endregion
    }
    #endregion
}
