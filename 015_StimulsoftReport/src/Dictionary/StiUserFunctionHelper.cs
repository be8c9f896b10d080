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
        #endregion
    }
}
