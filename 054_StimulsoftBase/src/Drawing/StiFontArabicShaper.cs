using System.Collections.Generic;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Computes contextual Arabic forms from joining types only. Ligatures and glyph substitution
    /// are handled elsewhere, and this class never changes the text.
    /// </summary>
    internal class StiFontArabicShaper
    {
        #region Enums
        /// <summary>
        /// Contextual shape chosen for each char, in the order Isolated, Final, Initial, Medial.
        /// </summary>
        public enum StiArabicForm { Isolated, Final, Initial, Medial }
        /// <summary>
        /// Joining behaviours: R joins only to the char before it, L only to the char after, D to
        /// both, U to neither, and T is skipped when looking for neighbours. C causes a join on
        /// both sides in the join tests in ComputeForms.
        /// </summary>
        private enum StiArabicJoiningType { U, R, L, D, T, C }
        #endregion

        #region Static Fields
        /// <summary>
        /// Maps a UTF-16 code to its joining type, and only these codes, plus the ranges added in
        /// the static constructor, can join at all. The keys are ints, so lookups work on the char
        /// value widened to int.
        /// </summary>
        private static readonly Dictionary<int, StiArabicJoiningType> ArabicJoining = new()
        {
            { 0x600, StiArabicJoiningType.U }, // Arabic number sign
            { 0x601, StiArabicJoiningType.U }, // Arabic sign sanah
            { 0x602, StiArabicJoiningType.U }, // Arabic footnote marker
            { 0x603, StiArabicJoiningType.U }, // Arabic sign safha
            { 0x604, StiArabicJoiningType.U }, // Arabic sign samvat
            { 0x605, StiArabicJoiningType.U }, // Number mark above
            { 0x606, StiArabicJoiningType.U }, // Arabic-indic cube root
            { 0x607, StiArabicJoiningType.U }, // Arabic-indic fourth root
            { 0x608, StiArabicJoiningType.U }, // Arabic ray
            { 0x609, StiArabicJoiningType.U }, // Arabic-indic per mille sign
            { 0x60A, StiArabicJoiningType.U }, // Arabic-indic per ten thousand sign
            { 0x60B, StiArabicJoiningType.U }, // Afghani sign
            { 0x60C, StiArabicJoiningType.U }, // Arabic comma
            { 0x60D, StiArabicJoiningType.U }, // Arabic date separator
            { 0x60E, StiArabicJoiningType.U }, // Poetic verse sign
            { 0x60F, StiArabicJoiningType.U }, // Sign misra
            { 0x610, StiArabicJoiningType.T }, // Arabic sign sallallahou alayhe wassallam
            { 0x611, StiArabicJoiningType.T }, // Arabic sign alayhe assallam
            { 0x612, StiArabicJoiningType.T }, // Arabic sign rahmatullah alayhe
            { 0x613, StiArabicJoiningType.T }, // Arabic sign radi allahou anhu
            { 0x614, StiArabicJoiningType.T }, // Arabic sign takhallus
            { 0x615, StiArabicJoiningType.T }, // Arabic small high taah
            { 0x616, StiArabicJoiningType.U }, // Arabic small high ligature alef with lam with yeh
            { 0x617, StiArabicJoiningType.T }, // Arabic small high zain
            { 0x618, StiArabicJoiningType.T }, // Arabic small fatha
            { 0x619, StiArabicJoiningType.T }, // Arabic small damma
            { 0x61A, StiArabicJoiningType.T }, // Arabic small kasra
            { 0x61B, StiArabicJoiningType.U }, // Arabic semicolon
            { 0x61C, StiArabicJoiningType.U }, // Arabic letter mark
            { 0x61E, StiArabicJoiningType.U }, // Arabic triple dot punctuation mark
            { 0x61F, StiArabicJoiningType.U }, // Arabic question mark
            { 0x620, StiArabicJoiningType.D }, // Arabic kashmiri yeh
            { 0x621, StiArabicJoiningType.U }, // Arabic letter hamza
            { 0x622, StiArabicJoiningType.R }, // Arabic letter alef with madda above
            { 0x623, StiArabicJoiningType.R }, // Arabic letter alef with hamza above
            { 0x624, StiArabicJoiningType.R }, // Arabic letter waw with hamza above
            { 0x625, StiArabicJoiningType.R }, // Arabic letter alef with hamza below
            { 0x626, StiArabicJoiningType.D }, // Arabic letter yeh with hamza above
            { 0x627, StiArabicJoiningType.R }, // Arabic letter alef
            { 0x628, StiArabicJoiningType.D }, // Arabic letter beh
            { 0x629, StiArabicJoiningType.R }, // Arabic letter teh marbuta
            { 0x62A, StiArabicJoiningType.D }, // Arabic letter teh
            { 0x62B, StiArabicJoiningType.D }, // Arabic letter theh
            { 0x62C, StiArabicJoiningType.D }, // Arabic letter jeem
            { 0x62D, StiArabicJoiningType.D }, // Arabic letter hah
            { 0x62E, StiArabicJoiningType.D }, // Arabic letter khah
            { 0x62F, StiArabicJoiningType.R }, // Arabic letter dal
            { 0x630, StiArabicJoiningType.R }, // Arabic letter thal
            { 0x631, StiArabicJoiningType.R }, // Arabic letter reh
            { 0x632, StiArabicJoiningType.R }, // Arabic letter zain
            { 0x633, StiArabicJoiningType.D }, // Arabic letter seen
            { 0x634, StiArabicJoiningType.D }, // Arabic letter sheen
            { 0x635, StiArabicJoiningType.D }, // Arabic letter sad
            { 0x636, StiArabicJoiningType.D }, // Arabic letter dad
            { 0x637, StiArabicJoiningType.D }, // Arabic letter tah
            { 0x638, StiArabicJoiningType.D }, // Arabic letter zah
            { 0x639, StiArabicJoiningType.D }, // Arabic letter ain
            { 0x63A, StiArabicJoiningType.D }, // Arabic letter ghain
            { 0x640, StiArabicJoiningType.C }, // Arabic tatweel
            { 0x641, StiArabicJoiningType.D }, // Arabic letter feh
            { 0x642, StiArabicJoiningType.D }, // Arabic letter qaf
            { 0x643, StiArabicJoiningType.D }, // Arabic letter kaf
            { 0x644, StiArabicJoiningType.D }, // Arabic letter lam
            { 0x645, StiArabicJoiningType.D }, // Arabic letter meem
            { 0x646, StiArabicJoiningType.D }, // Arabic letter noon
            { 0x647, StiArabicJoiningType.D }, // Arabic letter heh
            { 0x648, StiArabicJoiningType.R }, // Arabic letter waw
            { 0x649, StiArabicJoiningType.D }, // Arabic letter alef maksura
            { 0x64A, StiArabicJoiningType.D }, // Arabic letter yeh
            { 0x64B, StiArabicJoiningType.T }, // Arabic fathatan
            { 0x64C, StiArabicJoiningType.T }, // Arabic dammatan
            { 0x64D, StiArabicJoiningType.T }, // Arabic kasratan
            { 0x64E, StiArabicJoiningType.T }, // Arabic fatha
            { 0x64F, StiArabicJoiningType.T }, // Arabic damma
            { 0x650, StiArabicJoiningType.T }, // Arabic kasra
            { 0x651, StiArabicJoiningType.T }, // Arabic shadda
            { 0x652, StiArabicJoiningType.T }, // Arabic sukun
            { 0x653, StiArabicJoiningType.T }, // Arabic maddah above
            { 0x654, StiArabicJoiningType.T }, // Arabic hamza above
            { 0x655, StiArabicJoiningType.T }, // Arabic hamza below
            { 0x656, StiArabicJoiningType.T }, // Arabic subscript alef
            { 0x657, StiArabicJoiningType.T }, // Arabic inverted damma
            { 0x658, StiArabicJoiningType.T }, // Arabic mark noon ghunna
            { 0x659, StiArabicJoiningType.T }, // Zwarakay
            { 0x65A, StiArabicJoiningType.T }, // Arabic Vowel Sign Small V Above
            { 0x65B, StiArabicJoiningType.T }, // Arabic Vowel Sign Inverted Small V Above
            { 0x65C, StiArabicJoiningType.T }, // Arabic Vowel Sign Dot Below
            { 0x65D, StiArabicJoiningType.T }, // Arabic Reversed Damma
            { 0x65E, StiArabicJoiningType.T }, // Arabic Fatha With Two Dots
            { 0x65F, StiArabicJoiningType.T }, // Arabic Wavy Hamza Below
            { 0x660, StiArabicJoiningType.U }, // Arabic-indic digit zero
            { 0x661, StiArabicJoiningType.U }, // Arabic-indic digit one
            { 0x662, StiArabicJoiningType.U }, // Arabic-indic digit two
            { 0x663, StiArabicJoiningType.U }, // Arabic-indic digit three
            { 0x664, StiArabicJoiningType.U }, // Arabic-indic digit four
            { 0x665, StiArabicJoiningType.U }, // Arabic-indic digit five
            { 0x666, StiArabicJoiningType.U }, // Arabic-indic digit six
            { 0x667, StiArabicJoiningType.U }, // Arabic-indic digit seven
            { 0x668, StiArabicJoiningType.U }, // Arabic-indic digit eight
            { 0x669, StiArabicJoiningType.U }, // Arabic-indic digit nine
            { 0x66A, StiArabicJoiningType.U }, // Arabic percent sign
            { 0x66B, StiArabicJoiningType.U }, // Arabic decimal separator
            { 0x66C, StiArabicJoiningType.U }, // Arabic thousands separator
            { 0x66D, StiArabicJoiningType.U }, // Arabic five pointed star
            { 0x66E, StiArabicJoiningType.D }, // Arabic letter dotless beh
            { 0x66F, StiArabicJoiningType.D }, // Arabic letter dotless qaf
            { 0x670, StiArabicJoiningType.T }, // Arabic letter superscript alef
            { 0x671, StiArabicJoiningType.R }, // Arabic letter alef wasla
            { 0x672, StiArabicJoiningType.R }, // Arabic letter alef with wavy hamza above
            { 0x673, StiArabicJoiningType.R }, // Arabic letter alef with wavy hamza below
            { 0x674, StiArabicJoiningType.R }, // Arabic letter high hamza
            { 0x675, StiArabicJoiningType.R }, // Arabic letter high hamza alef
            { 0x676, StiArabicJoiningType.D }, // Arabic letter high hamza waw
            { 0x677, StiArabicJoiningType.R }, // Arabic letter u with hamza above
            { 0x678, StiArabicJoiningType.D }, // Arabic letter high hamza yeh
            { 0x679, StiArabicJoiningType.D }, // Arabic letter tteh
            { 0x67A, StiArabicJoiningType.D }, // Arabic letter tteheh
            { 0x67B, StiArabicJoiningType.D }, // Arabic letter beeh
            { 0x67C, StiArabicJoiningType.D }, // Arabic letter teh with ring
            { 0x67D, StiArabicJoiningType.D }, // Arabic letter teh with three dots above downwards
            { 0x67E, StiArabicJoiningType.D }, // Arabic letter peh
            { 0x67F, StiArabicJoiningType.D }, // Arabic letter teheh
            { 0x680, StiArabicJoiningType.D }, // Arabic letter beheh
            { 0x681, StiArabicJoiningType.D }, // Arabic letter hah with hamza above
            { 0x682, StiArabicJoiningType.D }, // Arabic letter hah with two dots vertical above
            { 0x683, StiArabicJoiningType.D }, // Arabic letter nyeh
            { 0x684, StiArabicJoiningType.D }, // Arabic letter dyeh
            { 0x685, StiArabicJoiningType.D }, // Arabic letter hah with three dots above
            { 0x686, StiArabicJoiningType.D }, // Arabic letter tcheh
            { 0x687, StiArabicJoiningType.D }, // Arabic letter tcheheh
            { 0x688, StiArabicJoiningType.R }, // Arabic letter ddal
            { 0x689, StiArabicJoiningType.R }, // Arabic letter dal with ring
            { 0x68A, StiArabicJoiningType.R }, // Arabic letter dal with dot below
            { 0x68B, StiArabicJoiningType.R }, // Arabic letter dal with dot below and small tah
            { 0x68C, StiArabicJoiningType.R }, // Arabic letter dahal
            { 0x68D, StiArabicJoiningType.R }, // Arabic letter ddahal
            { 0x68E, StiArabicJoiningType.R }, // Arabic letter dul
            { 0x68F, StiArabicJoiningType.R }, // Arabic letter dal with three dots above downwards
            { 0x690, StiArabicJoiningType.R }, // Arabic letter dal with four dots above
            { 0x691, StiArabicJoiningType.R }, // Arabic letter rreh
            { 0x692, StiArabicJoiningType.R }, // Arabic letter reh with small v
            { 0x693, StiArabicJoiningType.R }, // Arabic letter reh with ring
            { 0x694, StiArabicJoiningType.R }, // Arabic letter reh with dot below
            { 0x695, StiArabicJoiningType.R }, // Arabic letter reh with small v below
            { 0x696, StiArabicJoiningType.R }, // Arabic letter reh with dot below and dot above
            { 0x697, StiArabicJoiningType.R }, // Arabic letter reh with two dots above
            { 0x698, StiArabicJoiningType.R }, // Arabic letter jeh
            { 0x699, StiArabicJoiningType.R }, // Arabic letter reh with four dots above
            { 0x69A, StiArabicJoiningType.D }, // Arabic letter seen with dot below and dot above
            { 0x69B, StiArabicJoiningType.D }, // Arabic letter seen with three dots below
            { 0x69C, StiArabicJoiningType.D }, // Arabic letter seen with three dots below and three dots above
            { 0x69D, StiArabicJoiningType.D }, // Arabic letter sad with two dots below
            { 0x69E, StiArabicJoiningType.D }, // Arabic letter sad with three dots above
            { 0x69F, StiArabicJoiningType.D }, // Arabic letter tah with three dots above
            { 0x6A0, StiArabicJoiningType.D }, // Arabic letter ain with three dots above
            { 0x6A1, StiArabicJoiningType.D }, // Arabic letter dotless feh
            { 0x6A2, StiArabicJoiningType.D }, // Arabic letter feh with dot moved below
            { 0x6A3, StiArabicJoiningType.D }, // Arabic letter feh with dot below
            { 0x6A4, StiArabicJoiningType.D }, // Arabic letter veh
            { 0x6A5, StiArabicJoiningType.D }, // Arabic letter feh with three dots below
            { 0x6A6, StiArabicJoiningType.D }, // Arabic letter peheh
            { 0x6A7, StiArabicJoiningType.D }, // Arabic letter qaf with dot above
            { 0x6A8, StiArabicJoiningType.D }, // Arabic letter qaf with three dots above
            { 0x6A9, StiArabicJoiningType.D }, // Arabic letter keheh
            { 0x6AA, StiArabicJoiningType.D }, // Arabic letter swash kaf
            { 0x6AB, StiArabicJoiningType.D }, // Arabic letter kaf with ring
            { 0x6AC, StiArabicJoiningType.D }, // Arabic letter kaf with dot above
            { 0x6AD, StiArabicJoiningType.D }, // Arabic letter ng
            { 0x6AE, StiArabicJoiningType.D }, // Arabic letter kaf with three dots below
            { 0x6AF, StiArabicJoiningType.D }, // Arabic letter gaf
            { 0x6B0, StiArabicJoiningType.D }, // Arabic letter gaf with ring
            { 0x6B1, StiArabicJoiningType.D }, // Arabic letter ngoeh
            { 0x6B2, StiArabicJoiningType.D }, // Arabic letter gaf with two dots below
            { 0x6B3, StiArabicJoiningType.D }, // Arabic letter gueh
            { 0x6B4, StiArabicJoiningType.D }, // Arabic letter gaf with three dots above
            { 0x6B5, StiArabicJoiningType.D }, // Arabic letter lam with small v
            { 0x6B6, StiArabicJoiningType.D }, // Arabic letter lam with dot above
            { 0x6B7, StiArabicJoiningType.D }, // Arabic letter lam with three dots above
            { 0x6B8, StiArabicJoiningType.D }, // Arabic letter lam with three dots below
            { 0x6B9, StiArabicJoiningType.D }, // Arabic letter noon with dot below
            { 0x6BA, StiArabicJoiningType.R }, // Arabic letter noon ghunna
            { 0x6BB, StiArabicJoiningType.D }, // Arabic letter rnoon
            { 0x6BC, StiArabicJoiningType.D }, // Arabic letter noon with ring
            { 0x6BD, StiArabicJoiningType.D }, // Arabic letter noon with three dots above
            { 0x6BE, StiArabicJoiningType.D }, // Arabic letter heh doachashmee
            { 0x6BF, StiArabicJoiningType.D }, // Arabic letter tcheh with dot above
            { 0x6C0, StiArabicJoiningType.D }, // Arabic letter heh with yeh above
            { 0x6C1, StiArabicJoiningType.D }, // Arabic letter heh goal
            { 0x6C2, StiArabicJoiningType.D }, // Arabic letter heh goal with hamza above
            { 0x6C3, StiArabicJoiningType.D }, // Arabic letter teh marbuta goal
            { 0x6C4, StiArabicJoiningType.R }, // Arabic letter waw with ring
            { 0x6C5, StiArabicJoiningType.R }, // Arabic letter kirghiz oe
            { 0x6C6, StiArabicJoiningType.R }, // Arabic letter oe
            { 0x6C7, StiArabicJoiningType.R }, // Arabic letter u
            { 0x6C8, StiArabicJoiningType.R }, // Arabic letter yu
            { 0x6C9, StiArabicJoiningType.R }, // Arabic letter kirghiz yu
            { 0x6CA, StiArabicJoiningType.R }, // Arabic letter waw with two dots above
            { 0x6CB, StiArabicJoiningType.R }, // Arabic letter ve
            { 0x6CC, StiArabicJoiningType.D }, // Arabic letter farsi yeh
            { 0x6CD, StiArabicJoiningType.R }, // Arabic letter yeh with tail
            { 0x6CE, StiArabicJoiningType.D }, // Arabic letter yeh with small v
            { 0x6CF, StiArabicJoiningType.R }, // Arabic letter waw with dot above
            { 0x6D0, StiArabicJoiningType.D }, // Arabic letter e
            { 0x6D1, StiArabicJoiningType.D }, // Arabic letter yeh with three dots below
            { 0x6D2, StiArabicJoiningType.R }, // Arabic letter yeh barree
            { 0x6D3, StiArabicJoiningType.R }, // Arabic letter yeh barree with hamza above
            { 0x6D4, StiArabicJoiningType.U }, // Arabic full stop
            { 0x6D5, StiArabicJoiningType.R }, // Arabic letter ae

            // Arabic Supplement
            { 0x750, StiArabicJoiningType.D },
            { 0x751, StiArabicJoiningType.D },
            { 0x752, StiArabicJoiningType.D },
            { 0x753, StiArabicJoiningType.D },
            { 0x754, StiArabicJoiningType.D },
            { 0x755, StiArabicJoiningType.D },
            { 0x756, StiArabicJoiningType.D },
            { 0x757, StiArabicJoiningType.D },
            { 0x758, StiArabicJoiningType.D },
            { 0x759, StiArabicJoiningType.D },
            { 0x75A, StiArabicJoiningType.D },
            { 0x75B, StiArabicJoiningType.D },
            { 0x75C, StiArabicJoiningType.D },
            { 0x75D, StiArabicJoiningType.D },
            { 0x75E, StiArabicJoiningType.D },
            { 0x75F, StiArabicJoiningType.D },
            { 0x760, StiArabicJoiningType.D },
            { 0x761, StiArabicJoiningType.D },
            { 0x762, StiArabicJoiningType.D },
            { 0x763, StiArabicJoiningType.D },
            { 0x764, StiArabicJoiningType.D },
            { 0x765, StiArabicJoiningType.D },
            { 0x766, StiArabicJoiningType.D },
            { 0x767, StiArabicJoiningType.D },
            { 0x768, StiArabicJoiningType.D },
            { 0x769, StiArabicJoiningType.D },
            { 0x76A, StiArabicJoiningType.D },
            { 0x76B, StiArabicJoiningType.D },
            { 0x76C, StiArabicJoiningType.R },
            { 0x76D, StiArabicJoiningType.R },

            // Arabic Extended-A
            { 0x8A0, StiArabicJoiningType.D },
            { 0x8A2, StiArabicJoiningType.D },
            { 0x8A3, StiArabicJoiningType.D },
            { 0x8A4, StiArabicJoiningType.D },
            { 0x8A5, StiArabicJoiningType.D },
            { 0x8A6, StiArabicJoiningType.D },
            { 0x8A7, StiArabicJoiningType.D },
            { 0x8A8, StiArabicJoiningType.D },
            { 0x8A9, StiArabicJoiningType.D },
            { 0x8AA, StiArabicJoiningType.D },
            { 0x8AB, StiArabicJoiningType.D },
            { 0x8AC, StiArabicJoiningType.D },
            { 0x8AD, StiArabicJoiningType.D },
            { 0x8AE, StiArabicJoiningType.D },
            { 0x8AF, StiArabicJoiningType.D },
            { 0x8B0, StiArabicJoiningType.D },
            { 0x8B1, StiArabicJoiningType.D },
            { 0x8B2, StiArabicJoiningType.D },
            { 0x8B3, StiArabicJoiningType.D },
            { 0x8B4, StiArabicJoiningType.D },
            { 0x8B6, StiArabicJoiningType.D },
            { 0x8B7, StiArabicJoiningType.D },
            { 0x8B8, StiArabicJoiningType.D },
            { 0x8B9, StiArabicJoiningType.D },
            { 0x8BA, StiArabicJoiningType.D },
            { 0x8BB, StiArabicJoiningType.D },
            { 0x8BC, StiArabicJoiningType.D },
            { 0x8BD, StiArabicJoiningType.D },
            { 0x8BE, StiArabicJoiningType.D },
            { 0x8BF, StiArabicJoiningType.D },
            { 0x8C0, StiArabicJoiningType.D },
            { 0x8C1, StiArabicJoiningType.D },
            { 0x8C2, StiArabicJoiningType.D },
            { 0x8C3, StiArabicJoiningType.D },
            { 0x8C4, StiArabicJoiningType.D },
            { 0x8C5, StiArabicJoiningType.D },
            { 0x8C6, StiArabicJoiningType.D },
            { 0x8C7, StiArabicJoiningType.D },
            { 0x8D3, StiArabicJoiningType.R },

            // Arabic Extended-B
            { 0x870, StiArabicJoiningType.D },
            { 0x871, StiArabicJoiningType.D },
            { 0x872, StiArabicJoiningType.D },
            { 0x873, StiArabicJoiningType.D },
            { 0x874, StiArabicJoiningType.R },
            { 0x875, StiArabicJoiningType.D },
            { 0x876, StiArabicJoiningType.R },
            { 0x877, StiArabicJoiningType.D },
            { 0x878, StiArabicJoiningType.D },
            { 0x879, StiArabicJoiningType.D },
            { 0x87A, StiArabicJoiningType.D },
            { 0x87B, StiArabicJoiningType.D },
            { 0x87C, StiArabicJoiningType.D },
            { 0x87D, StiArabicJoiningType.D },
            { 0x87E, StiArabicJoiningType.D },
            { 0x87F, StiArabicJoiningType.D },
            { 0x880, StiArabicJoiningType.D },
            { 0x881, StiArabicJoiningType.D },
            { 0x882, StiArabicJoiningType.D },
            { 0x883, StiArabicJoiningType.D },
            { 0x884, StiArabicJoiningType.D },
            { 0x885, StiArabicJoiningType.R },
            { 0x886, StiArabicJoiningType.D },
            { 0x887, StiArabicJoiningType.D },
            { 0x888, StiArabicJoiningType.D },
            { 0x889, StiArabicJoiningType.D },
            { 0x88A, StiArabicJoiningType.D },
            { 0x88B, StiArabicJoiningType.D },
            { 0x88C, StiArabicJoiningType.D },
            { 0x88D, StiArabicJoiningType.D },
            { 0x88E, StiArabicJoiningType.D },
            { 0x88F, StiArabicJoiningType.D },
            { 0x890, StiArabicJoiningType.T },
            { 0x891, StiArabicJoiningType.T },
            { 0x898, StiArabicJoiningType.T },
            { 0x899, StiArabicJoiningType.T },
            { 0x89A, StiArabicJoiningType.T },
            { 0x89B, StiArabicJoiningType.T },
            { 0x89C, StiArabicJoiningType.T },
            { 0x89D, StiArabicJoiningType.T },
            { 0x89E, StiArabicJoiningType.T },
            { 0x89F, StiArabicJoiningType.T },

            // Arabic Presentation Forms-A
            { 0xFB50, StiArabicJoiningType.D },
            { 0xFB51, StiArabicJoiningType.D },
            { 0xFB52, StiArabicJoiningType.D },
            { 0xFB53, StiArabicJoiningType.D },
            { 0xFB54, StiArabicJoiningType.D },
            { 0xFB55, StiArabicJoiningType.D },
            { 0xFB56, StiArabicJoiningType.D },
            { 0xFB57, StiArabicJoiningType.D },
            { 0xFB58, StiArabicJoiningType.D },
            { 0xFB59, StiArabicJoiningType.D },
            { 0xFB5A, StiArabicJoiningType.D },
            { 0xFB5B, StiArabicJoiningType.D },
            { 0xFB5C, StiArabicJoiningType.D },
            { 0xFB5D, StiArabicJoiningType.D },
            { 0xFB5E, StiArabicJoiningType.D },
            { 0xFB5F, StiArabicJoiningType.D },
            { 0xFB60, StiArabicJoiningType.D },
            { 0xFB61, StiArabicJoiningType.D },
            { 0xFB62, StiArabicJoiningType.D },
            { 0xFB63, StiArabicJoiningType.D },
            { 0xFB64, StiArabicJoiningType.D },
            { 0xFB65, StiArabicJoiningType.D },
            { 0xFB66, StiArabicJoiningType.D },
            { 0xFB67, StiArabicJoiningType.D },
            { 0xFB68, StiArabicJoiningType.D },
            { 0xFB69, StiArabicJoiningType.D },
            { 0xFB6A, StiArabicJoiningType.D },
            { 0xFB6B, StiArabicJoiningType.D },
            { 0xFB6C, StiArabicJoiningType.D },
            { 0xFB6D, StiArabicJoiningType.D },
            { 0xFB6E, StiArabicJoiningType.D },
            { 0xFB6F, StiArabicJoiningType.D },
            { 0xFB70, StiArabicJoiningType.D },
            { 0xFB71, StiArabicJoiningType.D },
            { 0xFB72, StiArabicJoiningType.D },
            { 0xFB73, StiArabicJoiningType.D },
            { 0xFB74, StiArabicJoiningType.D },
            { 0xFB75, StiArabicJoiningType.D },
            { 0xFB76, StiArabicJoiningType.D },
            { 0xFB77, StiArabicJoiningType.D },
            { 0xFB78, StiArabicJoiningType.D },
            { 0xFB79, StiArabicJoiningType.D },
            { 0xFB7A, StiArabicJoiningType.D },
            { 0xFB7B, StiArabicJoiningType.D },
            { 0xFB7C, StiArabicJoiningType.D },
            { 0xFB7D, StiArabicJoiningType.D },
            { 0xFB7E, StiArabicJoiningType.D },
            { 0xFB7F, StiArabicJoiningType.D },
            { 0xFB80, StiArabicJoiningType.D },
            { 0xFB81, StiArabicJoiningType.D },
            { 0xFB82, StiArabicJoiningType.D },
            { 0xFB83, StiArabicJoiningType.D },
            { 0xFB84, StiArabicJoiningType.D },
            { 0xFB85, StiArabicJoiningType.D },
            { 0xFB86, StiArabicJoiningType.D },
            { 0xFB87, StiArabicJoiningType.D },
            { 0xFB88, StiArabicJoiningType.R },
            { 0xFB89, StiArabicJoiningType.R },
            { 0xFB8A, StiArabicJoiningType.R },
            { 0xFB8B, StiArabicJoiningType.R },
            { 0xFB8C, StiArabicJoiningType.R },
            { 0xFB8D, StiArabicJoiningType.R },
            { 0xFB8E, StiArabicJoiningType.R },
            { 0xFB8F, StiArabicJoiningType.R },
            { 0xFB90, StiArabicJoiningType.R },
            { 0xFB91, StiArabicJoiningType.R },
            { 0xFB92, StiArabicJoiningType.R },
            { 0xFB93, StiArabicJoiningType.R },
            { 0xFB94, StiArabicJoiningType.R },
            { 0xFB95, StiArabicJoiningType.R },
            { 0xFB96, StiArabicJoiningType.R },
            { 0xFB97, StiArabicJoiningType.R },
            { 0xFB98, StiArabicJoiningType.R },
            { 0xFB99, StiArabicJoiningType.R },
            { 0xFB9A, StiArabicJoiningType.R },
            { 0xFB9B, StiArabicJoiningType.R },
            { 0xFB9C, StiArabicJoiningType.R },
            { 0xFB9D, StiArabicJoiningType.R },
            { 0xFB9E, StiArabicJoiningType.R },
            { 0xFB9F, StiArabicJoiningType.R },
            { 0xFBA0, StiArabicJoiningType.D },
            { 0xFBA1, StiArabicJoiningType.D },
            { 0xFBA2, StiArabicJoiningType.D },
            { 0xFBA3, StiArabicJoiningType.D },
            { 0xFBA4, StiArabicJoiningType.R },
            { 0xFBA5, StiArabicJoiningType.R },
            { 0xFBA6, StiArabicJoiningType.R },
            { 0xFBA7, StiArabicJoiningType.R },
            { 0xFBA8, StiArabicJoiningType.R },
            { 0xFBA9, StiArabicJoiningType.R },
            { 0xFBAA, StiArabicJoiningType.R },
            { 0xFBAB, StiArabicJoiningType.R },
            { 0xFBAC, StiArabicJoiningType.R },
            { 0xFBAD, StiArabicJoiningType.R },
            { 0xFBAE, StiArabicJoiningType.D },
            { 0xFBAF, StiArabicJoiningType.D },
            { 0xFBB0, StiArabicJoiningType.U },
            { 0xFBB1, StiArabicJoiningType.U },

            // Arabic Presentation Forms-B
            { 0xFE70, StiArabicJoiningType.D },
            { 0xFE71, StiArabicJoiningType.D },
            { 0xFE72, StiArabicJoiningType.T },
            { 0xFE73, StiArabicJoiningType.R },
            { 0xFE74, StiArabicJoiningType.T },
            { 0xFE76, StiArabicJoiningType.D },
            { 0xFE77, StiArabicJoiningType.D },
            { 0xFE78, StiArabicJoiningType.D },
            { 0xFE79, StiArabicJoiningType.D },
            { 0xFE7A, StiArabicJoiningType.D },
            { 0xFE7B, StiArabicJoiningType.D },
            { 0xFE7C, StiArabicJoiningType.D },
            { 0xFE7D, StiArabicJoiningType.D },
            { 0xFE7E, StiArabicJoiningType.D },
            { 0xFE7F, StiArabicJoiningType.D },
            { 0xFE80, StiArabicJoiningType.U },
            { 0xFE81, StiArabicJoiningType.R },
            { 0xFE82, StiArabicJoiningType.R },
            { 0xFE83, StiArabicJoiningType.R },
            { 0xFE84, StiArabicJoiningType.R },
            { 0xFE85, StiArabicJoiningType.R },
            { 0xFE86, StiArabicJoiningType.R },
            { 0xFE87, StiArabicJoiningType.R },
            { 0xFE88, StiArabicJoiningType.R },
            { 0xFE89, StiArabicJoiningType.D },
            { 0xFE8A, StiArabicJoiningType.D },
            { 0xFE8B, StiArabicJoiningType.D },
            { 0xFE8C, StiArabicJoiningType.D },
            { 0xFE8D, StiArabicJoiningType.R },
            { 0xFE8E, StiArabicJoiningType.R },
            { 0xFE8F, StiArabicJoiningType.D },
            { 0xFE90, StiArabicJoiningType.D },
            { 0xFE91, StiArabicJoiningType.D },
            { 0xFE92, StiArabicJoiningType.D },
            { 0xFE93, StiArabicJoiningType.R },
            { 0xFE94, StiArabicJoiningType.R },
        };
        #endregion

        #region Constructors
        /// <summary>
        /// Fills the large presentation-form ranges with D in loops instead of listing every code
        /// point. The indexer assignment overwrites any existing key, whereas Add would throw on a
        /// duplicate.
        /// </summary>
        static StiFontArabicShaper()
        {
            // Every code from 0xFBBD through 0xFDFF, inclusive, is marked dual-joining.
            for (int code = 0xFBBD; code <= 0xFDFF; code++)
                ArabicJoining[code] = StiArabicJoiningType.D;

            // Every code from 0xFE95 through 0xFEFC, inclusive, is marked dual-joining. These keys
            // sit just above the last listed entry, 0xFE94, so nothing listed is overwritten.
            for (int code = 0xFE95; code <= 0xFEFC; code++)
                ArabicJoining[code] = StiArabicJoiningType.D;
        }
        #endregion

        #region Methods.Static
        /// <summary>
        /// Returns one form per UTF-16 char of input, index for index, so the result always has
        /// input.Length entries. A null input throws on the Length read, and an empty string gives
        /// an empty array. Worked example with beh, alef, beh (D, R, D): the first beh is Initial,
        /// because it can join forward and alef accepts a join from before. Alef is Final, because
        /// it joins back to beh but, being R, cannot join forward. The last beh is Isolated,
        /// because alef does not lead into it and nothing follows.
        /// </summary>
        public static StiArabicForm[] ComputeForms(string input)
        {
            int len = input.Length;

            var forms = new StiArabicForm[len];

            // Joining types are resolved once, up front, so the neighbour scans below read an
            // array instead of repeating dictionary lookups.
            var joiningTypes = new StiArabicJoiningType[len];
            for (int index = 0; index < len; index++)
            {
                // The char widens to its int code for the lookup. A code point above the BMP
                // arrives as two surrogate chars, neither of which is in the table, so each one is
                // treated as non-joining.
                if (ArabicJoining.TryGetValue(input[index], out var joiningType))
                {
                    joiningTypes[index] = joiningType;
                }
                else
                {
                    // Any char missing from the table, including Latin letters, spaces and digits,
                    // counts as non-joining. Such a char ends the join on both sides of it.
                    joiningTypes[index] = StiArabicJoiningType.U;
                }
            }

            for (int i = 0; i < len; i++)
            {
                // Transparent chars such as harakat never take part in joining. They are reported
                // as Isolated and left for the scans around them to skip.
                if (joiningTypes[i] == StiArabicJoiningType.T)
                {
                    forms[i] = StiArabicForm.Isolated;
                }
                else
                {
                    // Each flag records whether a join actually happens on that side. Both flags
                    // start false, so a char at either end of the string, or next only to
                    // transparent marks, joins nothing on that side.
                    var prevHasLead = false;
                    var nextHasLead = false;

                    //previous
                    for (int p = i - 1; p >= 0; p--)
                    {
                        // Transparent marks are stepped over, so a letter carrying diacritics
                        // still joins its real neighbour. For example, in beh, fatha, beh the
                        // first beh is Initial and the last is Final, while the fatha stays
                        // Isolated. A long run of marks is rescanned for every letter around it,
                        // so the cost grows with the run length.
                        if (joiningTypes[p] == StiArabicJoiningType.T)//T
                            continue;

                        // A join from the previous char needs both sides to agree. The neighbour
                        // must be able to join forward (L, D or C) and this char must accept a join
                        // from before (R, D or C). Only L, D, R and C take part, so U neighbours
                        // always stop the connection.
                        if ((joiningTypes[p] == StiArabicJoiningType.L ||
                            joiningTypes[p] == StiArabicJoiningType.D ||
                            joiningTypes[p] == StiArabicJoiningType.C) &&
                            (joiningTypes[i] == StiArabicJoiningType.R ||
                            joiningTypes[i] == StiArabicJoiningType.D ||
                            joiningTypes[i] == StiArabicJoiningType.C))
                            prevHasLead = true;

                        // Only the nearest non-transparent neighbour decides the join. Without
                        // this break, a letter further back could wrongly connect across a
                        // non-joining char such as a space or digit.
                        break; //<-- require to break
                    }

                    //next
                    for (int n = i + 1; n < len; n++)
                    {
                        // Transparent marks are skipped here too, so a mark between two letters
                        // never breaks their join.
                        if (joiningTypes[n] == StiArabicJoiningType.T)//T
                            continue;

                        // The mirror rule: this char must join forward (L, D or C) and the next one
                        // must accept that join (R, D or C). Because both directions test the same
                        // pair, neighbouring letters always agree on whether they connect.
                        if ((joiningTypes[i] == StiArabicJoiningType.L ||
                            joiningTypes[i] == StiArabicJoiningType.D ||
                            joiningTypes[i] == StiArabicJoiningType.C) &&
                            (joiningTypes[n] == StiArabicJoiningType.R ||
                            joiningTypes[n] == StiArabicJoiningType.D ||
                            joiningTypes[n] == StiArabicJoiningType.C))
                            nextHasLead = true;

                        // As with the backward scan, only the nearest non-transparent neighbour
                        // counts. Dropping the break would let joins reach past a non-joining
                        // char.
                        break; //<-- require to break
                    }

                    // Both flags set gives Medial, backward only gives Final, forward only gives
                    // Initial, and neither gives Isolated.
                    forms[i] = prevHasLead && nextHasLead
                        ? StiArabicForm.Medial
                        : prevHasLead
                            ? StiArabicForm.Final
                            : nextHasLead
                                ? StiArabicForm.Initial
                                : StiArabicForm.Isolated;
                }
            }

            return forms;
        }
        #endregion
    }
}
