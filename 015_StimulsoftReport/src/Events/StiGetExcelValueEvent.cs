#region Using directives
using System;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report.Events
{
    /// <summary>
    /// Describes the GetExcelValue event.
    /// </summary>
    public class StiGetExcelValueEvent : StiEvent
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
            return "GetExcelValue";
        }
        #endregion

        #region this
        /// <summary>
        /// Creates a new StiGetExcelValueEvent.
        /// </summary>
        public StiGetExcelValueEvent() : this(string.Empty)
        {
        }

        /// <summary>
        /// Creates a new StiGetExcelValueEvent with specified script.
        /// </summary>
        /// <param name="script">Default script.</param>
        public StiGetExcelValueEvent(string script) : base(script)
        {
        }

        /// <summary>
        /// Creates a new StiGetExcelValueEvent with specified parent.
        /// </summary>
        /// <param name="parent">Parent object.</param>
        public StiGetExcelValueEvent(StiComponent parent) : base(parent)
        {
        }
        #endregion
    }
}
