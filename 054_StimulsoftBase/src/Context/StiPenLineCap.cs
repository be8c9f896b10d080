/*
 * Line cap styles for pen ends, with explicit values 0 through 8.
 */
namespace Stimulsoft.Base.Context;

public enum StiPenLineCap
{
    Flat = 0,
    Square = 1,
    Round = 2,
    Triangle = 3,
    NoAnchor = 4,
    SquareAnchor = 5,
    RoundAnchor = 6,
    DiamondAnchor = 7,
    ArrowAnchor = 8
}
