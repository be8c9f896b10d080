/*
 * Image column whose new cells come from StiExcelImageCell.
 */
using System.Windows.Forms;

namespace Stimulsoft.Controls;

public class StiExcelImageColumn : DataGridViewImageColumn
{
    public StiExcelImageColumn()
    {
        CellTemplate = new StiExcelImageCell();
    }
}
