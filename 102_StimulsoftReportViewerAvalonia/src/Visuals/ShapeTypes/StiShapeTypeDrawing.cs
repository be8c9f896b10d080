/*
 * Base type for the shape-type drawers: each subclass's Draw builds Avalonia elements for one
 * shape and adds them to the visual.
 */
using System.Diagnostics.CodeAnalysis;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Viewer.Avalonia.Visuals.ShapeTypes
{
    internal abstract class StiShapeTypeDrawing
    {
        #region Methods
        public abstract void Draw(StiShapeVisual visual, StiShape shape);
        #endregion
    }
}
