using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using ZXing;

namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// Describes the RM4SCC bar code of the Royal Mail: digits and capital letters in four-state bars, with the start and stop bars and the check character.
    /// </summary>
    public class StiRoyalMail4StateBarCodeType : StiBarCodeTypeService
    {
        #region Properties
        public override string ServiceName => "Royal Mail 4-state";

        public override string DefaultCodeValue => "SN34RD1A";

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
            var values = GetValues(code);

            var states = new List<int> { Ascender };
            int rows = 0, cols = 0;
            foreach (var value in values)
            {
                states.AddRange(GetStates(value));
                rows += value / 6 + 1;
                cols += value % 6 + 1;
            }
            states.AddRange(GetStates(((rows - 1) % 6) * 6 + (cols - 1) % 6));
            states.Add(Full);

            return FourState(states, code.ToUpperInvariant());
        }

        internal const int Tracker = 0;
        internal const int Ascender = 1;
        internal const int Descender = 2;
        internal const int Full = 3;

        private const string Alphabet = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        private static readonly string[] Patterns = { "0011", "0101", "0110", "1001", "1010", "1100" };

        /// <summary>
        /// The places of the characters in the table of six rows and six columns.
        /// </summary>
        internal static List<int> GetValues(string code)
        {
            var values = new List<int>();
            foreach (var c in code.ToUpperInvariant())
            {
                var value = Alphabet.IndexOf(c);
                if (value < 0)
                    throw new ArgumentException($"The code can not encode the character '{c}'.");
                values.Add(value);
            }
            return values;
        }

        /// <summary>
        /// The four bars of a character: its row gives the ascenders, its column the descenders.
        /// </summary>
        internal static IEnumerable<int> GetStates(int value)
        {
            var top = Patterns[value / 6];
            var bottom = Patterns[value % 6];
            for (var index = 0; index < 4; index++)
                yield return (top[index] == '1' ? Ascender : 0) | (bottom[index] == '1' ? Descender : 0);
        }

        /// <summary>
        /// The bars of the states, a module each with a space of a module between them.
        /// </summary>
        internal static StiBarCodeData FourState(List<int> states, string text)
        {
            var data = new StiBarCodeData(new bool[states.Count * 2 - 1], text, 4);
            data.BarTops = new float[data.Bars.Length];
            data.BarBottoms = new float[data.Bars.Length];
            for (var index = 0; index < states.Count; index++)
            {
                data.Bars[index * 2] = true;
                data.BarTops[index * 2] = (states[index] & Ascender) != 0 ? 0 : 0.375f;
                data.BarBottoms[index * 2] = (states[index] & Descender) != 0 ? 1 : 0.625f;
            }
            return data;
        }
        #endregion
    }
}
