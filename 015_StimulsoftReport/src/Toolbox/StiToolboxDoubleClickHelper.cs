using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Toolbox
{
    /// <summary>
    /// Puts the component that a double click on the toolbox made into the page: in the given
    /// container, at the given place, as the only selected component.
    /// </summary>
    public static class StiToolboxDoubleClickHelper
    {
        public static void Do(StiPage page, StiContainer container, StiComponent component, RectangleD rect)
        {
            if (container == null) container = page;

            component.ClientRectangle = rect;
            container.Components.Add(component);

            page.ResetSelection();
            component.Select();
        }
    }
}
