/*
 * Adds a Delete entry to the context menu. Delete_Click passes the stored designer to
 * StiActions.Clipboard.InvokeDelete, which removes the current selection.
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
    [StiServiceBitmap(typeof(StiCTService), "Stimulsoft.Report.Design.ImagesLight.Actions.Remove.png", null,
        "Stimulsoft.Report.Design.ImagesDark.Actions.Remove.png", null)]
    public class StiObjectDeleteCTService : StiCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.ReportOrPage;

        public override string GroupCategory => "Object";

        /// <summary>
        /// Delete uses 24, the highest value in the Object group, after paste's 23.
        /// </summary>
        public override int Position => 24;
        #endregion

        #region Methods.Events
        private void Delete_Click(object sender, EventArgs e)
        {
            // Only the designer is passed, so StiActions.Clipboard decides which objects are
            // removed from the designer's own state.
            StiActions.Clipboard.InvokeDelete(this.Designer);
        }
        #endregion

        #region Methods
        public override Type GetInterfaceType()
        {
            return null;
        }

        public static StiObjectDeleteCTService GetService()
        {
            // Exact-type lookup among the registered context services; null when absent.
            return StiDesignerOptions.ContextMenu.FirstOrDefault(c => c.GetType() == typeof(StiObjectDeleteCTService)) as StiObjectDeleteCTService;
        }

        public override void CreateMenuItem(StiDesignerControl designer)
        {
            this.Designer = designer;

            var itemDelete = new StiButtonItemX
            {
                Text = StiLocalization.Get("MainMenu", "menuEditDelete"),
                Image = StiReportDesignImages.Actions.Remove(StiImageSize.Small, true),
                Enabled = StiActions.Clipboard.States.CanDelete(designer)
            };
            itemDelete.Click += Delete_Click;
            designer.cmDesigner.SubItems.Add(itemDelete);
        }
        #endregion
    }
}
