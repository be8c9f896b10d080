/*
 * Edits the description block of an electronic signature through a collapsible expander whose
 * content is built only on its first expansion. That content is a Visible check box and a Text
 * box. Both act on the Description object of the first selected signature. Each change calls
 * UpdateView, which asks the shared designer control to redraw so that the canvas shows the edit.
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
    public sealed class StiSignatureDescriptionProperty : StiProperty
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
            // IsBuild stops the panel from being built a second time.
            if (!expander.IsExpanded || expander.IsBuild) return;
            expander.IsBuild = true;

            // Only the first selected object is used, and the cast requires it to be a
            // StiElectronicSignature.
            var description = ((StiElectronicSignature)this.Objs[0]).Description;
            var panel = new StackPanel();

            this.AddCheckBox(ref panel, description, "Visible", description.Visible, this.UpdateView);
            this.AddTextBoxString(ref panel, description, "Text", description.Text, this.UpdateView);

            expander.Content = panel;
        }
        #endregion

        /// <summary>
        /// The panel is not built here: Initialize only creates the expander and hooks its first
        /// expansion.
        /// </summary>
        public StiSignatureDescriptionProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Description", false, true, false)
        {
            this.Initialize();
        }
    }
}
