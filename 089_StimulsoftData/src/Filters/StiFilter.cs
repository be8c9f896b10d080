using Stimulsoft.Base.Analysis;

namespace Stimulsoft.Data.Filters
{
    /// <summary>
    /// A condition that one value either meets or not; each kind names itself by its Ident.
    /// </summary>
    public abstract class StiFilter
    {
        #region Methods
        /// <summary>
        /// Returns true when the object meets the condition.
        /// </summary>
        public abstract bool Check(object obj);

        /// <summary>
        /// Returns the condition as a short text, such as "value > 5".
        /// </summary>
        public abstract string GetSample();
        #endregion

        #region Properties
        public abstract StiFilterIdent Ident { get; }
        #endregion
    }
}
