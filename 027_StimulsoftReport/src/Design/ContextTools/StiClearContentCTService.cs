/*
 * Adds a Clear Contents item to the designer's context menu when the selection holds a text
 * component. CreateMenuItem stores the designer and the first IStiText component it finds, then
 * adds a button whose click clears contents through the stored designer. When no such component is
 * selected, it adds nothing.
 */
using System;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Images;
using StiReportDesignImages = Stimulsoft.Report.Design.Images.StiReportDesignImages;

namespace Stimulsoft.Report.Design.ContextTools
{
    #region StiClearContentContextToolService

    [StiServiceBitmap(typeof(StiCTService), "Stimulsoft.Report.Design.ImagesLight.Editor.ClearContent.png", "Stimulsoft.Report.Design.ImagesDark.Editor.ClearContent.png")]
    public class StiClearContentCTService : StiCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.Components;

        public override string GroupCategory => "Tools";

        public override int Position => 201;
        #endregion

        #region Methods
        private void ClearContents_Click(object sender, EventArgs e)
        {
            StiActions.Font.InvokeClearContents(this.Designer);
        }

        public override Type GetInterfaceType()
        {
            return typeof(IStiText);
        }

        public static StiClearContentCTService GetService()
        {
            // Matches the exact type, so a subclass instance is not returned; the result is null
            // when no instance is registered.
            return StiDesignerOptions.ContextMenu.FirstOrDefault(c => c.GetType() == typeof(StiClearContentCTService)) as StiClearContentCTService;
        }

        public override void CreateMenuItem(StiDesignerControl designer)
        {
            // Kept for ClearContents_Click, which runs later; each call overwrites it, so a click
            // acts on the designer from the latest call.
            this.Designer = designer;
            var selected = designer.GetSelected();
            this.Component = null;
            foreach (StiComponent comp in selected)
            {
                if (comp is IStiText)
                {
                    this.Component = comp;
                    break;
                }
            }
            // Only the first text component in the selection counts; with none, no item is added.
            if (this.Component == null) return;

            var item = new Stimulsoft.Report.Design.Controls.StiButtonItemX();
            item.Text = StiLocalization.Get("MainMenu", "menuEditClearContents");
            item.Image = StiReportDesignImages.Editor.ClearContent(StiImageSize.Normal, true);
            item.Click += ClearContents_Click;
            designer.cmDesigner.SubItems.Add(item);
        }
        #endregion
    }
    #endregion
}
