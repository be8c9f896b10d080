namespace Stimulsoft.Base.Wpf.SaveLoad
{
    /// <summary>
    /// Marks the designer control that the ribbon menu's open and save pages work for.
    /// </summary>
    public interface IStiRibbonMenuDesignerControl
    {
    }
}
