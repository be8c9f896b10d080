/*
 * Abstract base for progress visuals. It holds the element, the per-series iterations and a style
 * resolved once in the constructor, and it gives subclasses shared calculations: targets,
 * percentage texts, palette colours and the content bounds. Conditional formatting scans the
 * element's conditions in list order. For each property (fill, text and track colour, font name
 * and each font flag), the first condition that grants that permission and matches the iteration
 * wins. Matching reads one iteration field, tries to parse the rule text as a number and compares
 * the two. Tooltip and hyperlink expressions are parsed with the iteration's Value, Series and
 * Target as constants.
 */
#region Using directives

using Stimulsoft.Base.Context;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.Progress;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using Font = System.Drawing.Font;
#endregion

namespace Stimulsoft.Dashboard.Visuals.Progress
{
    public abstract class StiProgressVisual : StiVisual
    {
        #region Properties
        /// <summary>
        /// Set from the element in the constructor; supplies BandColor when colours are not per
        /// series and the fallback palette when the element has none.
        /// </summary>
        protected StiProgressElementStyle Style { get; set; }


        /// <summary>
        /// One entry per shown series; the lists from GetTargetValues and GetTextValues and the
        /// array from GetColors line up with it by index.
        /// </summary>
        public List<StiProgressIteration> Iterations { get; set; }


        public StiProgressElement Element { get; }
        #endregion

        #region Methods
        /// <summary>
        /// In Percentage mode the caller's ratio is formatted and the iteration itself is ignored.
        /// ValueTarget joins two formatted numbers with " / ". Any other type gives an empty
        /// string.
        /// </summary>
        protected string GetDisplayText(StiProgressIteration iteration, decimal valuePercent)
        {
            switch (this.Element.ValueType)
            {
                case StiProgressValueType.Percentage:
                    return StiTextFormatHelper.FormatAsPercentage(this.Element?.Report, this.Element.TextFormat, valuePercent);
                case StiProgressValueType.Value:
                    return StiTextFormatHelper.Format(this.Element?.Report, this.Element.TextFormat, iteration.Value);
                case StiProgressValueType.ValueTarget:
                    return StiTextFormatHelper.Format(this.Element?.Report, this.Element.TextFormat, iteration.Value) + " / " + StiTextFormatHelper.Format(this.Element?.Report, this.Element.TextFormat, iteration.Target);
                default:
                    return string.Empty;
            }
        }
        private decimal GetMaxValue()
        {
            // Appending 0 stops Max from throwing on an empty list and keeps the result at zero or
            // above; values -5 and 3 give 5.
            return this.Iterations.Select(iteration => Math.Abs(iteration.Value)).Concat([0]).Max();
        }
        /// <summary>
        /// Iterations without a target fall back to the largest absolute value. With values 4 and
        /// -10 and targets null and 20, the result is 10 and 20.
        /// </summary>
        public List<decimal> GetTargetValues()
        {
            var maxValue = this.GetMaxValue();
            var targetValues = new List<decimal>();

            foreach (var iteration in this.Iterations)
            {
                targetValues.Add(iteration.Target ?? maxValue);
            }

            return targetValues;
        }
        /// <summary>
        /// Builds one formatted ratio per iteration from its absolute value over its resolved
        /// target; value -5 with target 20 gives a ratio of 0.25.
        /// </summary>
        public List<string> GetTextValues()
        {
            var textValues = new List<string>();
            var targetValues = this.GetTargetValues();

            for (var i = 0; i < this.Iterations.Count; i++)
            {
                var targetValue = targetValues[i];
                // A zero target would throw DivideByZeroException on decimals, so the ratio falls
                // back to 0. A negative target still divides and gives a negative ratio.
                var valuePercent = targetValue != 0
                    ? Math.Abs(this.Iterations[i].Value) / targetValue
                    : 0;

                textValues.Add(StiTextFormatHelper.FormatAsPercentage(this.Element?.Report, this.Element.TextFormat, valuePercent));
            }

            return textValues;
        }
        /// <summary>
        /// When ColorEach is on, the whole palette is built for Iterations.Count entries and
        /// indexed, so index must be below that count.
        /// </summary>
        public Color GetColor(int index)
        {
            if (!this.Element.ColorEach)
                return this.Style.BandColor;

            return this.GetColors(this.Iterations.Count)[index];
        }
        public Color[] GetColors(int seriesCount)
        {
            var colors = new Color[seriesCount];

            // An element palette that is null or empty falls back to the style's palette.
            var seriesColors = this.Element.SeriesColors == null || this.Element.SeriesColors.Length == 0
                ? this.Style.SeriesColors
                : this.Element.SeriesColors;

            var colorIndex = 0;
            var colorStep = 0;
            for (var i = 0; i < seriesCount; ++i)
            {
                // With no palette at all, colorIndex never matches a length, so every entry keeps
                // this fixed default colour and is never lightened.
                var seriesColor = seriesColors == null || seriesColors.Length == 0
                    ? Color.FromArgb(255, 52, 152, 219)
                    : seriesColors[colorIndex];

                // After the first full pass through the palette, every channel is raised by 50 and
                // capped at 255. The offset stays at 50 on later passes; it does not grow. For
                // example, (255, 52, 152, 219) becomes (255, 102, 202, 255).
                if (colorStep != 0)
                {
                    var a = Math.Min(seriesColor.A + colorStep, 255);
                    var r = Math.Min(seriesColor.R + colorStep, 255);
                    var g = Math.Min(seriesColor.G + colorStep, 255);
                    var b = Math.Min(seriesColor.B + colorStep, 255);
                    colors[i] = Color.FromArgb(a, r, g, b);
                }
                else
                {
                    colors[i] = seriesColor;
                }

                colorIndex += 1;
                // Wraps back to the start of the palette once each colour has been used.
                if (colorIndex == seriesColors?.Length)
                {
                    colorIndex = 0;
                    colorStep = 50;
                }
            }

            return colors;
        }

        /// <summary>
        /// With zero or one iteration the given rectangle is used as is. Otherwise one layout
        /// rectangle is made for each iteration, from the element's settings, and they are merged
        /// by GetSumRectangle into the area actually covered.
        /// </summary>
        internal RectangleF GetContentRectangle(RectangleF rect)
        {
            if (this.Iterations == null || this.Iterations.Count() <= 1)
                return rect;

            var locationRects = StiElementLocationHelper.GetLocationRectangles(RectangleD.CreateFromRectangle(rect), this.Iterations.Count(), this.Element);
            rect = StiElementLocationHelper.GetSumRectangle(locationRects).ToRectangleF();

            return rect;
        }
        /// <summary>
        /// Returns false when the chosen field is null, the rule value is empty, the comparison
        /// throws, or the condition kind is not handled.
        /// </summary>
        private bool GetConditionResult(StiProgressIteration iteration, StiProgressElementCondition condition)
        {
            object value = null;
            var result = false;

            switch (condition.Field)
            {
                case StiProgressFieldCondition.Value:
                    value = iteration.Value;
                    break;

                case StiProgressFieldCondition.Series:
                    value = iteration.Series;
                    break;

                case StiProgressFieldCondition.Target:
                    value = iteration.Target;
                    break;

                // The value-to-target ratio is formatted as a percentage with three decimals and
                // the "%" is stripped, so the rule is compared with the displayed percentage
                // number rather than the raw ratio.
                case StiProgressFieldCondition.Variation:
                    {
                        var variation = this.GetVariation(iteration);
                        var formatService = new StiPercentageFormatService()
                        {
                            DecimalDigits = 3
                        };
                        var variationText = StiTextFormatHelper.FormatAsPercentage(this.Element?.Report, formatService, variation);
                        // Text that fails to parse under the current culture leaves temp at 0, so
                        // the condition is tested against zero.
                        double.TryParse(variationText.Replace("%", ""), out var temp);
                        value = temp;
                    }
                    break;
            }

            result = false;
            var conditionValue = this.GetConditionValue(condition);
            if (value != null)
            {
                // Numeric fields become double so their type matches the double that
                // GetConditionValue returns for parsable rule text.
                if (condition.Field == StiProgressFieldCondition.Value || condition.Field == StiProgressFieldCondition.Target || condition.Field == StiProgressFieldCondition.Variation)
                {
                    value = Convert.ToDouble(value);
                }
                if (value is IComparable compareValue && conditionValue != null)
                {
                    // On a type mismatch both sides are compared as strings. Numeric rule values
                    // that parse come back from GetConditionValue as double and compare as
                    // numbers; only unparsable rule values fall back to text comparison.
                    if (value.GetType() != conditionValue.GetType())
                    {
                        value = value.ToString();
                        conditionValue = conditionValue.ToString();
                        compareValue = value as IComparable;
                    }

                    try
                    {
                        // Any exception from CompareTo or the string calls is swallowed below,
                        // leaving the result false.
                        switch (condition.Condition)
                        {
                            case StiFilterCondition.EqualTo:
                                return compareValue.CompareTo(conditionValue) == 0;

                            case StiFilterCondition.NotEqualTo:
                                return compareValue.CompareTo(conditionValue) != 0;

                            case StiFilterCondition.GreaterThan:
                                return compareValue.CompareTo(conditionValue) == 1;

                            case StiFilterCondition.GreaterThanOrEqualTo:
                                return compareValue.CompareTo(conditionValue) >= 0;

                            case StiFilterCondition.LessThan:
                                return compareValue.CompareTo(conditionValue) == -1;

                            case StiFilterCondition.LessThanOrEqualTo:
                                return compareValue.CompareTo(conditionValue) <= 0;

                            // The text operators work on ToString output, so numeric fields are
                            // matched against their culture-formatted double text.
                            case StiFilterCondition.Containing:
                                {
                                    var str1 = value.ToString();
                                    var str2 = conditionValue.ToString();
                                    return str1.IndexOf(str2, StringComparison.InvariantCulture) != -1;
                                }
                            case StiFilterCondition.NotContaining:
                                {
                                    var str1 = value.ToString();
                                    var str2 = conditionValue.ToString();
                                    return str1.IndexOf(str2, StringComparison.InvariantCulture) == -1;
                                }
                            case StiFilterCondition.BeginningWith:
                                {
                                    var str1 = value.ToString();
                                    var str2 = conditionValue.ToString();

                                    return str1.StartsWith(str2, StringComparison.InvariantCulture);
                                }
                            case StiFilterCondition.EndingWith:
                                {
                                    var str1 = value.ToString();
                                    var str2 = conditionValue.ToString();

                                    return str1.EndsWith(str2, StringComparison.InvariantCulture);
                                }
                            default:
                                break;
                        }
                    }
                    catch
                    {
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Only conditions carrying the Color permission are checked; the first match's colour
        /// replaces the caller's colour.
        /// </summary>
        protected Color ProcessColor(Color color, StiProgressIteration iteration)
        {
            foreach (var condition in this.Element.ProgressConditions)
            {
                if ((condition.Permissions & StiProgressConditionPermissions.Color) > 0 &&
                    this.GetConditionResult(iteration, condition))
                {
                    return condition.Color;
                }
            }

            return color;
        }

        /// <summary>
        /// Plain ratio of value to target, with a missing or zero target giving 0; value 30 and
        /// target 40 give 0.75.
        /// </summary>
        private decimal GetVariation(StiProgressIteration iteration)
        {
            var value = iteration.Value;
            var target = iteration.Target ?? 0;
            var variation = new decimal();

            if (target != 0)
            {
                variation = value / target;
            }

            return variation;
        }

        /// <summary>
        /// Empty rule text gives null, and then no condition on it can match.
        /// </summary>
        private object GetConditionValue(StiProgressElementCondition condition)
        {
            if (string.IsNullOrEmpty(condition.Value))
                return null;

            switch (condition.Field)
            {
                case StiProgressFieldCondition.Value:
                case StiProgressFieldCondition.Target:
                case StiProgressFieldCondition.Variation:
                    {
                        // Both '.' and ',' are turned into the current culture's decimal separator
                        // before parsing. With a '.' culture, "1,5" becomes "1.5" and parses as
                        // 1.5; text that still does not parse is kept as a string.
                        var replaceSeparator = condition.Value.Replace(".", ",").Replace(",", Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                        if (double.TryParse(replaceSeparator, out var temp))
                        {
                            return temp;
                        }
                        else
                        {
                            return condition.Value.ToString();
                        }
                    }
                default:
                    return condition.Value.ToString();
            }
        }

        /// <summary>
        /// When no TextColor condition matches, the colour comes from the dashboard style helper,
        /// which is given the optional default.
        /// </summary>
        protected Color ProcessForeColor(StiProgressIteration iteration, Color? defaultColor = null)
        {
            foreach (var condition in this.Element.ProgressConditions)
            {
                if ((condition.Permissions & StiProgressConditionPermissions.TextColor) > 0 &&
                    this.GetConditionResult(iteration, condition))
                {
                    return condition.TextColor;
                }
            }

            return StiDashboardStyleHelper.GetForeColor(this.Element, defaultColor);
        }

        protected Color ProcessTrackColor(Color color, StiProgressIteration iteration)
        {
            foreach (var condition in this.Element.ProgressConditions)
            {
                if ((condition.Permissions & StiProgressConditionPermissions.TrackColor) > 0 &&
                    this.GetConditionResult(iteration, condition))
                {
                    return condition.TrackColor;
                }
            }

            return color;
        }

        /// <summary>
        /// Each flag is settled on its own, so a bold rule and an italic rule from different
        /// conditions can both apply.
        /// </summary>
        protected FontStyle ProcessFontStyle(Font fontText, StiProgressIteration iteration)
        {
            var bold = this.ProcessFontBold(fontText.Bold, iteration);
            var italic = this.ProcessFontItalic(fontText.Italic, iteration);
            var underline = this.ProcessFontUnderline(fontText.Underline, iteration);
            var strikeout = this.ProcessFontStrikeout(fontText.Strikeout, iteration);

            var fontStyle = FontStyle.Regular;
            // Starting from Regular (zero) and toggling each flag once, XOR sets the flag just as
            // OR would.
            if (bold) fontStyle ^= FontStyle.Bold;
            if (italic) fontStyle ^= FontStyle.Italic;
            if (underline) fontStyle ^= FontStyle.Underline;
            if (strikeout) fontStyle ^= FontStyle.Strikeout;
            return fontStyle;
        }

        /// <summary>
        /// Each font-flag method returns the first matching condition's font flag, which can switch
        /// the flag off as well as on.
        /// </summary>
        private bool ProcessFontStrikeout(bool strikeout, StiProgressIteration iteration)
        {
            foreach (var condition in this.Element.ProgressConditions)
            {
                if ((condition.Permissions & StiProgressConditionPermissions.FontStrikeout) > 0 &&
                    this.GetConditionResult(iteration, condition))
                {
                    return condition.Font.Strikeout;
                }
            }

            return strikeout;
        }

        private bool ProcessFontUnderline(bool underline, StiProgressIteration iteration)
        {
            foreach (var condition in this.Element.ProgressConditions)
            {
                if ((condition.Permissions & StiProgressConditionPermissions.FontUnderline) > 0 &&
                    this.GetConditionResult(iteration, condition))
                {
                    return condition.Font.Underline;
                }
            }

            return underline;
        }

        private bool ProcessFontItalic(bool italic, StiProgressIteration iteration)
        {
            foreach (var condition in this.Element.ProgressConditions)
            {
                if ((condition.Permissions & StiProgressConditionPermissions.FontItalic) > 0 &&
                    this.GetConditionResult(iteration, condition))
                {
                    return condition.Font.Italic;
                }
            }

            return italic;
        }

        private bool ProcessFontBold(bool bold, StiProgressIteration iteration)
        {
            foreach (var condition in this.Element.ProgressConditions)
            {
                if ((condition.Permissions & StiProgressConditionPermissions.FontBold) > 0 &&
                    this.GetConditionResult(iteration, condition))
                {
                    return condition.Font.Bold;
                }
            }

            return bold;
        }

        /// <summary>
        /// The first matching condition with the FontName permission supplies its font's name;
        /// otherwise the given name is kept.
        /// </summary>
        protected string ProcessFontName(string fontName, StiProgressIteration iteration)
        {
            foreach (var condition in this.Element.ProgressConditions)
            {
                if ((condition.Permissions & StiProgressConditionPermissions.FontName) > 0 &&
                    this.GetConditionResult(iteration, condition))
                {
                    return condition.Font.Name;
                }
            }

            return fontName;
        }

        /// <summary>
        /// Returns null in design mode, so no tooltip, hyperlink or interaction data is attached
        /// while designing.
        /// </summary>
        protected StiInteractionDataGeom GetInteractionDataGeom(StiProgressIteration iteration)
        {
            if (this.Element.IsDesigning)
                return null;

            var data = new StiProgressInteractionData
            {
                Value = (double)iteration.Value,
                SeriesText = iteration.Series,
                Target = iteration.Target
            };
            var dataGeom = new StiInteractionDataGeom
            {
                InteractionToolTip = this.GetToolTip(data),
                InteractionHyperlink = this.GetHyperlink(data),
                InteractionData = data
            };
            return dataGeom;
        }

        /// <summary>
        /// A null or empty tooltip is returned as it is, without parsing.
        /// </summary>
        private string GetToolTip(StiProgressInteractionData progressData)
        {
            var toolTip = this.Element.DashboardInteraction?.ToolTip;
            if (string.IsNullOrEmpty(toolTip))
                return toolTip;
            else

                return this.ParseConstants(toolTip, progressData);
        }

        private string GetHyperlink(StiProgressInteractionData progressData)
        {
            var hyperlink = this.Element.DashboardInteraction?.Hyperlink;
            if (string.IsNullOrEmpty(hyperlink))
                return hyperlink;
            else
                return this.ParseConstants(hyperlink, progressData);
        }

        /// <summary>
        /// Value, Series and Target are passed to the report parser as named constants, so the
        /// expression can refer to them by those names.
        /// </summary>
        private string ParseConstants(string expression, StiProgressInteractionData progressData)
        {
            if (!string.IsNullOrEmpty(expression))
            {
                var constants = new Dictionary<string, object>()
                {
                    { "Value", progressData.Value },
                    { "Series", progressData.SeriesText },
                    { "Target", progressData.Target }
                };
                return StiReportParser.Parse(expression, this.Element, constants: constants);
            }

            return expression;
        }
        #endregion

        #region Fields
        /// <summary>
        /// Defaults of 2 and 3; MinElementSide is virtual so subclasses can override it.
        /// </summary>
        protected virtual byte MinElementSide { get; set; } = 2;
        protected byte MinFontSize { get; set; } = 3;
        #endregion

        /// <summary>
        /// The style is resolved here, once, from the element.
        /// </summary>
        public StiProgressVisual(StiProgressElement element, List<StiProgressIteration> iterations)
        {
            this.Element = element;
            this.Iterations = iterations;
            this.Style = StiDashboardStyleHelper.GetProgressStyle(this.Element);
        }
    }
}
