/*
 * Common behavior for element controls that load data, show progress while loading and may host a
 * child control. RefreshStatus is the entry point. It uses manually entered or cached data when
 * that is ready. Otherwise it shows progress and builds the data on a BackgroundWorker, then calls
 * RefreshChild. Child visibility follows the painter's no-result check and is off while progress
 * is shown. Mouse events refresh the parent's action buttons and are passed on to a child that
 * implements IStiMouseEventsControl. Viewer operations go to the dashboard viewer found above this
 * control.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Dashboard.Drawing.Painters;
using Stimulsoft.Dashboard.Viewer.Controls;
using Stimulsoft.Dashboard.Viewer.Controls.Helpers;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Painters.Context.Animation;

namespace Stimulsoft.Dashboard.Viewer.Elements;

[ToolboxItem(false)]
public abstract class StiElementControl :
    StiProgressElementControl,
    IStiMouseEventsControl
{
    #region Properties
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public StiDashboardViewerControl Viewer => StiDashboardViewerHelper.FindViewer(this);

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public Control Child { get; set; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public virtual bool ShowActionButtons
    {
        get
        {
            return true;
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public virtual bool IsQuerable
    {
        get
        {
            return this.Element.IsQuerable;
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public virtual bool IsDefined
    {
        get
        {
            return this.Element.IsDefined;
        }
    }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    [Browsable(false)]
    public virtual bool IsManuallyEnteredData
    {
        get
        {
            // Only elements that implement IStiManuallyEnteredData and are set to manual entry
            // mode count.
            return (this.Element is IStiManuallyEnteredData) && ((IStiManuallyEnteredData)this.Element).DataMode == StiDataMode.ManuallyEnteringData;
        }
    }

    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    internal StiAnimationEngine AnimationEngine
    {
        get;
        set;
    }
    #endregion

    #region Methods
    public virtual StiDataTable GetData()
    {
        // Manually entered data takes precedence over the cache; a null result from this method is
        // what sends RefreshStatus into background loading.
        var dataTable = (this.Element as IStiManuallyEnteredData)?.GetManuallyEnteredDataTable();
        if (dataTable != null)
            return dataTable;

        return StiElementDataCache.Get(this.Element);
    }

    public virtual StiDataTable GetOrCreateData()
    {
        // Requests the data with all options; in this class it is called only from the background
        // worker in RefreshStatus.
        return StiElementDataCache.GetOrCreate(this.Element, StiDataRequestOption.All);
    }

    public virtual void RefreshStatus(bool checkProgressStatus)
    {
        // Elements that cannot be queried or are not fully defined keep their current state.
        if (!this.Element.IsQuerable || !this.Element.IsDefined)
            return;

        // When checkProgressStatus is true, a load already shown as in progress is not started
        // again; passing false skips this check.
        if (this.IsShowProgress & checkProgressStatus)
            return;

        var data = this.GetData();
        if (data != null)
        {
            this.RemoveProgress();
            this.RefreshChild(data);
        }
        else
        {
            this.ShowProgress();

            // The worker assigns data on its own thread and the completion handler reads it.
            // RunWorkerCompleted is raised through the synchronization context captured when
            // RunWorkerAsync was called, so started from the UI thread it can update controls.
            BackgroundWorker bw = new BackgroundWorker();
            bw.DoWork += (a, b) =>
            {
                data = this.GetOrCreateData();
            };

            bw.RunWorkerCompleted += (a, b) =>
            {
                try
                {
                    this.RemoveProgress();
                    this.RefreshChild(data);

                    bw.Dispose();
                }
                catch { }
            };

            bw.RunWorkerAsync();
        }
    }

    public virtual void CreateChild()
    {
    }

    public virtual void DisposeChild()
    {
    }

    public virtual void RefreshChild(StiDataTable dataTable)
    {
        // Without a child there is nothing to show or hide.
        if (this.Child == null)
            return;

        this.SetChildVisibilityFromNoResult(dataTable);
    }

    public void RefreshActionButtons()
    {
        StiActionButtonsHelper.RefreshButtonsVisibility(this.Parent as IStiActionButtons, this.Element);
    }

    public void RefreshViewer()
    {
        this.Viewer?.RefreshViewer();
    }

    public void RefreshViewerView()
    {
        this.Viewer?.RenderView();
    }

    public void RefreshViewerData()
    {
        this.Viewer?.RenderData();
    }

    public void NewTab(StiPage page, string value, List<DictionaryEntry> parameters)
    {
        this.Viewer?.NewTab(page, value, parameters);
    }

    protected virtual void SetChildVisibilityFromNoResult(StiDataTable dataTable)
    {
        StiElementGdiPainter painter = new StiElementGdiPainter();
        // The child is visible exactly when the painter reports no no-result state for this
        // element and data table.
        this.SetChildVisibility(!painter.IsNoResult(this.Element, dataTable));
    }

    protected void SetChildVisibility(bool visible)
    {
        if (this.Child == null)
            return;

        // Visibility can be set from a non-UI thread, so the change is queued to the child's
        // thread with BeginInvoke and applied later rather than at once.
        if (this.Child.InvokeRequired)
            this.Child.BeginInvoke(new Action(() => { this.Child.Visible = visible; }));

        else
            this.Child.Visible = visible;
    }
    #endregion

    #region Interface
    public virtual void RemoveFilter()
    {
    }

    public virtual void SwitchFilterMultiOption()
    {
    }
    #endregion

    #region Methods
    protected StiControlColorCollection GetColorCollection()
    {
        return StiControlColorCollection.GetElementColors(this.Element);
    }
    #endregion

    #region Events override
    public override void ShowProgress()
    {
        base.ShowProgress();
        // The child stays hidden while progress is shown; RemoveProgress restores it from the
        // no-result check.
        this.SetChildVisibility(false);
    }

    public override void RemoveProgress()
    {
        base.RemoveProgress();
        this.RefreshActionButtons();

        if (this.Child != null)
        {
            // This uses the inherited DataTable; in RefreshStatus, RefreshChild runs right after
            // with the loaded data and sets visibility again.
            this.SetChildVisibilityFromNoResult(this.DataTable);
        }
    }

    protected override void OnMouseEnter(EventArgs e)
    {
        base.OnMouseEnter(e);

        this.RefreshActionButtons();
        (this.Child as IStiMouseEventsControl)?.InvokeMouseEnter();
    }

    protected override void OnMouseLeave(EventArgs e)
    {
        base.OnMouseLeave(e);

        this.RefreshActionButtons();
        (this.Child as IStiMouseEventsControl)?.InvokeMouseLeave();
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
        base.OnMouseMove(e);

        this.RefreshActionButtons();
        (this.Child as IStiMouseEventsControl)?.InvokeMouseMove(e);
    }
    #endregion

    #region IStiMouseEventsControl
    public void InvokeMouseEnter()
    {
        // The forwarded calls pass null event arguments, so overrides of OnMouseEnter and
        // OnMouseLeave must not read them.
        this.OnMouseEnter(null);
    }

    public void InvokeMouseLeave()
    {
        this.OnMouseLeave(null);
    }

    public void InvokeMouseMove(MouseEventArgs e)
    {
        this.OnMouseMove(e);
    }
    #endregion

    #region Methods.constructor
    public StiElementControl(IStiElement element)
        : base(element)
    {
        // The engine is created before the virtual CreateChild runs, so overrides can pass it to
        // what they build. Those overrides run before the derived constructor bodies.
        this.AnimationEngine = new StiAnimationEngine();
        CreateChild();
    }
    #endregion
}
