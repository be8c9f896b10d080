/*
 * Carries the dock style that a placement button stands for to PreChangeDockState listeners. None
 * means the pointer has left a button.
 */
using System;

namespace Stimulsoft.Report.Design.Wizards
{
    public class StiPreChangePlacementComponentStateEventArgs : EventArgs
    {
        #region Properties
        public StiPlacementComponentDockStyle DockStyle { get; }
        #endregion

        #region Constructors
        public StiPreChangePlacementComponentStateEventArgs(StiPlacementComponentDockStyle dockStyle)
        {
            this.DockStyle = dockStyle;
        }
        #endregion
    }
}
