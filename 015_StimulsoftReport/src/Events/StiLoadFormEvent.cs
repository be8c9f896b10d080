#region Using directives
using System;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report.Events
{
    /// <summary>
    /// Describes the LoadForm event of a report form: it occurs when the window of the form is made, before it is shown.
    /// </summary>
    public class StiLoadFormEvent : StiEvent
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
            return "LoadForm";
        }
        #endregion

        #region this
        /// <summary>
        /// Creates a new StiLoadFormEvent.
        /// </summary>
        public StiLoadFormEvent() : this(string.Empty)
        {
        }

        /// <summary>
        /// Creates a new StiLoadFormEvent with specified script.
        /// </summary>
        /// <param name="script">Default script.</param>
        public StiLoadFormEvent(string script) : base(script)
        {
        }

        /// <summary>
        /// Creates a new StiLoadFormEvent with specified parent.
        /// </summary>
        /// <param name="parent">Parent object.</param>
        public StiLoadFormEvent(StiComponent parent) : base(parent)
        {
        }
        #endregion
    }
}
