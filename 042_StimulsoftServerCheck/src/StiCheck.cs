using System.Collections.Generic;

namespace Stimulsoft.Server.Check
{
    /// <summary>
    /// Base of the server's checks. A registered instance is the checker: ProcessCheck returns a new
    /// check that holds the element with the problem and the actions that mend it, or null.
    /// </summary>
    public abstract class StiCheck
    {
        #region Properties
        public abstract string ShortMessage { get; }

        public abstract string LongMessage { get; }

        public abstract StiCheckServerStatus ServerStatus { get; }

        public object Element { get; set; }

        public virtual string ElementName => Element as string;

        /// <summary>
        /// A disabled check is skipped by the check engine.
        /// </summary>
        public bool Enabled { get; set; } = true;

        public List<StiServerCheckerAction> Actions { get; } = new List<StiServerCheckerAction>();
        #endregion

        #region Methods
        public abstract object ProcessCheck(object obj);
        #endregion
    }
}
