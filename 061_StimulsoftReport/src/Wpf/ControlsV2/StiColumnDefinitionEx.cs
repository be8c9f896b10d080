/*
 * Column definition that can be collapsed to zero width and restored later. SaveState stores the
 * current Width and MinWidth and zeroes both. While the column is collapsed, ChangeState writes
 * new sizes into the stored values so that Restore applies them; otherwise it applies them at
 * once.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class StiColumnDefinitionEx : ColumnDefinition
    {
        #region Properties
        public bool IsSaved { get; private set; }
        #endregion

        #region Fields
        private GridLength lastWidth;
        private double lastMinWidth;
        #endregion

        #region Methods
        public void SaveState()
        {
            IsSaved = true;
            this.lastWidth = this.Width;
            this.lastMinWidth = this.MinWidth;

            this.Width = new GridLength(0, GridUnitType.Pixel);
            // MinWidth is cleared too, because otherwise it would keep the column wider than the
            // zero Width.
            this.MinWidth = 0;
        }

        public void ChangeState(GridLength width, double minWidth)
        {
            if (IsSaved)
            {
                this.lastWidth = width;
                this.lastMinWidth = minWidth;
            }
            else
            {
                this.MinWidth = minWidth;
                this.Width = width;
            }
        }

        public void Restore()
        {
            this.MinWidth = lastMinWidth;
            this.Width = lastWidth;
            IsSaved = false;
        }
        #endregion
    }
}
