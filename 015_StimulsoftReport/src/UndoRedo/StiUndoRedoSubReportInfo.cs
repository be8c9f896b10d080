using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.UndoRedo
{
    /// <summary>
    /// Describes the undo redo information of the StiSubReport component.
    /// </summary>
    public class StiUndoRedoSubReportInfo : StiUndoRedoContainerInfo
    {
        #region Properties
        /// <summary>
        /// Gets or sets value which indicates whether an external report will be using.
        /// </summary>
        public bool UseExternalReport;

        /// <summary>
        /// Gets or sets value which indicates whether the sub-report will break across pages.
        /// </summary>
        public bool KeepSubReportTogether;

        /// <summary>
        /// Gets or sets the Guid of an page, from which sub-report will be taken.
        /// </summary>
        public string SubReportPageGuid;
        #endregion

        /// <summary>
        /// Rebuilds a new sub-report from this snapshot, returning a fresh instance on each call.
        /// </summary>
        public override StiComponent ConvertFrom()
        {
            Components.StiSubReport component = new Components.StiSubReport();
            // SubReportPageGuid is restored as the saved string, so the rebuilt sub-report points
            // at whatever page that value names.
            component.SetUndoRedoState(this);

            return component;
        }
    }
}
