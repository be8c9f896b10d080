/*
 * Declares the supervisor-only developer search, which takes a Value, a SearchMode and an
 * AllowDeleted flag and has two result slots, the Results list and the ResultProducts array.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    public static class StiDeveloperSearchCommands
    {
        public class Search : StiDeveloperCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.DeveloperSearch;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            #endregion

            #region Properties

            /// <summary>
            /// ResultToComplex is a public field, not a property, and starts false.
            /// </summary>
            public bool ResultToComplex;

            public bool AllowDeleted { get; set; }

            public StiDeveloperSearchMode SearchMode { get; set; }

            public string Value { get; set; }

            public List<StiDeveloperSearchResult> Results { get; set; }

            /// <summary>
            /// The internal setter lets only code in this assembly assign ResultProducts, while
            /// Results stays publicly settable.
            /// </summary>
            public StiDeveloperProductSearchResult[] ResultProducts { get; internal set; }

            #endregion
        }
    }
}
