#region Using

using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.Shape;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;

#endregion

namespace Stimulsoft.Dashboard.Export.Tools
{
    /// <summary>
    /// Represents the tool for rendering a shape element.
    /// </summary>
    public class StiShapeElementExportTool : StiElementExportTool
    {
        /// <summary>
        /// Renders the specified element in the specified panel according to the specified bounds and export settings.
        /// </summary>
        /// <param name="element">The element to be rendered.</param>
        /// <param name="destination">The panel where the element will be rendered.</param>
        /// <param name="rect">The bounds for the element.</param>
        /// <param name="settings">The dashboard export settings that specify the rendering parameters.</param>
        public override void Render(IStiElement element, StiPanel destination, RectangleD rect, Settings.StiDashboardExportSettings settings)
        {
            // A non-shape element makes this null, and the initializer below then throws
            // NullReferenceException.
            var shapeElement = element as StiShapeElement;
            var components = destination.Components;
            // Stroke and fill are passed through as they are, so the shape keeps the element's
            // look while its position and size come from rect.
            StiShape shape = new StiShape
            {
                ShapeType = shapeElement.ShapeType,
                Size = shapeElement.Size,
                BorderColor = shapeElement.Stroke,
                Brush = shapeElement.Fill,
                Page = shapeElement.Page,
                Left = rect.Left,
                Top = rect.Top,
                Width = rect.Width,
                Height = rect.Height,
            };
            // Only one component is added per element; nothing is drawn when rect has zero width
            // or height beyond what StiShape itself does.
            components.Add(shape);
        }
    }
}
