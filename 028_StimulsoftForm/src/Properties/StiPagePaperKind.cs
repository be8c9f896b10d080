/*
 * Represents a page size as a paper kind plus a width and height in units of 96 per inch, backed
 * by a fixed table of standard sizes. The table converts inch and millimetre measurements once, at
 * type initialization, and StandardPaperKinds lists its kinds in table order. Factories and With
 * methods resolve through the table: a size that exactly matches an entry takes that entry's kind,
 * and any other size becomes Custom. Values are immutable structs compared on kind, width and
 * height together.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Drawing.Printing;
using System.Linq;

namespace Stimulsoft.Form.Properties
{
    [DebuggerDisplay("\"{" + nameof(Kind) + "}\", {" + nameof(Width) + "} x {" + nameof(Height) + "}")]
    public struct StiPagePaperKind : IEquatable<StiPagePaperKind>
    {
        /// <summary>
        /// Filled in the static constructor from the table below, so its order is the table order;
        /// read-only so callers cannot change the set of offered kinds.
        /// </summary>
        public static readonly ReadOnlyCollection<PaperKind> StandardPaperKinds;

        /// <summary>
        /// Sizes are rounded to whole units at creation, and several kinds share one size: Letter,
        /// LetterSmall and Note all become 816 x 1056, and A4, A4Small and A4Transverse all become
        /// 794 x 1123, so FromSize resolves such ties to the earliest entry. Rotated entries swap
        /// width and height, so orientation is part of the match.
        /// </summary>
        private static readonly List<StiPagePaperKind> availableStandardSizes = new List<StiPagePaperKind>()
        {
            Inches   (PaperKind.Letter,         8.5M,    11),
            Inches   (PaperKind.Legal,          8.5M,    14),
            Millimeters(PaperKind.A4,           210,     297),
            Inches   (PaperKind.CSheet,         17,      22),
            Inches   (PaperKind.DSheet,         22,      34),
            Inches   (PaperKind.ESheet,         34,      44),
            Inches   (PaperKind.LetterSmall,    8.5M,   11),
            Inches   (PaperKind.Tabloid,        11,      17),
            Inches   (PaperKind.Ledger,         17,      11),
            Inches   (PaperKind.Statement,      5.5M,    8.5M),
            Inches   (PaperKind.Executive,      7.25M,   10.5M),
            Millimeters(PaperKind.A3,           297,     420),
            Millimeters(PaperKind.A4Small,      210,     297),
            Millimeters(PaperKind.A5,           148,     210),
            Millimeters(PaperKind.B4,           250,     354),
            Millimeters(PaperKind.B5,           182,     257),
            Inches   (PaperKind.Folio,          8.5M,   13),
            Millimeters(PaperKind.Quarto,       215,     275),
            Inches   (PaperKind.Standard10x14,  10,      14),
            Inches   (PaperKind.Standard11x17,  11,      17),
            Inches   (PaperKind.Note,           8.5M,   11),
            Inches   (PaperKind.Number9Envelope,  3.875M,  8.875M),
            Inches   (PaperKind.Number10Envelope, 4.125M,  9.5M),
            Inches   (PaperKind.Number11Envelope, 4.5M,  10.375M),
            Inches   (PaperKind.Number12Envelope, 4.75M, 11),
            Inches   (PaperKind.Number14Envelope, 5,     11.5M),
            Millimeters(PaperKind.DLEnvelope,     110,   220),
            Millimeters(PaperKind.C5Envelope,     162,   229),
            Millimeters(PaperKind.C3Envelope,     324,   458),
            Millimeters(PaperKind.C4Envelope,     229,   324),
            Millimeters(PaperKind.C6Envelope,     114,   162),
            Millimeters(PaperKind.C65Envelope,    114,   229),
            Millimeters(PaperKind.B4Envelope,     250,   353),
            Millimeters(PaperKind.B5Envelope,     176,   250),
            Millimeters(PaperKind.B6Envelope,     176,   125),
            Millimeters(PaperKind.ItalyEnvelope,  110,   230),
            Inches   (PaperKind.MonarchEnvelope,  3.875M,  7.5M),
            Inches   (PaperKind.PersonalEnvelope, 3.625M,  6.5M),
            Inches   (PaperKind.USStandardFanfold, 14.875M,  11),
            Inches   (PaperKind.GermanStandardFanfold, 8.5M, 12),
            Inches   (PaperKind.GermanLegalFanfold, 8.5M,  13),
            Millimeters(PaperKind.IsoB4,          250,     353),
            Millimeters(PaperKind.JapanesePostcard, 100,   148),
            Inches   (PaperKind.Standard9x11,     9,       11),
            Inches   (PaperKind.Standard10x11,    10,      11),
            Inches   (PaperKind.Standard15x11,    15,      11),
            Millimeters(PaperKind.InviteEnvelope, 220,     220),
            Inches   (PaperKind.LetterExtra,      9.275M,  12),
            Inches   (PaperKind.LegalExtra,       9.275M,  15),
            Inches   (PaperKind.TabloidExtra,     11.69M,  18),
            Inches   (PaperKind.A4Extra,          9.27M,   12.69M),
            Inches   (PaperKind.LetterTransverse, 8.275M,  11),
            Millimeters(PaperKind.A4Transverse,   210,     297),
            Inches   (PaperKind.LetterExtraTransverse, 9.275M, 12),
            Millimeters(PaperKind.APlus,          227,     356),
            Millimeters(PaperKind.BPlus,          305,     487),
            Inches   (PaperKind.LetterPlus,       8.5M,    12.69M),
            Millimeters(PaperKind.A4Plus,         210,     330),
            Millimeters(PaperKind.A5Transverse,   148,     210),
            Millimeters(PaperKind.B5Transverse,   182,     257),
            Millimeters(PaperKind.A3Extra,        322,     445),
            Millimeters(PaperKind.A5Extra,        174,     235),
            Millimeters(PaperKind.B5Extra,        201,     276),
            Millimeters(PaperKind.A2,             420,     594),
            Millimeters(PaperKind.A3Transverse,   297,     420),
            Millimeters(PaperKind.A3ExtraTransverse, 322,  445),
            Millimeters(PaperKind.JapaneseDoublePostcard, 200, 148),
            Millimeters(PaperKind.A6,             105,     148),
            Millimeters(PaperKind.JapaneseEnvelopeKakuNumber2, 240, 332),
            Millimeters(PaperKind.JapaneseEnvelopeKakuNumber3, 216, 277),
            Millimeters(PaperKind.JapaneseEnvelopeChouNumber3, 120, 235),
            Millimeters(PaperKind.JapaneseEnvelopeChouNumber4, 90,  205),
            Inches   (PaperKind.LetterRotated,    11,      8.5M),
            Millimeters(PaperKind.A3Rotated, 420,                297),
            Millimeters(PaperKind.A4Rotated, 297,                210),
            Millimeters(PaperKind.A5Rotated, 210,                148),
            Millimeters(PaperKind.B4JisRotated, 364,             257),
            Millimeters(PaperKind.B5JisRotated, 257,             182),
            Millimeters(PaperKind.JapanesePostcardRotated, 148,  100),
            Millimeters(PaperKind.JapaneseDoublePostcardRotated, 148, 200),
            Millimeters(PaperKind.A6Rotated, 148,                105),
            Millimeters(PaperKind.JapaneseEnvelopeKakuNumber2Rotated, 332, 240),
            Millimeters(PaperKind.JapaneseEnvelopeKakuNumber3Rotated, 277, 216),
            Millimeters(PaperKind.JapaneseEnvelopeChouNumber3Rotated, 235, 120),
            Millimeters(PaperKind.JapaneseEnvelopeChouNumber4Rotated, 205, 90),
            Millimeters(PaperKind.B6Jis,          128,     182),
            Millimeters(PaperKind.B6JisRotated,   182,     128),
            Inches   (PaperKind.Standard12x11,    12,      11),
            Millimeters(PaperKind.JapaneseEnvelopeYouNumber4, 105, 235),
            Millimeters(PaperKind.JapaneseEnvelopeYouNumber4Rotated, 235, 105),
            Millimeters(PaperKind.Prc16K,         146,     215),
            Millimeters(PaperKind.Prc32K,         97,      151),
            Millimeters(PaperKind.Prc32KBig,      97,      151),
            Millimeters(PaperKind.PrcEnvelopeNumber1, 102, 165),
            Millimeters(PaperKind.PrcEnvelopeNumber2, 102, 176),
            Millimeters(PaperKind.PrcEnvelopeNumber3, 125, 176),
            Millimeters(PaperKind.PrcEnvelopeNumber4, 110, 208),
            Millimeters(PaperKind.PrcEnvelopeNumber5, 110, 220),
            Millimeters(PaperKind.PrcEnvelopeNumber6, 120, 230),
            Millimeters(PaperKind.PrcEnvelopeNumber7, 160, 230),
            Millimeters(PaperKind.PrcEnvelopeNumber8, 120, 309),
            Millimeters(PaperKind.PrcEnvelopeNumber9, 229, 324),
            Millimeters(PaperKind.PrcEnvelopeNumber10, 324, 458),
            Millimeters(PaperKind.Prc16KRotated,  215,     146),
            Millimeters(PaperKind.Prc32KRotated,  151,     97),
            Millimeters(PaperKind.Prc32KBigRotated, 151,   97),
            Millimeters(PaperKind.PrcEnvelopeNumber1Rotated, 165, 102),
            Millimeters(PaperKind.PrcEnvelopeNumber2Rotated, 176, 102),
            Millimeters(PaperKind.PrcEnvelopeNumber3Rotated, 176, 125),
            Millimeters(PaperKind.PrcEnvelopeNumber4Rotated, 208, 110),
            Millimeters(PaperKind.PrcEnvelopeNumber5Rotated, 220, 110),
            Millimeters(PaperKind.PrcEnvelopeNumber6Rotated, 230, 120),
            Millimeters(PaperKind.PrcEnvelopeNumber7Rotated, 230, 160),
            Millimeters(PaperKind.PrcEnvelopeNumber8Rotated, 309, 120),
            Millimeters(PaperKind.PrcEnvelopeNumber9Rotated, 324, 229),
            Millimeters(PaperKind.PrcEnvelopeNumber10Rotated, 458, 324),
        };

        /// <summary>
        /// Field initializers run before this body, so the table is already filled when the kinds
        /// are projected from it.
        /// </summary>
        static StiPagePaperKind()
        {
            StandardPaperKinds = availableStandardSizes.Select(s => s.Kind).ToList().AsReadOnly();
        }

        public static StiPagePaperKind FromStandardPaperKind(PaperKind standardPaperKind)
        {
            // Custom has no fixed size and so has no table entry; FromSize is the way to build
            // one.
            if (standardPaperKind == PaperKind.Custom)
            {
                throw new InvalidOperationException($"Cannot create custom {nameof(StiPagePaperKind)}. Use {nameof(StiPagePaperKind)}.{nameof(FromSize)} instead.");
            }

            // Single throws InvalidOperationException when the kind has no entry in the table, and
            // also when it has more than one.
            return availableStandardSizes.Single(paperKind => paperKind.Kind == standardPaperKind);
        }

        public static StiPagePaperKind FromSize(decimal width, decimal height)
        {
            // Matching is exact on the rounded unit values: 794 x 1123 yields A4, but 793.7 x
            // 1122.5 falls through to Custom. FindIndex returns the first match, which settles the
            // shared sizes noted on the table.
            var standardPageKindIndex = availableStandardSizes.FindIndex(standardKind => standardKind.Width == width && standardKind.Height == height);
            if (standardPageKindIndex == -1) //not standard
            {
                // An unmatched size keeps the given numbers as they are, zero or negative ones
                // included, since nothing here checks them.
                return new StiPagePaperKind(PaperKind.Custom, width, height);
            }

            return availableStandardSizes[standardPageKindIndex];
        }
        
        /// <summary>
        /// Converts at 96 units per inch and rounds to a whole unit, e.g. Letter 8.5 x 11 becomes
        /// 816 x 1056.
        /// </summary>
        private static StiPagePaperKind Inches(PaperKind kind, decimal width, decimal height)
        {
            return new StiPagePaperKind(
                kind,
                Math.Round(width * 96),
                Math.Round(height * 96));
        }
        
        /// <summary>
        /// Converts at 480/127 units per millimetre, which is 96 per inch over 25.4 mm per inch,
        /// then rounds: A4's 210 mm gives 100800/127 = 793.70 and rounds to 794, and 297 mm gives
        /// 1122.52 and rounds to 1123. Math.Round on decimal rounds midpoints to even.
        /// </summary>
        private static StiPagePaperKind Millimeters(PaperKind kind, decimal width, decimal height)
        {
            return new StiPagePaperKind(
                kind,
                Math.Round(width * 480 / 127),
                Math.Round(height * 480 / 127));
        }
        
        public PaperKind Kind { get; }
        public decimal Width { get; }
        public decimal Height { get; }

        /// <summary>
        /// A standard kind discards the current size in favour of the table size, while Custom
        /// keeps the current size and only relabels it, so Letter relabelled as Custom stays 816 x
        /// 1056 yet no longer equals Letter.
        /// </summary>
        public StiPagePaperKind WithKind(PaperKind kind)
        {
            return
                kind == PaperKind.Custom
                    ? new StiPagePaperKind(PaperKind.Custom, Width, Height)
                    : FromStandardPaperKind(kind);
        }
        
        /// <summary>
        /// Goes back through FromSize, so the kind is re-derived from the new size:
        /// Letter.WithWidth(800) gives Custom 800 x 1056, and widening that Custom value back to
        /// 816 snaps it to Letter.
        /// </summary>
        public StiPagePaperKind WithWidth(decimal newWidth)
        {
            return StiPagePaperKind.FromSize(newWidth, Height);
        }

        /// <summary>
        /// Same re-derivation as WithWidth, applied to the height.
        /// </summary>
        public StiPagePaperKind WithHeight(decimal newHeight)
        {
            return StiPagePaperKind.FromSize(Width, newHeight);
        }

        /// <summary>
        /// Private, so new values are created only by the table helpers, FromSize and WithKind.
        /// </summary>
        private StiPagePaperKind(PaperKind kind, decimal customWidth, decimal customHeight)
        {
            Kind = kind;
            Width = customWidth;
            Height = customHeight;
        }

        /// <summary>
        /// Kind is compared as well as size, so two values of equal size but different kind are
        /// unequal.
        /// </summary>
        public bool Equals(StiPagePaperKind other)
        {
            return
                Kind == other.Kind &&
                Width == other.Width &&
                Height == other.Height;
        }

        public override bool Equals(object other)
        {
            if (other is StiPagePaperKind otherPageKind)
            {
                return Equals(otherPageKind);
            }

            return false;
        }

        /// <summary>
        /// Combines the same three fields that Equals compares, so equal values hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            return StiHashCode.Combine(Kind, Width, Height);
        }

        /// <summary>
        /// Both operators forward to Equals, so == on this struct compares values.
        /// </summary>
        public static bool operator ==(StiPagePaperKind left, StiPagePaperKind right)
        {
            return left.Equals(right);
        }

        public static bool operator !=(StiPagePaperKind left, StiPagePaperKind right)
        {
            return !left.Equals(right);
        }
    }
}
