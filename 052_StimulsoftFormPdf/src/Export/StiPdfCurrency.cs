/*
 * Holds a currency's English name, native name, code and symbol as plain settable values, and
 * ToString shows the English name.
 */
using Stimulsoft.Form.Export;

namespace Stimulsoft.Form.Pdf.Export
{
    internal class StiPdfCurrency
    {
        #region Properties
        internal string EnglishName { get; set; }

        internal string NativeName { get; set; }

        internal string Code { get; set; }

        internal string Symbol { get; set; }
        #endregion

        public override string ToString() => this.EnglishName;
    }
}
