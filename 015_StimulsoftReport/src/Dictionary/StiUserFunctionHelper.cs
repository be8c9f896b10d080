#region Using
using System.Linq;
#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// How the dictionary lists the report's own functions: under the category of the engine's functions of that name
    /// (<see cref="StiFunctions"/>), or under their own category.
    /// </summary>
    public static class StiUserFunctionHelper
    {
        #region Methods
        /// <summary>
        /// The name of the category under which the dictionary lists the function: the name of a category of the
        /// engine's functions ("Date Time" for dates), or the function's own category.
        /// </summary>
        public static string GetCategoryName(StiUserFunction function)
        {
            switch (function.Category)
            {
                case StiFunctionCategory.Custom:
                    return function.CustomCategory;

                case StiFunctionCategory.DateTimeFunctions:
                    return "Date Time";

                default:
                    return function.Category.ToString();
            }
        }

        /// <summary>
        /// The text of the function's node: "Name(argument: type, …): result".
        /// </summary>
        public static string GenerateFunctionNameForDictionary(StiUserFunction function)
        {
            var arguments = string.Join(", ", function.Arguments.ToList().Select(a => a.ToString()));
            return $"{function.Name}({arguments}): {function.ReturnType}";
        }

        /// <summary>
        /// Whether the function returns a number (an integer, floating or decimal type).
        /// </summary>
        public static bool IsNumericReturnType(StiUserFunctionReturnType returnType)
        {
            return returnType != null && returnType.Type >= StiUserFunctionArgumentType.Byte && returnType.Type <= StiUserFunctionArgumentType.Decimal;
        }

        /// <summary>
        /// The first line of the function's code in the script language: "public double Name(int a, string b)" or
        /// "Public Function Name(a As Integer, b As String) As Double", with "static"/"Shared" where asked.
        /// </summary>
        public static string GenerateFirstLineScript(StiReportLanguageType language, StiUserFunction function, bool isStatic)
        {
            var isVB = language == StiReportLanguageType.VB;
            var names = isVB ? VBTypeNames : CSharpTypeNames;
            var arguments = string.Join(", ", function.Arguments.ToList().Select(a => isVB
                ? $"{a.Name} As {names[(int)a.Type]}" : $"{names[(int)a.Type]} {a.Name}"));

            return isVB
                ? $"Public {(isStatic ? "Shared " : "")}Function {function.Name}({arguments}) As {names[(int)function.ReturnType.Type]}"
                : $"public {(isStatic ? "static " : "")}{names[(int)function.ReturnType.Type]} {function.Name}({arguments})";
        }
        #endregion

        /// <summary>
        /// The name of the type in the language's script (VB's for VB, C#'s otherwise), as the first line of the script
        /// writes it.
        /// </summary>
        public static string ConvertArgumentTypeToString(StiUserFunctionArgumentType type, StiReportLanguageType language)
        {
            return (language == StiReportLanguageType.VB ? VBTypeNames : CSharpTypeNames)[(int)type];
        }

        public static string ConvertArgumentTypeToString(StiUserFunctionReturnType returnType, StiReportLanguageType language)
        {
            return ConvertArgumentTypeToString(returnType.Type, language);
        }

        #region Fields.Static
        /// <summary>
        /// The type names of StiUserFunctionArgumentType in its order.
        /// </summary>
        private static readonly string[] CSharpTypeNames =
        {
            "object", "string", "char", "bool", "byte", "sbyte", "short", "ushort", "int", "uint", "long", "ulong", "float",
            "double", "decimal", "DateTime", "DateTimeOffset", "TimeSpan", "byte[]", "object[]"
        };

        private static readonly string[] VBTypeNames =
        {
            "Object", "String", "Char", "Boolean", "Byte", "SByte", "Short", "UShort", "Integer", "UInteger", "Long", "ULong",
            "Single", "Double", "Decimal", "DateTime", "DateTimeOffset", "TimeSpan", "Byte()", "Object()"
        };
        #endregion
    }
}
