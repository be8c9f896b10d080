/*
 * Moves the whole dashboard viewer into a borderless maximized form for full screen, and back.
 * Show saves the viewer's parent, dock style and bounds, then moves the viewer into a new form
 * owned by the viewer's form. Close returns the viewer to the saved parent, restores its dock and
 * bounds, and closes and disposes that form. IsActivated makes a repeated Show, or a Close without
 * Show, do nothing.
 */
using Stimulsoft.Dashboard.Viewer.Elements;
using Stimulsoft.Dashboard.Viewer.Elements.Table;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Viewer.FullScreen
{
    public class StiViewerFullScreenHelper : StiFullScreenHelper
    {
        #region Properties

        internal DockStyle StoredDockStyle { get; set; }

        internal Rectangle StoredLocation { get; set; }

        internal Control StoredParent { get; set; }

        #endregion

        #region Methods

        internal void Show()
        {
            if (IsActivated) return;

            var mainForm = this.Viewer.FindForm();
            this.StoredParent = this.Viewer.Parent;
            this.StoredDockStyle = this.Viewer.Dock;
            this.StoredLocation = this.Viewer.Bounds;

            this.Viewer.Dock = DockStyle.Fill;

            // Each table element control's all-columns-invisible flag is captured before
            // reparenting. After the form is shown, HideAllColumns is called for those whose flag
            // was set.
            var tableElementControls = StiDashboardViewerHelper.GetElementControlList(this.Viewer)
                .Where(c => c is StiTableElementControl)
                .Cast<StiTableElementControl>()
                .ToDictionary(t => t, t => t.IsAllColumnsInvisible)
                .ToList();

            // KeyPreview lets the form receive key presses before its child controls, so
            // FullScreenForm_KeyDown sees them whichever control has focus.
            var form = new Form
            {
                KeyPreview = true,
                FormBorderStyle = FormBorderStyle.None,
                WindowState = FormWindowState.Maximized,
                ShowInTaskbar = false,
                Owner = mainForm
            };

            this.Viewer.Parent.Controls.Remove(this.Viewer);
            form.Controls.Add(this.Viewer);

            form.KeyDown += this.Viewer.FullScreenForm_KeyDown;

            form.Show();
            form.Activate();

            this.IsActivated = true;

            this.Viewer.RefreshViewerButtons(this.Viewer.Report);

            tableElementControls
                .ForEach(pair => { if (pair.Value) pair.Key.HideAllColumns(); });
        }

        internal void Close()
        {
            if (!this.IsActivated) return;

            if (this.StoredParent != null)
            {
                this.IsActivated = false;

                // Here the viewer's parent is the full-screen form Show created, captured before
                // the viewer is removed from it.
                var form = this.Viewer.Parent as Form;
                this.Viewer.Parent.Controls.Remove(this.Viewer);
                this.StoredParent.Controls.Add(this.Viewer);

                this.Viewer.Dock = this.StoredDockStyle;
                var location = this.StoredLocation;
                // The size comes from Bounds as it was in Show, so a viewer that was not
                // docked gets back its size at the location of that rectangle.
                this.Viewer.SetBounds(location.X, location.Y, location.Width, location.Height);

                form.Close();

                form.KeyDown -= this.Viewer.FullScreenForm_KeyDown;
                form.Dispose();

                this.Viewer.RefreshViewerButtons(this.Viewer.Report);
                this.Viewer.BringToFront();
            }
        }
        #endregion

        public StiViewerFullScreenHelper(StiDashboardViewerControl viewer) :
            base(viewer)
        {
        }
    }
}
