/*
 * Marks designer components for refresh, focuses the current page view and runs StiWpfUpdater. A
 * null designer makes the whole call do nothing.
 */
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.WpfDesign
{
    public static class StiWpfDesignerUpdate
    {
        #region Methods
        public static void Update(StiWpfDesignerControl designer)
        {
            Update(designer, null);
        }

        public static void Update(StiWpfDesignerControl designer, object component)
        {
            if (designer == null)
                return;

            // A null component means the current selection and a report means every component.
            // Anything else must be a StiComponent, or the cast below throws.
            if (component == null)
            {
                designer.MarkSelectedComponentsAsInvalid();
            }
            else if (component is StiReport)
            {
                designer.MarkAllComponentsAsInvalid();
            }
            else
            {
                designer.ComponentsToUpdate.Add((StiComponent)component);
            }

            var pageView = designer.PageView.GetCurrentPageView();
            if (pageView != null && pageView.view != null)
                pageView.view.Focus();

            StiWpfUpdater.Update(designer, false);
        }
        #endregion
    }
}
