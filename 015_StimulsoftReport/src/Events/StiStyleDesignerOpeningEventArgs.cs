using System;
using System.Collections.Generic;

namespace Stimulsoft.Report.Events
{
    /// <summary>
    /// The arguments of the opening of the style designer: the kinds of custom styles that handlers add to its
    /// add menus.
    /// </summary>
    public class StiStyleDesignerOpeningEventArgs : EventArgs
    {
        public List<StiCustomStyleButtonInfo> CustomAddButtons { get; } = new List<StiCustomStyleButtonInfo>();
    }
}
