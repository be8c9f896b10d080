using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.UndoRedo
{
    /// <summary>
    /// Describes the undo redo information of the StiRectanglePrimitive component.
    /// </summary>
    public class StiUndoRedoRectanglePrimitiveInfo : StiUndoRedoComponentInfo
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
        #endregion

        /// <summary>
        /// Rebuilds a new rectangle from this snapshot, returning a fresh instance on each call.
        /// </summary>
        public override StiComponent ConvertFrom()
        {
            StiRectanglePrimitive component = new StiRectanglePrimitive();
            // The four side flags and the pen settings are applied after construction, so they
            // override the defaults.
            component.SetUndoRedoState(this);

            return component;
        }
    }
}
