using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.UndoRedo
{
    /// <summary>
    /// Describes the undo redo information of the StiZipCode component.
    /// </summary>
    public class StiUndoRedoZipCodeInfo : StiUndoRedoComponentInfo
    {
        #region Properties
        /// <summary>
        /// Gets or sets a value of the control's inner fill.
        /// </summary>
        public StiBrushInfo Brush;

        /// <summary>
        /// Gets or sets a value of the component's border.
        /// </summary>
        public StiBorderInfo Border;

        /// <summary>
        /// Gets or sets a value of the barcode text brush.
        /// </summary>
        public StiBrushInfo TextBrush;

        /// <summary>
        /// Gets or sets a code value without Reserved/Fixed characters.
        /// </summary>
        public string CodeValue;

        /// <summary>
        /// Gets or sets a used barcode type.
        /// </summary>
        public string Code;

        /// <summary>
        /// Gets or sets a value which indicates whether ratio used.
        /// </summary>
        public bool Ratio;

        /// <summary>
        /// Gets or sets a value which indicates the ratio of the space between the vertical bars.
        /// </summary>
        public double SpaceRatio;

        /// <summary>
        /// Gets or sets a color value which is used to draw the barcode.
        /// </summary>
        public System.Drawing.Color ForeColor;

        /// <summary>
        /// Gets or sets the height of the barcode.
        /// </summary>
        public double Size;

        /// <summary>
        /// Gets or sets a value which indicates whether upper marks are drawed.
        /// </summary>
        public bool UpperMarks;
        #endregion

        /// <summary>
        /// Rebuilds a new component from this snapshot on every call.
        /// </summary>
        public override StiComponent ConvertFrom()
        {
            StiZipCode component = new StiZipCode();
            // The saved fields, including SpaceRatio and Size, are applied after construction so
            // that they take precedence over the defaults.
            component.SetUndoRedoState(this);

            return component;
        }
    }
}
