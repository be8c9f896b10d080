/*
 * Base for signals that report task progress: a float Progress, the current PageIndex and the
 * TaskKey they refer to, with both numbers defaulting to zero.
 */
using System;
using System.ComponentModel;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Databases;

namespace Stimulsoft.Server.Objects
{
    internal abstract class StiProgressSignal : StiSignal
    {
        #region Properties

        [DefaultValue(0.0f)]
        public float Progress { get; set; }

        [DefaultValue(0)]
        public int PageIndex { get; set; }

        public string TaskKey { get; set; }

        #endregion
    }
}
