/*
 * Defines a messages panel for the report designer by overriding panel-service settings: a
 * localized title, docking at the bottom edge, auto-hiding, and a 500 by 300 default floating
 * size.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;

namespace Stimulsoft.Report.Design.Panels
{
    /// <summary>
    /// Registers separate bitmap resources for the light and dark designer themes.
    /// </summary>
    [StiServiceBitmap(typeof(StiMessagesPanelService), "Stimulsoft.Report.Design.ImagesLight.Panels.Messages.png", null, "Stimulsoft.Report.Design.ImagesDark.Panels.Messages.png", null)]
    [Obsolete("StiMessagesPanelService is not used more!")]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class StiMessagesPanelService : StiPanelService
    {
		#region Properties
        public override string ServiceName
        {
            get
            {
                // Looked up on every access, so the title follows the current localization.
                return StiLocalization.Get("Panels", "Messages");
            }
        }

        public override System.Windows.Forms.DockStyle DockStyle
		{
			get
			{
				return System.Windows.Forms.DockStyle.Bottom;
			}
		}

		protected override bool AutoHide
		{
			get
			{
				return true;
			}
		}

        protected override System.Drawing.Size DefaultFloatingSize
        {
            get
            {
                // Width 500 and height 300, used when the panel floats.
                return new Size(500, 300);
            }
        }
        #endregion

        #region Methods
        public static StiMessagesPanelService GetService()
        {
            // Forwards to the designer overload with no designer given.
            return GetService(null);
        }

        public static StiMessagesPanelService GetService(StiDesignerControl designer)
        {
            return null;
        }

        public void WriteMessage(string text)
        {
        }
        #endregion
    }
}
