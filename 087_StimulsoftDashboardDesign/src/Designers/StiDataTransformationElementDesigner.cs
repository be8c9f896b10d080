/*
 * Lets the transformation editor edit an element's filter, sort and action rules against a
 * snapshot of the element's data. CreateEditorForm loads that data into a temporary report as the
 * data source "Source" and builds a transformation over it. The transformation's rules come from
 * the element, with paths prefixed by "Source." and names turned into column keys. Rule kinds the
 * element lacks are restricted in the editor. The fields carry this state to Form_FormClosed,
 * which writes the rules back in element form and disposes the report, so each form must close
 * before the next is created.
 */
using Stimulsoft.Base;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Extensions;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.DataTransformation;
using Stimulsoft.Report.Design.Inplace;
using Stimulsoft.Report.Dictionary;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Design.Designers;

public class StiDataTransformationElementDesigner : StiElementDesigner
{
	/// <summary>
	/// Set in CreateEditorForm and disposed and nulled on close; null makes Form_FormClosed return
	/// at once.
	/// </summary>
	private StiReport report;

	private IStiElement element;

	private StiDataSource dataSource;

	/// <summary>
	/// These are null when the element lacks that interface, which also sets the matching editor
	/// restriction.
	/// </summary>
	private IStiTransformFilters filterCase;

	private IStiTransformSorts sortCase;

	private IStiTransformActions actionCase;

	private StiDataTransformation transformation;

	protected override StiInplaceEditorForm CreateEditorForm(object comp)
	{
		StiComponent stiComponent = comp as StiComponent;
		var designer = stiComponent.Report.Designer;
		element = comp as StiElement;
		filterCase = element as IStiTransformFilters;
		sortCase = element as IStiTransformSorts;
		actionCase = element as IStiTransformActions;
		report = new StiReport();
		report.Designer = designer;
		// The element's data, fetched with column keys, is registered as "Source"; Synchronize
		// then builds the dictionary data source for it.
		StiDataTable stiDataTable = StiElementDataCache.Create(element, StiDataRequestOption.ColumnKeys);
		DataTable dataTable = stiDataTable.ToNetTable();
		dataTable.TableName = "Source";
		report.RegData("Source", dataTable);
		report.Dictionary.Synchronize();
		// Clones of the owning report's variables are added so expressions in the editor can use
		// them.
		stiComponent.Report.Dictionary.Variables.ToList().ForEach(delegate(StiVariable v)
		{
			report.Dictionary.Variables.Add(((StiExpression)(object)v).Clone() as StiVariable);
		});
		// Index 0 is taken to be the Source data source registered above.
		dataSource = report.Dictionary.DataSources[0];
		List<StiDataColumn> dataColumns = dataSource.Columns.ToList();
		dataColumns.ForEach(delegate(StiDataColumn c)
		{
			c.Key = StiKeyHelper.GetOrGeneratedKey(c.Key);
		});
		transformation = new StiDataTransformation
		{
			NameInSource = "Source",
			Name = "Source"
		};
		if (filterCase?.TransformFilters != null)
		{
			transformation.Filters = filterCase?.TransformFilters;
			transformation.Filters.ForEach(delegate(StiDataFilterRule f)
			{
				// The key is looked up before prefixing. For example, path "Amount" takes the key
				// of column "Amount" and becomes "Source.Amount"; an already prefixed path matches
				// no column and gets a null key.
				f.Key = dataColumns.FirstOrDefault((StiDataColumn c) => c.Name == f.Path)?.Key;
				if (f.Path != null && !f.Path.StartsWith("Source."))
				{
					f.Path = "Source." + f.Path;
				}
			});
		}
		if (sortCase?.TransformSorts != null)
		{
			transformation.Sorts = sortCase?.TransformSorts;
			transformation.Sorts.ForEach(delegate(StiDataSortRule f)
			{
				// Sort rules hold a column name in Key, which is swapped for that column's key;
				// unmatched names become null. Closing reverses this.
				f.Key = dataColumns.FirstOrDefault((StiDataColumn c) => c.Name == f.Key)?.Key;
			});
		}
		if (actionCase?.TransformActions != null)
		{
			transformation.Actions = actionCase?.TransformActions;
			transformation.Actions.ForEach(delegate(StiDataActionRule a)
			{
				a.Key = dataColumns.FirstOrDefault((StiDataColumn c) => c.Name == a.Path)?.Key;
				if (a.Path != null && !a.Path.StartsWith("Source."))
				{
					a.Path = "Source." + a.Path;
				}
			});
		}
		report.Dictionary.DataSources.Add(transformation);
		// Pairs each transformation column with the Source column at the same position.
		int columnIndex = 0;
		StiDataTransformationColumn[] array = dataColumns.Select(StiDataTransformationEditorForm.CreateTransformationColumnFromDataColumn).ToArray();
		array.ToList().ForEach(delegate(StiDataTransformationColumn column)
		{
			column.Name = StiNameCreation.CreateColumnName(transformation, column.Name);
			column.Expression = StiExpressionHelper.ReplaceFunction(column.Expression, "All");
			column.Type = typeof(object);
			column.Mode = StiDataTransformationMode.None;
			// Sharing the Source column's key lets the rule keys set above resolve to these
			// columns.
			column.Key = dataSource.Columns[columnIndex].Key;
			((StiDataSource)transformation).Columns.Add((StiDataColumn)column);
			int num = columnIndex;
			columnIndex = num + 1;
		});
		// Each missing rule kind adds a flag; an element with filters and sorts but no actions
		// yields Actions only.
		StiDataTransformationRestrictions stiDataTransformationRestrictions = StiDataTransformationRestrictions.None;
		if (filterCase == null)
		{
			stiDataTransformationRestrictions |= StiDataTransformationRestrictions.Filters;
		}
		if (sortCase == null)
		{
			stiDataTransformationRestrictions |= StiDataTransformationRestrictions.Sorts;
		}
		if (actionCase == null)
		{
			stiDataTransformationRestrictions |= StiDataTransformationRestrictions.Actions;
		}
		StiDataTransformationEditorForm stiDataTransformationEditorForm = new StiDataTransformationEditorForm(transformation, true, stiDataTransformationRestrictions, false);
		((Form)stiDataTransformationEditorForm).FormClosed += Form_FormClosed;
		return stiDataTransformationEditorForm;
	}

	/// <summary>
	/// Copies rules back whatever the dialog result, drops the temporary report and redraws the designer.
	/// </summary>
	private void Form_FormClosed(object sender, FormClosedEventArgs e)
	{
		// Skips a close when no temporary report is held, such as a second close.
		if (report == null)
		{
			return;
		}
		if (filterCase != null)
		{
			filterCase.TransformFilters = transformation.Filters;
			filterCase.TransformFilters.ForEach(delegate(StiDataFilterRule f)
			{
				// Keys are cleared, and Replace removes every "Source." in the path, so
				// "Source.Amount" becomes "Amount".
				f.Key = null;
				if (f.Path != null && f.Path.StartsWith("Source."))
				{
					f.Path = f.Path.Replace("Source.", "");
				}
			});
		}
		if (sortCase != null)
		{
			// Sort keys are mapped from column key back to column name; keys with no matching
			// column become null.
			List<StiDataColumn> columns = dataSource.Columns.ToList();
			sortCase.TransformSorts = transformation.Sorts;
			sortCase.TransformSorts.ForEach(delegate(StiDataSortRule s)
			{
				s.Key = columns.FirstOrDefault((StiDataColumn c) => c.Key == s.Key)?.Name;
			});
		}
		if (actionCase != null)
		{
			actionCase.TransformActions = transformation.Actions;
			actionCase.TransformActions.ForEach(delegate(StiDataActionRule a)
			{
				a.Key = null;
				if (a.Path != null && a.Path.StartsWith("Source."))
				{
					a.Path = a.Path.Replace("Source.", "");
				}
			});
		}
		report.Dispose();
		report = null;
		// The design view draws the element with its new rules.
		Designer?.DesignerControl?.Refresh();
	}

	public StiDataTransformationElementDesigner(IStiDesignerBase designer)
		: base(designer)
	{
	}
}
