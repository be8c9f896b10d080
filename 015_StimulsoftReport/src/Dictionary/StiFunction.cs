#region Using
using System;
using System.Linq;
#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Describes a function of the engine's parser as the designers list it: its category and group (the overloads
    /// of a group stand together), its name, what it does, its result and its arguments.
    /// </summary>
    public class StiFunction : IComparable
    {
        #region IComparable
        /// <summary>
        /// Orders functions by name, then by the number of their arguments.
        /// </summary>
        public int CompareTo(object obj)
        {
            var function = obj as StiFunction;
            if (function == null) return 1;

            var result = string.CompareOrdinal(FunctionName, function.FunctionName);
            if (result != 0) return result;

            return (ArgumentTypes?.Length ?? 0).CompareTo(function.ArgumentTypes?.Length ?? 0);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the category of the function ("Totals", "Programming"…), under which the dictionary lists it.
        /// </summary>
        public string Category { get; }

        /// <summary>
        /// Gets the name of the group of the function: the functions of one group stand under one node.
        /// </summary>
        public string GroupFunctionName { get; }

        /// <summary>
        /// Gets the name by which the parser calls the function.
        /// </summary>
        public string FunctionName { get; }

        public string Description { get; }

        public Type ReturnType { get; }

        public string ReturnDescription { get; }

        public Type[] ArgumentTypes { get; }

        public string[] ArgumentNames { get; }

        public string[] ArgumentDescriptions { get; }
        #endregion

        #region Methods
        /// <summary>
        /// The short form the dictionary's tree shows: "Name(type, type) : result"; an array argument shows its name.
        /// </summary>
        public string GetFunctionString(StiReportLanguageType language)
        {
            return GetFunctionString(language, true);
        }

        public string GetFunctionString(StiReportLanguageType language, bool showFunctionName)
        {
            var args = ArgumentTypes == null
                ? string.Empty
                : string.Join(", ", ArgumentTypes.Select((type, index) => type.IsArray ? ArgumentNames[index] : ConvertTypeToString(type, language)));

            var text = $"{(showFunctionName ? FunctionName : string.Empty)}({args})";
            if (ReturnType != null && ReturnType != typeof(void))
                text += " : " + ConvertTypeToString(ReturnType, language);

            return text;
        }

        /// <summary>
        /// The full signature in the report's language: "result Name(type name, …)" in C# and JavaScript,
        /// "Name(name As type, …) As result" in VB.
        /// </summary>
        public string GetLongFunctionString(StiReportLanguageType language)
        {
            var count = ArgumentTypes?.Length ?? 0;
            var isVb = language != StiReportLanguageType.CSharp && language != StiReportLanguageType.JS;

            var args = string.Join(", ", Enumerable.Range(0, count).Select(index =>
            {
                var type = ConvertTypeToString(ArgumentTypes[index], language);
                return isVb ? $"{ArgumentNames[index]} As {type}" : $"{type} {ArgumentNames[index]}";
            }));

            if (!isVb)
                return $"{ConvertTypeToString(ReturnType, language)} {FunctionName}({args})";

            var text = $"{FunctionName}({args})";
            if (ReturnType != null && ReturnType != typeof(void))
                text += " As " + ConvertTypeToString(ReturnType, language);

            return text;
        }

        /// <summary>
        /// The name of a type as the report's language writes it.
        /// </summary>
        public string ConvertTypeToString(Type type, StiReportLanguageType language)
        {
            if (type == null) return string.Empty;

            var isVb = language != StiReportLanguageType.CSharp && language != StiReportLanguageType.JS;
            if (type.IsArray)
            {
                var element = ConvertTypeToString(type.GetElementType(), language);
                return isVb ? element + "()" : element + "[]";
            }

            if (type == typeof(void)) return isVb ? string.Empty : "void";
            if (type == typeof(object)) return isVb ? "Object" : "object";
            if (type == typeof(string)) return isVb ? "String" : "string";
            if (type == typeof(bool)) return isVb ? "Boolean" : "bool";
            if (type == typeof(int)) return isVb ? "Integer" : "int";
            if (type == typeof(long)) return isVb ? "Long" : "long";
            if (type == typeof(decimal)) return isVb ? "Decimal" : "decimal";
            if (type == typeof(double)) return isVb ? "Double" : "double";
            if (type == typeof(DateTime)) return isVb ? "Date" : "DateTime";

            return type.Name;
        }

        public override string ToString()
        {
            return FunctionName;
        }
        #endregion

        #region Constructors
        public StiFunction(string category, string groupFunctionName, string functionName, string description,
            Type returnType, string returnDescription, Type[] argumentTypes, string[] argumentNames, string[] argumentDescriptions)
        {
            this.Category = category;
            this.GroupFunctionName = groupFunctionName;
            this.FunctionName = functionName;
            this.Description = description;
            this.ReturnType = returnType;
            this.ReturnDescription = returnDescription;
            this.ArgumentTypes = argumentTypes;
            this.ArgumentNames = argumentNames;
            this.ArgumentDescriptions = argumentDescriptions;
        }
        #endregion
    }
}
