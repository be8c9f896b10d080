using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    /// <summary>
    /// The commands that failed in a way the server did not expect (their ident, message and stack trace), which the
    /// server's checks count.
    /// </summary>
    internal class StiCommandErrors : StiTable<StiCommandError>
    {
        #region Fields
        private static StiCommandErrors table;
        #endregion

        #region Properties
        public static StiCommandErrors Table => table ?? (table = new StiCommandErrors());

        public override string Name => "CommandErrors";
        #endregion

        #region Methods
        /// <summary>
        /// A page of the rows, newest first (or in the order of the named column).
        /// </summary>
        public System.Collections.Generic.List<StiCommandError> FetchAll(int? index, int? count, string orderBy)
        {
            return PriviVel.SelectQuery(this).OrderByDesc(orderBy ?? StiNameH.Created).Limit(index, count).FetchAll<StiCommandError>();
        }
        #endregion

    }
}
