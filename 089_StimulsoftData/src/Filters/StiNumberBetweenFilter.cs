using Stimulsoft.Base.Analysis;

namespace Stimulsoft.Data.Filters
{
    public class StiNumberBetweenFilter : StiFilter
    {
        #region Properties
        public double MinValue { get; set; }

        public double MaxValue { get; set; }
        #endregion
        
        /// <summary>
        /// Проверяет условие фильтра.
        /// </summary>
        /// <param name="obj">Объект, который следует проверить на условие.</param>
        /// <returns>Возвращает true, если объект удовлетворяет условию, иначе false.</returns>
        public override bool Check(object obj)
        {
            // Only a boxed double passes; a boxed int, float or decimal fails even when its value
            // is in range.
            if (!(obj is double))
                return false;

            double num = (double)obj;
            // Both ends are inclusive. If MinValue exceeds MaxValue, nothing passes, and NaN never
            // passes.
            return num >= this.MinValue && num <= this.MaxValue;
        }

        public override string GetSample() => $"value >= {this.MinValue} && value <= {this.MaxValue}";

        public override StiFilterIdent Ident => StiFilterIdent.NumberBetween;
    }
}
