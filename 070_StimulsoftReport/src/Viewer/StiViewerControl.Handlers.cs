using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// The handlers of the buttons, the tabs, the find bar and the view of the viewer control.
    /// </summary>
    public partial class StiViewerControl
    {
        #region IStiViewerAccessor
        public bool BlockFormClose { get; set; }

        public void CheckParametersButton()
        {
            tbParameters.Checked = true;
        }

        public void UncheckParametersButton()
        {
            tbParameters.Checked = false;
        }

        public void EnableParametersButton()
        {
            tbParameters.Enabled = true;
        }

        public IStiReport GetReport() => report;

        public IStiReport GetCurrentReport() => CurrentReport;

        public dynamic GetPanelDialogs() => panelDialogs;

        public System.ComponentModel.IContainer GetIContainer() => components;

        public void OnShowParameters()
        {
            UpdateControlsState();
        }

        /// <summary>
        /// Renders the report again with the values of the parameters panel.
        /// </summary>
        public bool OnSubmit()
        {
            if (report == null) return false;

            report.IsRendered = false;
            report.Render(false);
            Report = report;
            return true;
        }

        public bool OnReset()
        {
            return OnSubmit();
        }
        #endregion

        #region IStiApplyStyle, IStiVisualThemeControl
        public void ApplyStyle()
        {
            DoTheming();
        }

        public void RefreshThemeColors()
        {
            DoTheming();
            Invalidate(true);
            OnGlobalGuiStyleChanged();
        }
        #endregion

        #region Handlers.Navigation
        internal void ButtonFirstPage_Click(object sender, EventArgs e)
        {
            CurrentPrintPage = 0;
        }

        internal void ButtonPrevPage_Click(object sender, EventArgs e)
        {
            CurrentPrintPage = currentPrintPage - 1;
        }

        internal void ButtonNextPage_Click(object sender, EventArgs e)
        {
            CurrentPrintPage = currentPrintPage + 1;
        }

        internal void ButtonLastPage_Click(object sender, EventArgs e)
        {
            CurrentPrintPage = PageCount - 1;
        }

        internal void ButtonViewModeSinglePage_Click(object sender, EventArgs e)
        {
            PageViewMode = StiPageViewMode.SinglePage;
        }

        internal void ButtonViewModeContinuous_Click(object sender, EventArgs e)
        {
            PageViewMode = StiPageViewMode.Continuous;
        }

        internal void ButtonViewModeMultiplePages_Click(object sender, EventArgs e)
        {
            PageViewMode = StiPageViewMode.MultiplePages;
        }

        internal void ButtonPageNew_Click(object sender, EventArgs e)
        {
        }

        internal void ButtonPageDelete_Click(object sender, EventArgs e)
        {
        }

        internal void ButtonPageDesign_Click(object sender, EventArgs e)
        {
        }

        internal void ButtonPageSize_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the signature form on the electronic signatures of the rendered pages (found by BuildComponentsOnPages).
        /// </summary>
        internal void ButtonSignatureEditor_Click(object sender, EventArgs e)
        {
            if (signaturesList.Count == 0) return;

            using (var form = new StiSetSignaturesForm(this, signaturesList))
            {
                form.ShowDialog(this);
            }
        }

        internal void ButtonClearSignture_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Processes the navigation keys of the view.
        /// </summary>
        internal void ProcessViewKey(Keys key)
        {
            switch (key)
            {
                case Keys.PageDown:
                    if (pageViewMode == StiPageViewMode.SinglePage) CurrentPrintPage = currentPrintPage + 1;
                    else ScrollBy(vScrollBar.LargeChange);
                    break;

                case Keys.PageUp:
                    if (pageViewMode == StiPageViewMode.SinglePage) CurrentPrintPage = currentPrintPage - 1;
                    else ScrollBy(-vScrollBar.LargeChange);
                    break;

                case Keys.Down:
                    ScrollBy(vScrollBar.SmallChange);
                    break;

                case Keys.Up:
                    ScrollBy(-vScrollBar.SmallChange);
                    break;

                case Keys.Home:
                    CurrentPrintPage = 0;
                    break;

                case Keys.End:
                    CurrentPrintPage = PageCount - 1;
                    break;
            }
        }

        private void ScrollBy(int delta)
        {
            var max = Math.Max(0, vScrollBar.Maximum - vScrollBar.LargeChange + 1);
            var value = Math.Max(0, Math.Min(max, vScrollBar.Value + delta));
            if (value == vScrollBar.Value) return;

            vScrollBar.Value = value;
            RefreshCurrentPageFromScroll();
            view.Invalidate();
        }

        private void View_MouseWheel(object sender, MouseEventArgs e)
        {
            if ((ModifierKeys & Keys.Control) > 0)
            {
                ClearZoomFields();
                SetZoom(zoom * 100 + (e.Delta > 0 ? 10 : -10));
                return;
            }
            ScrollBy(-e.Delta * vScrollBar.SmallChange / 120);
        }
        #endregion

        #region Handlers.View
        private void This_FirstLoad(object sender, EventArgs e)
        {
            Load -= This_FirstLoad;
            PreparePreview();
        }

        /// <summary>
        /// A left click on the components of the shown pages raises their click events, then sorts by the column of a
        /// sortable header, opens a drill-down in a new tab or follows the hyperlink of the component; without a sort
        /// a band that collapses turns collapsed or expanded. A sort or a collapse renders the report again.
        /// </summary>
        internal void View_Click(object sender, EventArgs e)
        {
            if (View.IsLockPaint || CurrentReport == null || !(e is MouseEventArgs args) || args.Button != MouseButtons.Left) return;

            var comps = new StiComponentsCollection();
            foreach (StiPage page in GetVisiblePages())
            {
                comps.AddRange(page.GetComponents());
                comps.Add(page);
            }

            var interactionWasProcessed = false;
            foreach (StiComponent comp in comps)
            {
                if (!GetComponentRect(comp).Contains(args.Location)) continue;

                comp.InvokeClick(comp, EventArgs.Empty);
                CurrentReport.InvokeClick(comp, EventArgs.Empty);
                StiOptions.Engine.GlobalEvents.InvokeClick(comp, EventArgs.Empty);

                var interaction = comp.Interaction;
                if (interaction != null && ProcessInteractionSorting(interaction, (ModifierKeys & Keys.Control) > 0))
                {
                    interactionWasProcessed = true;
                    break;
                }
                if (interaction != null && interaction.DrillDownEnabled)
                {
                    ProcessDrillDown(comp, interaction);
                    return;
                }
                if (!string.IsNullOrEmpty(comp.HyperlinkValue?.ToString()))
                    ProcessHyperlinkString(comp.HyperlinkValue.ToString());
            }

            if (!interactionWasProcessed)
            {
                foreach (StiComponent comp in comps)
                {
                    if (comp.Interaction is StiBandInteraction bandInteraction && bandInteraction.CollapsingEnabled && GetComponentRect(comp).Contains(args.Location))
                    {
                        ProcessCollapsing((StiContainer)comp);
                        interactionWasProcessed = true;
                    }
                }
            }

            if (interactionWasProcessed) RenderInteraction();
        }

        internal void View_DoubleClick(object sender, EventArgs e)
        {
        }

        internal void View_MouseDown(object sender, MouseEventArgs e)
        {
            if (View.IsLockPaint) return;

            isLeftMouseButtonPressed = (e.Button & MouseButtons.Left) > 0;
            lastPosition = e.Location;
            if (!isLeftMouseButtonPressed || !IsEditorActivated || CurrentReport == null) return;

            foreach (StiPage page in GetVisiblePages())
            {
                foreach (StiComponent component in page.GetComponents())
                {
                    if (!(component is StiSimpleText text) || !(component is IStiEditable editable) || !editable.Editable) continue;

                    var rect = GetComponentRect(component);
                    if (rect.Contains(e.Location))
                    {
                        TextEditor.Edit(text, rect);
                        return;
                    }
                }
            }
        }

        internal void View_MouseMove(object sender, MouseEventArgs e)
        {
            if (View.IsLockPaint) return;

            if (isLeftMouseButtonPressed && !IsEditorActivated)
            {
                IsHandModeActivated = true;
                view.Cursor = Cursors.Hand;
                var dy = lastPosition.Y - e.Y;
                var dx = lastPosition.X - e.X;
                lastPosition = e.Location;
                ScrollBy(dy);
                var max = Math.Max(0, hScrollBar.Maximum - hScrollBar.LargeChange + 1);
                hScrollBar.Value = Math.Max(0, Math.Min(max, hScrollBar.Value + dx));
                view.Invalidate();
            }
            else if (CurrentReport != null)
                view.Cursor = GetVisiblePages().Cast<StiPage>().SelectMany(page => page.GetComponents().Cast<StiComponent>())
                    .Any(comp => IsClickable(comp) && GetComponentRect(comp).Contains(e.Location)) ? Cursors.Hand : Cursors.Arrow;
        }

        internal void View_MouseLeave(object sender, EventArgs e)
        {
            toolTip.SetToolTip(view, null);
        }

        internal void VerticalScrollBarValueChanged(object sender, EventArgs e)
        {
            if (lockScroll) return;
            RefreshCurrentPageFromScroll();
            view.Invalidate();
        }

        internal void HorizontalScrollBarValueChanged(object sender, EventArgs e)
        {
            if (lockScroll) return;
            view.Invalidate();
        }

        /// <summary>
        /// Returns the bounds on the view of the components that the find bar found.
        /// </summary>
        internal Rectangle[] GetSelectedRects()
        {
            var found = findHelper.FindedComponents;
            if (found == null || found.Count == 0) return new Rectangle[0];

            var rect = GetComponentRect(found[findHelper.CurrentComponent]);
            return rect.IsEmpty ? new Rectangle[0] : new[] { rect };
        }

        internal void ContextMenuPreview_PopupOpen(object sender, PopupOpenEventArgs e)
        {
            cmClearSignature.Visible = false;
        }
        #endregion

        #region Handlers.Find
        internal void ButtonFindNext_Click(object sender, EventArgs e)
        {
            FindText(true);
        }

        internal void ButtonFindPrevious_Click(object sender, EventArgs e)
        {
            FindText(false);
        }

        internal void ButtonFindClose_Click(object sender, EventArgs e)
        {
            IsFindActivated = false;
        }

        internal void TextBoxFindValue_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter)
            {
                e.SuppressKeyPress = true;
                FindText(!e.Shift);
            }
            else if (e.KeyCode == Keys.Escape)
            {
                e.SuppressKeyPress = true;
                IsFindActivated = false;
            }
        }
        #endregion

        #region Handlers.Tabs
        internal void TabStripReports_SelectedTabChanged(object sender, TabStripTabChangedEventArgs e)
        {
            ShowReportOfTab(tabStripReports.Tabs.IndexOf(tabStripReports.SelectedTab));
        }

        internal void TabStripReports_SelectedTabChanging(object sender, TabStripTabChangingEventArgs e)
        {
        }

        internal void TabStripReports_TabIndexChanged(object sender, EventArgs e)
        {
        }

        internal void TabStripReports_NavigateBack(object sender, TabStripActionEventArgs e)
        {
        }

        internal void TabStripReports_NavigateForward(object sender, TabStripActionEventArgs e)
        {
        }

        /// <summary>
        /// Closes a drill-down tab; the first tab (the report itself) stays.
        /// </summary>
        internal void TabStripReports_TabItemClose(object sender, TabStripActionEventArgs e)
        {
            var index = tabStripReports.Tabs.IndexOf(sender as TabItem);
            if (index <= 0)
            {
                e.Cancel = true;
                return;
            }
            InvokeCloseDrillDownPage(index);
            Reports.RemoveAt(index);
        }

        internal void TabStripReports_TabRemoved(object sender, EventArgs e)
        {
            EnableReportTabs();
        }
        #endregion
    }
}
