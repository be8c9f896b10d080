/*
 * Shows a progress display for a dashboard element inside a scroll viewer that adds scroll bars
 * only when needed. CreateChild builds both controls, and RefreshChild then passes each data table
 * to the inner progress control. If RefreshChild runs before CreateChild, the inner control is
 * null, so the table is skipped.
 */
namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.Progress
{
    public class StiWpfProgressElementControl : StiWpfElementControl
    {
        #region Properties
        private StiWpfProgressControl ProgressControl { get; set; }

        /// <summary>
        /// Returns null when Child is not a StiScrollViewer, because the as cast does not throw.
        /// </summary>
        private Report.Wpf.ControlsV2.StiScrollViewer Scrollable => Child as Report.Wpf.ControlsV2.StiScrollViewer;
        #endregion

        #region Methods
        public override void CreateChild()
        {
            ProgressControl = new StiWpfProgressControl(Viewer, Element);

            Child = new Report.Wpf.ControlsV2.StiScrollViewer
            {
                VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Auto,
                HorizontalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Auto,
                Content = ProgressControl,
                Tag = Element
            };

            // Handlers on both the wrapper and the inner control refresh the action buttons when
            // the pointer crosses either one.
            Child.MouseEnter += (a, b) =>
            {
                RefreshActionButtons();
            };

            Child.MouseLeave += (a, b) =>
            {
                RefreshActionButtons();
            };

            ProgressControl.MouseEnter += (a, b) =>
            {
                RefreshActionButtons();
            };

            ProgressControl.MouseLeave += (a, b) =>
            {
                RefreshActionButtons();
            };

            Content = Child;
        }

        public override void RefreshChild(Data.Engine.StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);

            // A null table turns on the no-result state, and any non-null table clears it.
            IsShowNoResult = dataTable == null;

            ProgressControl?.RefreshChild(dataTable);
            RecalculateSize();
        }

        private void RecalculateSize()
        {
        }
        #endregion

        #region ctor
        public StiWpfProgressElementControl(StiWpfDashboardViewerControl viewer, Report.Dashboard.IStiElement element) : base(viewer, element)
        {
        }
        #endregion
    }
}
