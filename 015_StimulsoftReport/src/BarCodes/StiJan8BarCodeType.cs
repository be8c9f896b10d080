using System;
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using ZXing;

namespace Stimulsoft.Report.BarCodes
{
    /// <summary>
    /// Describes the JAN-8 bar code: the EAN-8 code of Japan (its codes begin with 45 or 49).
    /// </summary>
    public class StiJan8BarCodeType : StiEAN8BarCodeType
    {
        #region Properties
        public override string ServiceName => "JAN-8";

        public override string DefaultCodeValue => "49123456";
        #endregion
    }
}
