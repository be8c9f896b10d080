/*
 * Builds completion and signature-help data for a fixed set of dashboard functions. During static
 * initialization, a table of rows is turned into a case-insensitive dictionary keyed by function
 * name; each row holds a name, a signature, a meaning and a parameter note. GetAllItems turns
 * every dictionary entry into a completion item whose description joins the three texts.
 * GetSignature looks up one name and parses its signature into a return type and a parameter list,
 * pairing each parameter with its line of the note. Both paths parse the signature string, so
 * every signature must be a return type, a space, the name and a parenthesized comma-separated
 * list.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Report.Design.Intellisense
{
    /// <summary>
    /// Holds no instance state: the static catalog is built once when the type is initialized and
    /// is only read after that, by GetAllItems and GetSignature.
    /// </summary>
    internal static class StiDashboardFunctions
    {
        #region Methods

        /// <summary>
        /// Turns each four-string row of data into a FunctionInfo, in the column order name,
        /// signature, meaning, parameter note. It runs from the catalog field initializer, so it
        /// depends on data already being assigned when that initializer runs.
        /// </summary>
        private static Dictionary<string, FunctionInfo> BuildCatalog()
        {
            // Ignoring case here makes GetSignature("abs") and GetSignature("ABS") both find the
            // Abs entry. It also means two rows whose names differ only in case share one key.
            var catalog = new Dictionary<string, FunctionInfo>(StringComparer.OrdinalIgnoreCase);
            // The indexer assignment, unlike Add, does not throw on a repeated name; a later row
            // with the same key replaces the earlier entry.
            foreach (var row in data)
                catalog[row[0]] = new FunctionInfo(row[0], row[1], row[2], row[3]);

            return catalog;
        }

        /// <summary>
        /// Returns a new list on each call, so callers may change it without touching the catalog.
        /// Items follow the dictionary's enumeration order, which this method does not sort.
        /// </summary>
        public static List<StiCompletionItem> GetAllItems()
        {
            var items = new List<StiCompletionItem>();

            // The icon is requested once per call and the same image reference is handed to every
            // item built in this loop.
            var functionImage = StiCompletionIcons.Function();
            foreach (var info in catalog.Values)
                items.Add(BuildItem(info, functionImage));

            return items;
        }

        /// <summary>
        /// Returns null for a null or empty name and for a name not in the catalog, so callers must
        /// check the result. Lookup ignores case, but the returned item carries the catalog's own
        /// spelling of the name.
        /// </summary>
        public static StiSignatureItem GetSignature(string name)
        {
            // The empty check comes first, so a null name never reaches TryGetValue, which throws
            // on a null key.
            if (string.IsNullOrEmpty(name) || !catalog.TryGetValue(name, out var info))
                return null;

            var parameters = new List<StiSignatureParameter>();
            // For "DateTime AddMonths (date, months)" this yields "date, months". For "int Count
            // ()" it yields an empty string, and a signature without a valid pair of parentheses
            // yields null.
            var inner = ExtractParens(info.Signature);
            // Both the null and the empty result skip the loop, so Count, Now and other
            // argument-free functions get an empty parameter list, not a list with one blank
            // entry.
            if (!string.IsNullOrWhiteSpace(inner))
            {
                // A plain split on commas assumes parameter names never contain commas; the
                // signatures in data hold only bare names.
                foreach (var part in inner.Split(','))
                {
                    // Trimming removes the space after each comma: " months" becomes "months",
                    // which is the key DescribeParameter compares against.
                    var paramName = part.Trim();
                    // An empty piece, such as the middle of "a,,b", is dropped rather than shown
                    // as an unnamed parameter.
                    if (paramName.Length == 0)
                        continue;

                    // Each parameter's description comes from the parameter note. For AddMonths
                    // and "months" it is "Number of months to add. This can be positive or
                    // negative.", and it is null when the note has no matching line.
                    parameters.Add(new StiSignatureParameter(paramName, null, DescribeParameter(info.Parameters, paramName)));
                }
            }

            // ExtractReturnType gives null when the signature has no space after its first word;
            // the coalesce turns that into an empty string here, while BuildItem passes the null
            // on as is.
            return new StiSignatureItem(info.Name, ExtractReturnType(info.Signature) ?? string.Empty, parameters, info.Meaning);
        }

        /// <summary>
        /// Builds one completion item from a catalog entry, passing the name in both of the first
        /// two arguments. The description holds up to three blocks: the signature, then the meaning
        /// and the parameter note, each on a new line only when non-empty.
        /// </summary>
        private static StiCompletionItem BuildItem(FunctionInfo info, Image image)
        {
            // For Abs this gives the signature, a line break, the meaning, a line break and "value
            // - A number."; for Count the empty note adds nothing after the meaning.
            var description = new System.Text.StringBuilder();
            description.Append(info.Signature);
            if (!string.IsNullOrEmpty(info.Meaning))
                description.Append(Environment.NewLine).Append(info.Meaning);
            // The note is appended as stored, so its own '\n' separators between parameter lines
            // appear in the description unchanged.
            if (!string.IsNullOrEmpty(info.Parameters))
                description.Append(Environment.NewLine).Append(info.Parameters);

            // The return type is parsed from the signature the same way GetSignature does, so the
            // two results agree; here it may be null.
            return new StiCompletionItem(
                info.Name,
                info.Name,
                StiCompletionItemKind.Function,
                description.ToString(),
                ExtractReturnType(info.Signature),
                image,
                false,
                StiCompletionCategory.DashboardFunction);
        }

        /// <summary>
        /// Takes the first word of the signature as its return type: "decimal Abs (value)" gives
        /// "decimal" and "DateTimeGroup MonthYear (value)" gives "DateTimeGroup".
        /// </summary>
        private static string ExtractReturnType(string signature)
        {
            if (string.IsNullOrEmpty(signature))
                return null;

            // Leading spaces are removed first, so a signature starting with a space still yields
            // its first word rather than failing the test below.
            var trimmed = signature.TrimStart();
            var space = trimmed.IndexOf(' ');
            // After TrimStart the first character is not a space, so space > 0 only rules out the
            // no-space case. A one-word signature has no space, IndexOf returns -1, and the result
            // is null.
            return space > 0 ? trimmed.Substring(0, space) : null;
        }

        /// <summary>
        /// Returns the text between the first '(' and the last ')', or null when either is missing
        /// or they are out of order.
        /// </summary>
        private static string ExtractParens(string signature)
        {
            if (string.IsNullOrEmpty(signature))
                return null;

            // Taking the first opening and the last closing parenthesis keeps any nested
            // parentheses inside the returned text rather than cutting it short.
            var open = signature.IndexOf('(');
            var close = signature.LastIndexOf(')');
            // close <= open rejects a missing ')' (close is -1) and a ')' that comes before the
            // '('. An empty pair, as in "int Count ()", passes because close is open + 1.
            if (open < 0 || close <= open)
                return null;

            // For "int Count ()" open is 10 and close is 11, so the length is 11 - 10 - 1 = 0 and
            // the result is an empty string.
            return signature.Substring(open + 1, close - open - 1);
        }

        /// <summary>
        /// Finds the description of one parameter in a note written as lines of "name - text",
        /// separated by '\n'. The name is matched ignoring case; a one-line note is used even when
        /// its name does not match.
        /// </summary>
        private static string DescribeParameter(string parametersNote, string paramName)
        {
            // Functions whose note is empty, such as Count, Now and CountDistinct, return null
            // here for every parameter.
            if (string.IsNullOrEmpty(parametersNote))
                return null;

            // Splitting on '\n' alone leaves any '\r' at the end of a line; the Trim calls below
            // remove it from both the key and the description.
            var lines = parametersNote.Split('\n');
            foreach (var line in lines)
            {
                // The separator is a hyphen with a space on each side, so a hyphen inside a word
                // or number is not taken as the split point.
                var dash = line.IndexOf(" - ", StringComparison.Ordinal);
                // A line with no separator, or one starting with it (index 0, leaving an empty
                // key), is skipped.
                if (dash <= 0)
                    continue;

                // For "months - Number of months to add. ..." the separator is at 6, so the key is
                // "months" and the description starts at 6 + 3 = 9.
                var key = line.Substring(0, dash).Trim();
                // The first matching line wins; later lines with the same key are never reached.
                if (key.Equals(paramName, StringComparison.OrdinalIgnoreCase))
                    return line.Substring(dash + 3).Trim();
            }

            // When the note is one line and its key did not match, that line's description is used
            // anyway. So a name that differs from the note's single key, or a line with no key at
            // all, still gets text.
            if (lines.Length == 1)
            {
                var dash = parametersNote.IndexOf(" - ", StringComparison.Ordinal);
                // With no separator the whole note is returned trimmed. Unlike the loop, dash >= 0
                // also accepts a separator at the very start and returns the text after it.
                return dash >= 0 ? parametersNote.Substring(dash + 3).Trim() : parametersNote.Trim();
            }

            // A note of two or more lines with no matching key gives no description, and the
            // parameter is shown without one.
            return null;
        }

        #endregion

        #region Fields

        /// <summary>
        /// Each row is name, signature, meaning, parameter note, read by index in BuildCatalog. It
        /// must be declared above catalog, because static field initializers run in textual order
        /// and BuildCatalog would otherwise find data still null.
        /// </summary>
        private static readonly string[][] data = new[]
        {
            new[] { "Abs", "decimal Abs (value)", "Returns the absolute value of a number.", "value - A number." },
            new[] { "Acos", "double Acos (value)", "Returns an angle which cosine is the specified number.", "value - A number representing a cosine." },
            new[] { "AddMonths", "DateTime AddMonths (date, months)", "Returns a new DateTime that adds the specified number of months to the value of this instance.", "date - The DateTime to add months to.\nmonths - Number of months to add. This can be positive or negative." },
            new[] { "AddYears", "DateTime AddYears (date, years)", "Returns a new date that adds the specified number of years to the given date.", "date - The date to add years to.\nyears - Number of years to add. This can be positive or negative." },
            new[] { "All", "object All (value)", "Shows every value of the current data field as a list, leaving them unaggregated. This is what a sparkline is built from.", "value - The current data field." },
            new[] { "Array", "object Array (values)", "Builds an array out of the specified values.", "values - The values to put into the array." },
            new[] { "Asin", "double Asin (value)", "Returns the angle which sine is the specified number.", "value - A number representing a sine." },
            new[] { "Atan", "double Atan (value)", "Returns the angle which tangent is the specified number.", "value - A number representing a tangent." },
            new[] { "Avg", "decimal Avg (value)", "Calculates the arithmetic average for the values of the current data field.", "value - The current data field." },
            new[] { "AvgD", "double AvgD (value)", "A function returns the average of all values in the specified column or expression.", "value - The current data field." },
            new[] { "AvgDate", "DateTime AvgDate (value)", "Calculates the arithmetic average for the values of the current data field.", "value - The current data field of DateTime type." },
            new[] { "AvgI", "int AvgI (value)", "A function returns the average of all values in the specified column or expression.", "value - The current data field." },
            new[] { "AvgNulls", "decimal AvgNulls (value)", "Calculates the arithmetic average for the values of the current data field, and shows an empty value when the data field has no values at all. Avg shows zero in that case.", "value - The current data field." },
            new[] { "AvgTime", "TimeSpan AvgTime (value)", "Calculates the arithmetic average for the values of the current data field.", "value - The current data field of TimeSpan type." },
            new[] { "AvgWeighted", "decimal AvgWeighted (value, value2)", "A function returns the weighted average of all values in the specified column or expression.", "value - The current data field.\nvalue2 - The data field with the weights." },
            new[] { "Ceiling", "double Ceiling (value)", "Returns the smallest integer greater than or equal to the specified floating-point number.", "value - A floating-point number." },
            new[] { "Choose", "object Choose (index, values)", "Returns the value at the specified position in the list of values.", "index - The number of the value to choose, counted from one.\nvalues - The values to choose from." },
            new[] { "Clamp", "double Clamp (value, min, max)", "Clamps a double-precision floating-point value to a specified range.", "value - The value to clamp.\nmin - The minimum value of the range.\nmax - The maximum value of the range." },
            new[] { "Cos", "double Cos (value)", "Returns the cosine of the specified angle.", "value - An angle, measured in radians." },
            new[] { "Count", "int Count ()", "Calculates the number of values in the current data field.", "" },
            new[] { "CountDistinct", "int CountDistinct ()", "Calculates the number of unique values in the current data field.", "" },
            new[] { "CountIf", "int CountIf (value, condition)", "Calculates the number of values in the current data field that meet the condition.", "value - The current data field.\ncondition - The condition a value has to meet." },
            new[] { "DateDiff", "TimeSpan DateDiff (date1, date2)", "Returns a number of time intervals between two specified dates.", "date1 - date1 is the first DateTime value used in calculating the difference.\ndate2 - date2 is the first DateTime value used in calculating the difference." },
            new[] { "DateSerial", "DateTime DateSerial (year, months, day)", "Returns the DateTime value for the specified year, month, and day.", "year - Year (1 through 9999).\nmonths - Month (1 through 12).\nday - Day (1 through the number of days in the month)." },
            new[] { "DateTime", "DateTime DateTime (value)", "Shows the current data field as a date and time value, so that an element groups and sorts it as a date.", "value - The current data field." },
            new[] { "Day", "int Day (value)", "Shows the day from date encoding.", "value - The current data field of DateTime type." },
            new[] { "DayMonthYear", "DateTimeGroup DayMonthYear (value)", "Shows the day, the month and the year of the date, so that an element groups the data by the day within the year and sorts it chronologically.", "value - The current data field of DateTime type." },
            new[] { "DayOfWeek", "string DayOfWeek (date, localized, upperCase)", "Returns a day of the week.", "date - date is a DateTime value.\nlocalized - Whether the name is shown in the current localization.\nupperCase - Whether the name is shown in upper case." },
            new[] { "DayOfWeekIdent", "DayOfWeek DayOfWeekIdent (date)", "Shows the day of the week of the date as a day-of-week value, so that an element sorts it in the natural order of days.", "date - The current data field of DateTime type." },
            new[] { "DayOfWeekIndex", "int DayOfWeekIndex (date)", "Shows the number of the day of the week of the date, counted from zero for Sunday.", "date - The current data field of DateTime type." },
            new[] { "DayOfYear", "int DayOfYear (date)", "Returns a day of the year.", "date - date is a DateTime value." },
            new[] { "DaysInMonth", "int DaysInMonth (date, month)", "Returns the number of days in the month. Either a date, or a year and a month, may be passed.", "date - A date, or the year of the month.\nmonth - Month (1 through 12). It is not needed when a date is passed." },
            new[] { "DaysInYear", "int DaysInYear (value)", "Returns the number of days in the year.", "value - A date, or the year." },
            new[] { "Distinct", "object Distinct (value)", "Shows the unique values of the current data field as a list, leaving them unaggregated.", "value - The current data field." },
            new[] { "DistinctCountIf", "int DistinctCountIf (value, condition)", "Calculates the number of unique values in the current data field that meet the condition.", "value - The current data field.\ncondition - The condition a value has to meet." },
            new[] { "Div", "int Div (value1, value2, zeroResult)", "Returns result of dividing a value1 and a value2. If the value2 is zero, then the result is 0.", "value1 - Divisible\nvalue2 - Divisor\nzeroResult - The result shown when the second value is zero." },
            new[] { "Exp", "double Exp (value)", "Returns e raised to the specified power.", "value - A number specifying a power." },
            new[] { "FinancialQuarter", "Quarter FinancialQuarter (date)", "Shows the financial quarter of the date.", "date - The current data field of DateTime type." },
            new[] { "FinancialQuarterIndex", "int FinancialQuarterIndex (date)", "Shows the number of the financial quarter of the date.", "date - The current data field of DateTime type." },
            new[] { "First", "object First (value)", "Shows the first value of the current data field.", "value - The current data field." },
            new[] { "FiscalMonthIdent", "FiscalMonth FiscalMonthIdent (date, startMonth)", "Shows the month of the date within a fiscal year that begins with the specified month.", "date - The current data field of DateTime type.\nstartMonth - The month the fiscal year begins with." },
            new[] { "Floor", "double Floor (value)", "Returns the largest integer less or equal to the specified floating-point number.", "value - A floating-point number." },
            new[] { "Format", "string Format (format, value)", "Shows the value formatted with the specified format string.", "format - The format string applied to the value.\nvalue - The value to format." },
            new[] { "Frac", "decimal Frac (value)", "Returns the fractional part of the specified decimal number.", "value - A decimal number." },
            new[] { "FromOADate", "DateTime FromOADate (value)", "Returns a DateTime equivalent to the specified OLE Automation Date.", "value - OLE Automation Date value." },
            new[] { "GetParam", "object GetParam (name)", "Shows the value of the dashboard parameter with the specified name.", "name - The name of the parameter." },
            new[] { "GrandCount", "int GrandCount (value)", "Calculates the number of values in the current data field over all rows of the element, not only over the current group.", "value - The current data field." },
            new[] { "GrandTotal", "decimal GrandTotal (value)", "Shows the sum of values in the current data field over all rows of the element, not only over the current group.", "value - The current data field." },
            new[] { "Hour", "int Hour (date)", "Returns an hour portion from a date and returns it as an integer value.", "date - date is a DateTime value." },
            new[] { "IIF", "object IIF (condition, truePart, falsePart)", "Returns one of two parts, depending on the evaluation of the expression.", "condition - A Boolean expression.\ntruePart - A value is returned if an expression is True.\nfalsePart - A value is returned if an expression is False." },
            new[] { "Image", "object Image (value, width, height)", "Shows the value as an image, taken either from a link or from image data.", "value - The data field with a link or with image data.\nwidth - The width of the image, in pixels.\nheight - The height of the image, in pixels." },
            new[] { "IndexOf", "int IndexOf (str, value)", "Shows the position of the first occurrence of the value in the string, or -1 when the string does not contain it.", "str - Text string.\nvalue - The text to look for." },
            new[] { "Insert", "string Insert (str, startIndex, value)", "Inserts a specified instance of a string to the specified index position in the specified string.", "str - A string to be processed.\nstartIndex - The index position of the insertion.\nvalue - The String to insert." },
            new[] { "Last", "object Last (value)", "Shows the last value of the current data field.", "value - The current data field." },
            new[] { "Left", "string Left (str, length)", "Returns a string containing a specified number of characters from the left side of a string.", "str - Text string.\nlength - The number of characters in the substring." },
            new[] { "Length", "int Length (str)", "Returns the number of characters of the specified string.", "str - The Text string." },
            new[] { "List", "object List (values)", "Builds a list out of the specified values.", "values - The values to put into the list." },
            new[] { "Log", "double Log (value)", "Returns the natural (base e) logarithm of a specified number.", "value - A number which logarithm is to be found." },
            new[] { "MakeDateTime", "DateTime MakeDateTime (year, months, day, hour, minute, second)", "Builds a date and time out of the specified parts.", "year - The year of the date.\nmonths - The month of the date.\nday - The day of the date.\nhour - The hour of the time.\nminute - The minute of the time.\nsecond - The second of the time." },
            new[] { "Max", "decimal Max (value)", "Shows the maximum value from the current data field.", "value - The current data field." },
            new[] { "MaxD", "double MaxD (value)", "Function returns the largest value in the specified column or expression.", "value - The current data field." },
            new[] { "MaxDate", "DateTime MaxDate (value)", "Shows the maximum value from the current data field.", "value - The current data field of DateTime type." },
            new[] { "MaxI", "int MaxI (value)", "A function returns the largest value in the specified column or expression.", "value - The current data field." },
            new[] { "MaxNulls", "decimal MaxNulls (value)", "Shows the maximum value from the current data field, and shows an empty value when the data field has no values at all. Max shows zero in that case.", "value - The current data field." },
            new[] { "MaxStr", "string MaxStr (value)", "The function adds string values and sorts them alphabetically. Then returns the bottom value from the sorted list.", "value - The current data field." },
            new[] { "MaxTime", "TimeSpan MaxTime (value)", "Shows the maximum value from the current data field.", "value - The current data field of TimeSpan type." },
            new[] { "Median", "decimal Median (value)", "Shows the average (non arithmetic) value from the current data field.", "value - The current data field." },
            new[] { "MedianD", "double MedianD (value)", "A function returns the median of the given numbers in the specified column or expression.", "value - The current data field." },
            new[] { "MedianI", "int MedianI (value)", "A function returns the median of the given numbers in the specified column or expression.", "value - The current data field." },
            new[] { "Mid", "string Mid (str, index, length)", "Retrieves a substring from the specified string. The substring starts at a specified character position and has a specified length.", "str - Text string.\nindex - The index of the start of the substring.\nlength - The number of characters in the substring." },
            new[] { "Min", "decimal Min (value)", "Shows the minimum value from the current data field.", "value - The current data field." },
            new[] { "MinD", "double MinD (value)", "A function returns the lowest value in the column or expression.", "value - The current data field." },
            new[] { "MinDate", "DateTime MinDate (value)", "Shows the minimum value from the current data field.", "value - The current data field of DateTime type." },
            new[] { "MinI", "int MinI (value)", "Function returns the lowest value in the column or expression.", "value - The current data field." },
            new[] { "MinMaxDateString", "string MinMaxDateString (value)", "Shows the range of dates in the current data field as text, from the earliest date to the latest one.", "value - The current data field of DateTime type." },
            new[] { "MinNulls", "decimal MinNulls (value)", "Shows the minimum value from the current data field, and shows an empty value when the data field has no values at all. Min shows zero in that case.", "value - The current data field." },
            new[] { "MinStr", "string MinStr (value)", "A function adds string values and sorts them alphabetically. Then returns the top value from the sorted list.", "value - The current data field." },
            new[] { "MinTime", "TimeSpan MinTime (value)", "Shows the minimum value from the current data field.", "value - The current data field of TimeSpan type." },
            new[] { "Minute", "int Minute (date)", "Returns the minutes portion from a date and returns it as an integer value.", "date - date is a DateTime value." },
            new[] { "Mode", "decimal Mode (value)", "Shows the most common value of all the values in the current data field.", "value - The current data field." },
            new[] { "ModeD", "double ModeD (value)", "A Function returns the most common value of all the values in the specified column or expression.", "value - The current data field." },
            new[] { "ModeI", "int ModeI (value)", "A function returns the most common value of all the values in the specified column or expression.", "value - The current data field." },
            new[] { "Month", "int Month (value)", "Shows the month from date encoding.", "value - The current data field of DateTime type." },
            new[] { "MonthIdent", "object MonthIdent (date)", "Returns a month identification from a date or a string and returns it as an enum value.", "date - value is a DateTime value or a string value." },
            new[] { "MonthName", "string MonthName (date, localized, upperCase)", "Returns the name of the month.", "date - date is a DateTime value.\nlocalized - Whether the name is shown in the current localization.\nupperCase - Whether the name is shown in upper case." },
            new[] { "MonthYear", "DateTimeGroup MonthYear (value)", "Shows the month and the year of the date, so that an element groups the data by the month within the year and sorts it chronologically.", "value - The current data field of DateTime type." },
            new[] { "NormalizeName", "string NormalizeName (name, mapId)", "Shows the name of a region in the form the map expects, so that the data matches the map.", "name - The name to normalize.\nmapId - The identifier of the map." },
            new[] { "Now", "DateTime Now ()", "Shows the current date and time.", "" },
            new[] { "PercentOfGrandTotal", "decimal PercentOfGrandTotal (value)", "Shows the specific gravity of a value from the sum of all values, formatted as a percentage.", "value - The current data field." },
            new[] { "Quarter", "int Quarter (value)", "Shows the quarter from the date encoding.", "value - The current data field of DateTime type." },
            new[] { "QuarterIndex", "int QuarterIndex (date)", "Shows the number of the quarter of the date.", "date - The current data field of DateTime type." },
            new[] { "QuarterName", "string QuarterName (date, localized)", "Shows the name of the quarter of the date.", "date - The current data field of DateTime type.\nlocalized - Whether the name is shown in the current localization." },
            new[] { "QuarterYear", "DateTimeGroup QuarterYear (value)", "Shows the quarter and the year of the date, so that an element groups the data by the quarter within the year and sorts it chronologically.", "value - The current data field of DateTime type." },
            new[] { "Rank", "int Rank (value)", "Shows the rank of the value among the values of the current data field.", "value - The current data field." },
            new[] { "Remove", "string Remove (str, startIndex, count)", "Deletes a specified number of characters from this instance beginning at a specified position.", "str - A string to be processed.\nstartIndex - The position to begin deleting characters.\ncount - The number of characters to delete." },
            new[] { "Replace", "string Replace (str, oldValue, newValue)", "Replaces all occurrences of a specified string in the specified instance, with another specified string.", "str - A string to be processed.\noldValue - A string to be replaced.\nnewValue - A string to replace all occurrences of oldValue." },
            new[] { "Right", "string Right (str, length)", "Returns a string containing a specified number of characters from the right side of a string.", "str - Text string.\nlength - The number of characters in the substring." },
            new[] { "Round", "decimal Round (value, decimals)", "Rounds a value to the nearest number with the specified number of decimal places.", "value - A number to be rounded.\ndecimals - The number of decimal places to round to. Without it the value is rounded to an integer." },
            new[] { "RowNumber", "int RowNumber (value)", "Shows the number of the current row of the element.", "value - The current data field." },
            new[] { "Second", "int Second (date)", "Returns a seconds portion from a date and returns it as an integer value.", "date - date is a DateTime value." },
            new[] { "Sign", "int Sign (value)", "Returns a value indicating the sign of a number.", "value - A number." },
            new[] { "Sin", "double Sin (value)", "Returns the sine of the specified angle.", "value - An angle, measured in radians." },
            new[] { "Sqrt", "double Sqrt (value)", "Returns the square root of a specified number.", "value - A number." },
            new[] { "StDev", "double StDev (value)", "A function returns the standard deviation based on a sample.", "value - The current data field." },
            new[] { "StDevP", "double StDevP (value)", "A function returns the standard deviation based on an entire population.", "value - The current data field." },
            new[] { "Substring", "string Substring (str, index, length)", "Retrieves a substring from the specified string. The substring starts at a specified character position and has a specified length.", "str - Text string.\nindex - The index of the start of the substring.\nlength - The number of characters in the substring." },
            new[] { "SubTotal", "decimal SubTotal (value, dimension)", "Shows the sum of values in the current data field within the specified dimension, not over the current group alone.", "value - The current data field.\ndimension - The dimension the sum is calculated within." },
            new[] { "Sum", "decimal Sum (value)", "Shows the result of the sum of values in the current data field.", "value - The current data field." },
            new[] { "SumD", "double SumD (value)", "A function returns the sum of all the values in the specified column or expression.", "value - The current data field." },
            new[] { "SumDIf", "double SumDIf (value, condition)", "Shows the sum of the values of the current data field that meet the condition. The result is of double type.", "value - The current data field.\ncondition - The condition a value has to meet." },
            new[] { "SumDistinct", "decimal SumDistinct (value)", "A function returns the sum of all unique values in the specified column or expression.", "value - The current data field." },
            new[] { "SumDistinctIf", "decimal SumDistinctIf (value, condition)", "Shows the sum of the unique values of the current data field that meet the condition.", "value - The current data field.\ncondition - The condition a value has to meet." },
            new[] { "SumI", "int SumI (value)", "A function returns the sum of all the values in the specified column or expression.", "value - The current data field." },
            new[] { "SumIf", "decimal SumIf (value, condition)", "Shows the sum of the values of the current data field that meet the condition.", "value - The current data field.\ncondition - The condition a value has to meet." },
            new[] { "SumIIf", "int SumIIf (value, condition)", "Shows the sum of the values of the current data field that meet the condition. The result is of integer type.", "value - The current data field.\ncondition - The condition a value has to meet." },
            new[] { "SumNulls", "decimal SumNulls (value)", "Shows the result of the sum of values in the current data field, and shows an empty value when the data field has no values at all. Sum shows zero in that case.", "value - The current data field." },
            new[] { "SumTime", "TimeSpan SumTime (value)", "Shows the result of the sum of values in the current data field.", "value - The current data field of TimeSpan type." },
            new[] { "SumTimeIf", "TimeSpan SumTimeIf (value, condition)", "Shows the sum of the values of the current data field that meet the condition. The result is of TimeSpan type.", "value - The current data field of TimeSpan type.\ncondition - The condition a value has to meet." },
            new[] { "Switch", "object Switch (condition, value)", "Evaluates the conditions from left to right and returns the value of the first condition that is True. When every condition is False, nothing is returned.", "condition - A Boolean expression.\nvalue - The value returned when the expression is True. More condition and value pairs may follow." },
            new[] { "Tan", "double Tan (value)", "Returns the tangent of the specified angle.", "value - An angle, measured in radians." },
            new[] { "Time", "DateTime Time (value)", "Shows the current data field as a time value, so that an element groups and sorts it as a time.", "value - The current data field." },
            new[] { "TimeSerial", "TimeSpan TimeSerial (hour, minute, second)", "Returns the TimeValue value for a specified number of hours, minutes, and seconds.", "hour - Number of hours.\nminute - Number of minutes.\nsecond - Number of seconds." },
            new[] { "ToLowerCase", "string ToLowerCase (str)", "Returns a string converted to lowercase.", "str - The Text string." },
            new[] { "ToOADate", "double ToOADate (value)", "Returns the equivalent OLE Automation date of specified datetime.", "value - OLE Automation Date value." },
            new[] { "ToProperCase", "string ToProperCase (str)", "Capitalizes the first letter of each word in the string and converts all other letters to lower case.", "str - The Text string." },
            new[] { "ToString", "string ToString (value)", "Converts a value to its string representation.", "value - A value containing an object." },
            new[] { "ToUpperCase", "string ToUpperCase (str)", "Returns a string converted to uppercase.", "str - The Text string." },
            new[] { "Trim", "string Trim (str)", "Removes all occurrences of white space characters from the beginning and end of the specified string.", "str - The Text string." },
            new[] { "TrimEnd", "string TrimEnd (str)", "Removes the spaces from the end of the string.", "str - Text string." },
            new[] { "TrimStart", "string TrimStart (str)", "Removes the spaces from the beginning of the string.", "str - Text string." },
            new[] { "Truncate", "decimal Truncate (value)", "Calculates an integral part of the specified decimal number.", "value - A number to truncate." },
            new[] { "WeekOfYear", "int WeekOfYear (value)", "Shows the number of the week of the year from the date encoding.", "value - The current data field of DateTime type." },
            new[] { "WeekYear", "DateTimeGroup WeekYear (value)", "Shows the week and the year of the date, so that an element groups the data by the week within the year and sorts it chronologically.", "value - The current data field of DateTime type." },
            new[] { "Year", "int Year (value)", "Shows the year from date encoding.", "value - The current data field of DateTime type." },
            new[] { "YearMonth", "string YearMonth (date)", "Shows the year and the month of the date as text, in the 2026-08 form.", "date - The current data field of DateTime type." },
        };

        /// <summary>
        /// Built once by the type initializer from data; GetSignature reads it by key and
        /// GetAllItems reads every value.
        /// </summary>
        private static readonly Dictionary<string, FunctionInfo> catalog = BuildCatalog();

        #endregion

        #region Entity

        /// <summary>
        /// Immutable holder for one row of data: its fields are readonly and are assigned only in
        /// the constructor.
        /// </summary>
        private sealed class FunctionInfo
        {
            #region Methods

            /// <summary>
            /// Stores the four texts exactly as given; parsing of the signature and the note is
            /// left to the outer class's helpers.
            /// </summary>
            public FunctionInfo(string name, string signature, string meaning, string parameters)
            {
                this.Name = name;
                this.Signature = signature;
                this.Meaning = meaning;
                this.Parameters = parameters;
            }

            #endregion

            #region Fields

            /// <summary>
            /// Key of the catalog entry and the name shown in completion and signature items.
            /// </summary>
            public readonly string Name;

            /// <summary>
            /// Expected in the form "returnType Name (param1, param2)"; ExtractReturnType reads the
            /// part before the first space and ExtractParens the part inside the parentheses.
            /// </summary>
            public readonly string Signature;

            /// <summary>
            /// Plain description appended to the completion text and passed as the signature item's
            /// last argument.
            /// </summary>
            public readonly string Meaning;

            /// <summary>
            /// Lines of "name - text" separated by '\n', or an empty string for functions without
            /// parameters. It is shown whole in completion items and searched line by line by
            /// DescribeParameter.
            /// </summary>
            public readonly string Parameters;

            #endregion
        }

        #endregion
    }
}
