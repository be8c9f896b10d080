using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.UndoRedo
{
    /// <summary>
    /// Describes the undo redo information of the StiShape component.
    /// </summary>
    public class StiUndoRedoShapeInfo : StiUndoRedoComponentInfo
    {
        #region Properties
        /// <summary>
        /// Gets or sets a value of the component's fill brush.
        /// </summary>
        public StiBrushInfo Brush;

        /// <summary>
        /// Gets or sets a color of the component's border.
        /// </summary>
        public System.Drawing.Color BorderColor;

        /// <summary>
        /// Gets or sets a style of the component's border.
        /// </summary>
        public Base.Drawing.StiPenStyle Style;

        /// <summary>
        /// Gets or sets a size of the component's border.
        /// </summary>
        public float Size;

        /// <summary>
        /// Gets or sets a shape type of the component.
        /// </summary>
        public StiShapeTypeInfo ShapeType;
        #endregion

        /// <summary>
        /// Rebuilds a new shape from this snapshot, and each call returns a separate instance.
        /// </summary>
        public override StiComponent ConvertFrom()
        {
            Components.StiShape component = new Components.StiShape();
            // Brush, border and ShapeType are restored only after the shape exists, so they win
            // over the constructor defaults.
            component.SetUndoRedoState(this);

            return component;
        }
    }
}
