/*
 * Opens an interaction editor that receives both the element and its dashboard interaction, each
 * taken from a single IStiElementInteraction cast.
 */
namespace Stimulsoft.Dashboard.Design.Designers
{
    public class StiElementInteractionDesigner : StiElementDesigner
    {
        protected override Stimulsoft.Report.Design.Inplace.StiInplaceEditorForm CreateEditorForm(object comp)
        {
            var iElementInteraction = comp as Report.Dashboard.IStiElementInteraction;
            // If the component is not an IStiElementInteraction, both arguments become null; an
            // interaction that is not a StiDashboardInteraction also passes as null.
            return new Editors.StiElementInteractionEditorForm(iElementInteraction as Dashboard.Components.StiElement, iElementInteraction?.DashboardInteraction as Dashboard.Interactions.StiDashboardInteraction);
        }

        public StiElementInteractionDesigner(Report.Design.IStiDesignerBase designer)
            : base(designer)
        {
        }
    }
}
