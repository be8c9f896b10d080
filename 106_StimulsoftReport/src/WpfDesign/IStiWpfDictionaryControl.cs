namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// The WPF designers' dictionary trees (V3 and V2): what is dragged from one of them is known by this type (the chart's
    /// data column list takes a drop from the dictionary by it).
    /// </summary>
    public interface IStiWpfDictionaryControl
    {
    }
}
