/*
 * Canvas that draws a cross-tab in the designer by stacking visual elements: first the cross-tab's
 * own designer visual, then one visual for each child component.
 */
using System.Windows;
using System.Windows.Ink;
using System.Windows.Controls;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.SL.Helpers;
using Stimulsoft.Report.Components;
using System.ComponentModel;

namespace Stimulsoft.Report.SLDesign
{
    [DesignTimeVisibleAttribute(false)]
    public class StiCrossTabImage : Canvas
    {
        public StiCrossTab SelectedCrossTab;
        public StiSLDesignerControl designerControl;

        /// <summary>
        /// Each call clears the canvas and rebuilds it from SelectedCrossTab, which must be set
        /// beforehand. Children added later draw above earlier ones, so the components appear over
        /// the cross-tab image.
        /// </summary>
        public void InvalidateCrossTab()
        {
            this.Children.Clear();
            UIElement image = StiVisualComponentHelper.GetDesignerVisualComponent(SelectedCrossTab);
            this.Children.Add(image);

            // Components
            int index = 0;
            foreach (StiComponent component in SelectedCrossTab.Components)
            {
                UIElement imageComp = StiVisualComponentHelper.GetDesignerVisualComponent(component);
                this.Children.Add(imageComp);
                index++;
            }
        }
    }
}
