/*
 * A list box row that carries the export settings object it represents, so the owning list and its
 * callers can read the settings back from a row.
 */
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Export;
using System.ComponentModel;

namespace ObtaFen.Controls
{
    [DesignTimeVisible(false)]
    public sealed class StiExportSettingsListBoxItem : StiListBoxItemInternal
    {
        #region Properties
        public StiExportSettings ExportSettings { get; set; }
        #endregion

        #region Constructors
        public StiExportSettingsListBoxItem(StiListBoxInternal listBox) 
            : base(listBox)
        {
        }
        #endregion
    }
}
