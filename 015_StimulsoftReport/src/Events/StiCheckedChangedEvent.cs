#region Using directives
using System;
using Stimulsoft.Report.Components;
#endregion

namespace Stimulsoft.Report.Events
{
    /// <summary>
    /// Describes the CheckedChanged event (a check button of a dashboard turned on or off).
    /// </summary>
    public class StiCheckedChangedEvent : StiEvent
    {
        #region Methods
        public override StiParameterInfo[] GetParameters()
        {
            return new[]
            {
                new StiParameterInfo(typeof(object), "sender"),
                new StiParameterInfo(typeof(EventArgs), "e")
            };
        }

        public override Type GetEventType()
        {
            return typeof(EventHandler);
        }

        public override string ToString()
        {
            return "CheckedChanged";
        }
        #endregion

        #region this
        public StiCheckedChangedEvent() : this(string.Empty)
        {
        }

        public StiCheckedChangedEvent(string script) : base(script)
        {
        }

        public StiCheckedChangedEvent(StiComponent parent) : base(parent)
        {
        }
        #endregion
    }
}
