/*
 * Adds container state to the component snapshot: child snapshots, the break flag, border and
 * brush snapshots, and the collapsing index and tree path.
 */
using System.ComponentModel;
using System.Drawing;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.UndoRedo
{
    [LicenseProvider(typeof(Stimulsoft.Base.StiLicenseProvider))]
    public abstract class StiUndoRedoContainerInfo : StiUndoRedoComponentInfo
    {
        static StiUndoRedoContainerInfo()
        {
            LicenseManager.Validate(typeof(StiUndoRedoContainerInfo));
        }

        #region Fields
        /// <summary>
        /// Child snapshots nest into a tree; the list stays null until something assigns it.
        /// </summary>
        public System.Collections.Generic.List<StiUndoRedoComponentInfo> Components;
        public bool CanBreak;
        public StiBorderInfo Border;
        public StiBrushInfo Brush;
        public int CollapsingIndex;
        public string CollapsingTreePath;
        #endregion
    }
}
