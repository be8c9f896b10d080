/*
 * Adds a Select All entry to the context menu. SelectAll_Click forwards the designer stored by
 * CreateMenuItem to StiActions.Clipboard.InvokeSelectAll.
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
    [StiServiceBitmap(typeof(StiCTService), "Stimulsoft.Report.Design.ImagesLight.Editor.SelectAll.png", null,
        "Stimulsoft.Report.Design.ImagesDark.Editor.SelectAll.png", null)]
    public class StiObjectSelectAllCTService : StiCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.ReportOrPage;

        /// <summary>
        /// This service has its own SelectAll group rather than the Object group used by cut, copy,
        /// paste and delete, although its position, 25, continues their sequence.
        /// </summary>
        public override string GroupCategory => "SelectAll";

        public override int Position => 25;
        #endregion

        #region Methods.Events
        private void SelectAll_Click(object sender, EventArgs e)
        {
            StiActions.Clipboard.InvokeSelectAll(this.Designer);
        }
        #endregion

        #region Methods
        public override Type GetInterfaceType()
        {
            return null;
        }

        public static StiObjectSelectAllCTService GetService()
        {
            // Exact-type lookup in StiDesignerOptions.ContextMenu; null if the service is not
            // registered.
            return StiDesignerOptions.ContextMenu.FirstOrDefault(c => c.GetType() == typeof(StiObjectSelectAllCTService)) as StiObjectSelectAllCTService;
        }

        public override void CreateMenuItem(StiDesignerControl designer)
        {
            this.Designer = designer;

            // Unlike the other clipboard entries, this item sets no Enabled state, so it is built
            // enabled whatever the selection.
            var itemSelectAll = new StiButtonItemX
            {
                Text = StiLocalization.Get("MainMenu", "menuEditSelectAll"),
                Image = StiReportDesignImages.Editor.SelectAll(StiImageSize.Small, true)
            };
            itemSelectAll.Click += SelectAll_Click;
            designer.cmDesigner.SubItems.Add(itemSelectAll);
        }
        #endregion
    }
}
