/*
 * Twenty-eight themes numbered 0 to 27 in four shade groups of seven colours, in the same colour
 * order in each group; Office2013WhiteBlue is zero and the default.
 */
namespace Stimulsoft.Report.NetCore
{
    public enum StiDesignerTheme
    {
        Office2013WhiteBlue = 0,
        Office2013WhiteCarmine = 1,
        Office2013WhiteGreen = 2,
        Office2013WhiteOrange = 3,
        Office2013WhitePurple = 4,
        Office2013WhiteTeal = 5,
        Office2013WhiteViolet = 6,

        /// <summary>
        /// Each group starts at seven times its index, so value modulo 7 gives the colour, for
        /// example Carmine is 1, 8, 15 or 22.
        /// </summary>
        Office2013LightGrayBlue = 7,
        Office2013LightGrayCarmine = 8,
        Office2013LightGrayGreen = 9,
        Office2013LightGrayOrange = 10,
        Office2013LightGrayPurple = 11,
        Office2013LightGrayTeal = 12,
        Office2013LightGrayViolet = 13,

        /// <summary>
        /// The DarkGray group starts at 14, which is 2 × 7.
        /// </summary>
        Office2013DarkGrayBlue = 14,
        Office2013DarkGrayCarmine = 15,
        Office2013DarkGrayGreen = 16,
        Office2013DarkGrayOrange = 17,
        Office2013DarkGrayPurple = 18,
        Office2013DarkGrayTeal = 19,
        Office2013DarkGrayViolet = 20,

        /// <summary>
        /// The VeryDarkGray group starts at 21 = 3 × 7 and ends at 27.
        /// </summary>
        Office2013VeryDarkGrayBlue = 21,
        Office2013VeryDarkGrayCarmine = 22,
        Office2013VeryDarkGrayGreen = 23,
        Office2013VeryDarkGrayOrange = 24,
        Office2013VeryDarkGrayPurple = 25,
        Office2013VeryDarkGrayTeal = 26,
        Office2013VeryDarkGrayViolet = 27
    }
}
