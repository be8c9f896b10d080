using System;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The pie series seen from above at an angle; drawn here as a flat pie.
    /// </summary>
    public class StiPie3dSeries : StiPieSeries, IStiPie3dSeries
    {
        #region Properties
        [StiSerializable(StiSerializationVisibility.Class)]
        public StiPie3dOptions Options3D { get; set; } = new StiPie3dOptions();

        #endregion
    }
}
