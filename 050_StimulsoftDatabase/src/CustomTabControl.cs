/*
 * A tab control that, when the selected tab changes, makes that tab's subquery the owning
 * QueryBuilder's active subquery before the usual SelectedIndexChanged handling runs.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Database
{
    [ToolboxItem(false)]
    internal class CustomTabControl : TabControl
	{
		private QueryBuilder fQueryBuilder;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public QueryBuilder QueryBuilder
		{
			get
			{
				return fQueryBuilder;
			}
			set
			{
				fQueryBuilder = value;
			}
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			if (QueryBuilder != null && base.SelectedTab != null)
			{
				// Every tab must be a QueryTabSheet, or this cast throws.
				QueryBuilder.ActiveSubQuery = ((QueryTabSheet)base.SelectedTab).Query;
			}
			base.OnSelectedIndexChanged(e);
		}
	}
}
