#region Using directives
using System;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report.Events
{
    /// <summary>
    /// Describes the GetBarCode event.
    /// </summary>
    public class StiGetBarCodeEvent : StiEvent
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
                new StiParameterInfo(typeof(StiValueEventArgs), "e")
            };
        }

        /// <summary>
        /// Gets the delegate of this event.
        /// </summary>
        /// <returns>The delegate of this event.</returns>
        public override Type GetEventType()
        {
            return typeof(StiValueEventHandler);
        }

        /// <summary>
        /// Returns event name.
        /// </summary>
        /// <returns>Event name.</returns>
        public override string ToString()
        {
            return "GetBarCode";
        }
        #endregion

        #region this
        /// <summary>
        /// Creates a new StiGetBarCodeEvent.
        /// </summary>
        public StiGetBarCodeEvent() : this(string.Empty)
        {
        }

        /// <summary>
        /// Creates a new StiGetBarCodeEvent with specified script.
        /// </summary>
        /// <param name="script">Default script.</param>
        public StiGetBarCodeEvent(string script) : base(script)
        {
        }

        /// <summary>
        /// Creates a new StiGetBarCodeEvent with specified parent.
        /// </summary>
        /// <param name="parent">Parent object.</param>
        public StiGetBarCodeEvent(StiComponent parent) : base(parent)
        {
        }
        #endregion
    }
}
