/*
 * Declares the 3D horizontal axis contract, adding only ShowEdgeValues to the shared IStiAxis3D
 * members.
 */
using System;

using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base;
using Newtonsoft.Json;

namespace Stimulsoft.Report.Chart
{
    public interface IStiXAxis3D : IStiAxis3D, ICloneable
    {
        bool ShowEdgeValues { get; set; }
    }
}
