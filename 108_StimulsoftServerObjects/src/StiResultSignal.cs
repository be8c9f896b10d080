/*
 * Base for signals that report a task's result, pairing its TaskKey with the same success flag and
 * notice that StiResult holds.
 */
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Databases;

namespace Stimulsoft.Server.Objects
{
    internal abstract class StiResultSignal : StiSignal
    {
        #region Properties

        public string TaskKey { get; set; }

        public bool ResultSuccess { get; set; }

        public StiNotice ResultNotice { get; set; }

        #endregion
    }
}
