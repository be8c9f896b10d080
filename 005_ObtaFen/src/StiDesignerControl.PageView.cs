using Stimulsoft.Report.Components;
using ObtaFen.Controls;
using ObtaFen.Tools;

namespace ObtaFen
{
    /// <summary>
    /// The designer control's page view: the control showing the current page (rulers, page, component
    /// visuals, selection), the page view's drag state, and the tools the view hands its mouse to.
    /// </summary>
    public partial class StiDesignerControl
    {
        #region Properties.PageView
        public StiCloudPageViewControl PageViewControl { get; internal set; }

        public StiCloudPageView PageView { get; private set; }

        public StiCloudSelectToolService SelectToolService { get; private set; }

        public StiCloudToolService CurrentTool { get; set; }
        #endregion

        #region Methods.PageView
        /// <summary>Makes the page view and the select tool and puts the view in its place of the layout (called once, from the constructor).</summary>
        partial void InitPageView()
        {
            this.PageViewControl = new StiCloudPageViewControl(this);
            this.PageView = new StiCloudPageView(this);

            this.SelectToolService = new StiCloudSelectToolService();
            this.SelectToolService.Init(this);
            this.CurrentTool = this.SelectToolService;

            this.presenterPageView.Content = this.PageViewControl;
        }

        partial void RedrawViews()
        {
            if (this.PageViewControl == null || this.report == null) return;
            Visuals.StiVisualUpdater.Update(this);
        }

        partial void RedrawViews(bool allowAnimation)
        {
            if (this.PageViewControl == null || this.report == null) return;
            Visuals.StiVisualUpdater.Update(this, allowAnimation);
        }

        /// <summary>The page the page view shows.</summary>
        public StiPage GetCurrentPageViewPage() => this.PageViewControl?.Page ?? this.report?.GetCurrentPage();
        #endregion
    }
}
