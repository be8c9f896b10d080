/*
 * Holds one registered aggregate call and feeds it row by row. Reset starts a new total and
 * StartRows forgets the last row seen. AccumulateCurrentRow adds the data band's current row once,
 * and GetValue returns the converted result, first pulling the current row when the item reads its
 * own band during rendering. Argument and condition expressions are stored as parser command lists
 * and run by Parser at each accumulation.
 */
using Stimulsoft.Report.Components;
using System;
using System.Collections.Generic;

namespace Stimulsoft.Report.Engine.Aggregates
{
	public class StiAggregateItem
	{
		#region Fields
		/// <summary>
		/// lastPosition holds the band position last accumulated, so a row reached twice is counted
		/// once.
		/// </summary>
		private const int NoPosition = -1;
		private int lastPosition = NoPosition;
		#endregion

		#region Properties
		public StiAggregateFunctionInfo Info { get; set; }
		public Dictionary.StiAggregateFunctionService Function { get; set; }

		public StiComponent Owner { get; set; }
		public string PropertyName { get; set; }
		public StiComponent Aggregate { get; set; }
		public StiComponent AssignBy { get; set; }
		public StiDataBand DataBand { get; set; }
		public StiAggregateScope Scope { get; set; }

		public StiParser.StiAsmCommand Command { get; set; }
		public List<StiParser.StiAsmCommand> ArgumentAsm { get; set; }
		public List<StiParser.StiAsmCommand> Argument2Asm { get; set; }
		public List<StiParser.StiAsmCommand> ConditionAsm { get; set; }
		public StiParser Parser { get; set; }

		public bool IsRunning { get; set; }
		public bool IsGroupRunning { get; set; }
		public bool PullsCurrentRow { get; set; }
		public bool IsDelayed { get; set; }
		public bool IsBandRendering { get; set; }
		public StiAggregatesRegistry Registry { get; set; }
		#endregion

		#region Methods
		public void Reset()
		{
			if (IsGroupRunning)
				Function.IsFirstInit = true;

			Function.Init();
			lastPosition = NoPosition;
		}

		public void StartRows()
		{
			lastPosition = NoPosition;
		}

		/// <summary>
		/// With two calls on row 5, only the first adds row 5. Reset or StartRows clears this
		/// guard.
		/// </summary>
		public void AccumulateCurrentRow()
		{
			var position = DataBand.Position;
			if (position == lastPosition)
				return;

			lastPosition = position;
			Accumulate();
		}

		public object GetValue()
		{
			// A null Registry counts as not assigning, so the current row is pulled whenever the
			// band is rendering.
			if (PullsCurrentRow && IsBandRendering && Registry?.IsAssigning != true)
				AccumulateCurrentRow();

			return StiReport.ChangeType(Function.GetValue(), Function.GetResultType(), true);
		}

		public override string ToString()
		{
			return $"{Owner?.Name}.{PropertyName}: {Info} by {Aggregate?.Name}";
		}
		#endregion

		#region Methods.Private
		private void Accumulate()
		{
			// A condition that converts to false skips the row, and without ArgumentAsm the
			// service receives null. Exceptions are written to the report's rendering messages
			// instead of propagating.
			try
			{
				if (ConditionAsm != null && !Convert.ToBoolean(Parser.ExecuteAsm(ConditionAsm)))
					return;

				var argument = ArgumentAsm != null ? Parser.ExecuteAsm(ArgumentAsm) : null;

				if (Argument2Asm != null && Function is Dictionary.StiTwoArgumentAggregateFunctionService two)
					two.CalcItem(argument, Parser.ExecuteAsm(Argument2Asm));
				else
					Function.CalcItem(argument);
			}
			catch (Exception e)
			{
				Owner?.Report?.WriteToReportRenderingMessages($"{Owner.Name} {Info.FunctionType} {e.Message}");
			}
		}
		#endregion
	}
}
