/*
 * Turns an aggregate function name into a display label by matching its Funcs.ToLowerCase form.
 */
namespace Stimulsoft.Data.Functions
{
    public static class StiFuncLoc
    {
        public static string Localize(string func)
        {
            switch (Funcs.ToLowerCase(func))
            {
                case "count": return "Count";
                case "distinctcount": return "Count (Distinct)";
                case "avg": return "Average";
                case "max": return "Max";
                case "median": return "Median";
                case "min": return "Min";
                case "sum": return "Sum";
            }

            // Any unmatched name is returned exactly as passed in, with its original casing.
            return func;
        }
    }
}
