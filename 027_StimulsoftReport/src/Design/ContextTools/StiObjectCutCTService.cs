/*
 * Adds a Cut entry to the context menu. Cut_Click forwards the designer stored by CreateMenuItem
 * to StiActions.Clipboard.InvokeCut, which acts on the current selection.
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
    [StiServiceBitmap(typeof(StiCTService), "Stimulsoft.Report.Design.ImagesLight.Editor.ClipboardCut.png", null,
        "Stimulsoft.Report.Design.ImagesDark.Editor.ClipboardCut.png", null)]
    public class StiObjectCutCTService : StiCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.ReportOrPage;

        public override string GroupCategory => "Object";

        /// <summary>
        /// Cut has the lowest value of the Object group services shown here: 21, against 22 for
        /// copy, 23 for paste and 24 for delete.
        /// </summary>
        public override int Position => 21;
        #endregion

        #region Methods.Events
        private void Cut_Click(object sender, EventArgs e)
        {
            StiActions.Clipboard.InvokeCut(this.Designer);
        }
        #endregion

        #region Methods
        public override Type GetInterfaceType()
        {
            return null;
        }

        public static StiObjectCutCTService GetService()
        {
            // Matches the exact type only; returns null when no such service is registered.
            return StiDesignerOptions.ContextMenu.FirstOrDefault(c => c.GetType() == typeof(StiObjectCutCTService)) as StiObjectCutCTService;
        }

        /// <summary>
        /// The item is always added, and it is greyed out when cutting is not possible.
        /// </summary>
        public override void CreateMenuItem(StiDesignerControl designer)
        {
            this.Designer = designer;

            var itemCut = new StiButtonItemX
            {
                Text = StiLocalization.Get("MainMenu", "menuEditCut"),
                Image = StiReportDesignImages.Editor.ClipboardCut(StiImageSize.Small, true),
                Enabled = StiActions.Clipboard.States.CanCut(designer)
            };
            itemCut.Click += Cut_Click;
            designer.cmDesigner.SubItems.Add(itemCut);
        }
        #endregion
    }
}
