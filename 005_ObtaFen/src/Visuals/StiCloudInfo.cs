using System.Windows;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
#if STIDESIGNER
using Stimulsoft.Designer.Renderer;
#endif

namespace ObtaFen.Visuals
{
    internal sealed class StiCloudInfo
    {
        public StiCloudComponentVisual Visual;

        public StiComponent Component;

        public double Left;
        public double Top;
        public double Width;
        public double Height;

        public StiCloudInfo(StiComponent component, RectangleD rect)
        {
            Visual = null;
            Component = component;
            Left = rect.Left;
            Top = rect.Top;
            Width = rect.Width;
            Height = rect.Height;
        }

        public StiCloudInfo()
        {
        }

        public StiCloudComponentVisual GetVisual()
        {
            StiCloudComponentVisual output =
                new StiCloudComponentVisual
                {
                    Info = this,
                    Width = Width,
                    Height = Height
                };
            output.TranslateTransform.X = Left;
            output.TranslateTransform.Y = Top;

            Visual = output;

            return output;
        }

        public override string ToString()
        {
            return Component.Name;
        }

        public bool Equals(StiCloudInfo other)
        {
            if (Component != other.Component) return false;
            if (Left != other.Left) return false;
            if (Top != other.Top) return false;
            if (Width != other.Width) return false;
            if (Height != other.Height) return false;

            return true;
        }
    }
}
