/*
 * Evaluates a table element's conditional-formatting rules against one row and returns the style
 * for a given destination column. Each public Process method and getIconCondition walks
 * TableConditions in order and keeps the rules whose destination list holds the column. For each
 * row cell whose key is in a rule's data-field list, it calls GetConditionResult, and the first
 * rule and cell that pass decide the result; otherwise the caller's default comes back.
 * GetConditionResult coerces the cell by the rule's DataType, gets the target from
 * GetConditionValue, and compares the two. rowValues and columnKeys are read as parallel arrays
 * indexed alike.
 */
using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Styles;
using System;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace Stimulsoft.Dashboard.Components.Table
{
    public static class StiTableElementConditionHelper
    {
        #region Methods
        /// <summary>
        /// Returns false for a null cell, a null target, a value that is not IComparable, an
        /// operator not handled below, or any exception during comparison; otherwise it returns the
        /// outcome of the chosen operator.
        /// </summary>
        private static bool GetConditionResult(object value, IStiTableElementCondition condition, StiTableElement element)
        {
            bool result = false;

            if (value != null)
            {
                // Coerces the cell to the rule's type so it compares with the parsed target.
                // Failures are swallowed and the raw value is kept: under a culture using '.' as
                // separator, the cell text "12.5" becomes the double 12.5, while "abc" stays a
                // string.
                try
                {
                    if (condition.DataType == StiFilterDataType.Numeric)
                    {
                        double numeric = 0;
                        if (double.TryParse(value.ToString(), out numeric))
                            value = numeric;
                    }

                    else if (condition.DataType == StiFilterDataType.DateTime)
                    {
                        // If text parsing fails, the value is read as an OLE Automation date
                        // number. The cast works only for a boxed double; any other type throws
                        // into the empty catch and leaves the value unchanged.
                        if (DateTime.TryParse(value.ToString(), out var objDateTime))
                            value = objDateTime;
                        else
                            value = DateTime.FromOADate((double)value);
                    }
                }
                catch
                {
                }

                // This call sits outside the try blocks, so an exception rethrown by
                // GetConditionValue reaches the Process caller instead of turning into false.
                var valueCondition = GetConditionValue(condition, element);
                var comparableValue = value as IComparable;

                if (comparableValue != null && valueCondition != null)
                {
                    // When the types still differ after coercion, both sides are compared as
                    // strings. For example, a cell left as "abc" against a numeric target of 0
                    // becomes "abc" against "0", using string CompareTo.
                    if (value.GetType() != valueCondition.GetType())
                    {
                        value = value.ToString();
                        valueCondition = valueCondition.ToString();
                        comparableValue = value as IComparable;
                    }

                    try
                    {
                        switch (condition.Condition)
                        {
                            case StiFilterCondition.EqualTo:
                                return comparableValue.CompareTo(valueCondition) == 0;

                            case StiFilterCondition.NotEqualTo:
                                return comparableValue.CompareTo(valueCondition) != 0;

                            case StiFilterCondition.GreaterThan:
                                return comparableValue.CompareTo(valueCondition) == 1;

                            case StiFilterCondition.GreaterThanOrEqualTo:
                                return comparableValue.CompareTo(valueCondition) >= 0;

                            case StiFilterCondition.LessThan:
                                return comparableValue.CompareTo(valueCondition) == -1;

                            case StiFilterCondition.LessThanOrEqualTo:
                                return comparableValue.CompareTo(valueCondition) <= 0;

                            // The four text operators always work on the string forms with
                            // culture-invariant, case-sensitive matching, whatever the DataType.
                            case StiFilterCondition.Containing:
                                {
                                    string stringValue = value.ToString();
                                    string stringValueCondition = valueCondition.ToString();
                                    return stringValue.IndexOf(stringValueCondition, StringComparison.InvariantCulture) != -1;
                                }

                            case StiFilterCondition.NotContaining:
                                {
                                    string stringValue = value.ToString();
                                    string stringValueCondition = valueCondition.ToString();
                                    return stringValue.IndexOf(stringValueCondition, StringComparison.InvariantCulture) == -1;
                                }

                            case StiFilterCondition.BeginningWith:
                                {
                                    string stringValue = value.ToString();
                                    string stringValueCondition = valueCondition.ToString();
                                    return stringValue.StartsWith(stringValueCondition, StringComparison.InvariantCulture);
                                }

                            case StiFilterCondition.EndingWith:
                                {
                                    string stringValue = value.ToString();
                                    string stringValueCondition = valueCondition.ToString();
                                    return stringValue.EndsWith(stringValueCondition, StringComparison.InvariantCulture);
                                }
                        }
                    }
                    catch
                    {
                    }
                }
            }

            // Reached when the value is null, the pair is not comparable, or the switch produced
            // no result.
            return result;
        }

        /// <summary>
        /// Produces the typed target for a comparison. With IsExpression, Value is wrapped in
        /// braces and evaluated in the element's context, so Value Sum(x) is parsed as {Sum(x)}.
        /// Returns null for a DateTime that fails to parse and for data types not listed.
        /// </summary>
        private static object GetConditionValue(IStiTableElementCondition condition, StiTableElement element)
        {
            try
            {
                var strValue = condition.IsExpression ? StiReportParser.Parse("{" + condition.Value + "}", element, true) : condition.Value;
                switch (condition.DataType)
                {
                    case StiFilterDataType.String:
                        return strValue;

                    case StiFilterDataType.Numeric:
                        {
                            double res = 0;
                            // Both '.' and ',' are first turned into ',' and then into the current
                            // culture's decimal separator. As a result, "2.5" and "2,5" both parse
                            // as 2.5 under either an en-US or a de-DE culture; null or unparseable
                            // text yields 0.
                            double.TryParse(strValue?.Replace(".", ",").Replace(",", System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator), out res);
                            return res;
                        }

                    case StiFilterDataType.DateTime:
                        {
                            // The target text is parsed under the English culture, and the
                            // thread's culture is put back right after. A stored date is therefore
                            // read in English format whatever the user's locale is.
                            var oldCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
                            System.Threading.Thread.CurrentThread.CurrentCulture = StiCultureInfo.GetEN(false);

                            var result = DateTime.TryParse(strValue, out var dateTime);

                            System.Threading.Thread.CurrentThread.CurrentCulture = oldCulture;

                            if (result)
                                return dateTime;

                            // A parse failure leaves the switch and returns null, which makes
                            // GetConditionResult report false.
                            break;
                        }

                    case StiFilterDataType.Boolean:
                        // Only "true" in any letter case gives true and any other text gives
                        // false; a null Value throws here and goes to the catch below.
                        return strValue.ToLower(CultureInfo.InvariantCulture) == "true";
                }
            }
            catch (Exception e)
            {
                // Parsing failures are logged against the element and rethrown wrapped with this
                // message, so they do not pass as a non-match.
                var message = $"Problem when parsing Table Element {condition} value\n";
                e.Log(element, message);
                throw new Exception(message, e);
            }

            return null;
        }
        /// <summary>
        /// Returns the BackColor of the first rule, in TableConditions order, that targets
        /// keyColumn, has the BackColor permission, and passes for one of its data-field cells;
        /// otherwise it returns defaultColor, which may be null. For example, take a rule with data
        /// fields [A], destinations [B] and GreaterThan 10, and a row where A=12. Asking for column
        /// B returns the rule's BackColor, while asking for column A returns defaultColor.
        /// </summary>
        public static Color? ProcessBackColor(Color? defaultColor, string keyColumn, StiTableElement tableElement, object[] rowValues, string[] columnKeys)
        {
            foreach (var condition in tableElement.TableConditions.Where(c => c.KeyDestinationMeters != null  && c.KeyDestinationMeters.Contains(keyColumn)))
            {
                for (var iIndex = 0; iIndex < columnKeys.Length; iIndex++)
                {
                    var keyDataColumn = columnKeys[iIndex];
                    var value = rowValues[iIndex];

                    if (condition.KeyDataFieldMeters.ToList().Contains(keyDataColumn))
                    {
                        // Permissions is a flag set: a rule limited to ForeColor is skipped here
                        // but still used by ProcessForeColor.
                        if ((condition.Permissions & StiTableConditionPermissions.BackColor) > 0)
                        {
                            if (GetConditionResult(value, condition, tableElement))
                                return condition.BackColor;
                        }
                    }
                }
            }

            return defaultColor;
        }

        /// <summary>
        /// Same search as ProcessBackColor, gated by the ForeColor permission and always returning
        /// a color.
        /// </summary>
        public static Color ProcessForeColor(Color defaultColor, string keyColumn, StiTableElement tableElement, object[] rowValues, string[] columnKeys)
        {
            foreach (var condition in tableElement.TableConditions.Where(c => c.KeyDestinationMeters != null && c.KeyDestinationMeters.Contains(keyColumn)))
            {
                for (var iIndex = 0; iIndex < columnKeys.Length; iIndex++)
                {
                    var keyDataColumn = columnKeys[iIndex];
                    var value = rowValues[iIndex];

                    if (condition.KeyDataFieldMeters.ToList().Contains(keyDataColumn))
                    {
                        if ((condition.Permissions & StiTableConditionPermissions.ForeColor) > 0)
                        {
                            if (GetConditionResult(value, condition, tableElement))
                                return condition.ForeColor;
                        }
                    }
                }
            }

            return defaultColor;
        }

        /// <summary>
        /// Builds one FontStyle from four independent lookups, so different rules can set bold and
        /// italic on the same cell. When there are no conditions, the font's own flags are used
        /// without scanning.
        /// </summary>
        public static FontStyle ProcessFontStyle(System.Drawing.Font fontText, string keyColumn, StiTableElement tableElement, object[] rowValues, string[] columnKeys)
        {
            var fontBold = tableElement.TableConditions.Count > 0 ? ProcessFontBold(fontText.Bold, keyColumn, tableElement, rowValues, columnKeys) : fontText.Bold;
            var fontItalic = tableElement.TableConditions.Count > 0 ? ProcessFontItalic(fontText.Italic, keyColumn, tableElement, rowValues, columnKeys) : fontText.Italic;
            var fontUnderline = tableElement.TableConditions.Count > 0 ? ProcessFontUnderline(fontText.Underline, keyColumn, tableElement, rowValues, columnKeys) : fontText.Underline;
            var fontStrikeout = tableElement.TableConditions.Count > 0 ? ProcessFontStrikeout(fontText.Strikeout, keyColumn, tableElement, rowValues, columnKeys) : fontText.Strikeout;

            // Regular is zero and each flag is a separate bit, so XOR on an unset bit acts as OR:
            // bold and italic together give Bold | Italic.
            var fontStyle = FontStyle.Regular;
            if (fontBold)
                fontStyle ^= FontStyle.Bold;

            if (fontItalic)
                fontStyle ^= FontStyle.Italic;

            if (fontUnderline)
                fontStyle ^= FontStyle.Underline;

            if (fontStrikeout)
                fontStyle ^= FontStyle.Strikeout;

            return fontStyle;
        }

        /// <summary>
        /// Returns the Strikeout flag of the matching rule's Font, which may be false, so a
        /// matching rule can also turn strikeout off; the underline, italic and bold lookups below
        /// follow the same pattern.
        /// </summary>
        private static bool ProcessFontStrikeout(bool strikeout, string keyColumn, StiTableElement tableElement, object[] rowValues, string[] columnKeys)
        {
            foreach (var condition in tableElement.TableConditions.Where(c => c.KeyDestinationMeters != null && c.KeyDestinationMeters.Contains(keyColumn)))
            {
                for (var iIndex = 0; iIndex < columnKeys.Length; iIndex++)
                {
                    var keyDataColumn = columnKeys[iIndex];
                    var value = rowValues[iIndex];

                    if (condition.KeyDataFieldMeters.ToList().Contains(keyDataColumn))
                    {
                        if ((condition.Permissions & StiTableConditionPermissions.Strikeout) > 0)
                        {
                            if (GetConditionResult(value, condition, tableElement))
                                return condition.Font.Strikeout;
                        }
                    }
                }
            }

            return strikeout;
        }

        /// <summary>
        /// Gated by the Underline permission and returns the rule font's Underline flag.
        /// </summary>
        private static bool ProcessFontUnderline(bool underline, string keyColumn, StiTableElement tableElement, object[] rowValues, string[] columnKeys)
        {
            foreach (var condition in tableElement.TableConditions.Where(c => c.KeyDestinationMeters != null && c.KeyDestinationMeters.Contains(keyColumn)))
            {
                for (var iIndex = 0; iIndex < columnKeys.Length; iIndex++)
                {
                    var keyDataColumn = columnKeys[iIndex];
                    var value = rowValues[iIndex];

                    if (condition.KeyDataFieldMeters.ToList().Contains(keyDataColumn))
                    {
                        if ((condition.Permissions & StiTableConditionPermissions.Underline) > 0)
                        {
                            if (GetConditionResult(value, condition, tableElement))
                                return condition.Font.Underline;
                        }
                    }
                }
            }

            return underline;
        }

        /// <summary>
        /// Gated by the Italic permission and returns the rule font's Italic flag.
        /// </summary>
        private static bool ProcessFontItalic(bool italic, string keyColumn, StiTableElement tableElement, object[] rowValues, string[] columnKeys)
        {
            foreach (var condition in tableElement.TableConditions.Where(c => c.KeyDestinationMeters != null && c.KeyDestinationMeters.Contains(keyColumn)))
            {
                for (var iIndex = 0; iIndex < columnKeys.Length; iIndex++)
                {
                    var keyDataColumn = columnKeys[iIndex];
                    var value = rowValues[iIndex];

                    if (condition.KeyDataFieldMeters.ToList().Contains(keyDataColumn))
                    {
                        if ((condition.Permissions & StiTableConditionPermissions.Italic) > 0)
                        {
                            if (GetConditionResult(value, condition, tableElement))
                                return condition.Font.Italic;
                        }
                    }
                }
            }

            return italic;
        }

        /// <summary>
        /// Gated by the Bold permission and returns the rule font's Bold flag.
        /// </summary>
        private static bool ProcessFontBold(bool bold, string keyColumn, StiTableElement tableElement, object[] rowValues, string[] columnKeys)
        {
            foreach (var condition in tableElement.TableConditions.Where(c => c.KeyDestinationMeters != null && c.KeyDestinationMeters.Contains(keyColumn)))
            {
                for (var iIndex = 0; iIndex < columnKeys.Length; iIndex++)
                {
                    var keyDataColumn = columnKeys[iIndex];
                    var value = rowValues[iIndex];

                    if (condition.KeyDataFieldMeters.ToList().Contains(keyDataColumn))
                    {
                        if ((condition.Permissions & StiTableConditionPermissions.Bold) > 0)
                        {
                            if (GetConditionResult(value, condition, tableElement))
                                return condition.Font.Bold;
                        }
                    }
                }
            }

            return bold;
        }

        /// <summary>
        /// Returns the first rule that targets keyColumn and passes for one of its data-field
        /// cells, or null if none does. Unlike the Process methods it ignores Permissions, so a
        /// matching rule is returned even when its Icon is None.
        /// </summary>
        public static IStiTableElementCondition getIconCondition(string keyColumn, StiTableElement tableElement, object[] rowValues, string[] columnKeys)
        {
            foreach (var condition in tableElement.TableConditions.Where(c => c.KeyDestinationMeters != null && c.KeyDestinationMeters.Contains(keyColumn)))
            {
                for (var iIndex = 0; iIndex < columnKeys.Length; iIndex++)
                {
                    var keyDataColumn = columnKeys[iIndex];
                    var value = rowValues[iIndex];

                    if (condition.KeyDataFieldMeters.ToList().Contains(keyDataColumn) && GetConditionResult(value, condition, tableElement))
                    {
                        return condition;
                    }
                }
            }

            return null;
        }
        #endregion
    }
}
