#region Using directives
using System;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report.Events
{
    /// <summary>
    /// Describes the CheckedChanged event of a check control or button.
    /// </summary>
    public class StiCheckedChangedEvent : StiEvent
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
                new StiParameterInfo(typeof(EventArgs), "e")
            };
        }

        /// <summary>
        /// Gets the delegate of this event.
        /// </summary>
        /// <returns>The delegate of this event.</returns>
        public override Type GetEventType()
        {
            return typeof(EventHandler);
        }

        /// <summary>
        /// Returns event name.
        /// </summary>
        /// <returns>Event name.</returns>
        public override string ToString()
        {
            return "CheckedChanged";
        }
        #endregion

        #region this
        /// <summary>
        /// Creates a new StiCheckedChangedEvent.
        /// </summary>
        public StiCheckedChangedEvent() : this(string.Empty)
        {
        }

        /// <summary>
        /// Creates a new StiCheckedChangedEvent with specified script.
        /// </summary>
        /// <param name="script">Default script.</param>
        public StiCheckedChangedEvent(string script) : base(script)
        {
        }

        /// <summary>
        /// Creates a new StiCheckedChangedEvent with specified parent.
        /// </summary>
        /// <param name="parent">Parent object.</param>
        public StiCheckedChangedEvent(StiComponent parent) : base(parent)
        {
        }
        #endregion
    }
}
