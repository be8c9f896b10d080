using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.SLDesign
{
    /// <summary>
    /// A page's tab content in the designer: the page (StiSLPageVisual), the canvas of its components' visuals
    /// and the selection markers over it, in a scroll viewer. The select tool follows the mouse; a click ends
    /// the insertion that it started.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiSLPageViewControl : ContentControl
    {
        #region Fields
        private readonly StiSLDesignerControl designer;
        private readonly Grid surface = new Grid { Margin = new Thickness(10), HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top };
        internal readonly StiSLPageVisual pageVisual;
        internal readonly StiSLPageContentVisual pageContentVisual = new StiSLPageContentVisual();
        internal readonly StiSLSelectionComponents selectionComponents;
        #endregion

        #region Properties
        public StiPage Page { get; }

        /// <summary>
        /// The page's view (its zoom).
        /// </summary>
        public StiSLPageVisual View => pageVisual;
        #endregion

        #region Methods
        /// <summary>
        /// Sizes the page to the zoom and, when asked, redraws its content.
        /// </summary>
        public void SetPageVisualLocation(bool updateContent)
        {
            pageVisual.SetZoom();
            if (updateContent) pageVisual.RenderPageContent();
            selectionComponents.Update();
        }

        private Point GetPagePoint(MouseEventArgs e)
        {
            var point = e.GetPosition(pageVisual);
            var margins = StiPageViewHelper.GetPageViewMargins(Page, true);
            return new Point(point.X - margins.Left, point.Y - margins.Top);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (designer.SelectTool == null) return;
            designer.SelectTool.position = GetPagePoint(e);
            designer.SelectTool.AltKey = (Keyboard.Modifiers & ModifierKeys.Alt) != 0;
        }

        /// <summary>
        /// A click ends the insertion that the select tool started (the components stay where it put them).
        /// </summary>
        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonDown(e);
            var tool = designer.SelectTool;
            if (tool == null || !tool.InsertComponents) return;

            tool.InsertComponents = false;
            tool.Action = Stimulsoft.Base.Drawing.StiAction.None;
            designer.Report.Info.IsComponentsMoving = false;
            pageVisual.RenderPageContent();
            selectionComponents.Update();
            designer.InvokeSelectedObjectsChanged();
        }
        #endregion

        public StiSLPageViewControl(StiSLDesignerControl designer, StiPage page)
        {
            this.designer = designer;
            Page = page;
            pageVisual = new StiSLPageVisual(page);
            selectionComponents = new StiSLSelectionComponents(page);
            surface.Children.Add(pageVisual);
            surface.Children.Add(pageContentVisual);
            surface.Children.Add(selectionComponents);
            Content = new ScrollViewer
            {
                HorizontalScrollBarVisibility = ScrollBarVisibility.Auto,
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                Content = surface
            };
        }
    }
}
