/*
 * Adds size, cursor and flow-direction properties plus Loaded and SizeChanged events on top of
 * UIElement. ActualWidth and ActualHeight are get-only auto-properties that nothing here assigns,
 * so they read 0, and no code in this class raises either event.
 */
using Stimulsoft.System.Windows.Input;

namespace Stimulsoft.System.Windows
{
    public class FrameworkElement : UIElement, IInputElement
    {
        public double ActualWidth { get; }

        public double ActualHeight { get; }

        public double Width { get; set; }

        public double Height { get; set; }

        public Cursor Cursor { get; set; }

        public FlowDirection FlowDirection { get; set; }

        public event RoutedEventHandler Loaded;

        public event SizeChangedEventHandler SizeChanged;
    }
}
