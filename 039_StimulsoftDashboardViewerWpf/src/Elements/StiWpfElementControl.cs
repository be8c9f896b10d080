/*
 * Base for dashboard element controls that pair a report element with an optional WPF child and
 * manage how data reaches it. RefreshStatus uses data already at hand, either manually entered or
 * cached. Otherwise it builds the data on a background worker while a progress indicator hides the
 * child. When the data arrives, RefreshChild hides the child if the painter judges it a no-result
 * case. Because the constructor calls CreateChild, overrides of CreateChild run before the derived
 * constructor body.
 */
using System;
using Stimulsoft.Report.Dashboard;
using System.Windows;
using System.Windows.Input;
using Stimulsoft.Base;
using System.ComponentModel;
using Stimulsoft.Report;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Drawing.Wpf.Painters;
using Stimulsoft.Report.Components;
using System.Collections.Generic;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls.Helpers;
using System.Collections;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Dashboard.Helpers;
using Stimulsoft.Report.Engine;
using System.Windows.Threading;
using DrawingColor = System.Drawing.Color;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements
{
    [ToolboxItem(false)]
    public abstract class StiWpfElementControl : StiWpfProgressElementControl
    {
        #region Properties
        /// <summary>
        /// Gets or sets the child of this control.
        /// </summary>
        public UIElement Child { get; set; }

        /// <summary>
        /// Gets a value indicating that an action button is allowed to display for this control.
        /// </summary>
        public virtual bool ShowActionButtons => true;

        /// <summary>
        /// Gets a value indicating whether this element is querable.
        /// </summary>
        public virtual bool IsQuerable
        {
            get
            {
                return Element.IsQuerable;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this element is defined.
        /// </summary>
        public virtual bool IsDefined
        {
            get
            {
                return Element.IsDefined;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this element is manually entered data.
        /// </summary>
        public virtual bool IsManuallyEnteredData
        {
            get
            {
                var element = Element as IStiManuallyEnteredData;
                // Elements without manual data mode yield null here, which never equals
                // ManuallyEnteringData, so they report false.
                return element?.DataMode == StiDataMode.ManuallyEnteringData;
            }
        }
        #endregion

        #region Methods
        public void RefreshViewerView()
        {
            Viewer?.RenderView();
        }

        public void RefreshViewerData()
        {
            Viewer?.RenderData();
        }

        /// <summary>
        /// Gets the data table for an element.
        /// </summary>
        public virtual StiDataTable GetData()
        {
            // Manually entered data is preferred over the cache. A null result is what makes
            // RefreshStatus fetch the data in the background.
            var manuallyEnteredDataTable = (Element as IStiManuallyEnteredData)?.GetManuallyEnteredDataTable();
            if (manuallyEnteredDataTable != null) return manuallyEnteredDataTable;

            return StiElementDataCache.Get(Element);
        }

        public virtual StiDataTable GetOrCreateData()
        {
            // Unlike GetData, this builds the table when it is missing, so RefreshStatus calls it
            // only on the worker thread.
            return StiElementDataCache.GetOrCreate(
                Element,
                StiDataRequestOption.All);
        }

        /// <summary>
        /// Rebuilds the Elements table or shows progress elements.
        /// </summary>
        public virtual void RefreshStatus(bool checkProgressStatus)
        {
            if (!this.Element.IsQuerable) return;
            if (!this.Element.IsDefined) return;
            // With checkProgressStatus set, a load that is already in progress is left alone
            // instead of starting a second worker.
            if (this.IsShowProgress && checkProgressStatus) return;

            var dataTable = GetData();
            if (dataTable != null)
            {
                // Data that is already available is applied synchronously.
                RemoveProgress();
                RefreshChild(dataTable);
            }
            else
            {
                ShowProgress();

                // BackgroundWorker raises RunWorkerCompleted through the synchronization context
                // captured when the worker started, so the completion handler can update the UI.
                var worker = new System.ComponentModel.BackgroundWorker();
                worker.DoWork += (a, b) => { dataTable = GetOrCreateData(); };
                worker.RunWorkerCompleted += (a, b) =>
                {
                    // Exceptions from removing progress or refreshing the child are swallowed so
                    // they do not escape the completion handler.
                    try
                    {
                        RemoveProgress();

                        RefreshChild(dataTable);

                        worker.Dispose();

                    }
                    catch
                    {
                        // during rendering
                    }
                };
                worker.RunWorkerAsync();
            }
        }

        public virtual void CreateChild()
        {
        }

        /// <summary>
        /// Rebuilds the Elements table.
        /// </summary>
        public virtual void RefreshChild(StiDataTable dataTable)
        {
            // Without a child there is nothing to show or hide.
            if (Child == null) return;

            SetChildVisibilityFromNoResult(dataTable);
        }

        public void RefreshActionButtons()
        {
            // Hover state comes from the holder parent; without such a parent the control counts
            // as not hovered.
            StiWpfActionButtonsHelper.RefreshButtonsVisibility(Viewer, Parent as StiWpfHolderElementControl, Element, (Parent as StiWpfHolderElementControl)?.IsMouseOver ?? false);
        }

        public void RefreshViewer()
        {
            this.Viewer.RefreshViewer();
        }

        public void NewTab(StiPage page, string value, List<DictionaryEntry> parameters)
        {
            this.Viewer.NewTab(page, value, parameters);
        }

        private void SetChildVisibilityFromNoResult(StiDataTable dataTable)
        {
            var painter = new StiElementWpfPainter();
            SetChildVisibility(!painter.IsNoResult(Element, dataTable));
        }

        private void SetChildVisibility(bool visible)
        {
            if (Child == null) return;

            // This method may run off the UI thread, so in that case the change is queued
            // asynchronously instead of applied directly.
            if (Child.Dispatcher.CheckAccess())
                Child.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            else
                Child.Dispatcher.BeginInvoke(new Action(() => Child.Visibility = visible ? Visibility.Visible : Visibility.Collapsed));
        }

        public virtual void RemoveFilter()
        {
        }

        public virtual void SwitchFilterMultiOption()
        {
        }

        protected StiControlColorCollection GetColorCollection()
        {
            return StiControlColorCollection.GetElementColors(Element);
        }

        protected DrawingColor GetForeColor(DrawingColor defaultColor)
        {
            if (Element is IStiForeColor element)
            {
                var applyedColor = StiAppColorParser.GetForeColor(Element, element.ForeColor);

                // A Transparent result from the parser means no override, so the element's own
                // fore color is used.
                return applyedColor != DrawingColor.Transparent ? applyedColor : element.ForeColor;
            }

            return defaultColor;
        }

        protected DrawingColor GetBackColor(DrawingColor defaultColor)
        {
            if (Element is IStiBackColor element)
            {
                var applyedColor = StiAppColorParser.GetBackColor(Element, element.BackColor);

                // A parsed color is forced to full opacity, so ARGB 128,255,0,0 becomes
                // 255,255,0,0. A Transparent result falls back to defaultColor.
                if (applyedColor != DrawingColor.Transparent)
                    return applyedColor.A == 255 ? applyedColor : DrawingColor.FromArgb(255, applyedColor);
            }

            return defaultColor;
        }
        #endregion

        #region Overrides
        public override void ShowProgress()
        {
            base.ShowProgress();

            // The child stays hidden while progress is shown; RemoveProgress decides whether to
            // show it again.
            SetChildVisibility(false);
        }

        public override void RemoveProgress()
        {
            base.RemoveProgress();

            if (Child == null) return;

            // Visibility is restored from the inherited DataTable, so a no-result table keeps the
            // child hidden.
            SetChildVisibilityFromNoResult(DataTable);
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            // Entering or leaving the control re-evaluates which action buttons are shown.
            RefreshActionButtons();
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            RefreshActionButtons();
        }
        #endregion

        #region Ctor
        public StiWpfElementControl(StiWpfDashboardViewerControl viewer, IStiElement element) : base(viewer, element)
        {
            this.CreateChild();
        }
        #endregion
    }
}
