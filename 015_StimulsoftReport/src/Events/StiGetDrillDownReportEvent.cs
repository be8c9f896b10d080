#region Using directives
using System;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report.Events
{
    /// <summary>
    /// Describes the GetDrillDownReport event.
    /// </summary>
    public class StiGetDrillDownReportEvent : StiEvent
    {
        #region Methods
        /// <summary>
        /// Gets parameters for method.
        /// </summary>
        /// <returns>Parameters list.</returns>
        public override StiParameterInfo[] GetParameters()
        {
            return new[]
            {
                new StiParameterInfo(typeof(object), "sender"),
                new StiParameterInfo(typeof(StiGetDrillDownReportEventArgs), "e")
            };
        }

        /// <summary>
        /// Gets the delegate of this event.
        /// </summary>
        /// <returns>The delegate of this event.</returns>
        public override Type GetEventType()
        {
            return typeof(StiGetDrillDownReportEventHandler);
        }

        /// <summary>
        /// Returns event name.
        /// </summary>
        /// <returns>Event name.</returns>
        public override string ToString()
        {
            return "GetDrillDownReport";
        }
        #endregion

        #region this
        /// <summary>
        /// Creates a new StiGetDrillDownReportEvent.
        /// </summary>
        public StiGetDrillDownReportEvent() : this(string.Empty)
        {
        }

        /// <summary>
        /// Creates a new StiGetDrillDownReportEvent with specified script.
        /// </summary>
        /// <param name="script">Default script.</param>
        public StiGetDrillDownReportEvent(string script) : base(script)
        {
        }

        /// <summary>
        /// Creates a new StiGetDrillDownReportEvent with specified parent.
        /// </summary>
        /// <param name="parent">Parent object.</param>
        public StiGetDrillDownReportEvent(StiComponent parent) : base(parent)
        {
        }
        #endregion
    }
}
