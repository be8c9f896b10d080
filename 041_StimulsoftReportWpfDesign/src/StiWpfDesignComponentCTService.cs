/*
 * Adds a Design entry for the first selected component and, on click, opens that component's own
 * designer. CreateMenuItem records the designer and the first entry of the current selection in
 * the inherited fields. The click handler records an undo step and asks StiComponentDesigner for a
 * WPF designer that matches the component's runtime type. It runs that designer, then reselects
 * the component and refreshes the designer.
 */
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Report.WpfDesign.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Design;
using Stimulsoft.Controls.Wpf.Images;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfDesignComponentCTService : StiWpfCTService
    {
        #region Properties
        public override StiPageType PageType => StiPageType.Blank;

        public override string GroupCategory => "Design";

        public override int Position => 0;
        #endregion

        #region Methods
        private void miDesignComponent_Click(object sender, System.EventArgs e)
        {
            // The undo snapshot is taken before the editor runs, so the state from before the edit
            // can be restored.
            designer.UndoRedoSave(StiLocalization.Get("Buttons", "Design"), true);

            var componentDesigner = Stimulsoft.Report.Components.Design.StiComponentDesigner.GetComponentDesigner(this.designer, component.GetType(), StiGuiMode.Wpf);
            componentDesigner.Design(component);

            // Reselecting and refreshing afterwards makes the design surface show the edited
            // component as the current selection.
            component.Select();
            this.designer.Refresh();
        }

        public override System.Type GetInterfaceType()
        {
            return typeof(IStiComponentDesigner);
        }

        public static StiWpfDesignComponentCTService GetService()
        {
            return StiWpfDesignerOptions.ContextMenu.FirstOrDefault(c => c.GetType() == typeof(StiWpfDesignComponentCTService)) as StiWpfDesignComponentCTService;
        }
        #endregion

        public override StiMenuItem CreateMenuItem(StiWpfDesignerControl designer)
        {
            this.designer = designer;
            var selected = designer.GetSelected();
            if (selected.Count > 0)
            {
                // Only index 0 is used; when several components are selected, the others are
                // ignored.
                component = selected[0];

                #region miDesignComponent
                var miDesignComponent = new StiMenuItem()
                {
                    Header = StiLocalization.Get("MainMenu", "menuContextDesign").Replace("&", "_"),
                    Icon = StiDesignerWpfImages.Actions.Design().ToImage()
                };
                miDesignComponent.Click += miDesignComponent_Click;

                return miDesignComponent;
                #endregion
            }

            return null;
        }
    }
}
