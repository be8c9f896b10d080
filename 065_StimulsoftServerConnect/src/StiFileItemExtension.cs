/*
 * Extension methods that run file-item operations on the server by sending command objects through
 * the item's connection. Each synchronous method does the work, and each Async twin runs it on a
 * thread-pool task via Task.Run, so its exceptions surface on await. Most methods first call
 * CheckIsStored so they only act on items already on the server. Save performs no such check and
 * is what marks an item stored. Attach and detach change the local AttachedItems key list and then
 * persist the whole item through Save. Copy and refresh start a server task and then block in
 * WaitTaskCommand until it finishes.
 */
using Stimulsoft.Server.Objects;
using System;
using System.Data;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Stimulsoft.Server.Connect
{
    public static class StiFileItemExtension
    {
        /// <summary>
        /// Attach resource item to the file item.
        /// </summary>
        public static async Task<StiFileItem> AttachItemAsync(this StiFileItem item, StiResourceItem resourceItem)
        {
            // The same StiFileItem instance that AttachItem changed and saved is handed back once
            // the background task completes.
            var f = await Task.Run(() => item.AttachItem(resourceItem));
            return f;
        }

        /// <summary>
        /// Attach resource item to the file item.
        /// </summary>
        public static StiFileItem AttachItem(this StiFileItem fileItem, StiResourceItem resourceItem)
        {
            // Both items must already be on the server, because only the resource's Key is
            // recorded. An unsaved item fails here before the list is touched.
            fileItem.CheckIsStored();
            resourceItem.CheckIsStored();

            // A null list becomes an empty one so the Contains check below can run. The empty list
            // stays assigned even if one of the checks that follow throws.
            if (fileItem.AttachedItems == null)
                fileItem.AttachedItems = new List<string>();

            // Items refused by CanAttach raise StiNotSupportedException before any change to the
            // list.
            if (!fileItem.CanAttach(resourceItem))
                throw new StiNotSupportedException("This item cannot be attached to the file item!");

            // Duplicates throw rather than being ignored, so a list built only through this method
            // holds each key at most once.
            if (fileItem.AttachedItems.Contains(resourceItem.Key))
                throw new StiNotSupportedException("This item already attached to the file item!");

            // The key is added locally first and then the whole item is saved. If Save throws, the
            // local list still contains the key.
            fileItem.AttachedItems.Add(resourceItem.Key);
            fileItem.Save();

            return fileItem;
        }

        /// <summary>
        /// Copy this file item.
        /// </summary>
        public static async Task CopyToAsync(this StiFileItem item, StiFileItem toItem, StiProgressDelegate progress = null)
        {
            await Task.Run(() => item.CopyTo(toItem, progress));
        }

        /// <summary>
        /// Copy this file item.
        /// </summary>
        public static void CopyTo(this StiFileItem item, StiFileItem toItem, StiProgressDelegate progress = null)
        {
            item.CheckIsStored();

            // Notifications and signals are switched off for this transfer, which copies from this
            // item's key to the destination item's key.
            StiItemCommands.Transfer c = new StiItemCommands.Transfer
            {
                AllowNotifications = false,
                AllowSignals = false,

                FromItemKey = item.Key,
                DestinationItemKey = toItem.Key,
            };

            // RunCommand returns the command with its results filled in. The as-cast yields null
            // for any other type, and then the method returns without waiting or reporting
            // anything.
            c = item.Connection().RunCommand(c) as StiItemCommands.Transfer;

            if (c != null && c.ResultSuccess)
            {
                // WaitTaskCommand blocks until the server-side task ends and forwards progress to
                // the callback. If ResultSuccess was false, the method skips the wait and the
                // caller gets no exception.
                item.Connection().WaitTaskCommand(c, progress);
            }
        }

        /// <summary>
        /// Detach resource item from the file item.
        /// </summary>
        public static async Task<StiFileItem> DetachItemAsync(this StiFileItem item, StiResourceItem resourceItem)
        {
            var f = await Task.Run(() => item.DetachItem(resourceItem));
            return f;
        }

        /// <summary>
        /// Detach resource item from the file item.
        /// </summary>
        public static StiFileItem DetachItem(this StiFileItem fileItem, StiResourceItem resourceItem)
        {
            fileItem.CheckIsStored();
            resourceItem.CheckIsStored();

            // A null list means nothing was ever attached here, so this throws instead of creating
            // an empty list as AttachItem does.
            if (fileItem.AttachedItems == null)
                throw new StiNotSupportedException("This item is not attached to the file item and cannot be detached!");

            if (!fileItem.AttachedItems.Contains(resourceItem.Key))
                throw new StiNotSupportedException("This item is not attached to the file item!");

            // Remove drops only the first match. Because AttachItem rejects duplicates, one
            // removal clears the key, and Save then persists the shorter list.
            fileItem.AttachedItems.Remove(resourceItem.Key);
            fileItem.Save();

            return fileItem;
        }

        /// <summary>
        /// Get data from connection for current file item.
        /// </summary>
        public static async Task<DataTable> GetDataAsync(
            this StiFileItem item, string tableName = null, int? index = null, int? count = null)
        {
            var f = await Task.Run(() => item.GetData(tableName, index, count));
            return f;
        }

        /// <summary>
        /// Get data from connection for current file item.
        /// </summary>
        public static DataTable GetData(
            this StiFileItem item, string tableName = null, int? index = null, int? count = null)
        {
            item.CheckIsStored();
            // The table name, start index and row count go through unchanged, so null values leave
            // the choice to Connections.GetData.
            return item.Connection().Connections.GetData(item, tableName, index, count);
        }

        /// <summary>
        /// Refresh contents of file item.
        /// </summary>
        public static async Task<StiFileItem> RefreshContentAsync(this StiFileItem item, StiProgressDelegate progress = null)
        {
            StiFileItem f = await Task.Run(() => item.RefreshContent(progress));
            return f;
        }

        /// <summary>
        /// Refresh contents of file item.
        /// </summary>
        public static StiFileItem RefreshContent(this StiFileItem item, StiProgressDelegate progress = null)
        {
            item.CheckIsStored();

            var command = new StiConnectionCommands.Refresh
            {
                AllowNotifications = false,
                AllowSignals = false,

                ItemKey = item.Key,
            };

            // A null or unsuccessful result skips the wait. The item's local properties are not
            // reloaded here either way.
            command = item.Connection().RunCommand(command) as StiConnectionCommands.Refresh;

            if (command != null && command.ResultSuccess)
                item.Connection().WaitTaskCommand(command, progress);

            return item;
        }

        /// <summary>
        /// Save current item to the server.
        /// </summary>
        public static async Task<StiFileItem> SaveAsync(this StiFileItem item)
        {
            var f = await Task.Run(() => item.Save());
            return f;
        }

        /// <summary>
        /// Save current item to the server.
        /// </summary>
        public static StiFileItem Save(this StiFileItem item)
        {
            // GetValueOrDefault turns a null IsStored into false. A new item (IsStored null)
            // therefore saves with SaveEmptyResources true, and later saves (IsStored true) send
            // false.
            var command = new StiItemCommands.Save()
            {
                SaveEmptyResources = !item.IsStored.GetValueOrDefault(),
                Items = item.ToItems(),
            };

            // The command's result is not inspected. IsStored is set only after RunCommand
            // returns, so an exception leaves the flag unchanged.
            item.Connection().RunCommand(command);
            item.IsStored = true;

            return item;
        }

        /// <summary>
        ///  Open access to view this item.
        /// </summary>
        public static async Task<StiFileItem> SetShareAsync(this StiFileItem item, StiShareSettings settings)
        {
            var f = await Task.Run(() => item.SetShare(settings));
            return f;
        }

        /// <summary>
        ///  Open access to view this item.
        /// </summary>
        public static StiFileItem SetShare(this StiFileItem item, StiShareSettings settings)
        {
            // Only Level and Expiries are passed on. Any Url in the settings is ignored.
            return item.SetShare(settings.Level, settings.Expiries);
        }

        /// <summary>
        /// Open access to view this item.
        /// </summary>
        public static async Task<StiFileItem> SetShareAsync(this StiFileItem item, StiShareLevel level, DateTime? shareExpires = null)
        {
            StiFileItem f = await Task.Run(() => item.SetShare(level, shareExpires));
            return f;
        }

        /// <summary>
        /// Open access to view this item.
        /// </summary>
        public static StiFileItem SetShare(this StiFileItem item, StiShareLevel level, DateTime? shareExpires = null)
        {
            item.CheckIsStored();

            StiItemCommands.SetShareInfo c = new StiItemCommands.SetShareInfo
            {
                ItemKeys = new List<string> { item.Key },
                ShareLevel = level,
                ShareExpires = shareExpires
            };

            // The local ShareExpires and ShareLevel are updated only after the command returns,
            // and they copy the values that were sent rather than anything read back from the
            // server.
            item.Connection().RunCommand(c);
            item.ShareExpires = shareExpires;
            item.ShareLevel = level;

            return item;
        }

        /// <summary>
        /// Get share settings.
        /// </summary>
        public static async Task<StiShareSettings> GetShareAsync(this StiFileItem item)
        {
            StiShareSettings f = await Task.Run(() => item.GetShare());
            return f;
        }

        /// <summary>
        /// Get share settings.
        /// </summary>
        public static StiShareSettings GetShare(this StiFileItem item)
        {
            item.CheckIsStored();

            var c = new StiItemCommands.GetShareInfo { ItemKey = item.Key };

            c = item.Connection().RunCommand(c) as StiItemCommands.GetShareInfo;

            // The command result is used without a null check. When the server returns no share
            // level, Internal is used; the expiry and URL are copied as returned and may be null.
            var settings = new StiShareSettings
            {
                Level = c.ResultShareLevel.GetValueOrDefault(StiShareLevel.Internal),
                Expiries =  c.ResultShareExpires,
                Url = c.ResultUrl,
            };

            return settings;
        }

        /// <summary>
        /// Get or create a new internal interaction url for the item.
        /// </summary>
        public static async Task<string> RefreshShareUrlAsync(this StiFileItem item)
        {
            string f = await Task.Run(() => item.RefreshShareUrl());
            return f;
        }

        /// <summary>
        /// Get or create a new internal interaction url for the item.
        /// </summary>
        public static string RefreshShareUrl(this StiFileItem item)
        {
            item.CheckIsStored();

            var c = new StiItemCommands.RefreshShareUrl { ItemKey = item.Key };

            c = item.Connection().RunCommand(c) as StiItemCommands.RefreshShareUrl;

            // The returned URL is whatever the server put in ResultUrl on the command.
            return c.ResultUrl;
        }

		#region StiReportSnapshotItem
        /// <summary>
        /// Copy this snapshot.
        /// </summary>
        /// <param name="item">StiReportSnapshotItem.</param>
        /// <param name="toItem">StiReportSnapshotItem.</param>
        public static async Task CopyToAsync(this StiReportSnapshotItem item, StiReportSnapshotItem toItem, StiProgressDelegate progress = null)
        {
            await Task.Run(() => item.CopyTo(toItem, progress));
        }

        /// <summary>
        /// Copy this snapshot.
        /// </summary>
        /// <param name="item">StiReportSnapshotItem.</param>
        /// <param name="toItem">StiReportSnapshotItem.</param>
        public static void CopyTo(this StiReportSnapshotItem item, StiReportSnapshotItem toItem, StiProgressDelegate progress = null)
        {
            // Same flow as the file-item CopyTo: a Transfer between the two keys, then a wait only
            // when the start succeeded.
            item.CheckIsStored();

            StiItemCommands.Transfer c = new StiItemCommands.Transfer
            {
                AllowNotifications = false,
                AllowSignals = false,

                FromItemKey = item.Key,
                DestinationItemKey = toItem.Key,
            };

            c = item.Connection().RunCommand(c) as StiItemCommands.Transfer;

            if (c != null && c.ResultSuccess)
            {
                item.Connection().WaitTaskCommand(c, progress);
            }
        }
        #endregion

        #region StiReportTemplateItem
        /// <summary>
        /// Copy this template.
        /// </summary>
        public static async Task CopyToAsync(this StiReportTemplateItem item, StiReportTemplateItem toItem, StiProgressDelegate progress = null)
        {
            await Task.Run(() => item.CopyTo(toItem, progress));
        }

        /// <summary>
        /// Copy this template.
        /// </summary>
        public static void CopyTo(this StiReportTemplateItem item, StiReportTemplateItem toItem, StiProgressDelegate progress = null)
        {
            // Same Transfer-and-wait flow as the other CopyTo overloads, applied to templates.
            item.CheckIsStored();

            var c = new StiItemCommands.Transfer()
            {
                AllowSignals = false,
                AllowNotifications = false,

                FromItemKey = item.Key,
                DestinationItemKey = toItem.Key,
            };

            c = item.Connection().RunCommand(c) as StiItemCommands.Transfer;

            if (c != null && c.ResultSuccess)
            {
                item.Connection().WaitTaskCommand(c, progress);
            }
        }
        #endregion
    }  
}
