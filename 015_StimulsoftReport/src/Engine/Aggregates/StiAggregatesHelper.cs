/*
 * Finds aggregate function calls in text expressions of an interpreted report and registers the
 * ones that need row-by-row tracking. Register parses Text and ExcelValue into parser command
 * lists, and RegisterExpression scans those lists for aggregate function commands. CreateItem
 * resolves each call's owner, aggregated band, scope, argument lists and delay flag, and
 * qualifying items go into the engine's lazily created AggregatesRegistry. TryGetValue and
 * IsDelayed later look items up by their command, and Clear drops the registry. Private helpers
 * walk parent chains and master chains to relate a text's position to the band it totals.
 */
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Helpers;
using System;
using System.Collections.Generic;

namespace Stimulsoft.Report.Engine.Aggregates
{
	public static class StiAggregatesHelper
	{
		#region Fields
		private const string TextPropertyName = "Text";
		private const string ExcelValuePropertyName = "ExcelValue";
		private const string TableDataBandSuffix = "_DB";
		#endregion

		#region Methods
		/// <summary>
		/// Registration applies only when the engine option is on and the report calculates in
		/// interpretation mode.
		/// </summary>
		public static bool IsEnabled(StiReport report)
		{
			return StiOptions.Engine.UseAggregatesHelperInInterpretation &&
				report != null &&
				report.CalculationMode == StiCalculationMode.Interpretation;
		}

		public static void Register(StiReport report, StiText text)
		{
			// Texts inside a disabled table are skipped. ExcelValue is registered only when its
			// expression is non-empty.
			if (!IsEnabled(report) || report.Engine == null || text == null || IsInDisabledTable(text))
				return;

			RegisterExpression(report, text, text.Text.Value, TextPropertyName);

			if (text.ExcelValue != null && !string.IsNullOrEmpty(text.ExcelValue.Value))
				RegisterExpression(report, text, text.ExcelValue.Value, ExcelValuePropertyName);
		}

		/// <summary>
		/// Returns false with a null value when there is no registry or no item registered for this
		/// command.
		/// </summary>
		public static bool TryGetValue(StiReport report, StiParser.StiAsmCommand command, out object value)
		{
			value = null;

			var item = report?.Engine?.AggregatesRegistry?.GetItem(command);
			if (item == null)
				return false;

			value = item.GetValue();
			return true;
		}

		/// <summary>
		/// Setting the registry to null lets the next registration create a fresh one.
		/// </summary>
		public static void Clear(StiReport report)
		{
			var engine = report?.Engine;
			if (engine?.AggregatesRegistry == null)
				return;

			engine.AggregatesRegistry.Clear();
			engine.AggregatesRegistry = null;
		}
		#endregion

		#region Methods.Private
		private static void RegisterExpression(StiReport report, StiText text, string expression, string propertyName)
		{
			// Expressions that contain script are not scanned.
			if (string.IsNullOrEmpty(expression) || StiScriptHelper.IsScriptInExpression(expression, text))
				return;

			try
			{
				var parameters = new StiParserParameters
				{
					ReturnAsmList = true,
					Parser = new StiParser()
				};

				// ReturnAsmList makes the parser return a command list; any other result leaves
				// nothing to scan.
				if (StiParser.ParseTextValue(expression, text, text, parameters) is not List<StiParser.StiAsmCommand> list)
					return;

				for (int index = 0; index < list.Count; index++)
				{
					var command = list[index];
					// Only function pushes are examined. Commands flagged as totals calls are
					// skipped.
					if (command.Type != StiParser.StiAsmCommandType.PushFunction || command.IsTotalsCall)
						continue;

					var info = StiAggregateFunctionFactory.GetInfo((StiParser.StiFunctionType)command.Parameter1);
					if (info == null)
						continue;

					// A total whose first argument is a component data band field counts as
					// running. Non-running page totals are skipped unless the text sits on a
					// sub-report page.
					var isRunning = info.IsRunning || info.IsColumn || IsComponentDataBandCall(list, index);
					if (!isRunning && info.IsPage && !IsOnSubReportPage(text))
						continue;

					var item = CreateItem(report, text, propertyName, list, index, info, parameters.Parser);
					// Non-running data band and group totals are registered only in the two detail
					// placements tested here.
					if (item != null &&
						(isRunning ||
						info.IsPage ||
						IsDetailTotalOutsideMasterRows(item) ||
						IsDetailTotalOnGroupBand(item)))
					{
						if (report.Engine.AggregatesRegistry == null)
							report.Engine.AggregatesRegistry = new StiAggregatesRegistry();

						report.Engine.AggregatesRegistry.Add(item);
					}
				}
			}
			catch (Exception ex)
			{
				// Errors are logged against the text and property and rethrown only when the
				// logging result reports IsAll.
				if (ex.LogExpression(text, propertyName).IsAll)
					throw;
			}
		}

		private static StiAggregateItem CreateItem(StiReport report, StiText text, string propertyName, List<StiParser.StiAsmCommand> list, int index, StiAggregateFunctionInfo info, StiParser parser)
		{
			var command = list[index];
			var argumentsCount = command.ArgsCount;
			// The count is the component or field push plus each optional argument. For a
			// conditional total that takes a value, expected = 1 + 1 + 0 + 1 = 3, and the three
			// commands just before the function command form the call.
			var expected = 1 +
				(info.RequiresArgument ? 1 : 0) +
				(info.IsTwoArguments ? 1 : 0) +
				(info.IsCondition ? 1 : 0);

			// A count mismatch, or fewer commands before the function than its arguments, leaves
			// the call unregistered.
			if (argumentsCount != expected || index < argumentsCount)
				return null;

			var start = index - argumentsCount;
			var call = list.GetRange(start, argumentsCount);

			StiComponent ownerComponent;
			StiComponent aggregate;
			StiDataBand aggregateDataBand;

			if (call[0].Type == StiParser.StiAsmCommandType.PushComponent)
			{
				// For a running total with a data band as the component's second parameter, that
				// band is aggregated; otherwise the component itself is. The aggregated data band
				// then falls back to the aggregate itself or a group header's data band.
				ownerComponent = GetRenderedComponent(report, call[0].Parameter1 as StiComponent);

				var dataBand = GetRenderedComponent(report, call[0].Parameter2 as StiComponent) as StiDataBand;
				aggregate = info.IsRunning && dataBand != null ? dataBand : ownerComponent;
				aggregateDataBand = dataBand ?? aggregate as StiDataBand ?? (aggregate as StiGroupHeaderBand)?.GetDataBand();
			}
			else
			{
				// A data source field call supports only data band and group totals, not page or
				// column ones.
				var fieldInfo = GetComponentDataBandInfo(call[0]);
				if (fieldInfo == null || info.IsPage || info.IsColumn)
					return null;

				aggregate = GetRenderedComponent(report, fieldInfo.AggregateComponent);
				ownerComponent = aggregate;
				aggregateDataBand = GetRenderedComponent(report, fieldInfo.AggregateDataBand) as StiDataBand;

				if (aggregate is not StiDataBand && aggregate is not StiGroupHeaderBand)
					return null;
			}

			if (aggregate == null || aggregateDataBand == null)
				return null;

			var groupHeader = GetGroupHeaderOfBand(text);
			if (groupHeader != null && ownerComponent is StiDataBand)
			{
				// A total placed on a group band is assigned by its group header.
				ownerComponent = groupHeader;
				if (!info.IsRunning)
					aggregate = groupHeader;
			}

			var arguments = new List<List<StiParser.StiAsmCommand>>();
			for (var i = 1; i < argumentsCount; i++)
			{
				// Every argument after the first must be a pushed command list. Lists are taken in
				// the order value, second value, condition.
				if (call[i].Type != StiParser.StiAsmCommandType.PushValue ||
					call[i].Parameter1 is not List<StiParser.StiAsmCommand> argument)
				{
					return null;
				}

				arguments.Add(argument);
			}

			var argumentIndex = 0;
			var argumentAsm = info.RequiresArgument ? arguments[argumentIndex++] : null;
			var argument2Asm = info.IsTwoArguments ? arguments[argumentIndex++] : null;
			var conditionAsm = info.IsCondition ? arguments[argumentIndex] : null;

			var isRunning = info.IsRunning;
			var isPage = info.IsPage;

			// A running total placed where it is printed on each page is evaluated per page.
			if (!isPage && !info.IsColumn && isRunning && StiAggregatePlacementHelper.IsPageRunningTotal(report, text, ref isRunning))
				isPage = true;

			// Scope priority is column, then page, then group header when the aggregate is a group
			// header, else data band.
			var scope = info.IsColumn
				? StiAggregateScope.Column
				: (isPage
				? StiAggregateScope.Page
				: (aggregate is StiGroupHeaderBand ? StiAggregateScope.GroupHeader : StiAggregateScope.DataBand));

			// isRunning may have been cleared by IsPageRunningTotal when the header or footer is
			// not printed on all pages.
			var function = StiAggregateFunctionFactory.CreateService(info, isRunning);
			function.Init();

			// A text in a detail of the aggregated band still counts as on the band and is not
			// delayed. It pulls the current row only when its own nearest data band is the
			// aggregated band.
			var nearestDataBand = GetNearestDataBand(text);
			var isOnDataBand = nearestDataBand != null && (nearestDataBand == aggregateDataBand || IsDetailOf(nearestDataBand, aggregateDataBand));

			// Page and column totals, and totals read outside the rows of their data band, are delayed.
			var isDelayed = scope == StiAggregateScope.Page ||
				scope == StiAggregateScope.Column ||
				!isOnDataBand;

			// IsGroupRunning excludes calls whose component argument is implicit.
			return new StiAggregateItem
			{
				Info = info,
				Function = function,
				Owner = text,
				PropertyName = propertyName,
				Aggregate = aggregate,
				AssignBy = ownerComponent,
				DataBand = aggregateDataBand,
				Scope = scope,
				Command = command,
				ArgumentAsm = argumentAsm,
				Argument2Asm = argument2Asm,
				ConditionAsm = conditionAsm,
				Parser = parser,
				IsRunning = isRunning,
				IsGroupRunning = isRunning && scope == StiAggregateScope.GroupHeader && !call[0].IsImplicitComponent,
				PullsCurrentRow = nearestDataBand == aggregateDataBand,
				IsDelayed = isDelayed
			};
		}

		/// <summary>
		/// True for a data band total over a detail band whose owner text lies neither in that band
		/// nor in any band linked to it through master chains. A text outside every data band
		/// counts as outside unless a header, footer or child band above it belongs to that band or
		/// one of its masters.
		/// </summary>
		private static bool IsDetailTotalOutsideMasterRows(StiAggregateItem item)
		{
			if (item.Scope != StiAggregateScope.DataBand || item.DataBand.MasterComponent is not StiDataBand)
				return false;

			var ownerDataBand = GetNearestDataBand(item.Owner);

			if (ownerDataBand == null)
				return !IsOnBandOfMasterRows(item.Owner, item.DataBand);

			return ownerDataBand != item.DataBand &&
				!IsDetailOf(item.DataBand, ownerDataBand) &&
				!IsDetailOf(ownerDataBand, item.DataBand);
		}

		/// <summary>
		/// True when a total assigned by a group header aggregates a detail of the group's data
		/// band rather than that band itself.
		/// </summary>
		private static bool IsDetailTotalOnGroupBand(StiAggregateItem item)
		{
			return item.AssignBy is StiGroupHeaderBand groupHeader &&
				item.DataBand != groupHeader.GetDataBand() &&
				IsBandOfGroup(item.DataBand, groupHeader);
		}

		/// <summary>
		/// Stops at the first band or page above the component. A group footer resolves to its
		/// group header, and any other container yields null.
		/// </summary>
		private static StiGroupHeaderBand GetGroupHeaderOfBand(StiComponent component)
		{
			var container = component.Parent;
			while (container != null && container is not StiBand && container is not StiPage)
				container = container.Parent;

			if (container is StiGroupHeaderBand groupHeader)
				return groupHeader;

			if (container is StiGroupFooterBand groupFooter)
				return groupFooter.GetGroupHeaderBand();

			return null;
		}

		private static bool IsBandOfGroup(StiDataBand band, StiGroupHeaderBand groupHeader)
		{
			var groupDataBand = groupHeader.GetDataBand();
			return groupDataBand != null && (band == groupDataBand || IsDetailOf(band, groupDataBand));
		}

		private static bool IsOnSubReportPage(StiComponent component)
		{
			return StiSubReport.GetSubReportForPage(component.Page) != null;
		}

		/// <summary>
		/// Walks containers up to the page, resolving each header, footer and child band to its
		/// master with the builder for the report's engine version. Returns true when that master
		/// is the data band or one of its masters.
		/// </summary>
		private static bool IsOnBandOfMasterRows(StiComponent component, StiDataBand dataBand)
		{
			var isV1 = component.Report?.EngineVersion == StiEngineVersion.EngineV1;

			var container = component.Parent;
			while (container != null && container is not StiPage)
			{
				StiComponent master = null;

				if (container is StiHeaderBand headerBand)
					master = isV1 ? StiHeaderBandV1Builder.GetMaster(headerBand) : StiHeaderBandV2Builder.GetMaster(headerBand);
				else if (container is StiFooterBand footerBand)
					master = isV1 ? StiFooterBandV1Builder.GetMaster(footerBand) : StiFooterBandV2Builder.GetMaster(footerBand);
				else if (container is StiChildBand childBand)
					master = childBand.GetMaster();

				if (master is StiDataBand masterDataBand && (masterDataBand == dataBand || IsDetailOf(dataBand, masterDataBand)))
					return true;

				container = container.Parent;
			}

			return false;
		}

		/// <summary>
		/// Checks every container up the parent chain, not only the nearest table.
		/// </summary>
		private static bool IsInDisabledTable(StiComponent component)
		{
			var container = component.Parent;
			while (container != null)
			{
				if (container is StiTable table && !table.Enabled)
					return true;

				container = container.Parent;
			}

			return false;
		}

		/// <summary>
		/// A table is replaced by the component named after it with _DB appended, when the report
		/// has one; otherwise the component is returned unchanged.
		/// </summary>
		private static StiComponent GetRenderedComponent(StiReport report, StiComponent component)
		{
			if (component is not StiTable table || report == null)
				return component;

			return report.GetComponentByName(table.Name + TableDataBandSuffix) ?? component;
		}

		/// <summary>
		/// The first argument sits ArgsCount commands before the function. ArgsCount must be
		/// positive and that start must fall inside the list.
		/// </summary>
		private static bool IsComponentDataBandCall(List<StiParser.StiAsmCommand> list, int index)
		{
			var start = index - list[index].ArgsCount;
			return list[index].ArgsCount > 0 &&
				start >= 0 &&
				GetComponentDataBandInfo(list[start]) != null;
		}

		private static StiParser.StiParserDataSourceFieldInfo GetComponentDataBandInfo(StiParser.StiAsmCommand command)
		{
			// Field info lacking either an aggregate component or an aggregate data band does not
			// count as a component data band call.
			if (command.Type != StiParser.StiAsmCommandType.PushDataSourceField)
				return null;

			if (command.Parameter2 is not StiParser.StiParserDataSourceFieldInfo info ||
				info.AggregateComponent == null ||
				info.AggregateDataBand == null)
			{
				return null;
			}

			return info;
		}

		internal static bool IsDelayed(StiReport report, StiParser.StiAsmCommand command)
		{
			var item = report?.Engine?.AggregatesRegistry?.GetItem(command);
			return item != null && item.IsDelayed;
		}

		/// <summary>
		/// The walk starts from the parent, so a data band passed in is never returned as its own
		/// nearest band.
		/// </summary>
		internal static StiDataBand GetNearestDataBand(StiComponent component)
		{
			var container = component.Parent;
			while (container != null)
			{
				if (container is StiDataBand dataBand)
					return dataBand;

				container = container.Parent;
			}

			return null;
		}

		/// <summary>
		/// Follows MasterComponent links and stops at a master that is not a data band. With C a
		/// detail of B and B a detail of A, IsDetailOf(C, A) is true and IsDetailOf(A, C) is false.
		/// </summary>
		internal static bool IsDetailOf(StiDataBand band, StiDataBand master)
		{
			var rows = band.MasterComponent;
			while (rows != null)
			{
				if (rows == master)
					return true;

				rows = (rows as StiDataBand)?.MasterComponent;
			}

			return false;
		}
		#endregion
	}
}
