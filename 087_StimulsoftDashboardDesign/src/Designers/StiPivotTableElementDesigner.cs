/*
 * Opens the pivot table designer form in place, and requires the component to be a
 * StiPivotTableElement.
 */
namespace Stimulsoft.Dashboard.Design.Designers
{
    public class StiPivotTableElementDesigner : StiElementDesigner
    {
        protected override Stimulsoft.Report.Design.Inplace.StiInplaceEditorForm CreateEditorForm(object component)
        {
            // Unlike the other element designers, this one uses a hard cast, so a component of
            // another type throws InvalidCastException here.
            return new Editors.StiPivotTableElementDesignerForm((Dashboard.Components.PivotTable.StiPivotTableElement)component);
        }

        public StiPivotTableElementDesigner(Report.Design.IStiDesignerBase designer)
            : base(designer)
        {
        }
    }
}
