/*
 * Edits an electronic signature's icon through an expander. On its first expansion the expander
 * shows a Visible check box plus Background and Foreground color buttons for the Icon object of
 * the first selected signature. Every edit triggers UpdateView, which redraws the shared designer
 * control so that the change shows at once.
 */
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.PropertyGrid;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiSignatureIconProperty : StiProperty
    {
        #region Methods
        private void Initialize()
        {
            var expander = new PropertyGridV2Expander
            {
                Margin = new Thickness(-4, 2, -4, 2),
                Header = this.PropertyName.GetLocalizeProperty()
            };
            expander.ExpandedChanged += this.Expander_ExpandedChanged;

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
            expander.ExpandedChanged -= this.Expander_ExpandedChanged;
            // IsBuild keeps the panel from being built twice.
            if (!expander.IsExpanded || expander.IsBuild) return;
            expander.IsBuild = true;

            // Only Objs[0] is edited, and the cast requires it to be a StiElectronicSignature.
            var icon = ((StiElectronicSignature)this.Objs[0]).Icon;
            var panel = new StackPanel();

            this.AddCheckBox(ref panel, icon, "Visible", icon.Visible, this.UpdateView);
            // The stored colors are converted with ToWpfColor before they are handed to the WPF
            // color buttons.
            this.AddColorButton(ref panel, icon, "Background", icon.Background.ToWpfColor(), this.UpdateView);
            this.AddColorButton(ref panel, icon, "Foreground", icon.Foreground.ToWpfColor(), this.UpdateView);

            expander.Content = panel;
        }
        #endregion

        public StiSignatureIconProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Icon", false, true, false)
        {
            this.Initialize();
        }
    }
}
