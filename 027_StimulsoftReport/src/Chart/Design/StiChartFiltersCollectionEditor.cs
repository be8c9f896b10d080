/*
 * A modal editor for a series' filter collection. The And/Or radio buttons are preset from the
 * series' FilterMode, the filters form is shown, and FilterMode is then written back from the
 * radio buttons. The same collection reference is always returned.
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
	public class StiChartFiltersCollectionEditor : UITypeEditor
	{
		#region Methods.Override
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if (context != null && context.Instance != null) 
                return UITypeEditorEditStyle.Modal;

			return base.GetEditStyle(context);
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value)
		{
            StiChartFiltersCollection collection = Value as StiChartFiltersCollection;
            StiSeries series = context.Instance as StiSeries;

			// Without a series instance no dialog opens, and the value is returned as it was.
			if (series != null)
			{
				using (StiChartFiltersCollectionForm form = new StiChartFiltersCollectionForm(collection, series))
				{
					if (series.FilterMode == StiFilterMode.Or)
						form.rbOr.Checked = true;

					else
						form.rbAnd.Checked = true;

					form.ShowDialog();
					// FilterMode is written back however the dialog was closed, so Cancel still
					// keeps the radio button choice.
					series.FilterMode = form.rbAnd.Checked ? StiFilterMode.And : StiFilterMode.Or;
				}
			}

            return collection;
		}
		#endregion
	}
}
