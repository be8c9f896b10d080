/*
 * Base for operation results, carrying a success flag and a notice that describes the outcome.
 */
using Stimulsoft.Base;
using Newtonsoft.Json;

namespace Stimulsoft.Server.Objects
{
    public abstract class StiResult
    {
        #region Properties
        
        public bool ResultSuccess { get; set; }

        public StiNotice ResultNotice { get; set; }

        #endregion
    }
}
