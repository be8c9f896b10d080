/*
 * Serves as a drop target for the dictionary panel, split into two zones. Files dropped on the
 * upper zone go to the panel service's own drop handling. Files dropped on the lower zone become
 * report resources. While a drag is in progress the host calls ProcessDragOver to store and
 * repaint the hovered zone, Reset when the drag ends, and ProcessDragDropAsync on drop. OnPaint
 * reads the same stored state to highlight one zone and its caption.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Data;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Dictionary;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Report.Helpers;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Stimulsoft.Report.Dictionary.Design
{
    [Browsable(false)]
    [ToolboxItem(false)]
    public class StiDictionaryDropFilesControl : Control
    {
        private enum PositionState
        {
            None,
            Top,
            Bottom
        }

        /// <summary>
        /// Shows which zone the pointer is over. ProcessDragOver sets it, Reset clears it, and only
        /// OnPaint reads it.
        /// </summary>
        private PositionState state;

        public void Reset()
        {
            this.state = PositionState.None;
            Invalidate();
        }

        public void ProcessDragOver(DragEventArgs e)
        {
            // Each zone is 40 px narrower than the control and cnt - 30 high. For a height of 200,
            // cnt is 100, so the top zone covers y 20..90 and the bottom zone covers y 110..180,
            // with a gap between them that reacts to nothing.
            var cnt = Height / 2;
            var rectTop = new Rectangle(x: 20, y: 20, this.Width - 40, cnt - 30);
            var rectBottom = new Rectangle(x: 20, y: cnt + 10, this.Width - 40, cnt - 30);
            // e.X and e.Y are screen coordinates, so they must be converted to client coordinates
            // before hit-testing the zones.
            var clientPoint = PointToClient(new Point(e.X, e.Y));

            var newState = PositionState.None;
            if (rectTop.Contains(clientPoint))
                newState = PositionState.Top;

            else if (rectBottom.Contains(clientPoint))
                newState = PositionState.Bottom;

            // Drag-over events fire repeatedly, so the control repaints only when the hovered zone
            // actually changes.
            if (this.state != newState)
            {
                this.state = newState;
                Invalidate();
            }
        }

        /// <summary>
        /// Uses the same zone geometry as ProcessDragOver, and a drop outside both zones does
        /// nothing.
        /// </summary>
        public async Task ProcessDragDropAsync(StiDictionaryPanelService service, DragEventArgs e)
        {
            var cnt = Height / 2;

            var rectTop = new Rectangle(x: 20, y: 20, this.Width - 40, cnt - 30);
            var rectBottom = new Rectangle(x: 20, y: cnt + 10, this.Width - 40, cnt - 30);

            var clientPoint = PointToClient(new Point(e.X, e.Y));
            if (rectTop.Contains(clientPoint))
            {
                await service.ProcessDragDropAsync(e);
            }
            else if (rectBottom.Contains(clientPoint))
            {
                await AddResourcesAsync(service, e);
            }
        }
        private Task<byte[]> ReadAllBytesAsync(string path)
        {
            // Runs the file read on a thread-pool thread, so a large file does not block the UI
            // thread while the caller awaits.
            return Task.Run(() => File.ReadAllBytes(path));
        }

        private async Task AddResourcesAsync(StiDictionaryPanelService service, DragEventArgs e)
        {
            // The progress display is hidden at the end even when no files or no supported files
            // were dropped, and also when reading a file throws.
            service.ShowProgress(Loc.Get("DesignerFx", "LoadingData"), true, null);
            try
            {

            // Only file drops are handled; for any other data the method falls through to hiding
            // the progress display.
            if (e.Data.GetData(System.Windows.DataFormats.FileDrop) is string[] files && files.Length > 0)
            {
                var designer = service.Designer;
                // Saves a single undo point before any file is added, so undoing reverts the whole
                // drop in one step.
                designer.UndoRedoSave(StiLocalization.Get("FormDictionaryDesigner", "ResourceNew"));

                // Holds the last resource added, and stays null if no dropped file has a supported
                // extension.
                StiResource resource = null;
                try
                {
                foreach (var file in files)
                {
                    var extension = Path.GetExtension(file).ToLowerInvariant();
                    // A null type means the extension maps to no resource type, and that file is
                    // skipped without notice.
                    var type = StiResourceTypeHelper.GetTypeFromExtension(extension);

                    if (type != null)
                    {
                        var newName = GetNewResourceName(file, service.Designer.Report);
                        resource = new StiResource(newName, newName, type.Value, await ReadAllBytesAsync(file));
                        designer.Report.Dictionary.Resources.Add(resource);
                    }
                }

                }
                finally
                {
                // Runs even if reading a later file throws, so resources added before the failure
                // still appear in the tree.
                if (resource != null)
                {
                    service.BuildDictionary();

                    // If the current selection is not a resource, the Resources folder is selected
                    // so it can be expanded before the new resource is selected.
                    if (service.DictionaryControl.tvData.SelectedNode == null || service.DictionaryControl.tvData.SelectedNode.Tag is not StiResource)
                        service.DictionaryControl.SelectNodeByTag("Resources");

                    if (service.DictionaryControl.tvData.SelectedNode != null)
                        service.DictionaryControl.ExpandTreeNode(service.DictionaryControl.tvData.SelectedNode);

                    service.DictionaryControl.SelectNodeByTag(resource);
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
        /// Builds the name from the file name without its extension, after Unicode normalization.
        /// If that name already exists, a new name is created from it, and the result is checked
        /// and regenerated once more.
        /// </summary>
        public static string GetNewResourceName(string file, StiReport report)
        {
            var name = Path.GetFileNameWithoutExtension(file).Normalize();

            if (StiNameCreation.IsResourceNameExists(report, name))
            {
                name = StiNameCreation.CreateResourceName(report, name);

                if (StiNameCreation.IsResourceNameExists(report, name))
                    name = StiNameCreation.CreateResourceName(report, name);
            }
            return name;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;

            StiDrawing.FillRectangle(g, StiUX.Background, ClientRectangle);

            // Below 41 by 81 scaled pixels, only the background is drawn, because the zones would
            // be too small to show.
            if (Width < StiScaleUI.I(41) || Height < StiScaleUI.I(81))
                return;

            var cnt = Height / 2;
            var rectTop = new Rectangle(x: StiScaleUI.I20, y: StiScaleUI.I20, this.Width - StiScaleUI.I(40), cnt - StiScaleUI.I(30));
            var rectBottom = new Rectangle(x: StiScaleUI.I20, y: cnt + StiScaleUI.I10, this.Width - StiScaleUI.I(40), cnt - StiScaleUI.I(30));

            var brushTop = this.state == PositionState.Top ? StiUX.ItemBackgroundMouseOver : StiUX.Background;
            var brushBottom = this.state == PositionState.Bottom ? StiUX.ItemBackgroundMouseOver : StiUX.Background;

            StiButtonHelper.DrawButtonBackground(g, rectTop, brushTop);
            StiButtonHelper.DrawButtonBackground(g, rectBottom, brushBottom);

            using (var font = new Font(this.Font.FontFamily, 12f))
            using (var sf = new StringFormat())
            {
                // The original hint is restored after drawing, so the shared Graphics keeps its
                // previous setting.
                var oldHint = g.TextRenderingHint;
                g.TextRenderingHint = TextRenderingHint.AntiAlias;

                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;

                // The captions reuse menu strings, with the ellipsis and the mnemonic ampersand
                // removed for display.
                var textTop = StiLocalization.Get("MainMenu", "menuEditDataSourceNew").Replace("...", string.Empty);
                var brushTextTop = this.state == PositionState.Top ? StiUX.ItemForegroundMouseOver : StiUX.ItemForeground;
                StiDrawing.DrawString(g, textTop, font, brushTextTop, rectTop, sf);

                var textBottom = StiLocalization.Get("MainMenu", "menuEditResourceNew").Replace("&", string.Empty).Replace("...", string.Empty);
                var brushTextBottom = this.state == PositionState.Bottom ? StiUX.ItemForegroundMouseOver : StiUX.ItemForeground;
                StiDrawing.DrawString(g, textBottom, font, brushTextBottom, rectBottom, sf);

                g.TextRenderingHint = oldHint;
            }
        }

        /// <summary>
        /// Left empty because OnPaint fills the whole client area itself, so a separate background
        /// pass is not needed.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }

        /// <summary>
        /// UserPaint together with OptimizedDoubleBuffer routes all drawing through OnPaint into an
        /// off-screen buffer.
        /// </summary>
        public StiDictionaryDropFilesControl()
        {
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
    }
}
