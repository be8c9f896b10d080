using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.UndoRedo
{
    /// <summary>
    /// Describes the undo redo information of the StiBarCode component.
    /// </summary>
    public class StiUndoRedoBarCodeInfo : StiUndoRedoComponentInfo
    {
        #region Properties
        /// <summary>
        /// Gets or sets an angle of the barcode rotation.
        /// </summary>
        public Components.StiAngle Angle;

        /// <summary>
        /// Gets or sets a value of the component's border.
        /// </summary>
        public StiBorderInfo Border;

        /// <summary>
        /// Gets or sets a value of the barcode foreground color.
        /// </summary>
        public System.Drawing.Color ForeColor;

        /// <summary>
        /// Gets or sets a value of the barcode background color.
        /// </summary>
        public System.Drawing.Color BackColor;

        /// <summary>
        /// Gets or sets a value which indicates whether barcode has to be scaled automatically.
        /// </summary>
        public bool AutoScale;

        /// <summary>
        /// Gets or sets a value which indicates whether barcode has to show a bar code and values of bar code.
        /// </summary>
        public bool ShowLabelText;

        /// <summary>
        /// Gets or sets a value which indicates whether quiet zones drawing around the barcode.
        /// </summary>
        public bool ShowQuietZones;

        /// <summary>
        /// Gets or sets a font of an bar code.
        /// </summary>
        public System.Drawing.Font Font;

        /// <summary>
        /// Gets or sets a horizontal alignment of an output barcode in the rendered report.
        /// </summary>
        public Base.Drawing.StiHorAlignment HorAlignment;

        /// <summary>
        /// Gets or sets a vertical alignment of an output barcode in the rendered report.
        /// </summary>
        public Base.Drawing.StiVertAlignment VertAlignment;

        /// <summary>
        /// Gets or sets a code value without Reserved/Fixed characters.
        /// </summary>
        public string CodeValue;

        /// <summary>
        /// Gets or sets a used barcode type.
        /// </summary>
        public string Code;
        #endregion

        /// <summary>
        /// Rebuilds a new barcode from this snapshot, and each call returns a separate instance.
        /// </summary>
        public override StiComponent ConvertFrom()
        {
            // The barcode is created with its defaults first; the snapshot then overwrites them.
            BarCodes.StiBarCode component = new BarCodes.StiBarCode();
            // Font is a reference field here, so the restored barcode receives the same Font
            // object that the snapshot holds.
            component.SetUndoRedoState(this);

            return component;
        }
    }
}
