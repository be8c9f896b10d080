/*
 * Stores rendered report pages one resource per page. Each page-iteration record links a version
 * key and a page index to its own page key, and the page bytes are saved under that page key.
 * Every operation first resolves the item version through StiItemVersionExt and treats a missing
 * version as nothing to read, count, write or delete.
 */
namespace Stimulsoft.Server
{
    using System;
    using Objects;
    using Stimulsoft.Base;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Components;

    internal static class StiReportPageIterationExt
    {
        #region Methods Table
        /// <summary>
        /// Returns null if the item version cannot be resolved; otherwise it looks up the page
        /// record by version key and page index.
        /// </summary>
        internal static StiReportPageIteration GetReportPageIteration(string itemKey, long pageIndex, string versionKey = null)
        {
            var version = StiItemVersionExt.Get(itemKey, versionKey);
            if (version == null)
                return null;

            return StiReportPages.Table.Get(version.Key, pageIndex);
        }
        #endregion

        #region Methods Resource
        /// <summary>
        /// Null is returned both when the version is missing and when the page index has no record.
        /// </summary>
        internal static byte[] GetFromResource(string itemKey, long pageIndex, string versionKey = null)
        {
            var pageIteration = GetReportPageIteration(itemKey, pageIndex, versionKey);
            if (pageIteration == null) return null;

            return StiReportPages.Resource.Get(pageIteration.Key);
        }

        internal static StiPage GetFromResourceAsPage(this string itemKey, long pageIndex, string versionKey = null)
        {
            var pageContent = GetFromResource(itemKey, pageIndex, versionKey);
            return StiReportPageHelper.Load(pageContent);
        }

        internal static StiReportPage GetFromResourceAsReportPage(string itemKey, long pageIndex, string versionKey = null)
        {
            var pageContent = GetFromResource(itemKey, pageIndex, versionKey);
            return new StiReportPage(pageContent);
        }

        /// <summary>
        /// When no version is found the content is dropped without any error. An existing page
        /// record keeps its key, so inserting the same index again overwrites that page's bytes.
        /// </summary>
        internal static void InsertContent(string workspaceKey, string itemKey, long pageIndex, byte[] content, string versionKey = null)
        {
            var version = StiItemVersionExt.Get(itemKey, versionKey);
            if (version == null) return;

            var pageIteration = StiReportPages.Table.Get(version.Key, pageIndex);

            string pageKey = null;
            if (pageIteration == null)
            {
                // A new page gets a freshly generated key, and its record ties that key to the
                // version, page index and workspace.
                pageKey = StiKeyHelper.GenerateKey();
                StiReportPages.Table.Create(new StiReportPageIteration
                {
                    Key = pageKey,
                    ItemVersionKey = version.Key,
                    PageIndex = pageIndex,
                    WorkspaceKey = workspaceKey
                });
            }
            else
                pageKey = pageIteration.Key;


            StiReportPages.Resource.Save(pageKey, content);
        }

        /// <summary>
        /// The page is serialized with StiReportPageHelper first, then stored through
        /// InsertContent.
        /// </summary>
        internal static void InsertPage(string workspaceKey, string itemKey, long pageIndex, StiPage page, string versionKey = null)
        {
            var content = StiReportPageHelper.Save(page);
            InsertContent(workspaceKey, itemKey, pageIndex, content, versionKey);
        }
        #endregion

        #region Methods.Table
        /// <summary>
        /// The table count is cast to int; a missing version gives 0.
        /// </summary>
        internal static int GetCount(this string itemKey, string versionKey = null)
        {
            var version = StiItemVersionExt.Get(itemKey, versionKey);
            if (version == null) return 0;

            return (int)StiReportPages.Table.Count(version.Key);
        }
        #endregion

        /// <summary>
        /// Removes every page record of the resolved version; nothing is removed when the version
        /// is missing.
        /// </summary>
        internal static void DeleteAll(string itemKey, string versionKey = null)
        {
            var version = StiItemVersionExt.Get(itemKey, versionKey);
            if (version == null) return;

            StiReportPages.Table.DeleteAll(version.Key);
        }
    }
}
