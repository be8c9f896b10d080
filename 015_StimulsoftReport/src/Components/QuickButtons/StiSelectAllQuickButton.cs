/*
 * Quick button shown on a band in the designer that selects the band's contents. Its hint is built
 * from localized menu text, and its two images are loaded once in the static constructor.
 */
using System.Drawing;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.QuickButtons;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design;


namespace Stimulsoft.Report.Components.QuickButtons
{
	public class StiSelectAllQuickButton : StiQuickButton
	{
		#region Properties
        private static Image image;
        private static Image selectedImage;
		
		public override string Name
		{
			get
			{
				return StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuEditSelectAll"));
			}
		}
		
		public override Image Image
		{
			get
			{
				return image;
			}
		}

		public override Image SelectedImage
		{
			get
			{
				return selectedImage;
			}
		}
		#endregion
		
		
		/// <summary>
		/// The component is cast to StiBand, and after SelectAll the designer is refreshed so the
		/// new selection is drawn.
		/// </summary>
		public override void OnClick(Control control, Point pos, StiComponent component, StiDesigner designer)
		{			    
			StiBand band = component as StiBand;
            band.SelectAll();
			designer.Refresh();
		}
					
		static StiSelectAllQuickButton()
		{
            // Images stay null under web builds or without full trust, so the button then reports
            // no image.
            if (StiConfig.IsWeb || !StiOptions.Engine.FullTrust) return;
			image = StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Bmp.QuickButtons.SelectAll.gif");
            selectedImage = StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Bmp.QuickButtons.SelectAll_Selected.gif");
		}		
	}
}
