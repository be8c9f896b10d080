/*
 * Copies one item's stored content into a new version of another item, then copies the data kept
 * per version (report manifest, bookmarks, metrics, pages) and per item (three thumbnail sizes).
 * The public Copy checks both items and builds the version description from the source's name. The
 * inner Copy does the work and wraps any exception other than StiServerException in a new
 * StiServerException.
 */
using System;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal static class StiItemCopyExt
    {
        public static void Copy(this StiItem fromItem, StiItem toItem, string userName = null)
        {
            if (fromItem is StiFolderItem)
                throw new StiNotSupportedException("StiFolderItem is not supported!");
            if (fromItem == null)
                throw new StiServerException("FromItem not found!", null);

            if (toItem is StiFolderItem)
                throw new StiNotSupportedException("StiFolderItem is not supported!");
            if (toItem == null)
                throw new StiServerException("ToItem not found!", null);

            Copy(fromItem, toItem, StiNotice.VersionCopyFromItem(fromItem.Name), userName);
        }

        internal static void Copy(StiItem fromItem, StiItem toItem, StiNotice description, string userName)
        {
            try
            {
                var content = StiItemVersionExt.GetContent(fromItem.Key, null, null, null);
                // Missing content is stored as an empty byte array, so the target still gets a new
                // version.
                if (content == null)
                    content = new byte[] { };

                // Only items that implement IStiStateKey carry a state key into the new version;
                // all others get null.
                var stateKey = toItem is IStiStateKey ? ((IStiStateKey)toItem).StateKey : null;
                var version = new StiItemVersion()
                {
                    Description = description,
                    ItemKey = toItem.Key,
                    StateKey = stateKey,
                    WorkspaceKey = toItem.WorkspaceKey,
                    UserName = userName
                };
                StiItemVersionExt.InsertContent(version, content, false);

                // The source version's key indexes the per-version data. Without a version, the
                // copy ends after the content, with no manifest, bookmarks, metrics, pages or
                // thumbnails copied.
                var fromVersion = StiItemVersionExt.Get(fromItem.Key, null);
                if (fromVersion == null)
                    return;

                //StiReportManifest
                if (fromItem is StiReportSnapshotItem)
                {
                    // Only report snapshots have a manifest here; the source's manifest has its
                    // key set to the new version's key and is then saved.
                    var fromManifest = StiReportManifests.Table.Get(fromItem.Key, fromVersion.Key);
                    if (fromManifest != null)
                    {
                        fromManifest.Key = version.Key;
                        StiReportManifests.Table.Save(fromManifest);
                    }
                }

                //StiReportBookmarks
                StiReportBookmarks.Resource.Copy(fromVersion.Key, version.Key);
                //StiReportMetrics
                StiReportMetrics.Resource.Copy(fromVersion.Key, version.Key);
                //StiReportPages
                StiReportPages.Table.CopyAll(fromVersion.Key, version.Key);

                //StiBigThumbnails
                StiReportBigThumbnails.Resource.Copy(fromItem.Key, toItem.Key);
                //StiSmallThumbnails
                StiReportSmallThumbnails.Resource.Copy(fromItem.Key, toItem.Key);
                //StiVeryBigThumbnails
                StiReportVeryBigThumbnails.Resource.Copy(fromItem.Key, toItem.Key);
            }
            catch (StiServerException)
            {
                // Server exceptions pass through unchanged with their notice; everything else is
                // wrapped with its message and kept as the inner exception.
                throw;
            }
            catch (Exception e)
            {
                throw new StiServerException(e.Message, e);
            }
        }
    }
}
