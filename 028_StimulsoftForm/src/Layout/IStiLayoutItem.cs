using Stimulsoft.Form.Properties;

namespace Stimulsoft.Form.Layout
{
    /// <summary>
    /// Something a layout places: it tells its desired size (Measure) and takes the rectangle it
    /// is given (Arrange), aligned within it and kept off its edges by its margin.
    /// </summary>
    public interface IStiLayoutItem
    {
        StiSizeD Measure();

        void Arrange(StiRectangleD availableSpace);

        StiLayoutVerticalAlignment VerticalAlignment { get; }

        StiLayoutHorizontalAlignment HorizontalAlignment { get; }

        StiPadding Margin { get; }
    }
}
