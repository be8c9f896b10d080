using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Stimulsoft.Base.Serializing;
using ZXing.Common.ReedSolomon;

namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// Describes the customer bar code of Australia Post: the format control code (2 digits), the delivery point
    /// identifier (8 digits) and the customer information in four-state bars, with the Reed-Solomon parity bars of the
    /// specification (four symbols of GF(64)) between the start and stop bars.
    /// </summary>
    public class StiAustraliaPost4StateBarCodeType : StiBarCodeTypeService
    {
        #region Properties
        public override string ServiceName => "Australia Post 4-state";

        public override string DefaultCodeValue => "1139987520";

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
            code = (code ?? string.Empty).Trim();
            if (code.Length < 10 || !code.Take(10).All(char.IsDigit))
                throw new ArgumentException("Australia Post code must start with the format control code and the delivery point identifier (10 digits).");

            // The bars of the format: the standard customer bar code and the routing, reply paid and redirection
            // bar codes take 37 bars, customer bar codes 2 and 3 add the customer information to 52 and 67 bars.
            int count;
            switch (code.Substring(0, 2))
            {
                case "11":
                case "45":
                case "87":
                case "92":
                    count = 37;
                    break;

                case "59":
                    count = 52;
                    break;

                case "62":
                    count = 67;
                    break;

                default:
                    throw new ArgumentException($"The format control code {code.Substring(0, 2)} is not known.");
            }

            var bars = new List<int>();
            foreach (var digit in code.Substring(0, 10))
                bars.AddRange(NTable[digit - '0']);

            // The customer information: digits by the N table, else characters by the C table; filler bars up to the parity.
            var info = code.Substring(10);
            if (info.All(char.IsDigit))
            {
                foreach (var digit in info)
                    bars.AddRange(NTable[digit - '0']);
            }
            else
            {
                foreach (var c in info)
                {
                    var index = CSet.IndexOf(c);
                    if (index < 0)
                        throw new ArgumentException($"The code can not encode the character '{c}'.");
                    bars.AddRange(new[] { CTable[index] / 100, CTable[index] / 10 % 10, CTable[index] % 10 });
                }
            }

            var dataCount = count - 16;
            if (bars.Count > dataCount)
                throw new ArgumentException("The customer information is too long for the format control code.");
            while (bars.Count < dataCount) bars.Add(3);

            // The parity: the triples of bars are the symbols of GF(64).
            var symbols = new int[dataCount / 3 + 4];
            for (var index = 0; index < dataCount / 3; index++)
                symbols[index] = bars[index * 3] * 16 + bars[index * 3 + 1] * 4 + bars[index * 3 + 2];
            new ReedSolomonEncoder(GenericGF.MAXICODE_FIELD_64).encode(symbols, 4);
            for (var index = dataCount / 3; index < symbols.Length; index++)
                bars.AddRange(new[] { symbols[index] / 16, symbols[index] / 4 % 4, symbols[index] % 4 });

            bars.InsertRange(0, new[] { 1, 3 });
            bars.AddRange(new[] { 1, 3 });

            // The bar values: 0 full, 1 ascender, 2 descender, 3 tracker.
            var states = bars.Select(b => b == 0 ? StiRoyalMail4StateBarCodeType.Full : b == 1 ? StiRoyalMail4StateBarCodeType.Ascender :
                b == 2 ? StiRoyalMail4StateBarCodeType.Descender : StiRoyalMail4StateBarCodeType.Tracker).ToList();

            return StiRoyalMail4StateBarCodeType.FourState(states, code);
        }

        private static readonly int[][] NTable =
        {
            new[] { 0, 0 }, new[] { 0, 1 }, new[] { 0, 2 }, new[] { 1, 0 }, new[] { 1, 1 },
            new[] { 1, 2 }, new[] { 2, 0 }, new[] { 2, 1 }, new[] { 2, 2 }, new[] { 3, 0 }
        };

        private const string CSet = "ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789 #abcdefghijklmnopqrstuvwxyz";

        /// <summary>
        /// The three bars of each character of CSet.
        /// </summary>
        private static readonly int[] CTable =
        {
            000, 001, 002, 010, 011, 012, 020, 021, 022, 100, 101, 102, 110, 111, 112, 120, 121, 122, 200, 201, 202, 210, 211, 212, 220, 221,
            222, 300, 301, 302, 310, 311, 312, 320, 321, 322, 003, 013,
            023, 030, 031, 032, 033, 103, 113, 123, 130, 131, 132, 133, 203, 213, 223, 230, 231, 232, 233, 303, 313, 323, 330, 331, 332, 333
        };
        #endregion
    }
}
