/*
 * Builds a collapsible property-grid entry for the Image settings of an electronic signature
 * component. The constructor creates an empty expander with a localized header. The editor rows
 * are built only when the expander is first opened. Each editor is bound to the signature's Image
 * object and gets UpdateView as its callback, so edits redraw the designer.
 */
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.PropertyGrid;

namespace ObtaFen.PropertyGrid
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiSignatureImageProperty : StiProperty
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
            // The expander is the whole content of this property row, and its body stays empty
            // until Expander_ExpandedChanged fills it.
            this.Content = expander;

            this.HorizontalContentAlignment = HorizontalAlignment.Stretch;
        }

        private void UpdateView()
        {
            // Every editor below uses this as its update callback, so a changed value redraws the
            // shared designer control.
            Shell.designerControl.SimpleRedraw();
        }

        private void Expander_ExpandedChanged(object sender, RoutedEventArgs e)
        {
            var expander = (PropertyGridV2Expander)sender;
            // The handler removes itself on its first call, and IsBuild blocks a second build, so
            // the panel is created at most once.
            expander.ExpandedChanged -= new RoutedEventHandler(Expander_ExpandedChanged);
            if (!expander.IsExpanded || expander.IsBuild) return;
            expander.IsBuild = true;

            // Only the first selected object is read, so the editors show and change that one
            // signature's Image settings.
            var item = (Objs[0] as StiElectronicSignature).Image;
            var panel = new StackPanel();

            this.AddImageBytes(ref panel, item, "Image", item.Image, new PropertyGridV2UpdateDelegate(this.UpdateView));
            this.AddCheckBox(ref panel, item, "AspectRatio", item.AspectRatio, new PropertyGridV2UpdateDelegate(this.UpdateView));
            this.AddComboBoxEnum(ref panel, item, "HorAlignment", typeof(StiHorAlignment), item.HorAlignment, new PropertyGridV2UpdateDelegate(this.UpdateView));
            this.AddComboBoxEnum(ref panel, item, "VertAlignment", typeof(StiVertAlignment), item.VertAlignment, new PropertyGridV2UpdateDelegate(this.UpdateView));            
            this.AddCheckBox(ref panel, item, "Stretch", item.Stretch, new PropertyGridV2UpdateDelegate(this.UpdateView));

            expander.Content = panel;
        }
        #endregion

        #region Constructor
        public StiSignatureImageProperty(IStiPropertyGrid propertyGrid, object[] objs) : base(propertyGrid, objs, "Image", false, true, false)
        {
            this.Initialize();
        }
        #endregion
    }
}
