/*
 * A slider with a second handle for Value2. StiSlider checks for this class to paint and drag that
 * handle, to fill track segments relative to it, and to keep Value at or below Value2.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiMultiSlider : StiSlider
    {
        #region Paint

        private void OnPaintLabel(Graphics g)
        {
        }

        #endregion

        public StiMultiSlider()
        {
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);

            this.BackColor = StiUX.Background;
        }
    }
}
