using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.UndoRedo
{
    /// <summary>
    /// Describes the undo redo information of the StiClone component.
    /// </summary>
    public class StiUndoRedoCloneInfo : StiUndoRedoContainerInfo
    {
        #region Properties
        /// <summary>
        /// Gets or sets value which indicates whether cloned object should be scaled horizontally.
        /// </summary>
        public bool ScaleHor;
        #endregion

        /// <summary>
        /// Rebuilds a new clone component from this snapshot, returning a fresh instance on each
        /// call.
        /// </summary>
        public override StiComponent ConvertFrom()
        {
            Components.StiClone component = new Components.StiClone();
            // ScaleHor and the container state are applied after construction, so they override
            // the defaults.
            component.SetUndoRedoState(this);

            return component;
        }
    }
}
