using System;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report
{
    /// <summary>
    /// Carries the component a designer has just created (from the toolbox or from dragged data) and the designer.
    /// </summary>
    public class StiComponentCreationEventArgs : EventArgs
    {
        public IStiDesignerBase Designer { get; }

        public StiComponent Component { get; }

        public StiComponentCreationEventArgs(IStiDesignerBase designer, StiComponent component)
        {
            this.Designer = designer;
            this.Component = component;
        }
    }
}
