/*
 * Adds a Copy entry to the designer's context menu that hands the current selection to the shared
 * clipboard actions. CreateMenuItem stores the designer that Copy_Click later passes to
 * StiActions.Clipboard.InvokeCopy.
 */
using System;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Controls;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Images;

namespace Stimulsoft.Report.Design.ContextTools
{
    [StiServiceBitmap(typeof(StiCTService), "Stimulsoft.Report.Design.ImagesLight.Editor.ClipboardCopy.png", null,
        "Stimulsoft.Report.Design.ImagesDark.Editor.ClipboardCopy.png", null)]
    public class StiObjectCopyCTService : StiCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.ReportOrPage;

        public override string GroupCategory => "Object";

        /// <summary>
        /// Copy uses 22, between the cut service's 21 and the paste service's 23 in the same Object
        /// group.
        /// </summary>
        public override int Position => 22;
        #endregion

        #region Methods.Events
        private void Copy_Click(object sender, EventArgs e)
        {
            StiActions.Clipboard.InvokeCopy(this.Designer);
        }
        #endregion

        #region Methods
        public override Type GetInterfaceType()
        {
            return null;
        }

        public static StiObjectCopyCTService GetService()
        {
            // Looks up the registered instance by exact type in StiDesignerOptions.ContextMenu and
            // returns null if none is found.
            return StiDesignerOptions.ContextMenu.FirstOrDefault(c => c.GetType() == typeof(StiObjectCopyCTService)) as StiObjectCopyCTService;
        }

        /// <summary>
        /// No selection check is made here; whether copying is possible is left to the Enabled
        /// flag.
        /// </summary>
        public override void CreateMenuItem(StiDesignerControl designer)
        {
            this.Designer = designer;

            var itemCopy = new StiButtonItemX
            {
                Text = StiLocalization.Get("MainMenu", "menuEditCopy"),
                Image = StiReportDesignImages.Editor.ClipboardCopy(StiImageSize.Small, true),
                Enabled = StiActions.Clipboard.States.CanCopy(designer)
            };
            itemCopy.Click += Copy_Click;
            designer.cmDesigner.SubItems.Add(itemCopy);
        }
        #endregion
    }
}
