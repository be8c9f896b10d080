/*
 * Property-grid editor for a table-of-contents component's own styles: it opens the style designer
 * on that component's Styles within its report and returns that collection.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel.Design;

using Stimulsoft.Report.Dictionary;
using System.ComponentModel;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Report.Components;



namespace Stimulsoft.Report.Design
{
    public class StiTableOfContentsStylesEditor : UITypeEditor
    {
        #region Methods
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            if (context != null && context.Instance != null)
                return UITypeEditorEditStyle.Modal;
            else return base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            StiTableOfContents tableOfContents = context.Instance as StiTableOfContents;
            // The null-conditional read keeps a non-table-of-contents instance from throwing; that
            // case and a component with no report both fall back to the base editor.
            StiReport report = tableOfContents?.Report;
            if (tableOfContents == null || report == null) 
                return base.EditValue(context, provider, value);

            // The designer gets the component's own Styles and the component itself, not just the
            // report.
            StiStyleDesigner dr = new StiStyleDesigner(report, tableOfContents.Styles, tableOfContents);

            Report.Design.Panels.StiPropertiesPanelHelper.ShowAtGrid(dr, tableOfContents, Loc.GetMain("Styles"), false, false);

            return tableOfContents.Styles;
        }
        #endregion
    }
}
