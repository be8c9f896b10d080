using System.Windows;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.SLDesign
{
    /// <summary>
    /// The designer's select tool: the mouse position on the page surface (pixels at the zoom), the Alt key, and
    /// the action under way (inserted components follow the mouse until a click places them).
    /// </summary>
    public class StiSLSelectTool
    {
        public Point position;

        public StiAction Action = StiAction.None;

        public bool InsertComponents;

        public bool AltKey;

        public bool AltKeyMode;
    }
}
