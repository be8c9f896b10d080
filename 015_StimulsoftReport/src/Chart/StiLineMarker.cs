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
    /// The marker drawn along the line of a series at its step.
    /// </summary>
    public class StiLineMarker : StiMarker, IStiLineMarker
    {
        #region Properties
        [StiSerializable]
        [DefaultValue(10d)]
        public double Step { get; set; } = 10d;

        #endregion
        public StiLineMarker()
        {
            Visible = false;
        }
    }
}
