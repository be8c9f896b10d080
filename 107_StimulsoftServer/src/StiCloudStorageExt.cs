/*
 * Refreshes the stored OneDrive tokens of all cloud storages that have no expiry or have not yet
 * expired. For each OneDrive entry it asks the remote-storage helper for a new auth string,
 * passing the item's Modified time, and saves the item only when a non-empty string comes back.
 */
using System;
using System.Linq;
using Stimulsoft.Server.Objects;
using Stimulsoft.Server.Helpers;
using Stimulsoft.Base;
using Newtonsoft.Json;

namespace Stimulsoft.Server
{
    public static class StiCloudStorageExt
    {
        #region Methods
        public static void RefreshAllCloudStorages()
        {
            StiItems.Table
                .FetchAllCloudStorages()
                .Where(e => e.Expires == null || e.Expires > DateTime.UtcNow)
                .ToList()
                .ForEach(item =>
                {
                    var cloudStorage = item.CloudStorage as StiOneDriveCloudStorage;
                    if (cloudStorage != null)
                    {
                        var newAuthString = StiRemoteStorageConnectionHelper.GetRemoteStorageHelper(StiConnectionIdent.OneDrive, cloudStorage.GetConnectionString()).RefreshToken(item.Modified);
                        if (!string.IsNullOrEmpty(newAuthString))
                        {
                            cloudStorage.AuthString = newAuthString;
                            StiItems.Table.Save(item);
                        }
                    }
                });
        }
        #endregion
    }
}
