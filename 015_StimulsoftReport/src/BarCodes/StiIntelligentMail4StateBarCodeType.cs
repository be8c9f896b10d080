using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Numerics;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// Describes the Intelligent Mail bar code of the US Postal Service (USPS-B-3200): a tracking code of 20 digits and a
    /// routing code of 0, 5, 9 or 11 digits in 65 four-state bars, with the frame check sequence of the specification.
    /// </summary>
    public class StiIntelligentMail4StateBarCodeType : StiBarCodeTypeService
    {
        #region Properties
        public override string ServiceName => "Intelligent Mail 4-state";

        public override string DefaultCodeValue => "0123456709498765432101234567891";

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
            var digits = Digits(code);
            var routingLength = digits.Length - 20;
            if (routingLength != 0 && routingLength != 5 && routingLength != 9 && routingLength != 11)
                throw new ArgumentException("Intelligent Mail code must have 20 digits of the tracking code and 0, 5, 9 or 11 digits of the routing code.");
            if (digits[1] > '4')
                throw new ArgumentException("The second digit of the tracking code must be 0 to 4.");

            // The routing code, then the tracking code, as one binary value.
            BigInteger value = 0;
            if (routingLength > 0)
            {
                value = BigInteger.Parse(digits.Substring(20)) + 1;
                if (routingLength > 5) value += 100000;
                if (routingLength > 9) value += 1000000000;
            }
            value = value * 10 + (digits[0] - '0');
            value = value * 5 + (digits[1] - '0');
            for (var index = 2; index < 20; index++)
                value = value * 10 + (digits[index] - '0');

            var fcs = GetFrameCheckSequence(value);

            // The codewords A to J: J in 636 values, A in 659, the others in 1365.
            var codewords = new int[10];
            codewords[9] = (int)(value % 636);
            value /= 636;
            for (var index = 8; index > 0; index--)
            {
                codewords[index] = (int)(value % 1365);
                value /= 1365;
            }
            codewords[0] = (int)value;
            codewords[9] *= 2;
            if ((fcs & 0x400) != 0) codewords[0] += 659;

            var characters = new int[10];
            for (var index = 0; index < 10; index++)
            {
                characters[index] = codewords[index] < 1287 ? Table5of13[codewords[index]] : Table2of13[codewords[index] - 1287];
                if ((fcs & (1 << index)) != 0)
                    characters[index] = ~characters[index] & 0x1FFF;
            }

            var states = new List<int>();
            for (var bar = 0; bar < 65; bar++)
            {
                var descender = (characters[DescenderCharacters[bar]] >> DescenderBits[bar]) & 1;
                var ascender = (characters[AscenderCharacters[bar]] >> AscenderBits[bar]) & 1;
                states.Add((ascender != 0 ? StiRoyalMail4StateBarCodeType.Ascender : 0) | (descender != 0 ? StiRoyalMail4StateBarCodeType.Descender : 0));
            }

            return StiRoyalMail4StateBarCodeType.FourState(states, digits);
        }

        /// <summary>
        /// The 11-bit frame check sequence of the 102 bits of the value (generator polynomial 0xF35).
        /// </summary>
        private static int GetFrameCheckSequence(BigInteger value)
        {
            var bytes = new byte[13];
            for (var index = 12; index >= 0; index--)
            {
                bytes[index] = (byte)(value & 0xFF);
                value >>= 8;
            }

            var fcs = 0x7FF;
            for (var index = 0; index < 13; index++)
            {
                var data = bytes[index] << 3;
                for (var bit = index == 0 ? 2 : 0; bit < 8; bit++)
                {
                    fcs = ((fcs ^ (data << bit)) & 0x400) != 0 ? (fcs << 1) ^ 0xF35 : fcs << 1;
                    fcs &= 0x7FF;
                }
            }
            return fcs;
        }

        /// <summary>
        /// The characters of 13 bits with N bits on, in the order of the specification: a value and its reverse side
        /// by side from the start, the symmetric values from the end.
        /// </summary>
        private static int[] GetNof13Table(int n, int length)
        {
            var table = new int[length];
            int lower = 0, upper = length - 1;
            for (var count = 0; count < 8192; count++)
            {
                var bits = 0;
                for (var value = count; value != 0; value >>= 1) bits += value & 1;
                if (bits != n) continue;

                var reverse = 0;
                for (var bit = 0; bit < 13; bit++)
                {
                    if ((count & (1 << bit)) != 0) reverse |= 1 << (12 - bit);
                }
                if (reverse < count) continue;

                if (reverse == count)
                    table[upper--] = count;
                else
                {
                    table[lower++] = count;
                    table[lower++] = reverse;
                }
            }
            return table;
        }

        private static readonly int[] Table5of13 = GetNof13Table(5, 1287);

        private static readonly int[] Table2of13 = GetNof13Table(2, 78);

        /// <summary>
        /// The bar to character table of the specification: for each bar, the character (A to J) and its bit that give
        /// the descender, and those that give the ascender.
        /// </summary>
        private static readonly int[] DescenderCharacters =
        {
            7, 1, 9, 5, 8, 0, 2, 4, 6, 3, 5, 8, 9, 7, 3, 0, 6, 1, 7, 4, 6, 8, 9, 2, 5, 1, 7, 5, 4, 3, 8, 7, 6, 0, 2, 5, 4,
            9, 3, 0, 1, 6, 8, 2, 0, 4, 5, 9, 6, 7, 5, 2, 6, 3, 8, 5, 1, 9, 8, 7, 4, 0, 2, 6, 3
        };

        private static readonly int[] DescenderBits =
        {
            2, 10, 12, 5, 9, 1, 5, 4, 3, 9, 11, 5, 10, 1, 6, 3, 4, 1, 10, 0, 2, 11, 8, 6, 1, 12, 3, 8, 6, 4, 4, 11, 0, 6,
            1, 9, 11, 5, 3, 7, 3, 10, 7, 11, 8, 2, 10, 3, 5, 8, 0, 3, 12, 11, 8, 4, 5, 1, 3, 0, 7, 12, 9, 8, 10
        };

        private static readonly int[] AscenderCharacters =
        {
            4, 0, 2, 6, 3, 5, 1, 9, 8, 7, 1, 2, 0, 6, 4, 8, 2, 9, 5, 3, 0, 1, 3, 7, 4, 6, 8, 9, 2, 0, 5, 1, 9, 4, 3, 8, 6,
            7, 1, 2, 4, 3, 9, 5, 7, 8, 3, 0, 2, 1, 4, 0, 9, 1, 7, 0, 2, 4, 6, 3, 7, 1, 9, 5, 8
        };

        private static readonly int[] AscenderBits =
        {
            3, 0, 8, 11, 1, 12, 8, 11, 10, 6, 4, 12, 2, 7, 9, 6, 7, 9, 2, 8, 4, 0, 12, 7, 10, 9, 0, 7, 10, 5, 7, 9, 6, 8,
            2, 12, 1, 4, 2, 0, 1, 5, 4, 6, 12, 1, 0, 9, 4, 7, 5, 10, 2, 6, 9, 11, 2, 12, 6, 7, 5, 11, 0, 3, 2
        };
        #endregion
    }
}
