/*
 * Adds a Paste entry to the context menu. CreateMenuItem stores the designer, and Paste_Click
 * hands it to StiActions.Clipboard.InvokePaste.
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
    [StiServiceBitmap(typeof(StiCTService), "Stimulsoft.Report.Design.ImagesLight.Editor.ClipboardPaste.png", null,
        "Stimulsoft.Report.Design.ImagesDark.Editor.ClipboardPaste.png", null)]
    public class StiObjectPasteCTService : StiCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.ReportOrPage;

        public override string GroupCategory => "Object";

        /// <summary>
        /// Paste uses 23, between copy's 22 and delete's 24 in the Object group.
        /// </summary>
        public override int Position => 23;
        #endregion

        #region Methods.Events
        private void Paste_Click(object sender, EventArgs e)
        {
            // Where the pasted objects go is decided inside StiActions.Clipboard; this handler
            // supplies only the designer.
            StiActions.Clipboard.InvokePaste(this.Designer);
        }
        #endregion

        #region Methods
        public override Type GetInterfaceType()
        {
            return null;
        }

        public static StiObjectPasteCTService GetService()
        {
            // Finds the registered instance by exact type; a subclass does not match, and null is
            // returned when none exists.
            return StiDesignerOptions.ContextMenu.FirstOrDefault(c => c.GetType() == typeof(StiObjectPasteCTService)) as StiObjectPasteCTService;
        }

        public override void CreateMenuItem(StiDesignerControl designer)
        {
            this.Designer = designer;

            var itemPaste = new StiButtonItemX
            {
                Text = StiLocalization.Get("MainMenu", "menuEditPaste"),
                Image = StiReportDesignImages.Editor.ClipboardPaste(StiImageSize.Small, true),
                Enabled = StiActions.Clipboard.States.CanPaste(designer)
            };
            itemPaste.Click += Paste_Click;
            designer.cmDesigner.SubItems.Add(itemPaste);
        }
        #endregion
    }
}
