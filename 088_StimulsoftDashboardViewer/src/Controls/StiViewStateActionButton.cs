/*
 * A button for one saved user view state. The constructor picks a chart image from the state's
 * series type and uses the state's name as the tooltip. The button counts as checked when its
 * parent holder element's selected view-state key equals this state's key. That checked status
 * drives the background and, for the DarkTransparent style, the border.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Viewer.Elements;
using Stimulsoft.Dashboard.Viewer.Images;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Controls
{
    [ToolboxItem(false)]
    public class StiViewStateActionButton : StiActionButton
    {
        #region Fields

        /// <summary>
        /// The view state this button stands for; it may be null, and then the button never counts
        /// as checked.
        /// </summary>
        private StiUserViewState state;

        #endregion
        #region Methods

        /// <summary>
        /// Does nothing; the image is set only in the constructor.
        /// </summary>
        public override void RefreshImageOrIcon()
        {
        }

        protected override void PaintBackground(Graphics g, Rectangle rect)
        {
            // Hover is read from the current mouse position against the paint rectangle instead of
            // from tracked mouse events.
            var isMouseOver = rect.Contains(PointToClient(MousePosition));
            var backColor = Colors.GetBackColor(IsChecked, isMouseOver);
            StiDrawing.FillRectangle(g, backColor, rect);
        }

        protected override void PaintBorder(Graphics g, Rectangle rect)
        {
            // A border is drawn only for the DarkTransparent style, and only while checked. At a
            // scale factor of 2 or more, a second rectangle inset by one pixel makes the line
            // thicker.
            if (Colors.StyleIdent != StiElementStyleIdent.DarkTransparent)
                return;

            if (IsChecked)
            {
                var isMouseOver = rect.Contains(PointToClient(MousePosition));
                var glyphColor = Colors.GetGlyphColor(true, isMouseOver);
                StiDrawing.DrawRectangle(g, glyphColor, rect);
                if (StiScaleUI.Factor >= 2)
                {
                    rect.Inflate(-1, -1);
                    StiDrawing.DrawRectangle(g, glyphColor, rect);
                }
            }
        }

        private bool IsChecked
        {
            get
            {
                // The parent is expected to be a StiHolderElementControl. The result is false when
                // its element does not implement IStiUserViewStates or when no state was given.
                var holder = Parent as StiHolderElementControl;
                var states = holder.Element as IStiUserViewStates;
                return states != null && state != null && states.SelectedViewStateKey == state.Key;
            }
        }
        #endregion

        public StiViewStateActionButton(StiControlColorCollection colors, Point? position = null, bool isDarkStyle = false, StiUserViewState state = null)
            : base(colors, position)
        {
            this.state = state;
            if (state != null)
            {
                // For a series type whose name is Pie, the dark style loads
                // "Meters.Charts.WhitePie" and the light style loads "Meters.Charts.Pie".
                var seriesTypeName = state.SeriesType.ToString();
                if (isDarkStyle)
                    seriesTypeName = "White" + seriesTypeName;

                Image = StiDashboardDrawingImages.GetDesignImage($"Meters.Charts.{seriesTypeName}");
                ToolTip = state.Name;
            }
        }
    }
}
