/*
 * Edits how an electronic signature's drawing is placed, using an expander whose editors are
 * created on its first expansion. The editors cover AspectRatio, horizontal and vertical
 * alignment, and Stretch, and they act on the Draw object of the first selected signature. Every
 * change redraws the designer through UpdateView. The two alignment combo boxes are given the
 * StiHorAlignment and StiVertAlignment enum types, alongside the current values.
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
    public sealed class StiSignatureDrawProperty : StiProperty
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
            // IsBuild ensures the editors are created only once.
            if (!expander.IsExpanded || expander.IsBuild) return;
            expander.IsBuild = true;

            // Only Objs[0] is edited, and the cast requires it to be a StiElectronicSignature.
            var draw = ((StiElectronicSignature)this.Objs[0]).Draw;
            var panel = new StackPanel();

            // Each editor gets UpdateView as its change callback, so the designer canvas is
            // repainted after every edit.
            this.AddCheckBox(ref panel, draw, "AspectRatio", draw.AspectRatio, this.UpdateView);
            this.AddComboBoxEnum(ref panel, draw, "HorAlignment", typeof(Stimulsoft.Base.Drawing.StiHorAlignment), draw.HorAlignment, this.UpdateView);
            this.AddComboBoxEnum(ref panel, draw, "VertAlignment", typeof(Stimulsoft.Base.Drawing.StiVertAlignment), draw.VertAlignment, this.UpdateView);
            this.AddCheckBox(ref panel, draw, "Stretch", draw.Stretch, this.UpdateView);

            expander.Content = panel;
        }
        #endregion

        /// <summary>
        /// Draw is the property name given to the base, and building is left to the expander's
        /// first expansion.
        /// </summary>
        public StiSignatureDrawProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Draw", false, true, false)
        {
            this.Initialize();
        }
    }
}
