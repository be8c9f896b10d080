using System;
using System.Linq;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// The icons of each icon set of the icon set conditions, in the order of the set's items: the icon of the
    /// highest values first, down to the icon of the lowest ones. The full set holds every icon.
    /// </summary>
    public static class StiIconSetHelper
    {
        #region Methods
        public static StiIcon[] GetIconSet(StiIconSet iconSet)
        {
            switch (iconSet)
            {
                case StiIconSet.Full:
                    return Enum.GetValues(typeof(StiIcon)).Cast<StiIcon>().ToArray();

                case StiIconSet.ArrowsColored3:
                    return new[] { StiIcon.ArrowUpGreen, StiIcon.ArrowRightYellow, StiIcon.ArrowDownRed };

                case StiIconSet.ArrowsColored4:
                    return new[] { StiIcon.ArrowUpGreen, StiIcon.ArrowRightUpYellow, StiIcon.ArrowRightDownYellow, StiIcon.ArrowDownRed };

                case StiIconSet.ArrowsColored5:
                    return new[] { StiIcon.ArrowUpGreen, StiIcon.ArrowRightUpYellow, StiIcon.ArrowRightYellow, StiIcon.ArrowRightDownYellow, StiIcon.ArrowDownRed };

                case StiIconSet.ArrowsGray3:
                    return new[] { StiIcon.ArrowUpGray, StiIcon.ArrowRightGray, StiIcon.ArrowDownGray };

                case StiIconSet.ArrowsGray4:
                    return new[] { StiIcon.ArrowUpGray, StiIcon.ArrowRightUpGray, StiIcon.ArrowRightDownGray, StiIcon.ArrowDownGray };

                case StiIconSet.ArrowsGray5:
                    return new[] { StiIcon.ArrowUpGray, StiIcon.ArrowRightUpGray, StiIcon.ArrowRightGray, StiIcon.ArrowRightDownGray, StiIcon.ArrowDownGray };

                case StiIconSet.Flags3:
                    return new[] { StiIcon.FlagGreen, StiIcon.FlagYellow, StiIcon.FlagRed };

                case StiIconSet.Latin4:
                    return new[] { StiIcon.Latin1, StiIcon.Latin2, StiIcon.Latin3, StiIcon.Latin4 };

                case StiIconSet.Quarters5:
                    return new[] { StiIcon.QuarterFull, StiIcon.QuarterThreeFourth, StiIcon.QuarterHalf, StiIcon.QuarterQuarter, StiIcon.QuarterNone };

                case StiIconSet.QuartersGreen5:
                    return new[] { StiIcon.QuarterFullGreen, StiIcon.QuarterThreeFourthGreen, StiIcon.QuarterHalfGreen, StiIcon.QuarterQuarterGreen, StiIcon.QuarterNoneGreen };

                case StiIconSet.QuartersGreenRed5:
                    return new[] { StiIcon.QuarterFullGreen, StiIcon.QuarterThreeFourthGreen, StiIcon.QuarterHalf, StiIcon.QuarterQuarterRed, StiIcon.QuarterNoneRed };

                case StiIconSet.QuartersRed5:
                    return new[] { StiIcon.QuarterFullRed, StiIcon.QuarterThreeFourthRed, StiIcon.QuarterHalfRed, StiIcon.QuarterQuarterRed, StiIcon.QuarterNoneRed };

                case StiIconSet.Ratings3:
                    return new[] { StiIcon.Rating4, StiIcon.Rating2, StiIcon.Rating0 };

                case StiIconSet.Ratings4:
                    return new[] { StiIcon.Rating4, StiIcon.Rating3, StiIcon.Rating2, StiIcon.Rating1 };

                case StiIconSet.Ratings5:
                    return new[] { StiIcon.Rating4, StiIcon.Rating3, StiIcon.Rating2, StiIcon.Rating1, StiIcon.Rating0 };

                case StiIconSet.RedToBlack4:
                    return new[] { StiIcon.FromRedToBlackRed, StiIcon.FromRedToBlackPink, StiIcon.FromRedToBlackGray, StiIcon.CircleBlack };

                case StiIconSet.Signs3:
                    return new[] { StiIcon.CircleGreen, StiIcon.TriangleYellow, StiIcon.RhombRed };

                case StiIconSet.Squares5:
                    return new[] { StiIcon.Square4, StiIcon.Square3, StiIcon.Square2, StiIcon.Square1, StiIcon.Square0 };

                case StiIconSet.Stars3:
                    return new[] { StiIcon.StarFull, StiIcon.StarHalf, StiIcon.StarNone };

                case StiIconSet.Stars5:
                    return new[] { StiIcon.StarFull, StiIcon.StarThreeFourth, StiIcon.StarHalf, StiIcon.StarQuarter, StiIcon.StarNone };

                case StiIconSet.SymbolsCircled3:
                    return new[] { StiIcon.CircleCheckGreen, StiIcon.CircleExclamationYellow, StiIcon.CircleCrossRed };

                case StiIconSet.SymbolsUncircled3:
                    return new[] { StiIcon.CheckGreen, StiIcon.ExclamationYellow, StiIcon.CrossRed };

                case StiIconSet.TrafficLights4:
                    return new[] { StiIcon.CircleGreen, StiIcon.CircleYellow, StiIcon.CircleRed, StiIcon.CircleBlack };

                case StiIconSet.TrafficLightsRimmed3:
                    return new[] { StiIcon.LightsGreen, StiIcon.LightsYellow, StiIcon.LightsRed };

                case StiIconSet.TrafficLightsUnrimmed3:
                    return new[] { StiIcon.CircleGreen, StiIcon.CircleYellow, StiIcon.CircleRed };

                case StiIconSet.Triangles3:
                    return new[] { StiIcon.TriangleGreen, StiIcon.MinusYellow, StiIcon.TriangleRed };

                default:
                    return new StiIcon[0];
            }
        }
        #endregion
    }
}
