/*
 * A grid column that can be collapsed to zero width and later restored. SaveState stores the
 * current Width and MinWidth and then zeroes both. While collapsed, ChangeState writes new sizes
 * into the stored slot instead of the column. Restore applies the stored sizes and clears IsSaved.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public class StiColumnDefinitionEx : ColumnDefinition
    {
        #region Properties
        GridLength lastWidth;
        double lastMinWidth;
        public bool IsSaved { get; private set; }
        #endregion

        #region Methods
        /// <summary>
        /// Call this only when IsSaved is false; a second call would store the zeroed sizes over
        /// the real ones.
        /// </summary>
        public void SaveState()
        {
            this.IsSaved = true;
            this.lastWidth = this.Width;
            this.lastMinWidth = this.MinWidth;
            this.Width = new GridLength(0, GridUnitType.Pixel);
            this.MinWidth = 0;
        }

        public void ChangeState(GridLength width, double minWidth)
        {
            if (this.IsSaved)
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
            this.IsSaved = false;
        }
        #endregion
    }
}
