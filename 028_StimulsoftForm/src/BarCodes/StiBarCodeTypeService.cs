using System.Drawing;
using ReportBarCodes = Stimulsoft.Report.BarCodes;

namespace Stimulsoft.Form.BarCodes
{
    /// <summary>
    /// A kind of bar code of the form's bar-code element. Each kind hands its encoding and drawing
    /// on to the bar code type of the report engine of the same name.
    /// </summary>
    internal abstract class StiBarCodeTypeService
    {
        #region Properties
        /// <summary>
        /// The engine's bar code type that encodes and draws this kind.
        /// </summary>
        private protected abstract ReportBarCodes.StiBarCodeTypeService EngineType { get; }

        internal string DefaultCodeValue => EngineType.DefaultCodeValue;
        #endregion

        #region Methods
        /// <summary>
        /// Draws the bar code into the rectangle of the graphics: its background, its bars or
        /// modules (fitted to the rectangle with AutoScale) and its text.
        /// </summary>
        internal virtual void Draw(Graphics graphics, StiBarCode barCode, RectangleF rect, float zoom)
        {
            var engineBarCode = new ReportBarCodes.StiBarCode
            {
                BarCodeType = EngineType,
                CodeValue = barCode.GetBarCodeString(),
                AutoScale = barCode.AutoScale,
                ForeColor = barCode.ForeColor,
                BackColor = barCode.BackColor,
                ShowLabelText = barCode.ShowLabelText,
                ShowQuietZones = barCode.ShowQuietZones,
                Font = barCode.Font,
                HorAlignment = barCode.HorAlignment,
                VertAlignment = barCode.VertAlignment,
                Angle = (Stimulsoft.Report.Components.StiAngle)(int)barCode.Angle
            };

            EngineType.Draw(graphics, engineBarCode, rect, zoom);
        }
        #endregion
    }
}
