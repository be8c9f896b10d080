/*
 * Tab control that keeps the QueryBuilder's active subquery matched to the selected tab.
 */
using System;
using System.ComponentModel;

namespace Stimulsoft.Database
{
	[ToolboxItem(false)]
	internal class CustomTabControl : Stimulsoft.Controls.StiTabControl
	{
		private QueryBuilder fQueryBuilder;

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public QueryBuilder QueryBuilder
		{
			get { return fQueryBuilder; }
			set 
			{
				fQueryBuilder = value;
			}
		}

		protected override void OnSelectedIndexChanged(EventArgs e)
		{
			// Every selected tab is cast to QueryTabSheet, and the switch happens before the base
			// call, so anything that call triggers sees the new active subquery.
			if ((this.QueryBuilder != null) && (this.SelectedTab != null))
				this.QueryBuilder.ActiveSubQuery = ((QueryTabSheet)this.SelectedTab).Query;
			base.OnSelectedIndexChanged(e);
		}
	}
}
