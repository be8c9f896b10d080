/*
 * Declares the 3D vertical axis contract, adding only StartFromZero to the shared IStiAxis3D
 * members.
 */
using System;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Base;
using Newtonsoft.Json;

namespace Stimulsoft.Report.Chart
{
    public interface IStiYAxis3D : IStiAxis3D, ICloneable
    {
        bool StartFromZero { get; set; }
    }
}
