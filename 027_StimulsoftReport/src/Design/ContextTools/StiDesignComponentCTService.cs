/*
 * Adds a Design entry to the designer's context menu for the first selected object and, when
 * clicked, runs the component designer for it. CreateMenuItem stores the designer control and the
 * target in the inherited Designer and Component properties. Design_Click later reads both, so the
 * menu item must be built before a click can do anything.
 */
using System;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Controls;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Images;

namespace Stimulsoft.Report.Design.ContextTools
{
    [StiServiceBitmap(typeof(StiCTService), "Stimulsoft.Report.Design.ImagesLight.Actions.Design.png", null,
        "Stimulsoft.Report.Design.ImagesDark.Actions.Design.png", null)]
    public class StiDesignComponentCTService : StiCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.Component;

        public override string GroupCategory => "Design";

        public override int Position => 0;
        #endregion

        #region Methods.Events
        private void Design_Click(object sender, EventArgs e)
        {
            try
            {
                // The undo point is saved before the component designer runs, so its changes can
                // be rolled back as one step; the page is redrawn afterwards so they show.
                Designer.UndoRedoSave(StiLocalization.Get("Buttons", "Design"), true);
                // The designer is looked up from Component's runtime type, not from a declared
                // type.
                var designer = StiComponentDesigner.GetComponentDesigner(Designer, Component.GetType());
                designer.Design(Component);
                Designer.Builder.Redraw();
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Unlike the other context services shown here, which return null, this one reports
        /// IStiComponentDesigner.
        /// </summary>
        public override Type GetInterfaceType()
        {
            return typeof(IStiComponentDesigner);
        }

        public static StiDesignComponentCTService GetService()
        {
            // Only an instance whose type is exactly this class matches; a subclass instance does
            // not, and null comes back when none is registered.
            return StiDesignerOptions.ContextMenu.FirstOrDefault(c => c.GetType() == typeof(StiDesignComponentCTService)) as StiDesignComponentCTService;
        }

        public override void CreateMenuItem(StiDesignerControl designer)
        {
            this.Designer = designer;
            var selectedObjects = designer.GetSelected();
            // With nothing selected no item is added, and Component keeps its earlier value.
            if (selectedObjects.Count <= 0) return;

            // Only the first selected object becomes the design target; the rest of a multiple
            // selection is ignored.
            this.Component = selectedObjects[0];

            var itemDesign = new StiButtonItemX
            {
                Text = StiLocalization.Get("MainMenu", "menuContextDesign"),
                Image = StiReportDesignImages.Actions.Design(StiImageSize.Small, true)
            };
            itemDesign.Click += Design_Click;
            designer.cmDesigner.SubItems.Add(itemDesign);
        }
        #endregion
    }
}
