using System;

namespace Stimulsoft.Report
{
    /// <summary>
    /// The events of the report that viewers, designers and the engine subscribe to.
    /// </summary>
    public partial class StiReport
    {
        #region Events
        /// <summary>
        /// Occurs when the rendering of the report begins.
        /// </summary>
        public event EventHandler BeginRender;

        /// <summary>
        /// Occurs while the report is rendered, after each step of the engine.
        /// </summary>
        public event EventHandler Rendering;

        /// <summary>
        /// Occurs when the rendering of the report ends.
        /// </summary>
        public event EventHandler EndRender;

        /// <summary>
        /// Occurs when the viewer must show the rendered pages again.
        /// </summary>
        public event EventHandler RefreshViewer;

        /// <summary>
        /// Occurs when the report refreshes its data for the viewer.
        /// </summary>
        public event EventHandler Refreshing;

        /// <summary>
        /// Occurs when a property of a component changes that its control must show again; the sender
        /// is the component, the arguments name the property.
        /// </summary>
        public event Events.StiReportControlUpdateEventHandler RefreshControl;

        /// <summary>
        /// Raises RefreshControl for the property of the component.
        /// </summary>
        public void InvokeRefreshControl(object component, string propertyName)
        {
            RefreshControl?.Invoke(component, new Events.StiReportControlUpdateEventArgs(propertyName));
        }

        /// <summary>
        /// Occurs when a component of the rendered report is clicked; the sender is the component.
        /// </summary>
        public event EventHandler Click;

        /// <summary>
        /// Occurs when a component of the rendered report is double-clicked in a viewer.
        /// </summary>
        public event EventHandler DoubleClick;

        /// <summary>
        /// Occurs after the report was printed.
        /// </summary>
        public event EventHandler Printed;

        /// <summary>
        /// Occurs when a viewer must draw a component again (the sender is the component, or the report for all).
        /// </summary>
        public event EventHandler Paint;

        /// <summary>
        /// Occurs when a viewer must go to a component of the rendered report.
        /// </summary>
        public event StiGotoCompEventHandler GotoComp;
        #endregion

        #region Methods
        /// <summary>
        /// Returns the script events of the report itself (the report tree lists those with a script): the report holds
        /// none of its own, its events are .NET events.
        /// </summary>
        public Stimulsoft.Report.Events.StiEventsCollection GetEvents()
        {
            return new Stimulsoft.Report.Events.StiEventsCollection();
        }

        /// <summary>
        /// Gets or sets whether the designers show no message box of their own for errors (a host that reports them itself).
        /// </summary>
        public static bool HideMessages { get; set; }
        #endregion

        #region Methods.Invoke
        public void InvokeBeginRender()
        {
            BeginRender?.Invoke(this, EventArgs.Empty);
        }

        public void InvokeRendering()
        {
            Rendering?.Invoke(this, EventArgs.Empty);
        }

        public void InvokeEndRender()
        {
            EndRender?.Invoke(this, EventArgs.Empty);
        }

        public void InvokeRefreshViewer()
        {
            RefreshViewer?.Invoke(this, EventArgs.Empty);
        }

        public void InvokeRefreshing()
        {
            Refreshing?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raises Click with the clicked component as the sender.
        /// </summary>
        public void InvokeClick(object sender, EventArgs e)
        {
            Click?.Invoke(sender, e);
        }

        /// <summary>
        /// Raises DoubleClick with the double-clicked component as the sender.
        /// </summary>
        public void InvokeDoubleClick(object sender, EventArgs e)
        {
            DoubleClick?.Invoke(sender, e);
        }

        public void InvokePrinted()
        {
            Printed?.Invoke(this, EventArgs.Empty);
        }
        #endregion
    }
}
