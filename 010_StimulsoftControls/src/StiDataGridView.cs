using System.ComponentModel;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Controls
{
    /// <summary>
    /// The grid of the program's forms (the query builder's criteria list, the data views), drawn in the colors of the theme.
    /// </summary>
    [ToolboxItem(false)]
    public class StiDataGridView : DataGridView
    {
        /// <summary>
        /// Takes the grid's background, lines, cells and headers from the theme's grid colors.
        /// </summary>
        public void InitGridColors()
        {
            this.BackgroundColor = StiUX.GridCellBackground;
            this.GridColor = StiUX.GridSeparator;
            this.DefaultCellStyle.BackColor = StiUX.GridCellBackground;
            this.DefaultCellStyle.ForeColor = StiUX.GridForeground;
            this.DefaultCellStyle.SelectionBackColor = StiUX.GridBackgroundSelected;
            this.DefaultCellStyle.SelectionForeColor = StiUX.GridForegroundActiveSelected;
            this.EnableHeadersVisualStyles = false;
            this.ColumnHeadersDefaultCellStyle.BackColor = StiUX.GridHeaderBackground;
            this.ColumnHeadersDefaultCellStyle.ForeColor = StiUX.GridForeground;
            this.RowHeadersDefaultCellStyle.BackColor = StiUX.GridHeaderBackground;
            this.RowHeadersDefaultCellStyle.ForeColor = StiUX.GridForeground;
        }

        /// <summary>
        /// Sets the grid up as a view of data: read-only, no rows added or deleted by the user, no row headers,
        /// in the theme's colors.
        /// </summary>
        public void InitGridProperties()
        {
            this.ReadOnly = true;
            this.AllowUserToAddRows = false;
            this.AllowUserToDeleteRows = false;
            this.RowHeadersVisible = false;
            InitGridColors();
        }
    }
}
