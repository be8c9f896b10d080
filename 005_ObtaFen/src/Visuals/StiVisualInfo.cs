/*
 * Snapshot of a component's position and size, used to build its on-canvas visual and to compare
 * layouts. GetVisual links the snapshot and the new visual to each other.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace ObtaFen.Visuals
{
    internal sealed class StiVisualInfo
    {
        public StiCloudComponentVisual Visual;

        public StiComponent Component;

        public double Left;

        public double Top;

        public double Width;

        public double Height;

        public StiVisualInfo(StiComponent component, RectangleD rect)
        {
            Visual = null;
            Component = component;

            Left = rect.Left;
            Top = rect.Top;
            Width = rect.Width;
            Height = rect.Height;
        }

        public StiVisualInfo()
        {
        }

        /// <summary>
        /// Each call creates a new visual placed at Left and Top by its translate transform, and
        /// replaces the one stored in Visual.
        /// </summary>
        public StiCloudComponentVisual GetVisual()
        {
            var visual = new StiCloudComponentVisual
            {
                Info = this,
                Width = Width,
                Height = Height
            };

            visual.TranslateTransform.X = Left;
            visual.TranslateTransform.Y = Top;
			
            Visual = visual;
            return visual;
        }

        public override string ToString()
        {
            return Component.Name;
        }

        /// <summary>
        /// Compares the component by reference and the four bounds exactly, ignoring Visual. This
        /// overload does not override object.Equals, so collections using default equality still
        /// compare by reference.
        /// </summary>
        public bool Equals(StiVisualInfo other)
        {
            if (Component != other.Component)
                return false;

            if (Left != other.Left)
                return false;

            if (Top != other.Top)
                return false;

            if (Width != other.Width)
                return false;

            if (Height != other.Height)
                return false;

            return true;
        }
    }
}
