using System;

namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// The 3D look of a pie series: the height of the pie and how far cut slices move out.
    /// </summary>
    public class StiPie3dOptions : ICloneable
    {
        #region ICloneable
        public object Clone()
        {
            return this.MemberwiseClone();
        }
        #endregion

        #region Properties
        public float Height { get; set; }

        public float Distance { get; set; }
        #endregion
    }
}
