/*
 * Property-grid editor that, when the edited instance is an StiDataSource, opens a columns editing
 * form through the properties panel and then returns that data source's own column collection.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Dictionary;
using Stimulsoft.Report.Design.Panels;
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace Stimulsoft.Report.Dictionary.Design
{
    public class StiDataColumnsEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // The modal style is used only when there is an instance to edit; otherwise the base
            // style applies.
            return context != null && context.Instance != null ? UITypeEditorEditStyle.Modal : base.GetEditStyle(context);
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var dataSource = context.Instance as StiDataSource;

            // Any other instance goes to the base editor, which returns the incoming value.
            if (dataSource == null)
                return base.EditValue(context, provider, value);

            StiPropertiesPanelHelper.ShowAtGrid(new StiDataColumnsEditorForm(dataSource), dataSource?.Dictionary.Report, null, null, true, false);

            // The result is the data source's column collection, not the incoming value.
            return dataSource.Columns;
        }
    }
}
