using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.UndoRedo
{
    /// <summary>
    /// Describes the undo redo information of the StiWinControl component.
    /// </summary>
    public class StiUndoRedoWinControlInfo : StiUndoRedoComponentInfo
    {
        #region Properties
        /// <summary>
        /// Gets or sets a value of the component's border.
        /// </summary>
        public StiBorderInfo Border;

        /// <summary>
        /// Gets or sets the name of the rendered WinControl.
        /// </summary>
        public string TypeName;

        /// <summary>
        /// Gets or sets value of the Text property of the rendered WinControl.
        /// </summary>
        public string Text;

        /// <summary>
        /// Gets or sets value of the ForeColor property of the rendered WinControl.
        /// </summary>
        public System.Drawing.Color ForeColor;

        /// <summary>
        /// Gets or sets value of the Font property of the rendered WinControl.
        /// </summary>
        public System.Drawing.Font Font;

        /// <summary>
        /// Gets or sets value of the BackColor property of the rendered WinControl.
        /// </summary>
        public System.Drawing.Color BackColor;
        #endregion

        /// <summary>
        /// Rebuilds a new embedded control component from this snapshot, returning a fresh instance
        /// on each call.
        /// </summary>
        public override StiComponent ConvertFrom()
        {
            // Construction comes first so that the saved TypeName, Text and colors are applied
            // over the defaults.
            StiWinControl component = new StiWinControl();
            // Font is handed over by reference from the snapshot.
            component.SetUndoRedoState(this);

            return component;
        }
    }
}
