using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using Stimulsoft.Base.Serializing;
using ZXing.Common.ReedSolomon;

namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// Describes the Micro QR Code (ISO/IEC 18004): the symbols M1 to M4 of 11 to 17 modules with one finder pattern, the
    /// data in the numeric, alphanumeric or byte mode with the Reed-Solomon codewords of the error correction level, under
    /// the best of the four masks.
    /// </summary>
    public class StiMicroQRCodeBarCodeType : StiBarCodeTypeService
    {
        #region Properties
        public override string ServiceName => "Micro QR Code";

        public override string DefaultCodeValue => "12345678";

        /// <summary>
        /// Gets or sets the width of the narrowest element of the bar code, in thousandths of an inch.
        /// </summary>
        [StiSerializable]
        [DefaultValue(40d)]
        [Description("Gets or sets width of the most fine element of the bar code.")]
        public override double Module { get; set; } = 40;

        /// <summary>
        /// Gets or sets the height factor of the bar code.
        /// </summary>
        [StiSerializable]
        [DefaultValue(1d)]
        [Description("Gets or sets height factor of the bar code.")]
        public override double Height { get; set; } = 1;

        /// <summary>
        /// Gets or sets the error correction level: Level0 detects errors only (M1), Level1 to Level3 are L, M and Q;
        /// Automatic takes the lowest level of the smallest symbol that holds the code.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiMicroQRCodeErrorCorrectionLevel.Automatic)]
        [Description("Gets or sets the error correction level.")]
        public StiMicroQRCodeErrorCorrectionLevel ErrorCorrectionLevel { get; set; } = StiMicroQRCodeErrorCorrectionLevel.Automatic;

        /// <summary>
        /// Gets or sets the size of the symbol (M1 to M4); Automatic takes the smallest one that holds the code.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiMicroQRCodeSize.Automatic)]
        [Description("Gets or sets the size of the symbol.")]
        public StiMicroQRCodeSize MatrixSize { get; set; } = StiMicroQRCodeSize.Automatic;
        #endregion

        #region Methods
        internal override StiBarCodeData Encode(string code)
        {
            code = code ?? string.Empty;
            var mode = code.All(c => c >= '0' && c <= '9') ? 0 : code.All(c => Alphanumeric.IndexOf(c) >= 0) ? 1 : 2;
            var bytes = mode == 2 ? GetBytes(code) : null;

            // The symbols in their order: the version (1 to 4), the level (0 detection, 1 L, 2 M, 3 Q), the data bits
            // and the error correction codewords.
            foreach (var symbol in Symbols)
            {
                if (MatrixSize != StiMicroQRCodeSize.Automatic && symbol[0] != (int)MatrixSize) continue;
                if (ErrorCorrectionLevel != StiMicroQRCodeErrorCorrectionLevel.Automatic && symbol[1] != (int)ErrorCorrectionLevel - 1) continue;

                var bits = GetBits(code, bytes, mode, symbol[0]);
                if (bits != null && bits.Count <= symbol[2])
                    return new StiBarCodeData(GetMatrix(bits, symbol), 2);
            }
            throw new ArgumentException("The code is too long for the Micro QR Code.");
        }

        /// <summary>
        /// The bits of the mode indicator, the character count and the data in the version; null when the version has
        /// not the mode or the count does not fit.
        /// </summary>
        private static List<bool> GetBits(string code, byte[] bytes, int mode, int version)
        {
            if (mode > version - 1 || mode == 2 && version < 3) return null;

            var count = mode == 2 ? bytes.Length : code.Length;
            var countBits = mode == 0 ? version + 2 : version + 1;
            if (count >= 1 << countBits) return null;

            var bits = new List<bool>();
            Add(bits, mode, version - 1);
            Add(bits, count, countBits);
            if (mode == 0)
            {
                for (var index = 0; index < code.Length; index += 3)
                {
                    var group = code.Substring(index, Math.Min(3, code.Length - index));
                    Add(bits, int.Parse(group), group.Length * 3 + 1);
                }
            }
            else if (mode == 1)
            {
                for (var index = 0; index < code.Length; index += 2)
                {
                    if (index + 1 < code.Length)
                        Add(bits, Alphanumeric.IndexOf(code[index]) * 45 + Alphanumeric.IndexOf(code[index + 1]), 11);
                    else
                        Add(bits, Alphanumeric.IndexOf(code[index]), 6);
                }
            }
            else
            {
                foreach (var b in bytes)
                    Add(bits, b, 8);
            }
            return bits;
        }

        private static byte[] GetBytes(string code)
        {
            // ISO 8859-1 is the default character set of the byte mode.
            if (code.All(c => c < 256)) return code.Select(c => (byte)c).ToArray();
            throw new ArgumentException("The Micro QR Code encodes the characters of ISO 8859-1 only.");
        }

        private static void Add(List<bool> bits, int value, int count)
        {
            for (var bit = count - 1; bit >= 0; bit--)
                bits.Add(((value >> bit) & 1) != 0);
        }

        /// <summary>
        /// Completes the data (terminator, pad bits and pad codewords), adds the error correction and places the
        /// codewords into the symbol under the best mask, with the format information.
        /// </summary>
        private static bool[,] GetMatrix(List<bool> bits, int[] symbol)
        {
            int version = symbol[0], capacity = symbol[2], eccCount = symbol[3];
            var dataCount = (capacity + 7) / 8;

            // The terminator: 3, 5, 7 or 9 zero bits, as far as the capacity allows; then zeros to the end of a codeword.
            Add(bits, 0, Math.Min(version * 2 + 1, capacity - bits.Count));
            while (bits.Count < capacity && bits.Count % 8 != 0)
                bits.Add(false);
            for (var pad = 0; bits.Count < capacity; pad++)
                Add(bits, capacity - bits.Count == 4 ? 0 : pad % 2 == 0 ? 0xEC : 0x11, capacity - bits.Count == 4 ? 4 : 8);

            // The codewords; the short last one of M1 and M3 has its 4 bits in the high half.
            var codewords = new int[dataCount + eccCount];
            for (var index = 0; index < capacity; index++)
            {
                if (bits[index]) codewords[index / 8] |= 0x80 >> (index % 8);
            }
            new ReedSolomonEncoder(GenericGF.QR_CODE_FIELD_256).encode(codewords, eccCount);

            var stream = new List<bool>(bits);
            for (var index = dataCount; index < codewords.Length; index++)
                Add(stream, codewords[index], 8);

            var size = version * 2 + 9;
            var function = new bool[size, size];
            var matrix = new bool[size, size];
            for (var row = 0; row < size; row++)
            {
                for (var col = 0; col < size; col++)
                {
                    // The finder with its separator, the format information, the timing patterns of the row and column 0.
                    if (row < 9 && col < 9 || row == 0 || col == 0)
                    {
                        function[row, col] = true;
                        if (row < 7 && col < 7)
                            matrix[row, col] = row == 0 || row == 6 || col == 0 || col == 6 || row >= 2 && row <= 4 && col >= 2 && col <= 4;
                        else if (row == 0 && col > 7 || col == 0 && row > 7)
                            matrix[row, col] = (row + col) % 2 == 0;
                    }
                }
            }

            // The bits in columns of two from the bottom right, up and down in turn.
            var position = 0;
            var upward = true;
            for (var right = size - 1; right > 0; right -= 2, upward = !upward)
            {
                for (var step = 0; step < size; step++)
                {
                    var row = upward ? size - 1 - step : step;
                    for (var col = right; col > right - 2; col--)
                    {
                        if (function[row, col]) continue;
                        matrix[row, col] = position < stream.Count && stream[position];
                        position++;
                    }
                }
            }

            bool[,] best = null;
            var bestScore = -1;
            for (var mask = 0; mask < 4; mask++)
            {
                var masked = (bool[,])matrix.Clone();
                for (var row = 0; row < size; row++)
                {
                    for (var col = 0; col < size; col++)
                    {
                        if (!function[row, col] && IsMasked(mask, row, col)) masked[row, col] = !masked[row, col];
                    }
                }

                // The format information: the symbol number and the mask, BCH (15,5), masked by 0x4445.
                var format = (symbol[4] << 2) | mask;
                var remainder = format << 10;
                for (var bit = 14; bit >= 10; bit--)
                {
                    if ((remainder & (1 << bit)) != 0) remainder ^= 0x537 << (bit - 10);
                }
                format = ((format << 10) | remainder) ^ 0x4445;
                for (var bit = 0; bit < 15; bit++)
                {
                    var dark = ((format >> bit) & 1) != 0;
                    if (bit < 7) masked[bit + 1, 8] = dark;
                    else masked[8, 15 - bit] = dark;
                }

                // The score: the dark modules of the right and the bottom edges, the fewer counted 16 times.
                int sum1 = 0, sum2 = 0;
                for (var index = 1; index < size; index++)
                {
                    if (masked[index, size - 1]) sum1++;
                    if (masked[size - 1, index]) sum2++;
                }
                var score = sum1 <= sum2 ? sum1 * 16 + sum2 : sum2 * 16 + sum1;
                if (score > bestScore)
                {
                    bestScore = score;
                    best = masked;
                }
            }
            return best;
        }

        private static bool IsMasked(int mask, int row, int col)
        {
            switch (mask)
            {
                case 0: return row % 2 == 0;
                case 1: return (row / 2 + col / 3) % 2 == 0;
                case 2: return (row * col % 2 + row * col % 3) % 2 == 0;
                default: return ((row + col) % 2 + row * col % 3) % 2 == 0;
            }
        }

        private const string Alphanumeric = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ $%*+-./:";

        /// <summary>
        /// The symbols: version, level (0 detection, 1 L, 2 M, 3 Q), data bits, error correction codewords, symbol number.
        /// </summary>
        private static readonly int[][] Symbols =
        {
            new[] { 1, 0, 20, 2, 0 },
            new[] { 2, 1, 40, 5, 1 },
            new[] { 2, 2, 32, 6, 2 },
            new[] { 3, 1, 84, 6, 3 },
            new[] { 3, 2, 68, 8, 4 },
            new[] { 4, 1, 128, 8, 5 },
            new[] { 4, 2, 112, 10, 6 },
            new[] { 4, 3, 80, 14, 7 }
        };
        #endregion
    }
}
