/*
 * Base class for connection helpers that move files to and from a cloud storage.
 * DownloadFromCloudStorage and UploadToCloudStorage look up a cloud storage item by key and check
 * both the item and its CloudStorage. They then build a helper from that storage's ident and
 * connection string and hand the work to the abstract Download or Upload. Each failed check
 * returns a wrong StiTaskResult instead of throwing.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    public abstract class StiRemoteStorageConnectionHelper : StiConnectionHelper
    {
        #region Methods

        /// <summary>
        /// The null folder is passed on; each subclass decides what it selects.
        /// </summary>
        public List<StiCloudStorageObject> RetrieveFiles()
        {
            return RetrieveFiles(null);
        }

        public abstract List<StiCloudStorageObject> RetrieveFiles(string folder);

        public abstract StiTaskResult Upload(Byte[] data, string fileName, string path, StiProgressDelegate progress = null);

        public abstract byte[] Download(string fileName, string source, StiProgressDelegate progress = null);

        /// <summary>
        /// Returns authorization information. Usually that is URL to redirect user when GoogleDrive is used.
        /// </summary>
        public abstract string GetAuthorizationInfo(string authorizationInfo);

        public abstract string RefreshToken(DateTime? modifiedDate);

        public static StiRemoteStorageConnectionHelper GetRemoteStorageHelper(StiConnectionIdent connectionIdent,
            string connectionString)
        {
            // The as cast gives null when the factory returns no helper or a helper of another
            // kind; the callers check for that.
            return GetHelper(connectionIdent, connectionString)
                   as StiRemoteStorageConnectionHelper;
        }

        /// <summary>
        /// data is assigned only after every check passes, so on a wrong result it keeps the
        /// caller's value.
        /// </summary>
        public static StiTaskResult DownloadFromCloudStorage(string remoteStorageItemKey, string fileName, 
            ref byte[] data, StiProgressDelegate progress = null)
        {
            if (StiKeyHelper.IsEmptyKey(remoteStorageItemKey))
                return StiTaskResult
                    .MakeWrong(StiNotice.IsNotSpecified("RemoteStorageItemKey"));

            var item = StiItems.Table
                .Get(remoteStorageItemKey) as StiCloudStorageItem;

            if (item == null)
                return StiTaskResult
                    .MakeWrong(StiNotice.IsNotFound("Cloud Storage Item"));

            if (item.CloudStorage == null)
                return StiTaskResult
                    .MakeWrong(StiNotice.IsNotFound("Item.CloudStorage"));

            var helper = GetRemoteStorageHelper(item.CloudStorage.Ident, item.CloudStorage.GetConnectionString());

            if (helper == null)
                return StiTaskResult
                    .MakeWrong(string.Format("Could not load {0} assembly!", item.Ident));

            // Only the file name is given, with a null source; an exception from Download is not
            // caught here.
            data = helper.Download(fileName, null, progress);

            return StiTaskResult.MakeFine();
        }

        public static StiTaskResult UploadToCloudStorage(string remoteStorageItemKey, string fileName, 
            string path, byte[] data, StiProgressDelegate progress = null)
        {
            if (StiKeyHelper.IsEmptyKey(remoteStorageItemKey))
                return StiTaskResult
                    .MakeWrong(StiNotice.IsNotSpecified("RemoteStorageItemKey"));

            var item = StiItems.Table
                .Get(remoteStorageItemKey) as StiCloudStorageItem;

            if (item == null)
                return StiTaskResult
                    .MakeWrong(StiNotice.IsNotFound("Cloud Storage Item"));

            if (item.CloudStorage == null)
                return StiTaskResult
                    .MakeWrong(StiNotice.IsNotFound("Item.CloudStorage"));

            var helper = GetRemoteStorageHelper(item.CloudStorage.Ident, item.CloudStorage.GetConnectionString());

            if (helper == null)
                return StiTaskResult
                    .MakeWrong(string.Format("Could not load {0} assembly!", item.Ident));

            // Unlike the download path, the helper's own result is returned as is, so a failure
            // the subclass reports reaches the caller.
            return helper.Upload(data, fileName, path, progress);
        }

        #endregion

        /// <summary>
        /// Passes the connection string to StiConnectionHelper.
        /// </summary>
        protected StiRemoteStorageConnectionHelper(string connectionString) 
            : base(connectionString)
        {
        }
    }
}
