/*
 * Exposes the viewer control's toolbars and mode flags, raises its page, component, text-editor
 * and control-state events, and keeps the bookmarks panel, refresh and rendered-report loading in
 * step. Each event stores its handlers through a lock-free compare-and-swap loop. The public
 * Invoke methods raise the matching event, and the component ones first run the viewer's
 * interaction handling. Refresh moves onto the UI dispatcher and rebuilds bookmarks, page
 * placement and page content from CurrentReport's rendered pages. ApplyRenderedReport parses
 * server XML into a report and assigns it to Report only when parsing reports no errors.
 */
namespace Stimulsoft.Report.Viewer
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Controls;
	using System.Windows;
	using System.ComponentModel;
	using Stimulsoft.Controls.SL;
	using System.Threading;
	using System.Windows.Browser;
	using System.Windows.Threading;
	using Stimulsoft.Report.Components;
	using Stimulsoft.Report.SL.VisualComponents.Viewer;
	using Stimulsoft.Report.Engine;
	using Stimulsoft.Report.Dictionary;
	using Stimulsoft.Report.Events;
	using Stimulsoft.Report.Painters;
	using Stimulsoft.Report.Components.TextFormats;
	using Stimulsoft.Report.Components.Design;
    using Stimulsoft.Report.SL.Helpers;

	public partial class StiSLViewerControl : UserControl, IStiViewerControl
	{
		#region Properties
		[Browsable(false)]
		public bool IgnoreEscapeKey
		{
			get
			{
				return ignoreEscapeKey;
			}
			set
			{
				ignoreEscapeKey = value;
			}
		}

		[Category("Parameters")]
		[DefaultValue(false)]
		[Browsable(false)]
		public bool IsBookmarksActivated
		{
			get
			{
				return this.isBookmarksActivated;
			}
			set
			{
				isBookmarksActivated = value;
			}
		}

		[Category("Parameters")]
		[DefaultValue(false)]
		[Browsable(false)]
		public bool IsToolEditorActivated
		{
			// Read-only: the flag has no setter here, so outside code can read it but not switch
			// the text editor mode through this property.
			get
			{
				return this.isToolEditorActivated;
			}
		}

		[Category("Parameters")]
		[DefaultValue(false)]
		[Browsable(false)]
		public virtual bool IsToolFindActivated
		{
			get
			{
				return isToolFindActivated;
			}
			set
			{
				isToolFindActivated = value;
			}
		}

		[Category("Parameters")]
		[DefaultValue(false)]
		[Browsable(false)]
		public bool IsHandModeActivated
		{
			get
			{

				return isHandModeActivated;
			}
			set
			{
				isHandModeActivated = value;
			}
		}

		[Browsable(false)]
		public StiToolBar MainToolBar
		{
			get
			{
				return this.mainToolBar;
			}
		}

		[Browsable(false)]
		public StiToolBar FindToolBar
		{
			get
			{
				return this.findToolBar;
			}
		}
		[Browsable(false)]
		public StiToolBar ViewModeToolBar
		{
			get
			{
				return this.viewModeToolBar;
			}
		}
		[Browsable(false)]
		public StiToolBar PageControlToolBar
		{
			get
			{
				return this.pageControlToolBar;
			}
		}

		/// <summary>
		/// The three zoom properties only report the stored zoom flags; a zoom mode cannot be
		/// chosen through them.
		/// </summary>
		public bool IsZoomPageWidthChecked
		{
			get
			{
				return isZoomPageWidth;
			}
		}
        
		public bool IsZoomOnePageChecked
		{
			get
			{
				return isZoomOnePage;
			}
		}

		public bool IsZoomTwoPagesChecked
		{
			get
			{
				return isZoomTwoPages;
			}
		}

		#endregion

		#region Events
        [Category("PreviewControl")]
        [Browsable(false)]
		public event System.Windows.RoutedEventHandler PageRender
		{
			// Adds the handler without a lock: it reads the stored delegate, builds the combined
			// one and retries if another thread replaced the stored delegate in the meantime, so
			// concurrent subscriptions are not lost.
			add
			{
				System.Windows.RoutedEventHandler l;
				System.Windows.RoutedEventHandler r;
				do
				{
					l = this.y;
					r = (System.Windows.RoutedEventHandler)System.Delegate.Combine(l, value);
				}
				while (System.Threading.Interlocked.CompareExchange(ref this.y, r, l) != l);
			}
			// Mirrors add with Delegate.Remove; removing a handler that was never added leaves the
			// stored delegate as it was.
			remove
			{
				System.Windows.RoutedEventHandler l;
				System.Windows.RoutedEventHandler r;
				do
				{
					l = this.y;
					r = (System.Windows.RoutedEventHandler)System.Delegate.Remove(l, value);
				}
				while (System.Threading.Interlocked.CompareExchange(ref this.y, r, l) != l);
			}
		}
        /// <summary>
        /// Vyzyvaetsya poka idet versta stranici
        /// </summary>
        /// <param name="page"></param>
		protected virtual void OnPageRender( StiPage page )
		{
			// Empty by default; it is an override hook that runs after the event subscribers.
			return;
		}
        /// <summary>
        /// Vyzyvaetsya poka idet versta stranici
        /// </summary>
        /// <param name="page"></param>
		public void InvokePageRender( StiPage page )
		{
			// Subscribers receive the page itself as sender, not the control, with fresh
			// RoutedEventArgs.
			if (this.y != null) this.y( page, new System.Windows.RoutedEventArgs() );
			OnPageRender( page );
		}

        [Category("PreviewControl")]
        public event System.EventHandler CurrentPageChanged
        {
            add
            {
                System.EventHandler lost;
                System.EventHandler current;
                do
                {
                    lost = this.z;
                    current = (System.EventHandler)System.Delegate.Combine(lost, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref this.z, current, lost) != lost);
            }

            remove
            {
                System.EventHandler lost;
                System.EventHandler current;
                do
                {
                    lost = this.z;
                    current = (System.EventHandler)System.Delegate.Remove(lost, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref this.z, current, lost) != lost);
            }
        }
        /// <summary>
        /// Raises with the control as sender; with no subscribers it does nothing.
        /// </summary>
        protected virtual void OnCurrentPageChanged(RoutedEventArgs e)
        {
            if (this.z != null)
            {
                this.z(this, e);
            }
        }

		[Category("PreviewControl")]
		public event StiTextEditorEventHandler TextEditorOpen
		{
			add
			{
				StiTextEditorEventHandler l;
				StiTextEditorEventHandler r;
				do
				{
					l = this.aa;
					r = (StiTextEditorEventHandler)System.Delegate.Combine(l, value);
				}
				while (System.Threading.Interlocked.CompareExchange(ref this.aa, r, l) != l);
			}
			remove
			{
				StiTextEditorEventHandler l;
				StiTextEditorEventHandler r;
				do
				{
					l = this.aa;
					r = (StiTextEditorEventHandler)System.Delegate.Remove(l, value);
				}
				while (System.Threading.Interlocked.CompareExchange(ref this.aa, r, l) != l);
			}
		}
		/// <summary>
		/// Virtual, so a derived viewer can wrap, replace or suppress the notification to
		/// subscribers.
		/// </summary>
		protected virtual void OnTextEditorOpen( StiTextEditorEventArgs e )
		{
			if (this.aa != null) this.aa( this, e );
		}

		/// <summary>
		/// Wraps the editor control in event args and routes it through the virtual hook rather
		/// than raising the event directly.
		/// </summary>
		internal void InvokeTextEditorOpen( Control editor )
		{
			StiTextEditorEventArgs e = new StiTextEditorEventArgs( editor );
			OnTextEditorOpen( e );
		}

		[Category("PreviewControl")]
		public event StiTextEditorEventHandler TextEditorClose
		{
			add
			{
				StiTextEditorEventHandler l;
				StiTextEditorEventHandler r;
				do
				{
					l = this.ab;
					r = (StiTextEditorEventHandler)System.Delegate.Combine(l, value);
				}
				while (System.Threading.Interlocked.CompareExchange(ref this.ab, r, l) != l);
			}
			remove
			{
				StiTextEditorEventHandler l;
				StiTextEditorEventHandler r;
				do
				{
					l = this.ab;
					r = (StiTextEditorEventHandler)System.Delegate.Remove(l, value);
				}
				while (System.Threading.Interlocked.CompareExchange(ref this.ab, r, l) != l);
			}
		}
		protected virtual void OnTextEditorClose( StiTextEditorEventArgs e )
		{
			if (this.ab != null) this.ab( this, e );
		}

		internal void InvokeTextEditorClose( Control editor )
		{
			StiTextEditorEventArgs e = new StiTextEditorEventArgs( editor );
			OnTextEditorClose( e );
		}

        /// <summary>
        /// Runs the viewer's own interaction handling first; the public ClickComponent event is
        /// raised afterwards and only when IsSilverlightNative is true.
        /// </summary>
        void InvokeClickComponent(StiComponent comp)
        {
            this.InvokeClickComponentInteraction(comp);

            if ((this.ClickComponent != null) && this.IsSilverlightNative)
            {
                this.ClickComponent(this, new StiClickComponentEventArgs(comp));
            }
        }

        [Category("PreviewControl")]
        public event EventHandler DoubleClickComponent
        {
            add
            {
                EventHandler lost;
                EventHandler current;
                do
                {
                    lost = this.ac;
                    current = (EventHandler)System.Delegate.Combine(lost, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref this.ac, current, lost) != lost);
            }

            remove
            {
                EventHandler lost;
                EventHandler current;
                do
                {
                    lost = this.ac;
                    current = (EventHandler)System.Delegate.Remove(lost, value);
                }
                while (System.Threading.Interlocked.CompareExchange(ref this.ac, current, lost) != lost);
            }
        }
        /// <summary>
        /// Passes the caller's sender through unchanged with new RoutedEventArgs; there is no
        /// interaction step, unlike click, enter and leave.
        /// </summary>
        public void InvokeDoubleClickComponent(object sender)
        {
            if (this.ac != null)
            {
                this.ac(sender, new RoutedEventArgs());
            }

        }

		[Category("PreviewControl")]
		public event EventHandler MouseEnterComponent
		{
			add
			{
				EventHandler l;
				EventHandler r;
				do
				{
					l = this.ad;
					r = (EventHandler)System.Delegate.Combine(l, value);
				}
				while (System.Threading.Interlocked.CompareExchange(ref this.ad, r, l) != l);
			}
			remove
			{
				EventHandler l;
				EventHandler r;
				do
				{
					l = this.ad;
					r = (EventHandler)System.Delegate.Remove(l, value);
				}
				while (System.Threading.Interlocked.CompareExchange(ref this.ad, r, l) != l);
			}
		}

		public void InvokeMouseEnterComponent(object sender)
		{
			// A sender that is not a StiComponent reaches the interaction handler as null, but
			// subscribers still get the original sender.
			this.InvokeMouseEnterComponentInteraction(sender as StiComponent);
			if (this.ad != null)
			{
				this.ad(sender, EventArgs.Empty);
			}
		}

		[Category("PreviewControl")]
		public event EventHandler MouseLeaveComponent
		{
			add
			{
				EventHandler l;
				EventHandler r;
				do
				{
					l = this.ae;
					r = (EventHandler)System.Delegate.Combine(l, value);
				}
				while (System.Threading.Interlocked.CompareExchange(ref this.ae, r, l) != l);
			}
			remove
			{
				EventHandler l;
				EventHandler r;
				do
				{
					l = this.ae;
					r = (EventHandler)System.Delegate.Remove(l, value);
				}
				while (System.Threading.Interlocked.CompareExchange(ref this.ae, r, l) != l);
			}
		}

		public void InvokeMouseLeaveComponent(object sender)
		{
			// Same order as mouse enter: interaction handling, then subscribers with
			// EventArgs.Empty.
			this.InvokeMouseLeaveComponentInteraction(sender as StiComponent);
			if (this.ae != null)
			{
				this.ae(sender, EventArgs.Empty);
			}
		}

		[Browsable( false )]
		public event EventHandler RefreshControlState
		{
			add
			{
				EventHandler l;
				EventHandler r;
				do
				{
					l = this.af;
					r = (EventHandler)System.Delegate.Combine(l, value);
				}
				while (System.Threading.Interlocked.CompareExchange(ref this.af, r, l) != l);
			}
			remove
			{
				EventHandler l;
				EventHandler r;
				do
				{
					l = this.af;
					r = (EventHandler)System.Delegate.Remove(l, value);
				}
				while (System.Threading.Interlocked.CompareExchange(ref this.af, r, l) != l);
			}
		}
		/// <summary>
		/// Private, so only this control raises the refresh-state notification.
		/// </summary>
		private void OnRefreshControlState()
		{
			if (this.af != null) this.af( this, new EventArgs() );
		}

		#endregion

		#region Methods
		/// <summary>
		/// Shows or hides the bookmarks tree, its splitter and their grid columns together, keeping
		/// the last visible width for the next show.
		/// </summary>
		private void SetBookmarksPanelVisibility(bool value)
		{
			if (value)
			{
				// The early return matters on both branches: hiding twice without it would store
				// the collapsed width of 0 and lose the user's width.
				if (this.treeViewBookmarks.Visibility == Visibility.Visible) return;
				this.treeViewBookmarks.Visibility = Visibility.Visible;
				this.gridSplitterLeft.Visibility = Visibility.Visible;
				// A stored width of 0 means none was saved, so the column opens at 200; after
				// hiding at 250 it reopens at 250.
				this.columnBookmarks.Width = (this.storedWidthOfBookmarks != 0) ? new GridLength(this.storedWidthOfBookmarks) : new GridLength(200);
				this.columnSplitterLeft.Width = new GridLength(3);
			}
			else
			{
				if (this.treeViewBookmarks.Visibility == Visibility.Collapsed) return;
				// Saved before collapsing, because the column width is set to 0 just below.
				this.storedWidthOfBookmarks = this.columnBookmarks.Width.Value;
				this.treeViewBookmarks.Visibility = Visibility.Collapsed;
				this.gridSplitterLeft.Visibility = Visibility.Collapsed;
				this.columnBookmarks.Width = new GridLength(0);
				this.columnSplitterLeft.Width = new GridLength(0);
			}
		}

		/// <summary>
		/// While the panel is hidden, reads and writes go to the stored width, so a width set now
		/// takes effect on the next show.
		/// </summary>
		private double WidthOfBookmark
		{
			get
			{
				return this.treeViewBookmarks.Visibility != Visibility.Visible ? this.storedWidthOfBookmarks : this.columnBookmarks.Width.Value;
			}
			set
			{
				if (this.treeViewBookmarks.Visibility == Visibility.Visible)
					this.columnBookmarks.Width = new GridLength(value);
				else
					this.storedWidthOfBookmarks = value;
			}
		}

		#endregion

		#region Methods.Invalidate
		/// <summary>
		/// Finds the page visual through the component's rendered page index and updates only that
		/// component's visual, found in the visual's Tag map; components absent from the map are
		/// skipped.
		/// </summary>
		void InvalidateComponent(StiComponent comp)
		{
			int pageIndex = comp.Page.GetRenderedPageIndex();
			StiPageVisual sp = this.GetPageVisualFromIndex(pageIndex);
			Dictionary<StiComponent, IStiViewerComponentVisual> dic = sp.Tag as Dictionary<StiComponent, IStiViewerComponentVisual>;
			if (dic != null && dic.ContainsKey(comp))
			{
				var val = dic[comp];
				val.SetContent(comp, false);
			}
		}

		/// <summary>
		/// Off the UI thread the refresh is queued with BeginInvoke, so the call returns before the
		/// refresh has run.
		/// </summary>
		public void Refresh()
		{
			if (this.Dispatcher.CheckAccess())
				this.RefreshInternal();
			else
				this.Dispatcher.BeginInvoke(new Action(this.RefreshInternal));
		}

		/// <summary>
		/// Rebuilds the whole view from CurrentReport; the state of controls and the page N of M
		/// text are updated even when there is no report.
		/// </summary>
		private void RefreshInternal()
		{
			if (this.CurrentReport != null)
			{
				// Re-links each rendered page and its components to the current report before
				// bookmarks and page content are built from them.
				foreach (StiPage page in this.CurrentReport.RenderedPages)
				{
					page.Report = this.CurrentReport;
					StiComponentsCollection arr = page.GetComponents();
					foreach (StiComponent comp in arr)
					{
						comp.Page = page;
						comp.Report = this.CurrentReport;
					}
				}

				// Order: bookmarks, page placement, re-rendering of each page by index, then the
				// default zoom.
				this.BuildBookmarks();
				this.UpdatePagesPlacement();
				for (int index = 0; index < this.CurrentReport.RenderedPages.Count; index++)
					this.RerenderPageContent(index);
				this.SetZoomByDefault();
			}
			this.UpdateControlsState();
			this.RefreshPageNofM();
		}
		/// <summary>
		/// Flattens the components of every rendered page into one collection in page order.
		/// </summary>
		private StiComponentsCollection GetComponentsOnPages()
		{
			var comps = new StiComponentsCollection();
			foreach (StiPage sp in this.CurrentReport.RenderedPages)
				comps.AddRange(sp.GetComponents());
			return comps;
		}
		#endregion

		#region Methods

		/// <summary>
		/// Returns pages witch are visible now.
		/// Work on Report.Rendered = true
		/// </summary>
		/// <returns>List of StiPage were rendered</returns>
		public List<StiPage> GetVisiblePages()
		{
			// In single page mode the list has at most the current page; in other modes it has
			// every page whose visual rectangle is visible.
			List<StiPage> list = new List<StiPage>();

			if (this.PageViewMode == StiPageViewMode.SinglePage)
			{
				if (this.CurrentReport != null)
					if (this.CurrentReport.RenderedPages.Count > this.CurrentPrintPage && this.CurrentReport.RenderedPages.Count > 0)
					{
						// A current page of -1 passes the count check and is moved to 0; with 5
						// pages and a current page of 5, the list stays empty.
						if (this.CurrentPrintPage == -1) this.CurrentPrintPage = 0;
						list.Add(this.CurrentReport.RenderedPages[this.CurrentPrintPage]);
					}
			}
			else
			{
				int index = 0;
				// Only StiPageVisual entries advance the index, so the n-th page visual maps to
				// rendered page n; for visuals [page, other, page] the second page visual maps to
				// page 1.
				foreach (StiVisual vis in this.view.Visuals)
				{
					StiPageVisual spn = vis as StiPageVisual;
					if (spn != null)
					{
						if (this.IsRectVisible(spn) && this.CurrentReport.RenderedPages.Count > index)
						{
							list.Add(this.CurrentReport.RenderedPages[index]);
						}
						index++;
					}
				}
			}

			return list;
		}

        public void ApplyRenderedReport(string xml)
        {
            this.ApplyRenderedReport(xml, false);
        }

        /// <summary>
        /// isRequestFromUser marks the assignment of Report as a request from the user.
        /// </summary>
        public void ApplyRenderedReport(string xml, bool isRequestFromUser)
        {
            List<string> errors = new List<string>();

            // BaseReport and errors are passed by ref, so the parser can update both.
            StiReport report = StiParseResultsHelper.FromServer.ParseReportAfterRender(xml, ref this.BaseReport, ref errors, false);

            // If any error is reported, Report is left unchanged and the errors are not passed on
            // by this method.
            if (errors.Count == 0)
            {
                if (isRequestFromUser)
                {
                    // LockRequestFromUser is true only while Report is being assigned and is reset
                    // right after.
                    this.LockRequestFromUser = true;
                }
                this.Report = report;
                if (isRequestFromUser)
                {
                    this.LockRequestFromUser = false;
                }
            }
        }
        #endregion
	}
}
