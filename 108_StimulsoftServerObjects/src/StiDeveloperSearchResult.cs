/*
 * One search hit: which kind of value matched, the matched value, user flags and the products
 * found. The constructor sets Ident to WorkspaceName; Created stays at DateTime.MinValue and
 * Products stays null until they are assigned.
 */
#region Usings
using System;
using System.ComponentModel;
using Stimulsoft.Base;
#endregion

namespace Stimulsoft.Server.Objects
{
    #region StiDeveloperSearchResult
    public class StiDeveloperSearchResult : StiKeyObject
    {
        #region Properties
		[DefaultValue(StiDeveloperSearchResultIdent.WorkspaceName)]
        public StiDeveloperSearchResultIdent Ident { get; set; }

        public string Value { get; set; }

        public DateTime Created { get; set; }

        public bool UserEnabled { get; set; }

        public bool UserExpired { get; set; }

        public bool IsTrial { get; set; }

        public StiDeveloperProductSearchResult[] Products { get; set; }
        #endregion

        public StiDeveloperSearchResult()
        {
			Ident = StiDeveloperSearchResultIdent.WorkspaceName;
        }
    }
    #endregion
}
