using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.UndoRedo
{
    /// <summary>
    /// Describes the undo redo information of the StiHorizontalLinePrimitive component.
    /// </summary>
    public class StiUndoRedoHorizontalLinePrimitiveInfo : StiUndoRedoComponentInfo
    {
        #region Properties
        /// <summary>
        /// Gets or sets a style of the component's border.
        /// </summary>
        public Base.Drawing.StiPenStyle Style;

        /// <summary>
        /// Gets or sets a component's color.
        /// </summary>
        public System.Drawing.Color Color;

        /// <summary>
        /// Gets or sets a size of the component's border.
        /// </summary>
        public float Size;

        /// <summary>
        /// Gets or sets the line start cap.
        /// </summary>
        public StiCapInfo StartCap;

        /// <summary>
        /// Gets or sets the line end cap.
        /// </summary>
        public StiCapInfo EndCap;
        #endregion

        /// <summary>
        /// Rebuilds a new horizontal line from this snapshot, returning a fresh instance on each
        /// call.
        /// </summary>
        public override StiComponent ConvertFrom()
        {
            Components.StiHorizontalLinePrimitive component = new Components.StiHorizontalLinePrimitive();
            // The saved Style, Color, Size and caps are applied after construction, so they
            // replace the defaults.
            component.SetUndoRedoState(this);

            return component;
        }
    }
}
