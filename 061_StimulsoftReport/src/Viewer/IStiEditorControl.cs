using System;
using System.Windows.Media;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// An editor that the viewer puts over a component of the page to edit it in place (a text box,
    /// a rich text box, an image): its place and scale on the page and its show animation.
    /// </summary>
    public interface IStiEditorControl
    {
        string Name { get; set; }

        double Width { get; set; }

        double Height { get; set; }

        double Left { get; set; }

        double Top { get; set; }

        double ScaleX { get; set; }

        double ScaleY { get; set; }

        TranslateTransform TranslateTransform { get; }

        ScaleTransform ScaleTransform { get; }

        string TranslateTransformName { get; }

        string ScaleTransformName { get; }

        void AnimateOpacityTo(double opacity, TimeSpan duration, TimeSpan delay);

        void AnimateTo(double left, double top, double width, double height, TimeSpan duration, TimeSpan delay);

        void AnimateScaleTo(double scaleX, double scaleY, TimeSpan duration, TimeSpan delay);

        bool Focus();
    }
}
