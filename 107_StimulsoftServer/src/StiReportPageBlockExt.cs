/*
 * Reads rendered report pages that are stored packed together in shared blocks. A page's block is
 * found through the manifest's group key and the page index. Each block records its first page
 * index and a comma-separated list of per-page byte sizes, and these are used to cut one page's
 * byte range out of the block resource. The returned bytes can be wrapped as a StiPage or a
 * StiReportPage.
 */
namespace Stimulsoft.Server
{
    using System;
    using System.Linq;
    using Objects;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Components;

    internal static class StiReportPageBlockExt
    {
        #region Methods Table
        /// <summary>
        /// The manifest is optional; when it is null it is loaded by item and version key, and null
        /// is returned if that lookup also fails.
        /// </summary>
        internal static StiReportPageBlock GetReportPageBlock(StiReportManifest manifest, string itemKey, long pageIndex, string versionKey = null)
        {
            if (manifest == null)
                manifest = StiReportManifests.Table.Get(itemKey, versionKey);

            if (manifest == null)
                return null;

            return StiReportPageBlocks.Table.Get(manifest.GroupKey, pageIndex);
        }
        #endregion

        #region Methods Resource
        internal static byte[] GetFromResource(StiReportManifest manifest, string itemKey, long pageIndex, string versionKey = null)
        {
            var block = GetReportPageBlock(manifest, itemKey, pageIndex, versionKey);
            if (block == null) return null;

            int offsetInBlock;
            int sizeInBlock;

            CalculateBlock(block, pageIndex, out offsetInBlock, out sizeInBlock);

            return StiReportPageBlocks.Resource.Get(block.BlockKey, offsetInBlock, sizeInBlock);
        }


        /// <summary>
        /// The page's position inside the block is its index minus StartPageIndex, and its offset
        /// is the sum of the sizes before it. Example: StartPageIndex 10, Sizes "300,200,500" and
        /// pageIndex 12 give position 2, offset 500 and size 500. An entry that int.Parse cannot
        /// read throws FormatException.
        /// </summary>
        private static void CalculateBlock(StiReportPageBlock block, long pageIndex, out int offsetInBlock, out int sizeInBlock)
        {
            var currPageIndexInBlock = pageIndex - block.StartPageIndex;
            var sizes = block.Sizes.Split(',').Select(int.Parse).ToArray();
            offsetInBlock = 0;
            sizeInBlock = sizes[currPageIndexInBlock];
            for (var i = 0; i < currPageIndexInBlock; i++)
                offsetInBlock += sizes[i];
        }


        internal static StiPage GetFromResourceAsPage(this StiReportManifest manifest, string itemKey, long pageIndex, string versionKey = null)
        {
            var pageContent = GetFromResource(manifest, itemKey, pageIndex, versionKey);
            return StiReportPageHelper.Load(pageContent);
        }

        internal static StiReportPage GetFromResourceAsReportPage(StiReportManifest manifest, string itemKey, long pageIndex, string versionKey = null)
        {
            var pageContent = GetFromResource(manifest, itemKey, pageIndex, versionKey);
            return new StiReportPage(pageContent);
        }
        #endregion

        #region Methods.Table
        /// <summary>
        /// Same as GetFromResource, but the caller supplies the group key directly, so no manifest
        /// lookup takes place.
        /// </summary>
        internal static byte[] GetContent(string groupKey, int pageIndex)
        {
            var block = StiReportPageBlocks.Table.Get(groupKey, pageIndex);
            if (block == null) return null;

            int offsetInBlock;
            int sizeInBlock;

            CalculateBlock(block, pageIndex, out offsetInBlock, out sizeInBlock);

            return StiReportPageBlocks.Resource.Get(block.BlockKey, offsetInBlock, sizeInBlock);
        }

        /// <summary>
        /// Returns 0 when no manifest can be found; otherwise the count comes from the block table
        /// for the manifest's group.
        /// </summary>
        internal static int GetCount(this StiReportManifest manifest, string itemKey, string versionKey = null)
        {
            if (manifest == null)
                manifest = StiReportManifests.Table.Get(itemKey, versionKey);

            if (manifest == null)
                return 0;

            return StiReportPageBlocks.Table.GetPageCount(manifest.GroupKey);
        }
        #endregion

        internal static void DeleteAll(string itemKey, string versionKey = null)
        {
            StiReportPageBlocks.Table.DeleteAll(itemKey, versionKey);
        }
    }
}
