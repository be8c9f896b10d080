#region Using directives
using System;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
#endregion

namespace Stimulsoft.Report.Gauge.Events
{
    /// <summary>
    /// Describes the GetText event of a gauge's labels, whose script gives a value (the text).
    /// </summary>
    public class StiGetTextEvent : StiEvent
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
            return "GetText";
        }
        #endregion

        #region this
        /// <summary>
        /// Creates a new StiGetTextEvent.
        /// </summary>
        public StiGetTextEvent() : this(string.Empty)
        {
        }

        /// <summary>
        /// Creates a new StiGetTextEvent with specified script.
        /// </summary>
        /// <param name="script">Default script.</param>
        public StiGetTextEvent(string script) : base(script)
        {
        }

        /// <summary>
        /// Creates a new StiGetTextEvent with specified parent.
        /// </summary>
        /// <param name="parent">Parent object.</param>
        public StiGetTextEvent(StiComponent parent) : base(parent)
        {
        }
        #endregion
    }
}
