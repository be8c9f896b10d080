using System.Drawing;

namespace Stimulsoft.Base.AppsDatabase;

/// <summary>
/// A column of an apps table as the data grid shows it: the column itself plus its width, display
/// position and icon. A width or display index of -1 means none is set yet.
/// </summary>
public class StiAppsColumnEx
{
    #region Properties
    public StiAppsColumn Column { get; set; }

    public string ColumnName => this.Column?.Name;

    public StiAppsColumnType ColumnType => this.Column != null ? this.Column.Type : default;

    public int ColumnWidth { get; set; } = -1;

    public int DisplayIndex { get; set; } = -1;

    public Image Icon { get; set; }
    #endregion

    #region override
    public override string ToString()
    {
        return this.ColumnName;
    }
    #endregion

    #region Constructors
    public StiAppsColumnEx(StiAppsColumn column)
    {
        this.Column = column;
    }
    #endregion
}
