/*
 * Builds distinct names for text measure meters. Each meter takes a base name from its label, then
 * from its expression, then from a fixed fallback. The static helper collects meters into a
 * dictionary keyed by those names and appends a counter when a name is already taken, so input
 * order decides which meter keeps the plain name.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Report.CodeDom;

namespace Stimulsoft.Dashboard.Components.Text
{
    /// <summary>
    /// Describes the text measure meter.
    /// </summary>
    public class StiTextMeasureMeter : StiMeasureMeter, IStiValueMeter, IStiTextMeasureMeter
    {
        #region Properties
        /// <summary>
        /// Gets a localized name of this meter.
        /// </summary>
        [Browsable(false)]
        [JsonIgnore]
        public override string LocalizedName => Loc.GetMain("Text");

        /// <summary>
        /// Gets identifier of this meter.
        /// </summary>
        [Browsable(false)]
        public override StiMeterIdent Ident { get; } = StiMeterIdent.TextMeasureMeter;

        public string GetUniqueName() 
        {
            // A non-blank label wins over the expression, and a whitespace-only label is skipped.
            if (!string.IsNullOrWhiteSpace(Label))
                return StiCodeDomSerializator.ReplaceSymbols(Label);

            if (!string.IsNullOrWhiteSpace(Expression))
            {
                var expression = this.Expression;
                var expressionFirstArg = StiExpressionHelper.GetFirstArgumentFromExpression(this.Expression);
                // When the first argument has a dot, only the text after the first dot is kept, so
                // "Orders.Total" becomes "Total". Otherwise the full expression is used.
                if ((expressionFirstArg != null) && expressionFirstArg.Contains("."))
                    expression = expressionFirstArg.Substring(expressionFirstArg.IndexOf(".") + 1);

                return StiCodeDomSerializator.ReplaceSymbols(expression);
            }

            // Used only when both label and expression are blank.
            return "Measure";
        }

        public static Dictionary<string, StiTextMeasureMeter> GetUniqueNames(List<StiTextMeasureMeter> measures) 
        {
            var uniqueNames = new Dictionary<string, StiTextMeasureMeter>();

            foreach (var measure in measures)
            {
                var uinqueName = measure.GetUniqueName();

                var name = uinqueName;
                int index = 2;
                // Repeated names get suffixes starting at 2, so three meters named "Sum" give
                // "Sum", "Sum2" and "Sum3". A suffix that is already taken moves on to the next
                // number.
                while (true)
                {
                    if (!uniqueNames.ContainsKey(name))
                    {
                        uniqueNames.Add(name, measure);
                        break;
                    }
                    else 
                    {
                        name = uinqueName + index;
                        index++;
                    }
                }
            }

            return uniqueNames;
        }
        #endregion

        #region Constructors
        public StiTextMeasureMeter()
        {
        }

        public StiTextMeasureMeter(string expression, string label) : base(expression, label)
        {
        }

        public StiTextMeasureMeter(string key, string expression, string label) : base(key, expression, label)
        {
        }
        #endregion
    }
}
