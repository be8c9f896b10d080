using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using ZXing;

namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// Describes the Pharmacode bar code of the pharmaceutical packages: a number from 3 to 131070 in narrow and wide bars.
    /// </summary>
    public class StiPharmacodeBarCodeType : StiBarCodeTypeService
    {
        #region Properties
        public override string ServiceName => "Pharmacode";

        public override string DefaultCodeValue => "1234";

        /// <summary>
        /// Gets or sets the width of the narrowest element of the bar code, in thousandths of an inch.
        /// </summary>
        [StiSerializable]
        [DefaultValue(20d)]
        [Description("Gets or sets width of the most fine element of the bar code.")]
        public override double Module { get; set; } = 20;

        /// <summary>
        /// Gets or sets the height factor of the bar code.
        /// </summary>
        [StiSerializable]
        [DefaultValue(1d)]
        [Description("Gets or sets height factor of the bar code.")]
        public override double Height { get; set; } = 1;
        #endregion

        #region Methods
        internal override StiBarCodeData Encode(string code)
        {
            int value;
            if (!int.TryParse(code.Trim(), out value) || value < 3 || value > 131070)
                throw new ArgumentException("Pharmacode must be a number from 3 to 131070.");

            // The bars are read from the right: an even rest is a wide bar, an odd one a narrow bar.
            var wide = new List<bool>();
            while (value > 0)
            {
                wide.Insert(0, value % 2 == 0);
                value = value % 2 == 0 ? (value - 2) / 2 : (value - 1) / 2;
            }

            // A narrow bar is one module, a wide bar three; the spaces are two.
            var bars = new List<bool>();
            foreach (var isWide in wide)
            {
                if (bars.Count > 0) bars.AddRange(new[] { false, false });
                bars.AddRange(isWide ? new[] { true, true, true } : new[] { true });
            }
            return new StiBarCodeData(bars.ToArray(), code.Trim(), 4);
        }
        #endregion
    }
}
