using System.Collections;
using System.Linq;

namespace Stimulsoft.Report.Dictionary.Helpers
{
    /// <summary>
    /// Compares the value binding of an item of a variable's list with the value chosen for the
    /// variable that it is bound to (one value or a list of values).
    /// </summary>
    public static class StiVariableBindingHelper
    {
        /// <summary>
        /// Returns the chosen value as an array: the items of a list, else the value alone.
        /// </summary>
        public static object[] GetArray(object value)
        {
            if (value == null) return new object[0];
            if (value is string) return new[] { value };
            if (value is IEnumerable list) return list.Cast<object>().ToArray();

            return new[] { value };
        }

        /// <summary>
        /// Returns whether the binding equals one of the chosen values (compared as texts).
        /// </summary>
        public static bool IsEqualBinding(this object binding, object[] values)
        {
            var text = binding?.ToString();
            return values.Any(value => value?.ToString() == text);
        }
    }
}
