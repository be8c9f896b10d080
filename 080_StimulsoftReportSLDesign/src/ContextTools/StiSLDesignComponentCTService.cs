/*
 * Supplies the 24x24 Design button of the component context toolbar, which opens the type-specific
 * designer for a selected component. CreateMenuItem stores the designer control and the first
 * selected component in the designer and component fields. The click handler later reads both, so
 * the item must be built before it can be clicked. With nothing selected, no button is made. A
 * click closes the popup, records an undo step, runs the component's designer and refreshes the
 * selection, and any exception is shown rather than allowed to escape.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.SLDesign;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components.Design;
using Newtonsoft.Json.Serialization;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Check;
using Stimulsoft.Base.Localization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.Events;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.SLDesign.ContextTools
{
    public class StiSLDesignComponentCTService : StiSLCTService
    {
        #region Properties
        public override StiPageType PageType
        {
            get
            {
                // Only the single-component page type is listed here, while the Object-group
                // buttons also list MultiSelectedComponents.
                return StiPageType.Component;
            }
        }

        public override string GroupCategory
        {
            get
            {
                return "Design";
            }
        }

        public override bool ShowSeparator
        {
            get
            {
                return false;
            }
        }

        public override int Position
        {
            get
            {
                return 0;
            }
        }
        #endregion

        #region Methods
        private void miDesignComponentClick(object sender, RoutedEventArgs e)
        {
            try
            {
                designer.contextMenu.ClosePopup();
                // The undo step is saved before Design runs, so edits made in the component
                // designer can be rolled back.
                designer.UndoRedoSave(StiLocalization.Get("Buttons", "Design"), true);
                // The designer is resolved from the runtime type of the remembered component,
                // which was the first item of the selection when the button was built.
                StiComponentDesigner designer1 = StiComponentDesigner.GetComponentDesigner(this.designer, this.component.GetType());
                designer1.Design(this.component);
                StiSLUpdater.UpdateSelection(designer);
            }
            catch (Exception exc)
            {
                Stimulsoft.Base.StiExceptionProvider.Show(exc);
            }
        }

        public override Type GetInterfaceType()
        {
            return typeof(IStiComponentDesigner);
        }

        public override Control CreateMenuItem(StiSLDesignerControl designerControl)
        {
            this.designer = designerControl;
            // Only list[0] is used; an empty selection returns null and no button is shown.
            StiComponentsCollection list = designer.GetSelected();
            if (list.Count > 0)
            {
                this.component = list[0];
                StiMenuItemEx item = new StiMenuItemEx()
                {
                    Width = 24,
                    Height = 24,
                    Content = GetIcon("Design.png")
                };
                designerControl.tooltipService.SetSimpleToolTip(item, StiLocalization.GetEx("MainMenu", "menuContextDesign"), PlacementMode.Bottom);
                item.Click += new RoutedEventHandler(miDesignComponentClick);

                return item;
            }

            return null;
        }
        #endregion
    }
}
