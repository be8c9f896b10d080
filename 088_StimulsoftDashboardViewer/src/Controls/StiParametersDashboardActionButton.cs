using System.ComponentModel;
using System.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Viewer.Images;

namespace Stimulsoft.Dashboard.Viewer.Controls
{
    [ToolboxItem(false)]
    public class StiParametersDashboardActionButton : StiActionButton
    {
        #region Properties
        private bool isChecked;
        /// <summary>
        /// The parameters panel is open: the button is drawn pressed.
        /// </summary>
        public bool Checked
        {
            get => isChecked;
            set
            {
                isChecked = value;
                Invalidate();
            }
        }
        #endregion

        #region Methods
        protected override void PaintBackground(Graphics g, Rectangle rect)
        {
            if (Checked)
                Stimulsoft.Base.Drawing.StiDrawing.FillRectangle(g, Colors.GetBackColor(true, false), rect);
            else
                base.PaintBackground(g, rect);
        }


        /// <summary>
        /// Shows the parameters action image.
        /// </summary>
        public override void RefreshImageOrIcon()
        {
            SetImageOrIcon(StiDashboardViewerImages.Actions.Parameters);
        }
        #endregion

        public StiParametersDashboardActionButton(StiControlColorCollection colors, Point? position = null)
            : base(colors, position)
        {
            ToolTip = Loc.Get("FormViewer", "Parameters");
        }
    }
}
