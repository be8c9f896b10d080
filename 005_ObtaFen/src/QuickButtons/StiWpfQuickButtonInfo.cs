/*
 * Pairs a report component with the quick buttons built for it, both set once by the constructor.
 */
using Stimulsoft.Report.Components;

namespace ObtaFen.QuickButtons
{
    public sealed class StiWpfQuickButtonInfo
    {
        public StiComponent comp;

        public StiWpfQuickButton[] buttons;

        public StiWpfQuickButtonInfo(StiComponent comp, StiWpfQuickButton[] buttons)
        {
            this.comp = comp;
            this.buttons = buttons;
        }
    }
}
