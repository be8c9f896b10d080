/*
 * Holds a component together with the array of quick buttons created for it, both as public fields
 * set by the constructor.
 */
using Stimulsoft.Report.Components;
using Stimulsoft.Report.QuickButtons;

namespace ObtaFen.QuickButtons
{
    public sealed class StiCloudQuickButtonInfo
    {
        public StiComponent comp;
        public StiCloudQuickButton[] buttons;

        public StiCloudQuickButtonInfo(StiComponent comp, StiCloudQuickButton[] buttons)
        {
            this.comp = comp;
            this.buttons = buttons;
        }
    }
}
