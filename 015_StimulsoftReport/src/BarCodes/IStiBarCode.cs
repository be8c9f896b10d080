/*
 * Bar code component contract: colors from its two base interfaces, switches for scaling and label
 * text, a symbology held as a StiBarCodeTypeService, and GetBarCodeString.
 */
#region using

using Stimulsoft.Report.Components;

#endregion

namespace Stimulsoft.Report.BarCodes
{
    public interface IStiBarCode : IStiBackColor, IStiForeColor
    {
        #region Methods
        string GetBarCodeString();
        #endregion

        #region Properties
        bool AutoScale { get; set; }

        bool ShowLabelText { get; set; }

        StiBarCodeTypeService BarCodeType { get; set; }
        #endregion
    }
}
