/*
 * Edits a group header band by passing it as IStiGroup to the condition editor and returning that
 * editor's result unchanged; hit-testing comes from the band designer.
 */
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components;
using System.Windows.Forms;
using Stimulsoft.Report.WpfDesign.Designer;
using Stimulsoft.Base.Design;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfGroupHeaderBandDesigner : StiWpfBandDesigner
    {
        #region Methods
        public override DialogResult Design(StiComponent component)
        {
            return StiWpfConditionEditor.EditCondition(component as IStiGroup);
        }
        #endregion

        public StiWpfGroupHeaderBandDesigner(IStiDesignerBase designer)
            : base(designer)
        {
        }
    }
}
