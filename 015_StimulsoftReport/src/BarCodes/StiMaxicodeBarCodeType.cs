using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Painters;
using ZXing.Common.ReedSolomon;

namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// Describes the MaxiCode (ISO/IEC 16023): 144 codewords of six bits in 33 rows of 30 hexagonal modules around the
    /// finder of three rings. Modes 2 and 3 carry a structured carrier message (a numeric or an alphanumeric postal code,
    /// the country code and the class of service, then the message), modes 4 and 6 a message with the standard error
    /// correction, mode 5 a shorter one with the enhanced error correction.
    /// </summary>
    public class StiMaxicodeBarCodeType : StiBarCodeTypeService
    {
        #region Properties
        public override string ServiceName => "Maxicode";

        public override string DefaultCodeValue => "MaxiCode";

        /// <summary>
        /// Gets or sets the width of the narrowest element of the bar code, in thousandths of an inch.
        /// </summary>
        [StiSerializable]
        [DefaultValue(30d)]
        [Description("Gets or sets width of the most fine element of the bar code.")]
        public override double Module { get; set; } = 30;

        /// <summary>
        /// Gets or sets the height factor of the bar code.
        /// </summary>
        [StiSerializable]
        [DefaultValue(1d)]
        [Description("Gets or sets height factor of the bar code.")]
        public override double Height { get; set; } = 1;

        /// <summary>
        /// Gets or sets the mode of the symbol. In modes 2 and 3 the code begins with the postal code, the country
        /// code and the class of service, each followed by the GS character (0x1D).
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiMaxicodeMode.Mode4)]
        [Description("Gets or sets the mode of the symbol.")]
        public StiMaxicodeMode Mode { get; set; } = StiMaxicodeMode.Mode4;
        #endregion

        #region Methods
        internal override StiBarCodeData Encode(string code)
        {
            code = code ?? string.Empty;
            var mode = (int)Mode;
            var codewords = new int[144];
            int dataLength = mode == 5 ? 68 : 84;

            List<int> message;
            if (mode == 2 || mode == 3)
            {
                var parts = code.Split(new[] { '\u001D' }, 4);
                if (parts.Length < 3)
                    throw new ArgumentException("The code of modes 2 and 3 must begin with the postal code, the country code and the class of service, each followed by GS.");

                SetPrimary(codewords, mode, parts[0], ParseNumber(parts[1]), ParseNumber(parts[2]));
                message = EncodeText(parts.Length > 3 ? parts[3] : string.Empty, dataLength);
                Array.Copy(message.ToArray(), 0, codewords, 20, dataLength);
            }
            else
            {
                // Modes 4 to 6: the mode, then the message in the 9 other codewords of the primary and in the secondary.
                message = EncodeText(code, 9 + dataLength);
                codewords[0] = mode;
                for (var index = 0; index < 9; index++)
                    codewords[index + 1] = message[index];
                for (var index = 0; index < dataLength; index++)
                    codewords[index + 20] = message[index + 9];
            }

            // The primary: 10 codewords and 10 of error correction; the secondary: its odd and even codewords each
            // with their own error correction, interleaved after the data.
            var primary = new int[20];
            Array.Copy(codewords, primary, 10);
            new ReedSolomonEncoder(GenericGF.MAXICODE_FIELD_64).encode(primary, 10);
            Array.Copy(primary, 10, codewords, 10, 10);

            var eccLength = mode == 5 ? 28 : 20;
            for (var parity = 0; parity < 2; parity++)
            {
                var block = new int[dataLength / 2 + eccLength];
                for (var index = 0; index < dataLength / 2; index++)
                    block[index] = codewords[20 + index * 2 + parity];
                new ReedSolomonEncoder(GenericGF.MAXICODE_FIELD_64).encode(block, eccLength);
                for (var index = 0; index < eccLength; index++)
                    codewords[20 + dataLength + index * 2 + parity] = block[dataLength / 2 + index];
            }

            // The modules: the bit of its codeword, the orientation modules (-2) dark, the finder and the free ones light.
            var matrix = new bool[33, 30];
            for (var row = 0; row < 33; row++)
            {
                for (var col = 0; col < 30; col++)
                {
                    var bit = BitNumbers[row, col];
                    matrix[row, col] = bit == -2 || bit >= 0 && ((codewords[bit / 6] >> (5 - bit % 6)) & 1) != 0;
                }
            }

            // The rows of hexagons are closer than their width: sqrt(3)/2.
            return new StiBarCodeData(matrix, 1, 0.866f);
        }

        /// <summary>
        /// Packs the structured carrier message into the 10 codewords of the primary message: mode 2 a postal code of
        /// up to 9 digits with its length, mode 3 one of 6 characters of the code set A.
        /// </summary>
        private static void SetPrimary(int[] codewords, int mode, string postalCode, int country, int service)
        {
            if (mode == 2)
            {
                if (postalCode.Length == 0 || postalCode.Length > 9 || Digits(postalCode) != postalCode)
                    throw new ArgumentException("The postal code of mode 2 must have 1 to 9 digits.");

                var number = int.Parse(postalCode, CultureInfo.InvariantCulture);
                var length = postalCode.Length;
                codewords[0] = ((number & 0x03) << 4) | 2;
                codewords[1] = (number & 0xFC) >> 2;
                codewords[2] = (number & 0x3F00) >> 8;
                codewords[3] = (number & 0xFC000) >> 14;
                codewords[4] = (number & 0x3F00000) >> 20;
                codewords[5] = ((number & 0x3C000000) >> 26) | ((length & 0x3) << 4);
                codewords[6] = ((length & 0x3C) >> 2) | ((country & 0x3) << 4);
            }
            else
            {
                var chars = new int[6];
                var text = postalCode.ToUpperInvariant().PadRight(6).Substring(0, 6);
                for (var index = 0; index < 6; index++)
                {
                    chars[index] = Sets[0].IndexOf(text[index]);
                    if (chars[index] < 0)
                        throw new ArgumentException($"The postal code of mode 3 can not hold the character '{text[index]}'.");
                }
                codewords[0] = ((chars[5] & 0x03) << 4) | 3;
                for (var index = 1; index < 6; index++)
                    codewords[index] = ((chars[5 - index] & 0x03) << 4) | ((chars[6 - index] & 0x3C) >> 2);
                codewords[6] = ((chars[0] & 0x3C) >> 2) | ((country & 0x3) << 4);
            }
            codewords[7] = (country & 0xFC) >> 2;
            codewords[8] = ((country & 0x300) >> 8) | ((service & 0xF) << 2);
            codewords[9] = (service & 0x3F0) >> 4;
        }

        private static int ParseNumber(string text)
        {
            if (!int.TryParse(text, NumberStyles.None, CultureInfo.InvariantCulture, out var number) || number > 999)
                throw new ArgumentException("The country code and the class of service must have 1 to 3 digits.");
            return number;
        }

        /// <summary>
        /// Encodes the text in the code sets: A or B latched, the other one shifted for a single character or latched
        /// for more, C, D and E shifted for each character, runs of 9 digits in a numeric shift; the rest padded.
        /// </summary>
        private static List<int> EncodeText(string text, int length)
        {
            var result = new List<int>();
            var set = 0;
            for (var index = 0; index < text.Length; index++)
            {
                if (index + 9 <= text.Length && Digits(text.Substring(index, 9)).Length == 9)
                {
                    var number = int.Parse(text.Substring(index, 9), CultureInfo.InvariantCulture);
                    result.Add(31);
                    for (var shift = 24; shift >= 0; shift -= 6)
                        result.Add((number >> shift) & 0x3F);
                    index += 8;
                    continue;
                }

                var c = text[index];
                var value = Sets[set].IndexOf(c);
                if (value < 0)
                {
                    var other = 1 - set;
                    value = Sets[other].IndexOf(c);
                    if (value >= 0)
                    {
                        // Latch A is 63 in B, latch B 63 in A; a shift to the other is 59.
                        if (index + 1 < text.Length && Sets[other].IndexOf(text[index + 1]) >= 0 && Sets[set].IndexOf(text[index + 1]) < 0)
                        {
                            result.Add(63);
                            set = other;
                        }
                        else
                            result.Add(59);
                    }
                    else
                    {
                        for (var shiftSet = 2; shiftSet < 5 && value < 0; shiftSet++)
                        {
                            value = Sets[shiftSet].IndexOf(c);
                            if (value >= 0) result.Add(58 + shiftSet);
                        }
                        if (value < 0)
                            throw new ArgumentException($"The code can not encode the character '{c}'.");
                    }
                }
                result.Add(value);
            }

            if (result.Count > length)
                throw new ArgumentException("The code is too long for the mode of the MaxiCode.");

            while (result.Count < length) result.Add(33);
            return result;
        }

        /// <summary>
        /// Draws the modules as hexagons, the odd rows moved by half a module, and the finder of three rings in the middle.
        /// </summary>
        internal override void DrawModules(object context, IStiBarCodePainter painter, StiBarCodeData data, float x, float y, float moduleWidth, float moduleHeight, StiBrush brush)
        {
            var halfWidth = moduleWidth / 2 * 0.95f;
            var quarterHeight = moduleWidth / 1.732f / 2 * 0.95f;
            for (var row = 0; row < 33; row++)
            {
                for (var col = 0; col < 30; col++)
                {
                    if (!data.Matrix[row, col]) continue;

                    var cx = x + (col + 0.5f + (row & 1) * 0.5f) * moduleWidth;
                    var cy = y + (row + 0.5f) * moduleHeight;
                    painter.BaseFillPolygon(context, brush, new[]
                    {
                        new PointF(cx, cy - quarterHeight * 2), new PointF(cx + halfWidth, cy - quarterHeight),
                        new PointF(cx + halfWidth, cy + quarterHeight), new PointF(cx, cy + quarterHeight * 2),
                        new PointF(cx - halfWidth, cy + quarterHeight), new PointF(cx - halfWidth, cy - quarterHeight)
                    });
                }
            }

            var centerX = x + 14.5f * moduleWidth;
            var centerY = y + 16.5f * moduleHeight;
            var circles = new List<List<PointF>>();
            foreach (var radius in FinderRadii)
            {
                var points = new List<PointF>();
                for (var step = 0; step < 72; step++)
                {
                    var angle = step * Math.PI / 36;
                    points.Add(new PointF(centerX + (float)(Math.Cos(angle) * radius * moduleWidth), centerY + (float)(Math.Sin(angle) * radius * moduleWidth)));
                }
                circles.Add(points);
            }
            painter.BaseFillPolygons(context, brush, circles);
        }

        /// <summary>
        /// The radii of the edges of the three dark rings of the finder, in module widths.
        /// </summary>
        private static readonly float[] FinderRadii = { 4.57f, 3.78f, 2.99f, 2.20f, 1.40f, 0.61f };

        /// <summary>
        /// The code sets A to E; '\uFFFF' stands for the values that are no characters (shifts, latches, pads).
        /// </summary>
        private static readonly string[] Sets =
        {
            "\u000DABCDEFGHIJKLMNOPQRSTUVWXYZ\uFFFF\u001C\u001D\u001E\uFFFF \uFFFF\u0022#$%&'()*+,-./0123456789:\uFFFF\uFFFF\uFFFF\uFFFF\uFFFF",
            "`abcdefghijklmnopqrstuvwxyz\uFFFF\u001C\u001D\u001E\uFFFF{\uFFFF}~\u007F;<=>?[\u005C]^_ ,./:@!|\uFFFF\uFFFF\uFFFF\uFFFF\uFFFF\uFFFF\uFFFF\uFFFF\uFFFF",
            "\u00C0\u00C1\u00C2\u00C3\u00C4\u00C5\u00C6\u00C7\u00C8\u00C9\u00CA\u00CB\u00CC\u00CD\u00CE\u00CF\u00D0\u00D1\u00D2\u00D3\u00D4\u00D5\u00D6\u00D7\u00D8\u00D9\u00DA\uFFFF\u001C\u001D\u001E\uFFFF\u00DB\u00DC\u00DD\u00DE\u00DF\u00AA\u00AC\u00B1\u00B2\u00B3\u00B5\u00B9\u00BA\u00BC\u00BD\u00BE\u0080\u0081\u0082\u0083\u0084\u0085\u0086\u0087\u0088\u0089\uFFFF \uFFFF\uFFFF\uFFFF\uFFFF",
            "\u00E0\u00E1\u00E2\u00E3\u00E4\u00E5\u00E6\u00E7\u00E8\u00E9\u00EA\u00EB\u00EC\u00ED\u00EE\u00EF\u00F0\u00F1\u00F2\u00F3\u00F4\u00F5\u00F6\u00F7\u00F8\u00F9\u00FA\uFFFF\u001C\u001D\u001E\uFFFF\u00FB\u00FC\u00FD\u00FE\u00FF\u00A1\u00A8\u00AB\u00AF\u00B0\u00B4\u00B7\u00B8\u00BB\u00BF\u008A\u008B\u008C\u008D\u008E\u008F\u0090\u0091\u0092\u0093\u0094\uFFFF \uFFFF\uFFFF\uFFFF\uFFFF",
            "\u0000\u0001\u0002\u0003\u0004\u0005\u0006\u0007\u0008\u0009\u000A\u000B\u000C\u000D\u000E\u000F\u0010\u0011\u0012\u0013\u0014\u0015\u0016\u0017\u0018\u0019\u001A\uFFFF\uFFFF\uFFFF\u001B\uFFFF\u001C\u001D\u001E\u001F\u009F\u00A0\u00A2\u00A3\u00A4\u00A5\u00A6\u00A7\u00A9\u00AD\u00AE\u00B6\u0095\u0096\u0097\u0098\u0099\u009A\u009B\u009C\u009D\u009E\uFFFF \uFFFF\uFFFF\uFFFF\uFFFF"
        };

        /// <summary>
        /// The bit of the codewords (codeword * 6 + bit from the most significant) of each module, [row, column]:
        /// -2 an orientation module (dark), -1 and -3 the light modules of the orientation and of the finder.
        /// </summary>
        private static readonly int[,] BitNumbers =
        {
            { 121, 120, 127, 126, 133, 132, 139, 138, 145, 144, 151, 150, 157, 156, 163, 162, 169, 168, 175, 174, 181, 180, 187, 186, 193, 192, 199, 198, -2, -2 },
            { 123, 122, 129, 128, 135, 134, 141, 140, 147, 146, 153, 152, 159, 158, 165, 164, 171, 170, 177, 176, 183, 182, 189, 188, 195, 194, 201, 200, 816, -3 },
            { 125, 124, 131, 130, 137, 136, 143, 142, 149, 148, 155, 154, 161, 160, 167, 166, 173, 172, 179, 178, 185, 184, 191, 190, 197, 196, 203, 202, 818, 817 },
            { 283, 282, 277, 276, 271, 270, 265, 264, 259, 258, 253, 252, 247, 246, 241, 240, 235, 234, 229, 228, 223, 222, 217, 216, 211, 210, 205, 204, 819, -3 },
            { 285, 284, 279, 278, 273, 272, 267, 266, 261, 260, 255, 254, 249, 248, 243, 242, 237, 236, 231, 230, 225, 224, 219, 218, 213, 212, 207, 206, 821, 820 },
            { 287, 286, 281, 280, 275, 274, 269, 268, 263, 262, 257, 256, 251, 250, 245, 244, 239, 238, 233, 232, 227, 226, 221, 220, 215, 214, 209, 208, 822, -3 },
            { 289, 288, 295, 294, 301, 300, 307, 306, 313, 312, 319, 318, 325, 324, 331, 330, 337, 336, 343, 342, 349, 348, 355, 354, 361, 360, 367, 366, 824, 823 },
            { 291, 290, 297, 296, 303, 302, 309, 308, 315, 314, 321, 320, 327, 326, 333, 332, 339, 338, 345, 344, 351, 350, 357, 356, 363, 362, 369, 368, 825, -3 },
            { 293, 292, 299, 298, 305, 304, 311, 310, 317, 316, 323, 322, 329, 328, 335, 334, 341, 340, 347, 346, 353, 352, 359, 358, 365, 364, 371, 370, 827, 826 },
            { 409, 408, 403, 402, 397, 396, 391, 390, 79, 78, -2, -2, 13, 12, 37, 36, 2, -1, 44, 43, 109, 108, 385, 384, 379, 378, 373, 372, 828, -3 },
            { 411, 410, 405, 404, 399, 398, 393, 392, 81, 80, 40, -2, 15, 14, 39, 38, 3, -1, -1, 45, 111, 110, 387, 386, 381, 380, 375, 374, 830, 829 },
            { 413, 412, 407, 406, 401, 400, 395, 394, 83, 82, 41, -3, -3, -3, -3, -3, 5, 4, 47, 46, 113, 112, 389, 388, 383, 382, 377, 376, 831, -3 },
            { 415, 414, 421, 420, 427, 426, 103, 102, 55, 54, 16, -3, -3, -3, -3, -3, -3, -3, 20, 19, 85, 84, 433, 432, 439, 438, 445, 444, 833, 832 },
            { 417, 416, 423, 422, 429, 428, 105, 104, 57, 56, -3, -3, -3, -3, -3, -3, -3, -3, 22, 21, 87, 86, 435, 434, 441, 440, 447, 446, 834, -3 },
            { 419, 418, 425, 424, 431, 430, 107, 106, 59, 58, -3, -3, -3, -3, -3, -3, -3, -3, -3, 23, 89, 88, 437, 436, 443, 442, 449, 448, 836, 835 },
            { 481, 480, 475, 474, 469, 468, 48, -2, 30, -3, -3, -3, -3, -3, -3, -3, -3, -3, -3, 0, 53, 52, 463, 462, 457, 456, 451, 450, 837, -3 },
            { 483, 482, 477, 476, 471, 470, 49, -1, -2, -3, -3, -3, -3, -3, -3, -3, -3, -3, -3, -3, -2, -1, 465, 464, 459, 458, 453, 452, 839, 838 },
            { 485, 484, 479, 478, 473, 472, 51, 50, 31, -3, -3, -3, -3, -3, -3, -3, -3, -3, -3, 1, -2, 42, 467, 466, 461, 460, 455, 454, 840, -3 },
            { 487, 486, 493, 492, 499, 498, 97, 96, 61, 60, -3, -3, -3, -3, -3, -3, -3, -3, -3, 26, 91, 90, 505, 504, 511, 510, 517, 516, 842, 841 },
            { 489, 488, 495, 494, 501, 500, 99, 98, 63, 62, -3, -3, -3, -3, -3, -3, -3, -3, 28, 27, 93, 92, 507, 506, 513, 512, 519, 518, 843, -3 },
            { 491, 490, 497, 496, 503, 502, 101, 100, 65, 64, 17, -3, -3, -3, -3, -3, -3, -3, 18, 29, 95, 94, 509, 508, 515, 514, 521, 520, 845, 844 },
            { 559, 558, 553, 552, 547, 546, 541, 540, 73, 72, 32, -3, -3, -3, -3, -3, -3, 10, 67, 66, 115, 114, 535, 534, 529, 528, 523, 522, 846, -3 },
            { 561, 560, 555, 554, 549, 548, 543, 542, 75, 74, -2, -1, 7, 6, 35, 34, 11, -2, 69, 68, 117, 116, 537, 536, 531, 530, 525, 524, 848, 847 },
            { 563, 562, 557, 556, 551, 550, 545, 544, 77, 76, -2, 33, 9, 8, 25, 24, -1, -2, 71, 70, 119, 118, 539, 538, 533, 532, 527, 526, 849, -3 },
            { 565, 564, 571, 570, 577, 576, 583, 582, 589, 588, 595, 594, 601, 600, 607, 606, 613, 612, 619, 618, 625, 624, 631, 630, 637, 636, 643, 642, 851, 850 },
            { 567, 566, 573, 572, 579, 578, 585, 584, 591, 590, 597, 596, 603, 602, 609, 608, 615, 614, 621, 620, 627, 626, 633, 632, 639, 638, 645, 644, 852, -3 },
            { 569, 568, 575, 574, 581, 580, 587, 586, 593, 592, 599, 598, 605, 604, 611, 610, 617, 616, 623, 622, 629, 628, 635, 634, 641, 640, 647, 646, 854, 853 },
            { 727, 726, 721, 720, 715, 714, 709, 708, 703, 702, 697, 696, 691, 690, 685, 684, 679, 678, 673, 672, 667, 666, 661, 660, 655, 654, 649, 648, 855, -3 },
            { 729, 728, 723, 722, 717, 716, 711, 710, 705, 704, 699, 698, 693, 692, 687, 686, 681, 680, 675, 674, 669, 668, 663, 662, 657, 656, 651, 650, 857, 856 },
            { 731, 730, 725, 724, 719, 718, 713, 712, 707, 706, 701, 700, 695, 694, 689, 688, 683, 682, 677, 676, 671, 670, 665, 664, 659, 658, 653, 652, 858, -3 },
            { 733, 732, 739, 738, 745, 744, 751, 750, 757, 756, 763, 762, 769, 768, 775, 774, 781, 780, 787, 786, 793, 792, 799, 798, 805, 804, 811, 810, 860, 859 },
            { 735, 734, 741, 740, 747, 746, 753, 752, 759, 758, 765, 764, 771, 770, 777, 776, 783, 782, 789, 788, 795, 794, 801, 800, 807, 806, 813, 812, 861, -3 },
            { 737, 736, 743, 742, 749, 748, 755, 754, 761, 760, 767, 766, 773, 772, 779, 778, 785, 784, 791, 790, 797, 796, 803, 802, 809, 808, 815, 814, 863, 862 }
        };
        #endregion
    }
}
