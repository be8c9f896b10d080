/*
 * Sits below Visual in the element chain. It adds Visibility and ClipToBounds as plain
 * auto-properties and a set of protected virtual hooks for rendering and mouse input. Each hook
 * has an empty body, so an override may skip the base call without losing anything.
 */
using Stimulsoft.System.Windows.Media;
using Stimulsoft.System.Windows.Input;
using Stimulsoft.System.Windows.Media.Animation;

namespace Stimulsoft.System.Windows
{
    public class UIElement : Visual
    {
        public Visibility Visibility { get; set; }

        public bool ClipToBounds { get; set; }

        protected virtual void OnRender(Stimulsoft.System.Windows.Media.DrawingContext drawingContext)
        {

        }

        protected virtual void OnMouseDown(MouseButtonEventArgs e)
        {
        }

        protected virtual void OnMouseUp(MouseButtonEventArgs e)
        {
        }

        protected virtual void OnMouseMove(MouseEventArgs e)
        {
        }

        protected virtual void OnMouseEnter(MouseEventArgs e)
        {
        }

        protected virtual void OnMouseLeave(MouseEventArgs e)
        {
        }

        protected virtual void OnMouseWheel(MouseWheelEventArgs e)
        {
        }

        /// <summary>
        /// InvalidateVisual does nothing, so OnRender is never reached through this method.
        /// </summary>
        public void InvalidateVisual()
        { }

        /// <summary>
        /// Focus returns true on every call without changing any state, so a caller's false branch
        /// never runs.
        /// </summary>
        public bool Focus() { return true; }
    }
}
