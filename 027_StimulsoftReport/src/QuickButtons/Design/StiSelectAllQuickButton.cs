/*
 * Selects every component inside the clicked band, deselects the current page and refreshes the
 * designer; any exception is reported through StiExceptionProvider.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Images;
using Stimulsoft.Base;
using Stimulsoft.Report.Design.Images;

namespace Stimulsoft.Report.QuickButtons.Design
{
    public class StiSelectAllQuickButton : StiQuickButton
	{
        public override string Name
        {
            get
            {
                return StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuEditSelectAll"));
            }
        }

        public override System.Drawing.Image Image
		{
			get
			{
                return StiReportDesignImages.QuickButtons.SelectAll();
			}
		}

		public override System.Drawing.Image SelectedImage
		{
			get
			{
                return StiReportDesignImages.QuickButtons.SelectAll_Selected();
			}
		}

        #region Events override

        public override void OnClick(Control control, Point pos, StiComponent component, IStiDesignerBase designer)
		{
			try
			{	
                StiBand band = component as StiBand;
				band.SelectAll();
				// The page is deselected so that the band's contents form the selection.
				designer.Report.GetCurrentPage().IsSelected = false;
				designer.Refresh();
			}
			catch (Exception exp)
			{
                StiExceptionProvider.Show(exp);
			}
		}
        #endregion
    }
}
