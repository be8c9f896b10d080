/*
 * Builds a collapsible property-grid entry for the Text settings of an electronic signature
 * component. The editors for text, horizontal alignment, font and color are created only when the
 * expander is opened. Each one calls UpdateView after an edit, which redraws the designer.
 */
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiSignatureTextProperty : StiProperty
    {
        #region Methods
        private void Initialize()
        {
            var expander = new PropertyGridV2Expander
            {
                Margin = new Thickness(-4, 2, -4, 2),
                Header = PropertyGridV2Helper.GetLocalizeProperty(PropertyName)
            };
            expander.ExpandedChanged += new RoutedEventHandler(Expander_ExpandedChanged);
            // The row's content is the bare expander until it is expanded.
            this.Content = expander;

            this.HorizontalContentAlignment = HorizontalAlignment.Stretch;
        }

        private void UpdateView()
        {
            Shell.designerControl.SimpleRedraw();
        }

        private void Expander_ExpandedChanged(object sender, RoutedEventArgs e)
        {
            var expander = (PropertyGridV2Expander)sender;
            // Detaching here makes the handler run at most once per expander, and the IsBuild flag
            // also guards against building the panel twice.
            expander.ExpandedChanged -= new RoutedEventHandler(Expander_ExpandedChanged);
            if (!expander.IsExpanded || expander.IsBuild) return;
            expander.IsBuild = true;

            // Edits go to the Text object of the first selected signature only.
            var item = (Objs[0] as StiElectronicSignature).Text;
            var panel = new StackPanel();

            this.AddTextBoxString(ref panel, item, "Text", item.Text, new PropertyGridV2UpdateDelegate(this.UpdateView));           
            this.AddComboBoxEnum(ref panel, item, "HorAlignment", typeof(StiTextHorAlignment), item.HorAlignment, new PropertyGridV2UpdateDelegate(this.UpdateView));
            this.AddFontControl(ref panel, item, "Font", item.Font, new PropertyGridV2UpdateDelegate(this.UpdateView));
            // The stored color is passed to the button as a WPF color through ToWpfColor.
            this.AddColorButton(ref panel, item, "Color", item.Color.ToWpfColor(), new PropertyGridV2UpdateDelegate(this.UpdateView));

            expander.Content = panel;
        }
        #endregion

        #region Constructor
        public StiSignatureTextProperty(IStiPropertyGrid propertyGrid, object[] objs) : base(propertyGrid, objs, "Text", false, true, false)
        {
            this.Initialize();
        }
        #endregion
    }
}
