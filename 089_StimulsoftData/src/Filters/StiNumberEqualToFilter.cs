using Stimulsoft.Base.Analysis;

namespace Stimulsoft.Data.Filters
{
    public class StiNumberEqualToFilter : StiFilter
    {
        #region Properties
        public double Value { get; set; }
        #endregion
        
        /// <summary>
        /// Проверяет условие фильтра.
        /// </summary>
        /// <param name="obj">Объект, который следует проверить на условие.</param>
        /// <returns>Возвращает true, если объект удовлетворяет условию, иначе false.</returns>
        public override bool Check(object obj) => obj is double && ((double)obj) == this.Value;

        /// <summary>
        /// Interpolation formats with the current culture, so 1.5 may show as "1,5".
        /// </summary>
        public override string GetSample() => $"value == {this.Value}";

        public override StiFilterIdent Ident => StiFilterIdent.NumberEqualTo;
    }
}
