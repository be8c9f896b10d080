#region Using
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Engine.Aggregates;
#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// The list of the functions that the engine's parser calls by name, as the dictionary, the expression editors
    /// and the code editor's hints read it. It is built from the parser's own table of functions
    /// (<see cref="StiParser.StiFunctionType"/>): the conditional IIF and every total the parser decodes.
    /// </summary>
    public static class StiFunctions
    {
        #region Fields
        private static readonly List<StiFunction> functions = new List<StiFunction>();

        private static readonly Dictionary<string, string> totalDescriptions = new Dictionary<string, string>
        {
            {"Count", "The number of rows"},
            {"CountDistinct", "The number of distinct values"},
            {"Avg", "The average of the values"},
            {"AvgD", "The average of the values"},
            {"AvgDate", "The average of the dates"},
            {"AvgI", "The average of the values"},
            {"AvgTime", "The average of the time spans"},
            {"AvgWeighted", "The average of the values weighted by the weights"},
            {"Max", "The largest value"},
            {"MaxD", "The largest value"},
            {"MaxDate", "The latest date"},
            {"MaxI", "The largest value"},
            {"MaxStr", "The last string in alphabetical order"},
            {"MaxTime", "The longest time span"},
            {"Median", "The median of the values"},
            {"MedianD", "The median of the values"},
            {"MedianI", "The median of the values"},
            {"Min", "The smallest value"},
            {"MinD", "The smallest value"},
            {"MinDate", "The earliest date"},
            {"MinI", "The smallest value"},
            {"MinStr", "The first string in alphabetical order"},
            {"MinTime", "The shortest time span"},
            {"Mode", "The most frequent value"},
            {"ModeD", "The most frequent value"},
            {"ModeI", "The most frequent value"},
            {"Sum", "The sum of the values"},
            {"SumD", "The sum of the values"},
            {"SumDistinct", "The sum of the distinct values"},
            {"SumI", "The sum of the values"},
            {"SumTime", "The sum of the time spans"},
            {"StDev", "The standard deviation of a sample of the values"},
            {"StDevP", "The standard deviation of the population of the values"},
            {"First", "The value of the first row"},
            {"Last", "The value of the last row"}
        };
        #endregion

        #region Methods
        /// <summary>
        /// Gets the functions by category: each key is the name of a category, each value a List of StiFunction.
        /// </summary>
        public static Hashtable GetFunctionsGrouppedInCategories()
        {
            var categories = new Hashtable();
            foreach (var function in functions)
            {
                var list = categories[function.Category] as List<StiFunction>;
                if (list == null)
                    categories[function.Category] = list = new List<StiFunction>();

                list.Add(function);
            }
            return categories;
        }

        /// <summary>
        /// Gets the functions of a group (the overloads and variants listed under one node) or, with searchByFunctionName,
        /// the overloads of one function name.
        /// </summary>
        public static StiFunction[] GetFunctions(StiReport report, string name, bool searchByFunctionName)
        {
            return functions
                .Where(f => (searchByFunctionName ? f.FunctionName : f.GroupFunctionName) == name)
                .ToArray();
        }

        private static void AddFunction(string category, string groupFunctionName, string functionName, string description,
            Type returnType, string returnDescription, Type[] argumentTypes, string[] argumentNames, string[] argumentDescriptions)
        {
            functions.Add(new StiFunction(category, groupFunctionName, functionName, description, returnType, returnDescription,
                argumentTypes, argumentNames, argumentDescriptions));
        }

        /// <summary>
        /// A total takes, in the parser's order, the band it runs over (optional: else the band around the text),
        /// the value of each row (unless it counts rows), the weight (weighted averages) and the condition
        /// (conditional totals).
        /// </summary>
        private static void AddTotal(StiAggregateFunctionInfo info)
        {
            var resultType = StiAggregateFunctionFactory.CreateService(info, false).GetResultType();

            var description = totalDescriptions[info.BaseName];
            if (info.IsPage) description += " of the rows on the page";
            if (info.IsCondition) description += " of the rows that meet the condition";
            if (info.IsRunning) description += ", running from the first row to the current one";
            if (info.IsColumn) description += " (a total of a column)";
            description += ".";

            var types = new List<Type>();
            var names = new List<string>();
            var descriptions = new List<string>();
            if (info.RequiresArgument)
            {
                types.Add(typeof(object));
                names.Add("value");
                descriptions.Add("The expression calculated for each row");
            }
            if (info.IsTwoArguments)
            {
                types.Add(typeof(object));
                names.Add("weight");
                descriptions.Add("The weight of the value of each row");
            }
            if (info.IsCondition)
            {
                types.Add(typeof(bool));
                names.Add("condition");
                descriptions.Add("The condition a row meets to be counted");
            }

            var name = info.FunctionType.ToString();
            AddFunction("Totals", info.BaseName, name, description, resultType, null,
                types.ToArray(), names.ToArray(), descriptions.ToArray());

            AddFunction("Totals", info.BaseName, name, description, resultType, null,
                new[] { typeof(StiComponent) }.Concat(types).ToArray(),
                new[] { "band" }.Concat(names).ToArray(),
                new[] { "The data band or group header whose rows the total runs over" }.Concat(descriptions).ToArray());
        }
        #endregion

        static StiFunctions()
        {
            AddFunction("Programming", "IIF", "IIF", "Returns the second argument when the condition is true, else the third.",
                typeof(object), "The value chosen by the condition",
                new[] { typeof(bool), typeof(object), typeof(object) },
                new[] { "condition", "trueValue", "falseValue" },
                new[] { "The condition", "The value when the condition is true", "The value when the condition is false" });

            foreach (StiParser.StiFunctionType type in Enum.GetValues(typeof(StiParser.StiFunctionType)))
            {
                var info = StiAggregateFunctionFactory.GetInfo(type);
                if (info != null)
                    AddTotal(info);
            }
        }
    }
}
