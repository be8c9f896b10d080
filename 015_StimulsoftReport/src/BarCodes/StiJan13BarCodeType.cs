using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using ZXing;

namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// Describes the JAN-13 bar code: the EAN-13 code of Japan (its codes begin with 45 or 49).
    /// </summary>
    public class StiJan13BarCodeType : StiEAN13BarCodeType
    {
        #region Properties
        public override string ServiceName => "JAN-13";

        public override string DefaultCodeValue => "4901234567894";
        #endregion
    }
}
