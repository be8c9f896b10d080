/*
 * Holds the look of a mobile viewer: a theme plus the toolbar's background color, font color and
 * font family. Each is a plain get/set property over a private field, with no checks, so any
 * value, including null for the font family, is stored as given.
 */
using System.Drawing;


namespace Stimulsoft.Report.MvcMobile
{
	#region StiMvcMobileViewerStyle
	public class StiMvcMobileViewerStyle
	{
		#region Fields
        private StiTheme theme;
		/// <summary>
		/// Defaults are a light gray toolbar (232, 232, 232) with near-black text (32, 32, 32) in
		/// Arial; the theme has no initializer.
		/// </summary>
		private Color toolbarBackgroundColor = Color.FromArgb(232, 232, 232);
		private Color toolbarFontColor = Color.FromArgb(32, 32, 32);
		private string toolbarFontFamily = "Arial";
		#endregion

		#region Properties
        public StiTheme Theme
        {
            get
            {
                return this.theme;
            }
            set
            {
                theme = value;
            }
        }

		public Color ToolbarBackgroundColor
		{
			get
			{
				return this.toolbarBackgroundColor;
			}
			set
			{
				this.toolbarBackgroundColor = value;
			}
		}

		public Color ToolbarFontColor
		{
			get
			{
				return this.toolbarFontColor;
			}
			set
			{
				this.toolbarFontColor = value;
			}
		}

		public string ToolbarFontFamily
		{
			get
			{
				return this.toolbarFontFamily;
			}
			set
			{
				this.toolbarFontFamily = value;
			}
		}
		#endregion
	}
	#endregion
}
