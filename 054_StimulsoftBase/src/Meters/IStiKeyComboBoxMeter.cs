namespace Stimulsoft.Base.Meters
{
    /// <summary>
    /// A meter of a combo box element.
    /// </summary>
    public interface IStiKeyComboBoxMeter
    {
    }
}
