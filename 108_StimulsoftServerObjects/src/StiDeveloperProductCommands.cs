/*
 * Declares the developer product commands: three fetch-all variants, a single get, a quote, save,
 * delete and white-label save. Reading commands ask UserOrHigher except FetchAllAtServer, which
 * asks SupervisorOnly as Save and Delete do, and SaveWhiteLabel uses the CommandProcessing preset.
 * The fetch-all variants differ in their scope inputs: FetchAll takes WorkspaceKey and Version,
 * FetchAllAtServer only WorkspaceKey, and FetchAllAtWorkspace only Version.
 */
using System.Collections.Generic;

namespace Stimulsoft.Server.Objects
{
    public static class StiDeveloperProductCommands
    {
        public class Delete : StiDeveloperCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.DeveloperProductDelete;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            #endregion

            #region Properties

            public string ProductKey { get; set; }

            #endregion
        }

        public class FetchAll : StiDeveloperCommand, IStiVersionCommand
        {
            #region Properties Override

            /// <summary>
            /// FetchAll and FetchAllAtWorkspace implement IStiVersionCommand and carry Version;
            /// FetchAllAtServer has neither and asks SupervisorOnly instead of UserOrHigher.
            /// </summary>
            public string Version { get; set; }

            public override StiCommandIdent Ident => StiCommandIdent.DeveloperProductFetchAll;

            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            #endregion

            #region Properties

            /// <summary>
            /// WorkspaceKey is an input here and in FetchAllAtServer; FetchAllAtWorkspace has no
            /// such property.
            /// </summary>
            public string WorkspaceKey { get; set; }

            public List<StiDeveloperProduct> ResultProducts { get; set; }

            #endregion
        }

        public class FetchAllAtServer : StiDeveloperCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.DeveloperProductFetchAllAtServer;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            #endregion

            #region Properties

            public string WorkspaceKey { get; set; }

            public List<StiDeveloperProduct> ResultProducts { get; set; }

            #endregion
        }

        public class FetchAllAtWorkspace : StiDeveloperCommand, IStiVersionCommand
        {
            #region Properties Override

            public string Version { get; set; }

            public override StiCommandIdent Ident => StiCommandIdent.DeveloperProductFetchAllAtWorkspace;

            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            #endregion

            #region Properties

            public List<StiDeveloperProduct> ResultProducts { get; set; }

            #endregion
        }

        /// <summary>
        /// Get looks up by ProductKey, the same key that Delete and SaveWhiteLabel take.
        /// </summary>
        public class Get : StiDeveloperCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.DeveloperProductGet;

            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            #endregion

            #region Properties

            public string ProductKey { get; set; }

            public StiDeveloperProduct ResultProduct { get; set; }

            #endregion
        }

        public class GetQoute : StiDeveloperCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.DeveloperProductGetQoute;

            public override StiCommandPermissions Permissions => StiCommandPermissions.UserOrHigher;

            #endregion

            #region Properties

            /// <summary>
            /// Product and Total are both strings, as is ResultQuoteProductData; no parsing or
            /// range check happens here.
            /// </summary>
            public string Product { get; set; }

            public string Total { get; set; }

            public string ResultQuoteProductData { get; set; }

            #endregion
        }        

        public class Save : StiDeveloperCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.DeveloperProductSave;

            public override StiCommandPermissions Permissions => StiCommandPermissions.SupervisorOnly;

            #endregion

            #region Properties

            /// <summary>
            /// Product is the input; ResultProduct is a separate property that no code here fills.
            /// </summary>
            public StiDeveloperProduct Product { get; set; }

            public StiDeveloperProduct ResultProduct { get; set; }

            #endregion
        }

        public class SaveWhiteLabel : StiDeveloperCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.DeveloperProductSaveWhiteLabel;

            /// <summary>
            /// SaveWhiteLabel uses the CommandProcessing preset, not SupervisorOnly like Save and
            /// Delete.
            /// </summary>
            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            #endregion

            #region Properties

            public string ProductKey { get; set; }

            public string ProductName { get; set; }

            /// <summary>
            /// Logo and favicon travel as raw byte arrays inside the command; both hold null on a
            /// new instance.
            /// </summary>
            public byte[] ProductLogo { get; set; }

            public byte[] ProductFavIcon { get; set; }

            public string ProductDescription { get; set; }

            public string ProductUrl { get; set; }

            #endregion
        }
    }
}
