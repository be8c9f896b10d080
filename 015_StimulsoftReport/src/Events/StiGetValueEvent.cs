#region Using directives
using System;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report.Events
{
    /// <summary>
    /// Describes the GetValue event.
    /// </summary>
    public class StiGetValueEvent : StiEvent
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
            return "GetValue";
        }
        #endregion

        #region this
        /// <summary>
        /// Creates a new StiGetValueEvent.
        /// </summary>
        public StiGetValueEvent() : this(string.Empty)
        {
        }

        /// <summary>
        /// Creates a new StiGetValueEvent with specified script.
        /// </summary>
        /// <param name="script">Default script.</param>
        public StiGetValueEvent(string script) : base(script)
        {
        }

        /// <summary>
        /// Creates a new StiGetValueEvent with specified parent.
        /// </summary>
        /// <param name="parent">Parent object.</param>
        public StiGetValueEvent(StiComponent parent) : base(parent)
        {
        }
        #endregion
    }
}
