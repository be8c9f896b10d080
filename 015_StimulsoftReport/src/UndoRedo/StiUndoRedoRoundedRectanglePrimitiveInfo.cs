using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.UndoRedo
{
    /// <summary>
    /// Describes the undo redo information of the StiRoundedRectanglePrimitive component.
    /// </summary>
    public class StiUndoRedoRoundedRectanglePrimitiveInfo : StiUndoRedoComponentInfo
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
        /// Gets or sets a Boolean value which indicates whether the top side of the component will be drawed.
        /// </summary>
        public bool TopSide;

        /// <summary>
        /// Gets or sets a Boolean value which indicates whether the left side of the component will be drawed.
        /// </summary>
        public bool LeftSide;

        /// <summary>
        /// Gets or sets a Boolean value which indicates whether the bottom side of the component will be drawed.
        /// </summary>
        public bool BottomSide;

        /// <summary>
        /// Gets or sets a Boolean value which indicates whether the right side of the component will be drawed.
        /// </summary>
        public bool RightSide;

        /// <summary>
        /// Gets or sets a round geometry.
        /// </summary>
        public float Round;
        #endregion

        /// <summary>
        /// Rebuilds a new rounded rectangle from this snapshot, returning a fresh instance on each
        /// call.
        /// </summary>
        public override StiComponent ConvertFrom()
        {
            // The rectangle is created first so that its defaults can be replaced as a whole.
            Components.StiRoundedRectanglePrimitive component = new Components.StiRoundedRectanglePrimitive();
            // The four side flags and Round are restored here, after construction, so they win
            // over the defaults.
            component.SetUndoRedoState(this);

            return component;
        }
    }
}
