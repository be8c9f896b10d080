namespace Stimulsoft.Base.Context.Animation
{
    /// <summary>
    /// An animation of a drawn element (the gauge element keeps the animations it showed last, so that
    /// the next drawing goes on from them).
    /// </summary>
    public class StiAnimation
    {
    }
}
