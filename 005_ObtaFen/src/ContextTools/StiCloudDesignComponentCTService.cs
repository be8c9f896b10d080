/*
 * Adds a Design button to the top panel of the designer's context menu whenever anything is
 * selected. Its Click handler closes the menu stored in the button's Tag, saves an undo point and
 * opens the WPF component designer for the first selected component.
 */
using System;

using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.ContextTools
{
    public sealed class StiCloudDesignComponentCTService : StiCloudCTService
    {
		#region Properties
		public override StiPageType PageType
		{
			get
			{
                return StiPageType.PrintLandscape;
			}
		}

        public override StiCTServiceID GroupCategory
        {
            get
            {
                return StiCTServiceID.Design;
            }
        }

        public override bool AllowTopPanel
        {
            get
            {
                return true;
            }
        }
        #endregion

        #region Methods
        public override Type GetInterfaceType()
        {
            return typeof(IStiComponentDesigner);
        }

        public override RibbonSmallButton CreateTopMenuButton(StiDesignerControl designer)
        {
            this.designer = designer;
            var comps = designer.GetSelected();

            // An empty selection returns null, so no button is added.
            if (comps.Count > 0)
            {
                var btnDesignComponent = new RibbonSmallButton
                {
                    MinWidth = 22,
                    Width = 22,
                    Height = 22,
                    Content = StiDesignerWpfImages.ToDesignerImage(StiDesignerWpfImages.Actions.Design()),
                    ToolTip = StiLocalization.Get("MainMenu", "menuContextDesign")
                };
                btnDesignComponent.Click += ButtonDesignComponent_Click;

                return btnDesignComponent;
            }

            return null;
        }

        private void ButtonDesignComponent_Click(object sender, EventArgs e)
        {
            var button = (RibbonSmallButton)sender;
            var menu = (CloudContextMenu)button.Tag;

            menu.IsOpen = false;

            var comps = designer.GetSelected();
            // Only the first selected component is opened in the designer, even when several are
            // selected; the selection is read at click time.
            var comp = comps[0];

            // The undo point is taken before the component designer can change the component.
            designer.UndoRedoSave(StiLocalization.Get("Buttons", "Design"), true);

            // The component designer is looked up from the component's runtime type in WPF GUI
            // mode.
            StiComponentDesigner cd = StiComponentDesigner.GetComponentDesigner(designer, comp.GetType(), StiGuiMode.Wpf);
            cd.Design(comp);

            // Selects the edited component again once Design returns.
            comp.Select();
        }
        #endregion
    }
}
