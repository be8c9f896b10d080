/*
 * Maps parser function types to aggregate metadata and service instances. GetInfo accepts only
 * types in the COUNT..FIRST enum range. It decodes each type's name once into a
 * StiAggregateFunctionInfo and caches it under a lock. CreateService then builds a fresh service
 * from that info's ServiceType. Decoding splits the enum name into a leading lowercase prefix,
 * which sets the running, condition, page and column flags, and a base name that selects the
 * service class.
 */
using System;
using System.Collections.Generic;

namespace Stimulsoft.Report.Engine.Aggregates
{
	public static class StiAggregateFunctionFactory
	{
		#region Fields
		private static readonly object lockInfos = new object();
		private static readonly Dictionary<StiParser.StiFunctionType, StiAggregateFunctionInfo> infos = new();
		#endregion

		#region Methods
		/// <summary>
		/// Relies on enum order: every value declared between COUNT and FIRST is treated as an
		/// aggregate, so aggregate members have to stay inside that range.
		/// </summary>
		public static bool IsAggregateFunction(StiParser.StiFunctionType type)
		{
			return type >= StiParser.StiFunctionType.COUNT && type <= StiParser.StiFunctionType.FIRST;
		}

		public static StiAggregateFunctionInfo GetInfo(StiParser.StiFunctionType type)
		{
			if (!IsAggregateFunction(type))
				return null;

			// The dictionary is not thread-safe, so the lookup and the insert share one lock. A
			// null result from Decode is cached too, so an undecodable type is decoded once and
			// then keeps returning null.
			lock (lockInfos)
			{
				if (!infos.TryGetValue(type, out StiAggregateFunctionInfo info))
				{
					info = Decode(type);
					infos[type] = info;
				}

				return info;
			}
		}

		/// <summary>
		/// Returns a new instance on every call, so each aggregate item accumulates into its own
		/// service. ServiceType needs a parameterless constructor for Activator.CreateInstance.
		/// </summary>
		public static Dictionary.StiAggregateFunctionService CreateService(StiAggregateFunctionInfo info, bool runningTotal)
		{
			var function = (Dictionary.StiAggregateFunctionService)Activator.CreateInstance(info.ServiceType);
			function.RunningTotal = runningTotal;
			return function;
		}
		#endregion

		#region Methods.Decoding
		/// <summary>
		/// Accepted lowercase prefixes combine r, i, c and p in this fixed order. Decode returns
		/// null for a name with any other prefix.
		/// </summary>
		private static readonly HashSet<string> prefixes = new()
		{
			"", "r", "i", "ri", "c", "cr", "ci", "cri", "p", "pr", "pi", "pri"
		};

		/// <summary>
		/// Base names that may follow the prefix, each tied to its service class. Decode returns
		/// null for a base name not listed here.
		/// </summary>
		private static readonly Dictionary<string, Type> serviceTypes = new()
		{
			{"Count", typeof(Dictionary.StiCountFunctionService)},
			{"CountDistinct", typeof(Dictionary.StiCountDistinctFunctionService)},
			{"Avg", typeof(Dictionary.StiAvgDecimalFunctionService)},
			{"AvgD", typeof(Dictionary.StiAvgDoubleFunctionService)},
			{"AvgDate", typeof(Dictionary.StiAvgDateFunctionService)},
			{"AvgI", typeof(Dictionary.StiAvgIntFunctionService)},
			{"AvgTime", typeof(Dictionary.StiAvgTimeFunctionService)},
			{"AvgWeighted", typeof(Dictionary.StiAvgWeightedDecimalFunctionService)},
			{"Max", typeof(Dictionary.StiMaxDecimalFunctionService)},
			{"MaxD", typeof(Dictionary.StiMaxDoubleFunctionService)},
			{"MaxDate", typeof(Dictionary.StiMaxDateFunctionService)},
			{"MaxI", typeof(Dictionary.StiMaxIntFunctionService)},
			{"MaxStr", typeof(Dictionary.StiMaxStrFunctionService)},
			{"MaxTime", typeof(Dictionary.StiMaxTimeFunctionService)},
			{"Median", typeof(Dictionary.StiMedianDecimalFunctionService)},
			{"MedianD", typeof(Dictionary.StiMedianDoubleFunctionService)},
			{"MedianI", typeof(Dictionary.StiMedianIntFunctionService)},
			{"Min", typeof(Dictionary.StiMinDecimalFunctionService)},
			{"MinD", typeof(Dictionary.StiMinDoubleFunctionService)},
			{"MinDate", typeof(Dictionary.StiMinDateFunctionService)},
			{"MinI", typeof(Dictionary.StiMinIntFunctionService)},
			{"MinStr", typeof(Dictionary.StiMinStrFunctionService)},
			{"MinTime", typeof(Dictionary.StiMinTimeFunctionService)},
			{"Mode", typeof(Dictionary.StiModeDecimalFunctionService)},
			{"ModeD", typeof(Dictionary.StiModeDoubleFunctionService)},
			{"ModeI", typeof(Dictionary.StiModeIntFunctionService)},
			{"Sum", typeof(Dictionary.StiSumDecimalFunctionService)},
			{"SumD", typeof(Dictionary.StiSumDoubleFunctionService)},
			{"SumDistinct", typeof(Dictionary.StiSumDistinctDecimalFunctionService)},
			{"SumI", typeof(Dictionary.StiSumIntFunctionService)},
			{"SumTime", typeof(Dictionary.StiSumTimeFunctionService)},
			{"StDev", typeof(Dictionary.StiStDevFunctionService)},
			{"StDevP", typeof(Dictionary.StiStDevPFunctionService)},
			{"First", typeof(Dictionary.StiFirstFunctionService)},
			{"Last", typeof(Dictionary.StiLastFunctionService)}
		};

		private static StiAggregateFunctionInfo Decode(StiParser.StiFunctionType type)
		{
			var name = type.ToString();

			// Counts the leading lowercase letters. For a name such as crSum, i stops at 2, giving
			// prefix cr and base name Sum, which decodes with IsColumn and IsRunning set and the
			// decimal Sum service.
			int i = 0;
			while (i < name.Length && char.IsLower(name[i]))
				i++;

			var prefix = name.Substring(0, i);
			var baseName = name.Substring(i);
			if (!prefixes.Contains(prefix) || !serviceTypes.TryGetValue(baseName, out var serviceType))
				return null;

			// This instance is created only to read RecureParam and to test whether the service is
			// a two-argument one.
			var function = (Dictionary.StiAggregateFunctionService)Activator.CreateInstance(serviceType);

			// IsPage and IsColumn test only the first prefix letter, while r and i may appear
			// anywhere in the prefix.
			return new StiAggregateFunctionInfo
			{
				FunctionType = type,
				BaseName = baseName,
				ServiceType = serviceType,
				IsRunning = prefix.Contains("r"),
				IsCondition = prefix.Contains("i"),
				IsPage = prefix.StartsWith("p", StringComparison.Ordinal),
				IsColumn = prefix.StartsWith("c", StringComparison.Ordinal),
				RequiresArgument = function.RecureParam,
				IsTwoArguments = function is Dictionary.StiTwoArgumentAggregateFunctionService
			};
		}
		#endregion
	}

	/// <summary>
	/// Decoded description of one function type. GetInfo returns the same cached object for every
	/// caller that asks for that type.
	/// </summary>
	public class StiAggregateFunctionInfo
	{
		public StiParser.StiFunctionType FunctionType { get; set; }
		public string BaseName { get; set; }
		public Type ServiceType { get; set; }
		public bool IsRunning { get; set; }
		public bool IsCondition { get; set; }
		public bool IsPage { get; set; }
		public bool IsColumn { get; set; }
		public bool RequiresArgument { get; set; }
		public bool IsTwoArguments { get; set; }

		public override string ToString()
		{
			return FunctionType.ToString();
		}
	}
}
