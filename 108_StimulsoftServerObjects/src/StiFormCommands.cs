/*
 * Declares internal form commands. FetchSubmissions and RefreshSubmissions work by ItemKey and
 * GetSubmissionsInfo by FormKey, and all three need the CommandProcessing preset, while SaveSubmit
 * and SaveResponse accept posted data with null Permissions. The holder class and every command in
 * it are internal, so only code in the same assembly can build them.
 */
namespace Stimulsoft.Server.Objects
{
    internal static class StiFormCommands
    {
        internal class FetchSubmissions : StiCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.FormFetchSubmissions;

            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            #endregion

            #region Properties

            public string ItemKey { get; set; }

            /// <summary>
            /// Submissions come back as one string, not a list; no code here fills it.
            /// </summary>
            public string ResultSubmissions { get; set; }

            #endregion
        }

        internal class RefreshSubmissions : StiCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.FormRefreshSubmissions;

            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            #endregion

            #region Properties

            /// <summary>
            /// RefreshSubmissions carries only ItemKey and has no result property.
            /// </summary>
            public string ItemKey { get; set; }

            #endregion
        }

        internal class SaveSubmit : StiCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.FormSaveSubmit;

            /// <summary>
            /// Null Permissions together with IsAuthRequired false removes both demands this class
            /// can set; the same pair appears in SaveResponse.
            /// </summary>
            public override StiCommandPermissions Permissions => null;

            #endregion

            #region Properties

            /// <summary>
            /// Addressed by VersionKey, not by ItemKey or FormKey as the other commands here are.
            /// </summary>
            public string VersionKey { get; set; }

            public string PostData { get; set; }

            public override bool IsAuthRequired => false;

            #endregion
        }

        /// <summary>
        /// Counts the responses stored for the form given by FormKey (the form's name comes back with it).
        /// </summary>
        internal class GetSubmissionsInfo : StiCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.FormGetSubmissionsInfo;

            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            #endregion

            #region Properties

            public string FormKey { get; set; }

            /// <summary>
            /// ResultCount is an int that starts at 0, so an unset reply reads as zero responses.
            /// </summary>
            public int ResultCount { get; set; }

            #endregion
        }

        /// <summary>
        /// Open to anonymous users, as SaveSubmit: stores one response of the form given by FormKey (or its tiny
        /// key) with the posted fields.
        /// </summary>
        internal class SaveResponse : StiCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.FormSaveResponse;

            public override StiCommandPermissions Permissions => null;

            public override bool IsAuthRequired => false;

            #endregion

            #region Properties

            public string FormKey { get; set; }

            /// <summary>
            /// The posted form data, URL-encoded.
            /// </summary>
            public string PostData { get; set; }

            #endregion
        }
    }
}
