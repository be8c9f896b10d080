/*
 * Declares the commands that act on a data connection or on the cloud storage behind an item, each
 * as a nested class fixing its StiCommandIdent and permission rule. Authorize, RetrieveFiles,
 * RetrieveSchema, RunQuery and Test describe a connection by a nullable StiConnectionIdent plus a
 * ConnectionString, and they derive from the data command bases. Download, Refresh and Upload are
 * internal StiProcessorCommand types that name their target by item keys and carry notification
 * and signal settings instead. Every property is a plain auto-property, so nothing here validates
 * input or fills any Result property.
 */
using System.Collections.Generic;
using Stimulsoft.Base;

namespace Stimulsoft.Server.Objects
{
    public static class StiConnectionCommands
    {
        public class Authorize : StiDataCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.ConnectionAuthorize;

            /// <summary>
            /// The getter builds a new StiCommandPermissions on each read, asking Modify on cloud
            /// storages rather than using a shared preset; RetrieveFiles asks the same.
            /// </summary>
            public override StiCommandPermissions Permissions => new StiCommandPermissions { ItemCloudStorages = StiPermissions.Modify };

            #endregion

            #region Properties

            /// <summary>
            /// Nullable, so a request can leave the connection kind unset and carry only
            /// ConnectionString; nothing here checks that either one is given.
            /// </summary>
            public StiConnectionIdent? ConnectionIdent { get; set; }

            public string ConnectionString { get; set; }

            public string InputInfo { get; set; }

            public string ResultInfo { get; set; }

            #endregion
        }

        /// <summary>
        /// Internal processor command; Upload carries the same properties, and Refresh the same
        /// minus StorageItemKey and Path.
        /// </summary>
        internal class Download : StiProcessorCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.ConnectionDownload;

            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            #endregion

            #region Properties

            /// <summary>
            /// Both flags start false on a new instance, so a sender that omits them sends false.
            /// </summary>
            public bool AllowNotifications { get; set; }

            public bool AllowSignals { get; set; }

            public string NotificationKey { get; set; }

            public bool NotificationVisibility { get; set; }

            public string ItemKey { get; set; }

            public string StorageItemKey { get; set; }

            public string Path { get; set; }

            #endregion
        }

        internal class Refresh : StiProcessorCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.ConnectionRefresh;

            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            #endregion

            #region Properties

            public bool AllowNotifications { get; set; }
            public bool AllowSignals { get; set; }

            public string ItemKey { get; set; }

            public string NotificationKey { get; set; }

            public bool NotificationVisibility { get; set; }

            #endregion
        }

        public class RetrieveFiles : StiDataCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.ConnectionRetrieveFiles;

            public override StiCommandPermissions Permissions => new StiCommandPermissions { ItemCloudStorages = StiPermissions.Modify };

            #endregion

            #region Properties

            public StiConnectionIdent? ConnectionIdent { get; set; }

            public string ConnectionString { get; set; }

            public string Folder { get; set; }

            /// <summary>
            /// Null on a new instance; no code here fills it.
            /// </summary>
            public List<StiCloudStorageObject> ResultFiles { get; set; }

            #endregion
        }

        public class RetrieveSchema : StiDataCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.ConnectionRetrieveSchema;

            /// <summary>
            /// Schema retrieval asks Modify on data connections, not on cloud storages as Authorize
            /// and RetrieveFiles do.
            /// </summary>
            public override StiCommandPermissions Permissions => new StiCommandPermissions { ItemDataConnections = StiPermissions.Modify };

            #endregion

            #region Properties

            public StiConnectionIdent? ConnectionIdent { get; set; }

            public string ConnectionString { get; set; }

            public string RootElement { get; set; }

            public StiDataSchema ResultSchema { get; set; }

            #endregion
        }

        /// <summary>
        /// Permissions is not overridden, so RunQuery uses whatever StiDataRequestCommand sets,
        /// unlike the other public commands here.
        /// </summary>
        public class RunQuery : StiDataRequestCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.ConnectionRunQuery;

            #endregion

            #region Properties

            public StiConnectionIdent? ConnectionIdent { get; set; }

            public string ConnectionString { get; set; }

            public string QueryText { get; set; }

            public List<StiDataParameter> Parameters { get; set; }

            /// <summary>
            /// Type and QueryActionType are separate enums; a new instance holds each enum's zero
            /// value until set.
            /// </summary>
            public StiQueryResultType Type { get; set; }

            public StiQueryType QueryActionType { get; set; }

            #endregion
        }

        public class Test : StiDataCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.ConnectionTest;

            /// <summary>
            /// Test uses the CommandProcessing preset, not an item permission like its sibling data
            /// commands.
            /// </summary>
            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            #endregion

            #region Properties

            public StiConnectionIdent? ConnectionIdent { get; set; }

            public string ConnectionString { get; set; }

            #endregion
        }

        internal class Upload : StiProcessorCommand
        {
            #region Properties Override

            public override StiCommandIdent Ident => StiCommandIdent.ConnectionUpload;

            public override StiCommandPermissions Permissions => StiCommandPermissions.CommandProcessing;

            #endregion

            #region Properties

            public bool AllowNotifications { get; set; }

            public bool AllowSignals { get; set; }

            public string NotificationKey { get; set; }

            public bool NotificationVisibility { get; set; }

            public string ItemKey { get; set; }

            public string StorageItemKey { get; set; }

            public string Path { get; set; }

            #endregion
        }
    }
}
