/*
 * Searches a stored report snapshot page by page for text, a hyperlink or a bookmark, and reports
 * the index of the first matching page. Worker.Find runs a subclass's FindInternal and turns any
 * exception into a failed result. It then stores the result under the command's task key and, if
 * allowed, sends a completion signal to the requesting user. Each subclass reads pages in one of
 * two ways: one at a time from stored resources when the snapshot is paginated, or by loading the
 * whole document into a StiReport and walking RenderedPages. During the scan, time spent on pages
 * is added up, and once it passes the configured interval ShowProgress is called. ShowProgress may
 * stop the search early; otherwise it updates the task manifest, progress signal and queue lock in
 * the background.
 */
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;
using static Stimulsoft.Server.Objects.StiReportCommands;
using static Stimulsoft.Server.Objects.StiReportSignals;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using System;
using System.Diagnostics;
using System.Threading.Tasks;

namespace Stimulsoft.Server
{
    /// <summary>
    /// Holds only the nested worker classes; it has no members of its own.
    /// </summary>
    internal class StiFindWorker
    {
        #region Classes.Worker
        /// <summary>
        /// Base for the three search kinds. It owns the command, runs the search through Find and
        /// throttles progress reporting through ShowProgress. Subclasses supply the page loop and
        /// the concrete signal types.
        /// </summary>
        internal abstract class Worker
        {
            #region Properties
            /// <summary>
            /// Set once by the constructor and never replaced; subclasses cast it to their own
            /// command type to reach the search options.
            /// </summary>
            public StiReportCommands.Find Command { get; private set; }

            /// <summary>
            /// Each subclass returns a fixed value matching the command type it casts to.
            /// </summary>
            public abstract StiFindType Type { get; }
            #endregion

            #region Methods.Protected
            /// <summary>
            /// Builds the signal sent to the user when the search ends, from the result that Find
            /// has already stored.
            /// </summary>
            protected abstract StiResultSignal CreateCompleteSignal(StiFindResult result);
            /// <summary>
            /// Builds the signal sent from ShowProgress's background task; progress is a fraction
            /// of the page range searched so far.
            /// </summary>
            protected abstract StiProgressSignal CreateProgressSignal(float progress, int pageIndex);
            #endregion

            #region Methods.Find
            /// <summary>
            /// Returns a fine result holding the page index on a match. It returns a fine result
            /// with a null index when nothing matched, nothing was searched or a stop was
            /// requested. It returns a wrong result when a page is missing or an exception is
            /// caught.
            /// </summary>
            public abstract StiFindResult FindInternal();
            #endregion

            #region Methods
            /// <summary>
            /// Order matters here. The search runs first, then its result is stored under the task
            /// key, then the completion signal is sent. The caller finally gets a new result that
            /// carries only the notice (on failure) or the page index (on success), not the object
            /// that was stored.
            /// </summary>
            internal StiFindResult Find()
            {
                // Starts as null only so that both the try and the catch branch can assign it.
                StiFindResult result = null;

                try
                {
                    result = FindInternal();
                }
                catch (Exception ex)
                {
                    // An exception that escapes FindInternal still produces a result, so the
                    // storing and signalling below always happen.
                    result = StiFindResult.MakeWrong(ex);
                }

                // The result is stored whether the search succeeded, failed or was stopped.
                StiTaskManifests.Resource.SaveFindResult(Command.TaskKey, result);

                // A completion signal goes out only when the command allows signals and names a
                // user; otherwise the stored result is the only record.
                if (Command.AllowSignals && !StiKeyHelper.IsEmptyKey(Command.UserKey))
                    StiSignalWorker.SendToUser(Command.UserKey, CreateCompleteSignal(result));

                // The notice is carried over from the stored result, so the caller sees the same
                // failure reason the user was sent.
                if (!result.ResultSuccess)
                    return StiFindResult.MakeWrong(result.ResultNotice);

                return StiFindResult.MakeFine(result.ResultPageIndex);
            }

            /// <summary>
            /// Returns true when a stop was requested for this task; the calling loop must then end
            /// the search. Otherwise it queues the reporting work on the thread pool and returns
            /// false at once without waiting for it, so the page scan is not slowed by manifest
            /// writes or signalling.
            /// </summary>
            protected bool ShowProgress(float progress, int pageIndex)
            {
                // The semaphore is looked up by task key on every call, so a stop requested
                // mid-search is seen at the next progress check.
                var Semaphore = StiSemaphores.Table.Get(Command.TaskKey);
                if (Semaphore is StiStopSemaphore)
                {
                    // On stop, the manifest is marked stopped and no progress signal is sent for
                    // this call.
                    StiTaskManifestExt.MakeStopped(Command.TaskKey);
                    return true;
                }

                // Fire-and-forget. Tasks from successive calls are not awaited, so they may finish
                // in any order. The lambda uses the progress and pageIndex values passed to this
                // call.
                Task.Run(() =>
                {
                    // Marks the task as running and records the current progress fraction in its
                    // manifest.
                    StiTaskManifestExt.MakeRunning(Command, progress);

                    // A progress of exactly 0 sends no signal. For example, a forward search that
                    // reports while still on its first page computes 0 and stays silent, although
                    // the manifest is still updated.
                    if (!StiKeyHelper.IsEmptyKey(Command.UserKey) &&
                        Command.AllowSignals &&
                        progress > 0)
                        StiSignalWorker.SendToUser(Command.UserKey, CreateProgressSignal(progress, pageIndex));

                    // The first call only records the time; the queue lock is not renewed until a
                    // later call finds that more than the configured renewal time has passed.
                    if (latestRenewLockTime == null)
                    {
                        latestRenewLockTime = DateTime.UtcNow;
                    }
                    else
                    {
                        // Example: with a renewal time of 30 seconds, a call 31 seconds after the
                        // recorded time renews the lock and restarts the interval. A call after 20
                        // seconds does nothing. Renewal therefore happens only as often as
                        // progress checks occur.
                        if ((DateTime.UtcNow - latestRenewLockTime.Value).TotalMilliseconds > StiServerConfig.Storage.QueueMessageRenewalTime.TotalMilliseconds)
                        {
                            StiTasks.Queue.RenewLock(Command.TaskOwner);
                            latestRenewLockTime = DateTime.UtcNow;
                        }
                    }
                });

                return false;
            }
            #endregion

            #region Fiedls
            /// <summary>
            /// Null until the first ShowProgress call that is not stopped. It is read and written
            /// from the background tasks started in ShowProgress.
            /// </summary>
            private DateTime? latestRenewLockTime;
            #endregion

            #region Constructors
            /// <summary>
            /// Stores the command; every later step reads its task key, user key and options from
            /// it.
            /// </summary>
            public Worker(StiReportCommands.Find command)
            {
                this.Command = command;
            }
            #endregion
        }
        #endregion

        #region Classes.Text
        /// <summary>
        /// Text search, limited by optional start and end page bounds and able to scan forward or
        /// backward.
        /// </summary>
        internal class Text : Worker
        {
            public override StiFindType Type => StiFindType.Text;

            /// <summary>
            /// The cast gives null when the command is not of the text type.
            /// </summary>
            public FindText FindCommand => Command as FindText;

            /// <summary>
            /// Copies the page index, success flag and notice from the result, and tags the signal
            /// with the task and user keys.
            /// </summary>
            protected override StiResultSignal CreateCompleteSignal(StiFindResult result)
            {
                var signal = new FindTextComplete();
                signal.OwnerUserKey = Command.UserKey;
                signal.ResultPageIndex = result.ResultPageIndex;
                signal.ResultSuccess = result.ResultSuccess;
                signal.ResultNotice = result.ResultNotice;
                signal.TaskKey = Command.TaskKey;

                return signal;
            }

            /// <summary>
            /// Carries the progress fraction and the page index being searched when the report was
            /// made.
            /// </summary>
            protected override StiProgressSignal CreateProgressSignal(float progress, int pageIndex)
            {
                var signal = new FindTextProgress();
                signal.OwnerUserKey = Command.UserKey;
                signal.Progress = progress;
                signal.PageIndex = pageIndex;
                signal.TaskKey = Command.TaskKey;

                return signal;
            }

            /// <summary>
            /// Works out the page range first, then picks the page source by the snapshot's
            /// pagination flag and scans in the requested direction. The first page on which
            /// StiFindTextHelper.Find matches ends the search with that index.
            /// </summary>
            public override StiFindResult FindInternal()
            {
                try
                {
                    // Missing options or a missing start index both mean starting from the first
                    // page.
                    long startPageIndex = 0;
                    if (FindCommand.Options != null)
                        startPageIndex = FindCommand.Options.StartPageIndex ?? 0;

                    // A negative start is clamped, e.g. a StartPageIndex of -3 becomes 0.
                    startPageIndex = Math.Max(startPageIndex, 0);

                    // If the key does not resolve to a report snapshot item, nothing is searched
                    // and the method falls through to a fine result with no page.
                    var item = StiItems.Table.Get(Command.ReportSnapshotItemKey) as StiReportSnapshotItem;
                    if (item != null)
                    {
                        // Holds time spent on pages since the last progress check; it is shared by
                        // whichever loop runs below.
                        var ticks = TimeSpan.Zero;
                        // The manifest may be null; every use below checks for that before reading
                        // IsBlocks.
                        var manifest = StiReportManifests.Table.Get(item.Key, Command.VersionKey);
                        // Paginated snapshots are read one page at a time from stored resources;
                        // otherwise the whole document content is loaded at once.
                        var isPagination = StiReportManifestHelper.GetPagination(manifest, item.Key, Command.VersionKey);

                        if (isPagination)
                        {
                            // The page count comes from the manifest when it stores pages in
                            // blocks, and from the item key otherwise; page fetches below use the
                            // same choice.
                            var count = manifest != null && manifest.IsBlocks ? manifest.GetCount(Command.ReportSnapshotItemKey, Command.VersionKey) : Command.ReportSnapshotItemKey.GetCount(Command.VersionKey);

                            // Without options the end index stays 0, so only the first page can be
                            // searched.
                            long endPageIndex = 0;
                            if (FindCommand.Options != null)
                                endPageIndex = FindCommand.Options.EndPageIndex ?? count - 1;

                            // The end is clamped to the last page. For example, with 10 pages, an
                            // EndPageIndex of 25 or a null one both become 9. With 0 pages the end
                            // becomes -1 and the loop does not run.
                            endPageIndex = Math.Min(endPageIndex, count - 1);

                            //Iterate
                            if (FindCommand.Options.Direction == StiFindDirection.Down)
                            {
                                // Forward scan, inclusive of both bounds; any direction other than
                                // Down takes the reverse branch. A start beyond the end runs no
                                // iterations.
                                for (long index = startPageIndex; index <= endPageIndex; index++)
                                {
                                    // A fresh stopwatch times only this page's fetch and search;
                                    // the elapsed time is added to ticks below.
                                    var sw = Stopwatch.StartNew();
                                    try
                                    {
                                        // Fetches a single page by index from the same source that
                                        // gave the count.
                                        var page = manifest != null && manifest.IsBlocks ? manifest.GetFromResourceAsPage(Command.ReportSnapshotItemKey, index, Command.VersionKey) : Command.ReportSnapshotItemKey.GetFromResourceAsPage(index, Command.VersionKey);
                                        // A missing page ends the whole search with a not-found
                                        // notice naming the page, rather than being skipped.
                                        if (page == null)
                                            return StiFindResult.MakeWrong(StiNotice.IsNotFound(string.Format("Page {0}", index)));

                                        // Match case and whole-word flags come straight from the
                                        // options; the first match returns at once.
                                        if (StiFindTextHelper.Find(FindCommand.Options.Text, page, FindCommand.Options.MatchCase, FindCommand.Options.MatchWholeWord))
                                            return StiFindResult.MakeFine(index);

                                        // Only pages that did not match add their time to the
                                        // running total.
                                        sw.Stop();
                                        ticks += sw.Elapsed;

                                        #region Progress
                                        // Progress is checked only after the accumulated time
                                        // exceeds the configured interval, and then the counter is
                                        // reset. The number of checks therefore depends on elapsed
                                        // time, not on page count.
                                        if (ticks > StiServerConfig.System.InvokeProgressEachTime)
                                        {
                                            ticks = TimeSpan.Zero;

                                            // Progress is the share of the range already passed,
                                            // e.g. start 0, end 100, index 25 gives 0.25.
                                            if (ShowProgress((float)(index - startPageIndex) / (float)(endPageIndex - startPageIndex), (int)index))
                                            {
                                                StiLog.Reports.WriteInformation("Reports.Find.Text.Stop");
                                                // A stop is reported as a fine result with no page,
                                                // the same as finding nothing.
                                                return StiFindResult.MakeFine(null);
                                            }
                                        }
                                        #endregion
                                    }
                                    finally
                                    {
                                        // Stops the watch on the early-return paths, where the
                                        // explicit Stop above was skipped.
                                        if (sw.IsRunning)
                                        {
                                            sw.Stop();
                                        }
                                    }
                                }
                            }
                            //Iterate reversed
                            else
                            {
                                // Backward scan from the end bound down to the start bound,
                                // inclusive.
                                for (long index = endPageIndex; index >= startPageIndex; index--)
                                {
                                    var sw = Stopwatch.StartNew();
                                    try
                                    {
                                        var page = manifest != null && manifest.IsBlocks ? manifest.GetFromResourceAsPage(Command.ReportSnapshotItemKey, index, Command.VersionKey) : Command.ReportSnapshotItemKey.GetFromResourceAsPage(index, Command.VersionKey);
                                        if (page == null)
                                            return StiFindResult.MakeWrong(StiNotice.IsNotFound(string.Format("Page {0}", index)));

                                        if (StiFindTextHelper.Find(FindCommand.Options.Text, page, FindCommand.Options.MatchCase, FindCommand.Options.MatchWholeWord))
                                            return StiFindResult.MakeFine(index);

                                        sw.Stop();
                                        ticks += sw.Elapsed;

                                        #region Progress
                                        if (ticks > StiServerConfig.System.InvokeProgressEachTime)
                                        {
                                            ticks = TimeSpan.Zero;

                                            // Progress is measured from the end, e.g. end 100,
                                            // start 0, index 75 gives 0.25.
                                            if (ShowProgress((float)(endPageIndex - index) / (float)(endPageIndex - startPageIndex), (int)index))
                                            {
                                                StiLog.Reports.WriteInformation("Reports.Find.Text.Stop");
                                                return StiFindResult.MakeFine(null);
                                            }
                                        }
                                        #endregion
                                    }
                                    finally
                                    {
                                        if (sw.IsRunning)
                                        {
                                            sw.Stop();
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Non-paginated snapshots are stored as one document, so the whole
                            // content is read.
                            var content = Command.ReportSnapshotItemKey.GetContent(Command.VersionKey);
                            // Null or empty content searches nothing and yields a fine result with
                            // no page.
                            if (content != null && content.Length > 0)
                            {
                                // The full rendered document is loaded into memory before any page
                                // is searched.
                                var report = new StiReport();
                                report.LoadDocument(content);

                                // Same bounds rules as the paginated branch, with the rendered
                                // page count as the limit.
                                long endPageIndex = 0;
                                if (FindCommand.Options != null)
                                    endPageIndex = FindCommand.Options.EndPageIndex ?? report.RenderedPages.Count - 1;

                                endPageIndex = Math.Min(endPageIndex, report.RenderedPages.Count - 1);

                                //Iterate
                                if (FindCommand.Options.Direction == StiFindDirection.Down)
                                {
                                    for (long index = startPageIndex; index <= endPageIndex; index++)
                                    {
                                        var sw = Stopwatch.StartNew();
                                        try
                                        {
                                            // The clamped bounds keep the index within
                                            // RenderedPages, so the cast to int only narrows an
                                            // in-range value.
                                            var page = report.RenderedPages[(int)index];
                                            if (page == null)
                                                return StiFindResult.MakeWrong(StiNotice.IsNotFound(string.Format("Page {0}", index)));

                                            if (StiFindTextHelper.Find(FindCommand.Options.Text, page, FindCommand.Options.MatchCase, FindCommand.Options.MatchWholeWord))
                                                return StiFindResult.MakeFine(index);

                                            sw.Stop();
                                            ticks += sw.Elapsed;

                                            #region Progress
                                            if (ticks > StiServerConfig.System.InvokeProgressEachTime)
                                            {
                                                ticks = TimeSpan.Zero;

                                                if (ShowProgress((float)(index - startPageIndex) / (float)(endPageIndex - startPageIndex), (int)index))
                                                {
                                                    StiLog.Reports.WriteInformation("Reports.Find.Text.Stop");
                                                    return StiFindResult.MakeFine(null);
                                                }
                                            }
                                            #endregion
                                        }
                                        finally
                                        {
                                            if (sw.IsRunning)
                                            {
                                                sw.Stop();
                                            }
                                        }
                                    }
                                }
                                //Iterate reversed
                                else
                                {
                                    // Backward scan over the loaded pages, inclusive of both
                                    // bounds.
                                    for (long index = endPageIndex; index >= startPageIndex; index--)
                                    {
                                        var sw = Stopwatch.StartNew();
                                        try
                                        {
                                            var page = report.RenderedPages[(int)index];
                                            if (page == null)
                                                return StiFindResult.MakeWrong(StiNotice.IsNotFound(string.Format("Page {0}", index)));

                                            if (StiFindTextHelper.Find(FindCommand.Options.Text, page, FindCommand.Options.MatchCase, FindCommand.Options.MatchWholeWord))
                                                return StiFindResult.MakeFine(index);

                                            sw.Stop();
                                            ticks += sw.Elapsed;

                                            #region Progress
                                            if (ticks > StiServerConfig.System.InvokeProgressEachTime)
                                            {
                                                ticks = TimeSpan.Zero;

                                                // Same end-relative fraction as the paginated
                                                // backward loop.
                                                if (ShowProgress((float)(endPageIndex - index) / (float)(endPageIndex - startPageIndex), (int)index))
                                                {
                                                    StiLog.Reports.WriteInformation("Reports.Find.Text.Stop");
                                                    return StiFindResult.MakeFine(null);
                                                }
                                            }
                                            #endregion
                                        }
                                        finally
                                        {
                                            if (sw.IsRunning)
                                            {
                                                sw.Stop();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Any exception during the search becomes a wrong result here, so Find's own
                    // catch sees only failures outside this block.
                    return StiFindResult.MakeWrong(ex);
                }

                // Reached when the item is missing, the content is empty or no page in range
                // matched.
                return StiFindResult.MakeFine(null);
            }

            public Text(StiReportCommands.Find command) : base(command)
            {
            }
        }
        #endregion

        #region Classes.Hyperlink
        /// <summary>
        /// Hyperlink search; it always scans every page from first to last, with no range or
        /// direction options.
        /// </summary>
        internal class Hyperlink : Worker
        {
            public override StiFindType Type => StiFindType.Hyperlink;

            /// <summary>
            /// The cast gives null when the command is not of the hyperlink type.
            /// </summary>
            public FindHyperlink FindCommand => Command as FindHyperlink;

            protected override StiResultSignal CreateCompleteSignal(StiFindResult result)
            {
                var signal = new FindHyperlinkComplete();
                signal.OwnerUserKey = Command.UserKey;
                signal.ResultPageIndex = result.ResultPageIndex;
                signal.ResultSuccess = result.ResultSuccess;
                signal.ResultNotice = result.ResultNotice;
                signal.TaskKey = Command.TaskKey;

                return signal;
            }

            protected override StiProgressSignal CreateProgressSignal(float progress, int pageIndex)
            {
                var signal = new FindHyperlinkProgress();
                signal.OwnerUserKey = Command.UserKey;
                signal.Progress = progress;
                signal.PageIndex = pageIndex;
                signal.TaskKey = Command.TaskKey;

                return signal;
            }

            /// <summary>
            /// Same two page sources as the text search, but always over the full page count. The
            /// first page on which StiFindHyperlinkHelper.FindHyperlink matches the requested
            /// hyperlink is returned.
            /// </summary>
            public override StiFindResult FindInternal()
            {
                try
                {
                    var item = StiItems.Table.Get(Command.ReportSnapshotItemKey) as StiReportSnapshotItem;
                    if (item != null)
                    {
                        var ticks = TimeSpan.Zero;
                        var manifest = StiReportManifests.Table.Get(item.Key, Command.VersionKey);
                        var isPagination = StiReportManifestHelper.GetPagination(manifest, item.Key, Command.VersionKey);

                        if (isPagination)
                        {
                            var count = manifest != null && manifest.IsBlocks ? manifest.GetCount(Command.ReportSnapshotItemKey, Command.VersionKey) : Command.ReportSnapshotItemKey.GetCount(Command.VersionKey);

                            // Covers indexes 0 through count - 1; a count of 0 searches nothing.
                            for (long index = 0; index < count; index++)
                            {
                                var sw = Stopwatch.StartNew();
                                try
                                {
                                    // The page source is chosen by the manifest's block flag, as
                                    // for the count.
                                    var page = manifest != null && manifest.IsBlocks ? manifest.GetFromResourceAsPage(Command.ReportSnapshotItemKey, index, Command.VersionKey) : Command.ReportSnapshotItemKey.GetFromResourceAsPage(index, Command.VersionKey);
                                    if (page == null)
                                        return StiFindResult.MakeWrong(StiNotice.IsNotFound(string.Format("Page {0}", index)));

                                    // Compares the page against the single hyperlink value from
                                    // the options.
                                    if (StiFindHyperlinkHelper.FindHyperlink(page, FindCommand.Options.Hyperlink))
                                        return StiFindResult.MakeFine(index);

                                    sw.Stop();
                                    ticks += sw.Elapsed;

                                    #region Progress
                                    if (ticks > StiServerConfig.System.InvokeProgressEachTime)
                                    {
                                        ticks = TimeSpan.Zero;

                                        // Progress is index over count, e.g. index 50 of 200 pages
                                        // gives 0.25; it stays below 1 inside the loop.
                                        if (ShowProgress((float)index / (float)count, (int)index))
                                        {
                                            StiLog.Reports.WriteInformation("Reports.Find.Hyperlink.Stop");
                                            return StiFindResult.MakeFine(null);
                                        }
                                    }
                                    #endregion
                                }
                                finally
                                {
                                    if (sw.IsRunning)
                                    {
                                        sw.Stop();
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Non-paginated snapshots are loaded as one document before scanning.
                            var content = Command.ReportSnapshotItemKey.GetContent(Command.VersionKey);
                            if (content != null && content.Length > 0)
                            {
                                var report = new StiReport();
                                report.LoadDocument(content);

                                // The rendered page count is read on each iteration; the loaded
                                // report is not changed inside the loop.
                                for (long index = 0; index < report.RenderedPages.Count; index++)
                                {
                                    var sw = Stopwatch.StartNew();
                                    try
                                    {
                                        var page = report.RenderedPages[(int)index];
                                        if (page == null)
                                            return StiFindResult.MakeWrong(StiNotice.IsNotFound(string.Format("Page {0}", index)));

                                        if (StiFindHyperlinkHelper.FindHyperlink(page, FindCommand.Options.Hyperlink))
                                            return StiFindResult.MakeFine(index);

                                        sw.Stop();
                                        ticks += sw.Elapsed;

                                        #region Progress
                                        if (ticks > StiServerConfig.System.InvokeProgressEachTime)
                                        {
                                            ticks = TimeSpan.Zero;

                                            // Same index-over-count fraction, using the rendered
                                            // page count.
                                            if (ShowProgress((float)index / (float)report.RenderedPages.Count, (int)index))
                                            {
                                                StiLog.Reports.WriteInformation("Reports.Find.Hyperlink.Stop");
                                                return StiFindResult.MakeFine(null);
                                            }
                                        }
                                        #endregion
                                    }
                                    finally
                                    {
                                        if (sw.IsRunning)
                                        {
                                            sw.Stop();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions raised while searching become a wrong result here.
                    return StiFindResult.MakeWrong(ex);
                }

                // Reached when the item is missing, the content is empty or no page matched.
                return StiFindResult.MakeFine(null);
            }

            public Hyperlink(StiReportCommands.Find command) : base(command)
            {
            }
        }
        #endregion

        #region Classes.Bookmark
        /// <summary>
        /// Bookmark search; like the hyperlink search, it scans every page forward with no range or
        /// direction.
        /// </summary>
        internal class Bookmark : Worker
        {
            public override StiFindType Type => StiFindType.Bookmark;

            /// <summary>
            /// The cast gives null when the command is not of the bookmark type.
            /// </summary>
            public FindBookmark FindCommand => Command as FindBookmark;

            protected override StiResultSignal CreateCompleteSignal(StiFindResult result)
            {
                var signal = new FindBookmarkComplete();
                signal.OwnerUserKey = Command.UserKey;
                signal.ResultPageIndex = result.ResultPageIndex;
                signal.ResultSuccess = result.ResultSuccess;
                signal.ResultNotice = result.ResultNotice;
                signal.TaskKey = Command.TaskKey;

                return signal;
            }

            protected override StiProgressSignal CreateProgressSignal(float progress, int pageIndex)
            {
                var signal = new FindBookmarkProgress();
                signal.OwnerUserKey = Command.UserKey;
                signal.Progress = progress;
                signal.PageIndex = pageIndex;
                signal.TaskKey = Command.TaskKey;

                return signal;
            }

            /// <summary>
            /// Same page walk as the hyperlink search. Each page is checked by
            /// StiFindBookmarkHelper.Find against the component GUID, the bookmark text and the
            /// IsManual flag from the options, together with the report's engine type.
            /// </summary>
            public override StiFindResult FindInternal()
            {
                try
                {
                    var item = StiItems.Table.Get(Command.ReportSnapshotItemKey) as StiReportSnapshotItem;
                    if (item != null)
                    {
                        var ticks = TimeSpan.Zero;
                        var manifest = StiReportManifests.Table.Get(item.Key, Command.VersionKey);
                        var isPagination = StiReportManifestHelper.GetPagination(manifest, item.Key, Command.VersionKey);
                        // The engine type is read once from the manifest data and passed to every
                        // page check.
                        var engine = StiReportManifestHelper.GetEngineType(manifest, item.Key, Command.VersionKey);

                        if (isPagination)
                        {
                            var count = manifest != null && manifest.IsBlocks ? manifest.GetCount(Command.ReportSnapshotItemKey, Command.VersionKey) : Command.ReportSnapshotItemKey.GetCount(Command.VersionKey);

                            // Covers indexes 0 through count - 1; a count of 0 searches nothing.
                            for (long index = 0; index < count; index++)
                            {
                                var sw = Stopwatch.StartNew();
                                try
                                {
                                    var page = manifest != null && manifest.IsBlocks ? manifest.GetFromResourceAsPage(Command.ReportSnapshotItemKey, index, Command.VersionKey) : Command.ReportSnapshotItemKey.GetFromResourceAsPage(index, Command.VersionKey);
                                    if (page == null)
                                        return StiFindResult.MakeWrong(StiNotice.IsNotFound(string.Format("Page {0}", index)));

                                    // The first page that the helper reports as holding the
                                    // bookmark ends the search with its index.
                                    if (StiFindBookmarkHelper.Find(page, engine, FindCommand.Options.ComponentGuid, FindCommand.Options.Text, FindCommand.Options.IsManual))
                                        return StiFindResult.MakeFine(index);

                                    sw.Stop();
                                    ticks += sw.Elapsed;

                                    #region Progress
                                    if (ticks > StiServerConfig.System.InvokeProgressEachTime)
                                    {
                                        ticks = TimeSpan.Zero;

                                        // Progress is index over count, e.g. index 30 of 120 pages
                                        // gives 0.25.
                                        if (ShowProgress((float)index / (float)count, (int)index))
                                        {
                                            StiLog.Reports.WriteInformation("Reports.Find.Bookmark.Stop");
                                            return StiFindResult.MakeFine(null);
                                        }
                                    }
                                    #endregion
                                }
                                finally
                                {
                                    if (sw.IsRunning)
                                    {
                                        sw.Stop();
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Non-paginated snapshots are loaded whole; null or empty content
                            // searches nothing.
                            var content = Command.ReportSnapshotItemKey.GetContent(Command.VersionKey);
                            if (content != null && content.Length > 0)
                            {
                                var report = new StiReport();
                                report.LoadDocument(content);

                                for (long index = 0; index < report.RenderedPages.Count; index++)
                                {
                                    var sw = Stopwatch.StartNew();
                                    try
                                    {
                                        var page = report.RenderedPages[(int)index];
                                        if (page == null)
                                            return StiFindResult.MakeWrong(StiNotice.IsNotFound(string.Format("Page {0}", index)));

                                        // Same bookmark check as the paginated branch, with the
                                        // engine type read earlier.
                                        if (StiFindBookmarkHelper.Find(page, engine, FindCommand.Options.ComponentGuid, FindCommand.Options.Text, FindCommand.Options.IsManual))
                                            return StiFindResult.MakeFine(index);

                                        sw.Stop();
                                        ticks += sw.Elapsed;

                                        #region Progress
                                        if (ticks > StiServerConfig.System.InvokeProgressEachTime)
                                        {
                                            ticks = TimeSpan.Zero;

                                            // Progress fraction based on the rendered page count.
                                            if (ShowProgress((float)index / (float)report.RenderedPages.Count, (int)index))
                                            {
                                                StiLog.Reports.WriteInformation("Reports.Find.Bookmark.Stop");
                                                return StiFindResult.MakeFine(null);
                                            }
                                        }
                                        #endregion
                                    }
                                    finally
                                    {
                                        if (sw.IsRunning)
                                        {
                                            sw.Stop();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions raised while searching become a wrong result here.
                    return StiFindResult.MakeWrong(ex);
                }

                // Reached when the item is missing, the content is empty or no page matched.
                return StiFindResult.MakeFine(null);
            }

            public Bookmark(StiReportCommands.Find command) : base(command)
            {
            }
        }
        #endregion
    }
}
