/*
 * Draws a drop target split into two stacked boxes and routes dropped files by where they land.
 * The upper box hands the whole drop to the dictionary panel service. The lower box reads each
 * file with a recognized extension into a new report resource. ProcessDragOver records which box
 * the pointer is over in the private state field, and OnPaint reads that field to highlight the
 * matching box. ProcessDragDropAsync recomputes the boxes on its own, so it does not depend on an
 * earlier drag-over call.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Painters;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using DataFormats = System.Windows.DataFormats;

namespace Stimulsoft.Report.Dictionary.Design
{
    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.Browsable(false)]
    public class StiDictionaryDropFilesControl : Control
    {
        #region Methods
        /// <summary>
        /// Clears the highlight, for example when a drag leaves or ends, and repaints.
        /// </summary>
        public void Reset()
        {
            this.state = PositionState.None;
            Invalidate();
        }

        public void ProcessDragOver(DragEventArgs e)
        {
            // For a 300x200 control, half the height is 100. The top box is then (20,20) with size
            // 260x70, and the bottom box starts at y 110 with the same size, leaving a gap between
            // the two.
            int calculatedHeight = Height / 2;
            var topRectangle = new Rectangle(20, 20, Width - 40, calculatedHeight - 30);
            var bottomRectangle = new Rectangle(20, calculatedHeight + 10, Width - 40, calculatedHeight - 30);
            // Drag coordinates arrive in screen space, so they are converted to client space
            // before hit-testing.
            var clientPoint = PointToClient(new Point(e.X, e.Y));

            var newState = PositionState.None;

            if (topRectangle.Contains(clientPoint))
                newState = PositionState.Top;

            else if (bottomRectangle.Contains(clientPoint))
                newState = PositionState.Bottom;

            // Repaints only when the box under the pointer changes, so repeated drag-over events
            // inside one box do not invalidate the control.
            if (this.state != newState)
            {
                this.state = newState;
                Invalidate();
            }
        }

        public async Task ProcessDragDropAsync(StiDictionaryPanelService service, DragEventArgs e)
        {
            int calculatedHeight = Height / 2;
            var topRectangle = new Rectangle(20, 20, Width - 40, calculatedHeight - 30);
            var bottomRectangle = new Rectangle(20, calculatedHeight + 10, Width - 40, calculatedHeight - 30);
            var clientPoint = PointToClient(new Point(e.X, e.Y));

            // A drop in the margins or in the gap between the boxes does nothing.
            if (topRectangle.Contains(clientPoint))
            {
                await service.ProcessDragDropAsync(e);
            }

            else if (bottomRectangle.Contains(clientPoint))
            {
                await AddResourcesAsync(service, e);
            }
        }

        /// <summary>
        /// Reads the file on a thread-pool thread, so awaiting it does not block the UI thread.
        /// </summary>
        private Task<byte[]> ReadAllBytesAsync(string path)
        {
            return Task.Run(() => File.ReadAllBytes(path));
        }

        private async Task AddResourcesAsync(StiDictionaryPanelService service, System.Windows.Forms.DragEventArgs e)
        {
            // The outer finally hides this progress indicator even if reading a file or adding a
            // resource throws.
            service.ShowProgress(Loc.Get("DesignerFx", "LoadingData"));
            try
            {
            var files = e.Data.GetData(DataFormats.FileDrop) as string[];

            if (files?.Length > 0)
            {
                var designer = service.Designer;
                // One undo snapshot is taken before any resource is added, so the whole drop
                // undoes as a single step. The snapshot is taken even when no file has a
                // recognized extension.
                designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "ResourceNew"));

                StiResource newResource = null;
                try
                {
                foreach (var file in files)
                {
                    var ext = Path.GetExtension(file).ToLowerInvariant();
                    var resType = StiResourceTypeHelper.GetTypeFromExtension(ext);
                    // Files whose extension maps to no resource type are skipped silently.
                    if (resType != null)
                    {
                        // Each name is checked against the report after earlier files in the same
                        // drop were already added, so two files with the same base name get
                        // different names.
                        var resourceName = GetNewResourceName(file, service.Designer.Report);
                        var newRes = new StiResource(resourceName, resourceName, resType.GetValueOrDefault(), await ReadAllBytesAsync(file));
                        designer.Report.Dictionary.Resources.Add(newRes);
                        // Only the last resource added is remembered; it becomes the node selected
                        // afterwards.
                        newResource = newRes;
                    }
                }

                }
                finally
                {
                // Runs in a finally, so resources added before a failing file still appear in the
                // rebuilt tree. If the current selection is not a resource, the Resources folder
                // is selected and expanded first, and then the new resource is selected.
                if (newResource != null)
                {
                    service.BuildDictionary();
                    if (service.DictionaryControl.tvData.SelectedNode == null || !(service.DictionaryControl.tvData.SelectedNode.Tag is StiResource))
                        service.DictionaryControl.SelectNodeByTag("Resources");

                    if (service.DictionaryControl.tvData.SelectedNode != null)
                        service.DictionaryControl.ExpandTreeNode(service.DictionaryControl.tvData.SelectedNode);

                    service.DictionaryControl.SelectNodeByTag(newResource);
                }
                }
            }
            }
            finally
            {
            service.HideProgress();
            }
        }

        /// <summary>
        /// Uses the file name without extension, Unicode-normalized, as the name. If that name is
        /// taken, StiNameCreation builds another one from it, and one more attempt is made if that
        /// is taken too. After that the current value is returned as is.
        /// </summary>
        public static string GetNewResourceName(string file, StiReport report)
        {
            var resourceName = Path.GetFileNameWithoutExtension(file).Normalize();
            if (StiNameCreation.IsResourceNameExists(report, resourceName))
            {
                resourceName = StiNameCreation.CreateResourceName(report, resourceName);
                if (StiNameCreation.IsResourceNameExists(report, resourceName))
                    resourceName = StiNameCreation.CreateResourceName(report, resourceName);
            }

            return resourceName;
        }
        #endregion

        #region Events
        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            StiDrawing.FillRectangle(g, StiUX.Background, ClientRectangle);

            // When the control is below the scaled minimum of 41x81, only the background is drawn.
            if (Width < StiScaleUI.I(41) || Height < StiScaleUI.I(81))
                return;

            int calculatedHeight = Height / 2;
            var topRectangle = new Rectangle(StiScaleUI.I20, StiScaleUI.I20, Width - StiScaleUI.I(40), calculatedHeight - StiScaleUI.I(30));
            var bottomRectangle = new Rectangle(StiScaleUI.I20, calculatedHeight + StiScaleUI.I10, Width - StiScaleUI.I(40), calculatedHeight - StiScaleUI.I(30));

            StiButtonHelper.DrawButtonBackground(g, topRectangle, state == PositionState.Top ? StiUX.ItemBackgroundMouseOver : StiUX.Background);
            StiButtonHelper.DrawButtonBackground(g, bottomRectangle, state == PositionState.Bottom ? StiUX.ItemBackgroundMouseOver : StiUX.Background);

            using (var f = new Font(this.Font.FontFamily, 12))
            using (var sf = new StringFormat())
            {
                // The previous text hint is saved here and restored after drawing, so the
                // anti-aliasing setting does not carry over to later drawing on the same Graphics.
                var mode = g.TextRenderingHint;
                g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;

                // Existing menu captions are reused as box labels, with the ellipsis and the
                // mnemonic ampersand removed.
                var text1 = StiLocalization.Get("MainMenu", "menuEditDataSourceNew").Replace("...", string.Empty);
                StiDrawing.DrawString(g, text1, f, state == PositionState.Top ? StiUX.ItemForegroundMouseOver : StiUX.ItemForeground, topRectangle, sf);

                var text2 = StiLocalization.Get("MainMenu", "menuEditResourceNew").Replace("&", string.Empty).Replace("...", string.Empty);
                StiDrawing.DrawString(g, text2, f, state == PositionState.Bottom ? StiUX.ItemForegroundMouseOver : StiUX.ItemForeground, bottomRectangle, sf);

                g.TextRenderingHint = mode;
            }
        }

        /// <summary>
        /// Left empty because OnPaint fills the whole client area itself; together with double
        /// buffering this avoids flicker.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        public StiDictionaryDropFilesControl()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint, true);
        }
        #endregion

        #region Fields
        private enum PositionState
        {
            None,
            Top,
            Bottom
        }

        /// <summary>
        /// Holds which box is highlighted; ProcessDragOver and Reset write it, and OnPaint reads
        /// it.
        /// </summary>
        private PositionState state;
        #endregion
    }
}
