/*
 * Pen alignments: Center (0, the default), Inset, Outset, Left, or Right.
 */
#region Using directives


#endregion

namespace Stimulsoft.Base.Context
{
    public enum StiPenAlignment
    {
        Center,

        Inset,

        Outset,

        Left,

        Right
    }
}
