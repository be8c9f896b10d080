using System.Collections.Generic;
using Stimulsoft.Report.Gauge.GaugeGeoms;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters.Animation
{
    /// <summary>
    /// The stack of the gauge's open rotations (push-matrix geoms): a push adds one, a pop takes off the last.
    /// </summary>
    public class StiTransformGaugeHelper
    {
        public List<StiGaugeGeom> Transforms { get; } = new List<StiGaugeGeom>();

        public void PushTransform(StiPushMatrixGaugeGeom geom)
        {
            Transforms.Add(geom);
        }

        public void PopTransform()
        {
            if (Transforms.Count > 0)
                Transforms.RemoveAt(Transforms.Count - 1);
        }
    }
}
