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

        /// <summary>Gets or sets how the sides of the slices are lit.</summary>
        public StiPie3dLightingStyle Lighting { get; set; } = StiPie3dLightingStyle.Gradient;

        /// <summary>Gets or sets the opacity of the sides of the slices (0 to 1).</summary>
        public float Opacity { get; set; } = 0.75f;
        #endregion
    }
}
