namespace Stimulsoft.Base.Meters
{
    /// <summary>
    /// A meter that gives the target value of an element.
    /// </summary>
    public interface IStiTargetMeter
    {
    }
}
