/*
 * A tree view that can mirror its whole layout by adding the right-to-left layout style to its
 * window when Mirrored is set.
 */
namespace Stimulsoft.Report.Render
{
	#region Using
	using System;
	using System.Drawing.Drawing2D;
	using System.Windows.Forms;
	using System.ComponentModel;
    using Stimulsoft.Report.Engine;
	#endregion

	[ToolboxItem(false)]
	public class StiPreviewTreeView : TreeView
	{
		#region Fields
        /// <summary>
        /// The Win32 extended window style for mirrored, right-to-left layout.
        /// </summary>
        private const int WS_EX_LAYOUTRTL = 0x400000;

        private bool mirrored;
		#endregion

        #region Properties
        public bool Mirrored
        {
            get
            {
                return this.mirrored;
            }
            set
            {
                if (this.mirrored != value)
                {
                    this.mirrored = value;
                }
                // Raised on every set, even when the value does not change.
                base.OnRightToLeftChanged(EventArgs.Empty);
            }
        }
        #endregion
        
        #region Methods
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams parms = base.CreateParams;
                if (this.Mirrored)
                {
                    // CreateParams is read when the window handle is created, so the style applies
                    // to windows created while Mirrored is true.
                    parms.ExStyle |= WS_EX_LAYOUTRTL;
                }
                return parms;
            }
        }
		#endregion
	}
}
