/*
 * Loads the pages of a server-side report into the viewer one at a time. AddPage queues page
 * visuals by original index. When no request is in flight, setting IndexLodingPage starts an
 * asynchronous POST for that page. The completion handler stores the parsed page in the report,
 * renders it, removes it from the queue and calls CheckLoadNextPage to request the next one. All
 * these steps share the queue, the current index (-1 when idle) and the stop flag, so only one
 * request is outstanding at a time. Stop and Start pause and resume the chain between requests.
 */
#region Using
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.SL.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Net;
using System.Text;
using System.Xml.Linq;
using Stimulsoft.Controls.SL;
#endregion

namespace Stimulsoft.Report.Viewer
{
    internal class StiLoaderPagesFromServer
    {
        #region Fields
        /// <summary>
        /// Total page count of the report; it is used only to decide when to send the removeReport
        /// flag.
        /// </summary>
        internal readonly Int32 CountPages;
        internal Boolean IsVisibleContentPersent = true;
        private readonly String reportGuid;
        /// <summary>
        /// Queue of pages waiting for content, keyed by OriginalPageIndex. An entry stays until its
        /// request completes, whether it succeeds or fails.
        /// </summary>
        private readonly Dictionary<Int32, StiPageVisual> lodingPages;
        /// <summary>
        /// Index of the page whose request is in flight, or -1 when idle. AddPage and Start begin a
        /// request only when this is -1.
        /// </summary>
        private Int32 indexLodingPage = -1;
        private Boolean isStop = false;
        /// <summary>
        /// Starts at 1 and grows by one after every completed request, whether it succeeded or
        /// failed.
        /// </summary>
        private Int32 countLoadedPages = 1;
        private readonly StiSLViewerControl viewer;
        #endregion Fields

        #region Properties
        /// <summary>
        /// Write-only. Assigning any value other than -1 sends the request at once, so it must be
        /// set only after the page is in lodingPages, which ShowProgress reads.
        /// </summary>
        private Int32 IndexLodingPage
        {
            set
            {
                this.indexLodingPage = value;
                if (this.indexLodingPage != -1) this.SendToServer();
            }
        }
        #endregion Properties

        #region Events

        #region LoadingComplete
        internal event EventHandler LoadingComplete;
        /// <summary>
        /// Both events are raised with a null sender and null arguments.
        /// </summary>
        private void InvokeLoadingComplete()
        {
            if (this.LoadingComplete != null)
                this.LoadingComplete(null, null);
        }
        #endregion LoadingComplete

        #region LoadingPageComplete
        internal event EventHandler LoadingPageComplete;
        private void InvokeLoadingPageComplete()
        {
            if (this.LoadingPageComplete != null)
                this.LoadingPageComplete(null, null);
        }
        #endregion LoadingPageComplete

        #endregion Events

        #region Methods

        public Int32 CountLoadedPages
        {
            get
            {
                return this.countLoadedPages;
            }
        }

        #region Server
        /// <summary>
        /// Builds a LoadOnePage XML element with pageIndex, rptGuid and removeReport children, then
        /// Base64-encodes its UTF-8 text to form the request body.
        /// </summary>
        private String EncodeLoadOnePage(Int32 pageIndex, String rptGuid, Boolean removeReport)
        {
            XElement[] list = { new XElement("pageIndex", pageIndex), new XElement("rptGuid", rptGuid), new XElement("removeReport", removeReport) };
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(new XElement(XName.Get("LoadOnePage"), list).ToString()));
        }
        #endregion

        /// <summary>
        /// Добавляет необходимую страницу.
        /// </summary>
        public void AddPage(StiPageVisual pageVisual)
        {
            // Pages with OriginalPageIndex -1 are skipped. An index that is already queued is
            // ignored, so the first visual added for it wins.
            if (pageVisual.OriginalPageIndex == -1) return;

            if (!this.lodingPages.ContainsKey(pageVisual.OriginalPageIndex))
            {
                this.lodingPages.Add(pageVisual.OriginalPageIndex, pageVisual);

                pageVisual.IsPagesLoading = true;

                // While loading is stopped, pages are only queued; Start picks them up later.
                if ((this.indexLodingPage == -1) && !this.isStop)
                    this.IndexLodingPage = pageVisual.OriginalPageIndex;
            }
        }

        /// <summary>
        /// Shows the progress indicator and asynchronously requests the current page from the server.
        /// </summary>
        private void SendToServer()
        {
            this.ShowProgress();

            WebClient webClient = new WebClient();
            webClient.UploadStringCompleted += new UploadStringCompletedEventHandler(this.LoadOnePageWebClientUploadStringCompleted);
            // removeReport is true once countLoadedPages + 1 reaches CountPages. With CountPages =
            // 3, the first request sends 1 + 1 >= 3 = false, and the one after a completion sends
            // 2 + 1 >= 3 = true.
            webClient.UploadStringAsync(new Uri(this.viewer.WebUri + "LoadingOnePage"), this.EncodeLoadOnePage(this.indexLodingPage, this.reportGuid, (this.countLoadedPages + 1 >= this.CountPages)));
        }

        /// <summary>
        /// Обработчик окончания операции загрузки одной страниции с сервера.
        /// </summary>
        private void LoadOnePageWebClientUploadStringCompleted(object sender, UploadStringCompletedEventArgs e)
        {
            //Handle the event completion and check for errors:
            if ((e.Error == null) && (e.Result != null) && (e.Result.Length > 3))
            {
                // A result of three characters or fewer counts as an error. The visual may have
                // left the view since the request was sent; in that case no page is parsed, but
                // the visual is still marked loaded below.
                StiPageVisual current_pageVisual = this.lodingPages[this.indexLodingPage];
                //Checking whether a page is deleted from the viewer so that an exception is not thrown:
                if (this.viewer.view.Visuals.Contains(current_pageVisual))
                {
                    StiPage loadingPage = StiParseResultsHelper.FromServer.ParseLoadingOnePage(e.Result, this.viewer.Report);

                    loadingPage.Report = this.viewer.Report;

                    // The parsed page replaces the slot at PageIndex, while the queue itself is
                    // keyed by OriginalPageIndex.
                    this.viewer.Report.RenderedPages[current_pageVisual.PageIndex] = loadingPage;

                    this.viewer.RenderPageContent(current_pageVisual);

                    // When IsVisibleContentPersent is off, every loaded page gets false whatever
                    // its position.
                    if (this.IsVisibleContentPersent)
                        current_pageVisual.IsVisibleContentPersent = this.viewer.IsRectVisible(current_pageVisual);
                    else current_pageVisual.IsVisibleContentPersent = false;

                };

                // Clearing the index before CheckLoadNextPage lets the next assignment start a new
                // request.
                this.lodingPages.Remove(this.indexLodingPage);
                this.indexLodingPage = -1;
                current_pageVisual.IsPagesLoading = false;
                current_pageVisual.IsPagesLoaded = true;

                this.CheckLoadNextPage();
            }
            else
            {
                // On an error the page leaves the queue, indexLodingPage is cleared and the
                // chain continues with the next queued page.
                if ((this.indexLodingPage != -1) && (this.lodingPages != null))
                {
                    StiPageVisual failed_pageVisual;
                    if (this.lodingPages.TryGetValue(this.indexLodingPage, out failed_pageVisual))
                        failed_pageVisual.IsPagesLoading = false;
                    this.lodingPages.Remove(this.indexLodingPage);
                }
                this.indexLodingPage = -1;
                this.CheckLoadNextPage();
            }

            // The count grows only after CheckLoadNextPage may already have sent the next request,
            // so that request's removeReport flag uses the old count.
            this.countLoadedPages++;            
            this.InvokeLoadingPageComplete();
        }

        private void ShowProgress()
        {
            // Centres a 60 by 60 progress bar on the page visual; a page 600 wide and 800 high
            // gives an offset of 270, 370. The bar is added only when the visual's content already
            // has a child, which is cast to Canvas.
            StiPageVisual current_pageVisual = this.lodingPages[this.indexLodingPage];

            StiProgressBar pb = new StiProgressBar()
            {
                Width = 60,
                Height = 60
            };

            TranslateTransform tt = new TranslateTransform()
            {
                X = (current_pageVisual.Width - 60) / 2,
                Y = (current_pageVisual.Height - 60) / 2
            };

            pb.RenderTransform = tt;

            if (current_pageVisual.Content.Child != null)
                ((Canvas)current_pageVisual.Content.Child).Children.Add(pb);
        }

        private void CheckLoadNextPage()
        {
            // Takes the first key the dictionary enumerates, which need not match the order the
            // pages were added. When the queue is empty or loading is stopped, LoadingComplete is
            // raised, so it also fires after Stop even with pages still queued.
            if ((this.lodingPages.Count > 0) && !this.isStop)
            {
                foreach (Int32 pageIndex in this.lodingPages.Keys)
                {
                    this.IndexLodingPage = pageIndex;
                    break;
                }
            }
            else this.InvokeLoadingComplete();//All pages are loaded.
        }

        /// <summary>
        /// Приостанавливает процесс загрузки страниц.
        /// </summary>
        public void Stop()
        {
            // A request already in flight still completes, and its handler then ends the chain.
            this.isStop = true;
        }

        /// <summary>
        /// Запускает процесс загрузки страниц.
        /// </summary>
        public void Start()
        {
            this.isStop = false;
            // Resumes only when no request is in flight. With an empty queue, this raises
            // LoadingComplete right away.
            if (this.indexLodingPage == -1) this.CheckLoadNextPage();
        }
        #endregion Methods

        #region Constructor
        public StiLoaderPagesFromServer(StiSLViewerControl viewer, Int32 countPages, String reportGuid)
        {
            this.reportGuid = reportGuid;
            this.viewer = viewer;
            this.CountPages = countPages;
            this.lodingPages = new Dictionary<Int32, StiPageVisual>();
        }
        #endregion Constructor
    }
}
