using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using ZXing;

namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// Describes the KIX bar code of the Dutch post: the characters of RM4SCC without the start and stop bars and the check character.
    /// </summary>
    public class StiDutchKIXBarCodeType : StiBarCodeTypeService
    {
        #region Properties
        public override string ServiceName => "Dutch KIX";

        public override string DefaultCodeValue => "2500GG30250";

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
            var states = new List<int>();
            foreach (var value in StiRoyalMail4StateBarCodeType.GetValues(code))
                states.AddRange(StiRoyalMail4StateBarCodeType.GetStates(value));

            if (states.Count == 0)
                throw new ArgumentException("Dutch KIX code must have characters.");
            return StiRoyalMail4StateBarCodeType.FourState(states, code.ToUpperInvariant());
        }
        #endregion
    }
}
