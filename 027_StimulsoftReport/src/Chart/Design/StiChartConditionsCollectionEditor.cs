/*
 * A modal editor for a series' chart conditions that keeps the filters editor's modal edit style.
 * It opens the conditions form with the collection and the series being edited, then returns the
 * same collection reference whatever the dialog result.
 */
#region Using directives

using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.ComponentModel;
using System.ComponentModel.Design;

using Stimulsoft.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

#endregion

namespace Stimulsoft.Report.Chart.Design
{
	public class StiChartConditionsCollectionEditor : StiChartFiltersCollectionEditor
    {
        #region Methods.Override
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value)
        {
            StiChartConditionsCollection collection = Value as StiChartConditionsCollection;

            // The instance may not be a series, in which case null is passed to the form.
            StiSeries series = context.Instance as StiSeries;

            using (StiChartConditionsCollectionForm form = new StiChartConditionsCollectionForm(collection, series))
            {
                form.ShowDialog();
            }

            return collection;
        }
        #endregion
    }
}
