using System;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Threading;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Viewer.Avalonia.Helpers;

namespace Stimulsoft.Report.Viewer.Avalonia.Viewer
{
    /// <summary>
    /// The viewer's page commands, its start (the report is built once the control is in a window), its hot keys,
    /// its texts and the timer that renders the report again after its RefreshTime.
    /// </summary>
    public partial class StiViewerControl
    {
        #region Page commands
        protected virtual void OnPageFirst()
        {
            CurrentPrintPage = 0;
        }

        protected virtual void OnPagePrevious()
        {
            if (CurrentPrintPage > 0)
                CurrentPrintPage--;
        }

        protected virtual void OnPageNext()
        {
            if (CurrentReport != null && CurrentPrintPage < CurrentReport.RenderedPages.Count - 1)
                CurrentPrintPage++;
        }

        protected virtual void OnPageLast()
        {
            if (CurrentReport != null)
                CurrentPrintPage = CurrentReport.RenderedPages.Count - 1;
        }

        /// <summary>
        /// Asks the page number in the go-to-page window and goes to it.
        /// </summary>
        protected virtual async Task OnPageGoToAsync()
        {
            if (CurrentReport == null || TopLevel.GetTopLevel(this) is not Window owner)
                return;

            var window = new StiGoToPageWindow(TotalPageCount) { CurrentPage = CurrentPage };
            if (await window.ShowDialog<object>(owner) is int page && page > 0)
                CurrentPage = page;
        }

        /// <summary>
        /// Adds an empty page of the size of the current one at the end of the document and goes to it.
        /// </summary>
        public void InvokePageNew()
        {
            if (CurrentReport == null || CurrentReport.RenderedPages.Count == 0)
                return;

            var current = CurrentReport.RenderedPages[Math.Max(0, CurrentPrintPage)];
            var page = new StiPage(CurrentReport)
            {
                PageWidth = current.PageWidth,
                PageHeight = current.PageHeight,
                Margins = current.Margins.Clone() as StiMargins
            };
            CurrentReport.RenderedPages.Add(page);
            CurrentReport.IsEditedInViewer = true;
            AddNewPageInfoAtTheEnd(page);

            scrollViewerAction = StiViewerScrollViewerAction.SelectLastPage;
            lockScrollViewerAction = true;
            scrollViewerView.PropertyChanged += ScrollViewerView_PropertyChanged;
            UpdateControlsState();
            RefreshPageNofM();
        }

        /// <summary>
        /// Opens a document in the viewer through the load dialog.
        /// </summary>
        public async Task InvokeReportOpen()
        {
            var loadDialog = new StiLoadDialog(this);
            await loadDialog.LoadAsync();
            loadDialog.Clear();
        }

        /// <summary>
        /// Raises the Close event of the viewer.
        /// </summary>
        public void InvokeClose()
        {
            RaiseEvent(new RoutedEventArgs(CloseEvent));
        }
        #endregion

        #region Start
        private void This_Initialized(object sender, EventArgs e)
        {
            StiExportMenuHelper.BuildExportMenu(this, buttonSaveItems);
            isInitialized = true;
            BuildReport();
        }

        private void This_AttachedToVisualTree(object sender, VisualTreeAttachmentEventArgs e)
        {
            if (!isInitialized)
                This_Initialized(this, EventArgs.Empty);
        }

        /// <summary>
        /// Lays the pages out again when the control gets its size.
        /// </summary>
        private void This_PropertyChanged(object sender, AvaloniaPropertyChangedEventArgs e)
        {
            if (e.Property == BoundsProperty && CurrentReport != null)
                Dispatcher.UIThread.Post(() =>
                {
                    ShowPagesModeContinuous(true);
                    UpdatePageVisualViewState();
                });
        }

        private void AvaloniaScale_FactorChanged(object sender, EventArgs e)
        {
            AssignNewReport();
        }

        private void OnRefreshViewer(object sender, EventArgs e)
        {
            AssignNewReport();
            RefreshPageNofM();
        }

        private void Report_Paint(object sender, EventArgs e)
        {
            if (sender is StiComponent comp)
                InvalidateComponent(comp);
            else
                view.InvalidateVisual();
        }

        private void Report_GotoComponent(object sender, StiGotoCompEventArgs e)
        {
            ScrollToComponent(e.Component);
        }

        /// <summary>
        /// Page Up/Down, Home/End page through the report; Ctrl+F opens the find bar, Escape closes it.
        /// </summary>
        private void InitHotKeys()
        {
            KeyDown += (sender, e) =>
            {
                if (CurrentReport == null || e.Source is TextBox)
                    return;

                switch (e.Key)
                {
                    case Key.PageDown: OnPageNext(); break;
                    case Key.PageUp: OnPagePrevious(); break;
                    case Key.Home: OnPageFirst(); break;
                    case Key.End: OnPageLast(); break;
                    case Key.F when e.KeyModifiers.HasFlag(KeyModifiers.Control): OpenFind(); break;
                    case Key.Escape: CloseFind(); break;
                    default: return;
                }
                e.Handled = true;
            };
        }

        private void Localize()
        {
            buttonPrintLabel.Text = StiLocalization.Get("A_WebViewer", "PrintReport");
            buttonOpenLabel.Text = StiLocalization.Get("Buttons", "Open");
            buttonSaveLabel.Text = StiLocalization.Get("Buttons", "Save");
            tbSaveDocumentFile.Header = StiLocalization.Get("FormViewer", "DocumentFile");
            tbSendEMailDocumentFile.Header = StiLocalization.Get("FormViewer", "DocumentFile");
            labelFindWhat.Text = StiLocalization.Get("FormViewer", "FindWhat");
            labelFindNext.Text = StiLocalization.Get("FormViewer", "FindNext");
            buttonFindMatchCaseSwitch.Content = StiLocalization.Get("Editor", "MatchCase");
            buttonFindMatchWholeWordSwitch.Content = StiLocalization.Get("Editor", "MatchWholeWord");
            buttonClose.Content = StiLocalization.Get("Buttons", "Close");
        }
        #endregion

        #region Refresh timer
        private void StartRefreshReportTimer(int seconds)
        {
            StopRefreshReportTimer();
            refreshReportTimer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(seconds) };
            refreshReportTimer.Tick += (sender, e) =>
            {
                if (CurrentReport == null || CurrentReport.IsDocument)
                    return;

                CurrentReport.RenderWithWpf(false);
                AssignNewReport();
                RefreshPageNofM();
            };
            refreshReportTimer.Start();
        }

        private void StopRefreshReportTimer()
        {
            refreshReportTimer?.Stop();
            refreshReportTimer = null;
        }
        #endregion
    }
}
