/*
 * Carries a placement style as read-only event data, set once by the constructor and exposed
 * through the DockStyle property.
 */
namespace Stimulsoft.Report.SLDesign.Wizards
{
    public class StiPreChangePlacementComponentStateEventArgs : System.EventArgs
    {
        private readonly StiPlacementComponentStyle dockStyle;

        public StiPlacementComponentStyle DockStyle => dockStyle;

        public StiPreChangePlacementComponentStateEventArgs(StiPlacementComponentStyle dockStyle)
        {
            this.dockStyle = dockStyle;
        }
    }
}
