/*
 * Finds or builds preview thumbnails for report items in three sizes. The lookup order is: a
 * custom item image, then a thumbnail already cached for that size, then a new one generated from
 * a template or a snapshot and cached under the item key. Big thumbnails wrap page data, while
 * VeryBig and small ones are bitmaps rendered with the size limits declared here. Templates prefer
 * the most recent snapshot found by the report cache worker and fall back to rendering their own
 * first printable page.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Server.Objects;
using System.Drawing;
using System.Linq;

namespace Stimulsoft.Server
{
    internal static class StiReportThumbnailExt
    {
        #region Consts
        /// <summary>
        /// Maximum thumbnail dimensions handed to GetThumbnail: 201 for small thumbnails and 1000
        /// for VeryBig.
        /// </summary>
        public const int MaxSmallThumbnailSize = 201;
        public const int MaxVeryBigThumbnailSize = 1000;
        #endregion

        #region Methods
        /// <summary>
        /// Returns null when the item key has no item record.
        /// </summary>
        internal static StiReportThumbnail Get(string itemKey, StiThumbnailType type)
        {
            var item = StiItems.Table.Get(itemKey);
            if (item == null) return null;

            return Get(item, type);
        }

        /// <summary>
        /// The order matters: a custom image overrides cached thumbnails, and a thumbnail is
        /// generated only when neither exists. Items that are neither templates nor snapshots get
        /// null.
        /// </summary>
        internal static StiReportThumbnail Get(StiItem item, StiThumbnailType type)
        {
            // A custom item image is returned as raw bytes with the constructor flag set to true
            // and is never cached as a thumbnail.
            if (StiItemImages.Resource.Exists(item.Key))
                return new StiReportThumbnail(StiItemImages.Resource.Get(item.Key), true);

            var fromResource = GetFromResource(item.Key, type);
            if (fromResource != null) return fromResource;

            if (item is StiReportTemplateItem)
                return GetFromTemplate(item, type);

            if (item is StiReportSnapshotItem)
                return GetFromSnapshot(item, type);

            return null;
        }

        /// <summary>
        /// When the cache worker returns a non-empty key that still has an item, the thumbnail is
        /// built from that snapshot; otherwise it is built from the template. Either way it is
        /// cached under the template's key.
        /// </summary>
        internal static StiReportThumbnail GetFromTemplate(StiItem item, StiThumbnailType type)
        {
            var itemKey = StiReportCacheWorker.FindLast(item.Key);

            StiReportThumbnail thumbnail;
            var snapshotItem = StiKeyHelper.IsEmptyKey(itemKey) ? null : StiItems.Table.Get(itemKey);
            if(snapshotItem != null)
                thumbnail = CreateFromSnapshot(snapshotItem, type);
            else
                thumbnail = CreateFromTemplate(item, type);

            return SaveToResource(item.Key, type, thumbnail);
        }

        internal static StiReportThumbnail GetFromSnapshot(StiItem item, StiThumbnailType type)
        {
            return SaveToResource(item.Key, type, CreateFromSnapshot(item, type));
        }
        #endregion

        #region Resource
        /// <summary>
        /// Any type other than Big or VeryBig reads from the small-thumbnail store.
        /// </summary>
        private static StiReportThumbnail GetFromResource(string itemKey, StiThumbnailType type)
        {
            if (type == StiThumbnailType.Big)
                return StiReportBigThumbnails.Resource.GetReportThumbnail(itemKey);

            if (type == StiThumbnailType.VeryBig)
                return StiReportVeryBigThumbnails.Resource.GetReportThumbnail(itemKey);

            return StiReportSmallThumbnails.Resource.GetReportThumbnail(itemKey);
        }

        /// <summary>
        /// Stores the thumbnail in the store for its size, again using the small store for any
        /// other type, and returns it so callers can write and return in one step.
        /// </summary>
        internal static StiReportThumbnail SaveToResource(string itemKey, StiThumbnailType type, StiReportThumbnail thumbnail)
        {
            if (type == StiThumbnailType.Big)
                StiReportBigThumbnails.Resource.SaveReportThumbnail(itemKey, thumbnail);

            else if (type == StiThumbnailType.VeryBig)
                StiReportVeryBigThumbnails.Resource.SaveReportThumbnail(itemKey, thumbnail);

            else
                StiReportSmallThumbnails.Resource.SaveReportThumbnail(itemKey, thumbnail);

            return thumbnail;
        }
        #endregion

        #region Internal
        /// <summary>
        /// Loads the item's content with no version key. Null or empty content leaves a blank
        /// report that still produces a page.
        /// </summary>
        internal static StiReportThumbnail CreateFromTemplate(StiItem item, StiThumbnailType type)
        {
            var content = StiItemVersionExt.GetContent(item.Key);

            try
            {
                var report = new StiReport();

                if (content != null && content.Length > 0)
                    report.Load(content);

                #region ReportImage
                // A report image embedded in the template takes priority. If converting it fails,
                // the error is swallowed and the page is rendered instead.
                if (report.ReportImage != null)
                {
                    try
                    {
                        return new StiReportThumbnail(StiImageConverter.ImageToBytes(report.ReportImage), true);
                    }
                    catch
                    {
                    }
                }
                #endregion

                #region IsDashboard
                // Page text is converted and components are moved onto the page before the
                // thumbnail is generated.
                report.ReportUnit = StiReportUnitType.HundredthsOfInch;
                var page = GetPage(report);
                StiReportCommandHelper.ConvertTextToTextValue(page);
                page.MoveComponentsToPage();

                if (type == StiThumbnailType.Big) return new StiReportThumbnail((page));

                if (type == StiThumbnailType.VeryBig)
                {
                    var bmp = (Bitmap)page.GetThumbnail(MaxVeryBigThumbnailSize, false);
                    var retVal = new StiReportThumbnail(bmp);
                    return retVal;
                }

                return new StiReportThumbnail(page.GetThumbnail(MaxSmallThumbnailSize, false));
                #endregion
            }
            catch
            {
                return new StiReportThumbnail
                {
                    Type = type
                };
            }
        }

        /// <summary>
        /// Picks the first page that is not a dialog form. A report made up only of forms, or with
        /// no pages, gets a blank page added to its Pages collection.
        /// </summary>
        private static StiPage GetPage(StiReport report)
        {
            var page = report.Pages.ToList().FirstOrDefault(p => !(p is Stimulsoft.Report.Dialogs.StiForm));
            if (page != null) return page;

            page = new StiPage();
            report.Pages.Add(page);
            return page;
        }

        /// <summary>
        /// Paginated snapshots read only page 0, from the block store when the manifest uses blocks
        /// and from the per-page store otherwise, including when the manifest is null. A missing
        /// page is replaced by an empty StiReportPage. Other snapshots load the whole document and
        /// return null when there is no content or no rendered page.
        /// </summary>
        internal static StiReportThumbnail CreateFromSnapshot(StiItem item, StiThumbnailType type)
        {
            #region PartialySave MultiPage Reports
            var manifest = StiReportManifests.Table.Get(item.Key);

            if (StiReportManifestHelper.GetPagination(manifest, item.Key))
            {
                #region Get Report
                StiReportPage reportpage;

                if (manifest != null && manifest.IsBlocks)
                    reportpage = StiReportPageBlockExt.GetFromResourceAsReportPage(manifest, item.Key, 0);
                else
                    reportpage = StiReportPageIterationExt.GetFromResourceAsReportPage(item.Key, 0);

                if (reportpage != null)
                {
                    var page = reportpage.GetPage() as StiPage;
                    // The page is rebuilt only when RemoveSystemStrings reports that it changed
                    // something.
                    if (StiSystemVariablePageCleaner.RemoveSystemStrings(page))
                        reportpage = new StiReportPage(page);
                }
                else
                    reportpage = new StiReportPage();
                #endregion

                if (type == StiThumbnailType.Big) return new StiReportThumbnail(reportpage.Content);

                if (type == StiThumbnailType.VeryBig)
                {
                    var bmp = (Bitmap)reportpage.GetPage().GetThumbnail(MaxVeryBigThumbnailSize, false);
                    var retVal = new StiReportThumbnail(bmp);
                    return retVal;
                }

                return new StiReportThumbnail(reportpage.GetPage().GetThumbnail(MaxSmallThumbnailSize, false));
            }
            #endregion

            #region Old Code
            var documentContent = StiItemVersionExt.GetContent(item.Key);
            if (documentContent == null) return null;

            var report = new StiReport();
            report.LoadDocument(documentContent);
            if (report.RenderedPages.Count == 0) return null;

            if (type == StiThumbnailType.Big)
                return new StiReportThumbnail(StiReportPageHelper.Save(report.RenderedPages[0]));

            if (type == StiThumbnailType.VeryBig)
            {
                var bmp = (Bitmap)report.RenderedPages[0].GetThumbnail(MaxVeryBigThumbnailSize);

                var retVal = new StiReportThumbnail(bmp);
                return retVal;
            }

            return new StiReportThumbnail(report.RenderedPages[0].GetThumbnail(MaxSmallThumbnailSize));
            #endregion
        }
        #endregion
    }
}
