#region Using directives
using System;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report.Events
{
    /// <summary>
    /// Describes the GetExcelSheet event, whose script gives a value (the event editor opens it as a value event).
    /// </summary>
    public class StiGetExcelSheetEvent : StiEvent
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
                new StiParameterInfo(typeof(StiGetValueEventArgs), "e")
            };
        }

        /// <summary>
        /// Gets the delegate of this event.
        /// </summary>
        /// <returns>The delegate of this event.</returns>
        public override Type GetEventType()
        {
            return typeof(StiGetValueEventHandler);
        }

        /// <summary>
        /// Returns event name.
        /// </summary>
        /// <returns>Event name.</returns>
        public override string ToString()
        {
            return "GetExcelSheet";
        }
        #endregion

        #region this
        /// <summary>
        /// Creates a new StiGetExcelSheetEvent.
        /// </summary>
        public StiGetExcelSheetEvent() : this(string.Empty)
        {
        }

        /// <summary>
        /// Creates a new StiGetExcelSheetEvent with specified script.
        /// </summary>
        /// <param name="script">Default script.</param>
        public StiGetExcelSheetEvent(string script) : base(script)
        {
        }

        /// <summary>
        /// Creates a new StiGetExcelSheetEvent with specified parent.
        /// </summary>
        /// <param name="parent">Parent object.</param>
        public StiGetExcelSheetEvent(StiComponent parent) : base(parent)
        {
        }
        #endregion
    }
}
