/*
 * Lets the user choose which container is assigned to a component through IStiClone, or none.
 * Build lists a localized not-assigned entry at position 0, then, in the report's component order,
 * every container except the component itself, bands, pages, and any container that encloses the
 * component. The datas list holds those containers, so list position n maps to datas[n - 1]. The
 * entry matching the component's current Container is preselected, and OK or a double-click writes
 * the choice back and closes with a true result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using System.Windows.Markup;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Represents the class describing the dialog window of selection of panels for copying - Container form.
    /// </summary>
    public partial class StiContainerSelectWindow : StiWindow, IComponentConnector
    {
        #region Fields
        private StiComponent component;
        private List<StiComponent> datas;
        #endregion

        #region EventHandlers
        private void buttonOkClick(object sender, RoutedEventArgs e)
        {
            // Position 0 is the not-assigned entry, and -1 also falls to the null branch; e.g.
            // position 2 maps to datas[1].
            if (this.lbPanels.SelectedIndex > 0)
                ((IStiClone)this.component).Container = (StiContainer)this.datas[this.lbPanels.SelectedIndex - 1];

            else
                ((IStiClone)this.component).Container = null;

            this.DialogResult = true;
        }

        private void lbPanelsMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // A double-click assigns and closes exactly as OK does; the handler does not read its
            // arguments.
            this.buttonOkClick(sender, new RoutedEventArgs());
        }
        #endregion

        public StiContainerSelectWindow(StiComponent component)
        {
            this.InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.HelpUrl = Help.StiHelpProvider.Report.PanelsCloning;
            this.Name = StiWindowHelper.GetName(this);

            this.component = component;
            this.Build();
            this.lbPanels.Focus();
            this.Localize();
        }

        public void Localize()
        {
            this.Title = StiLocalization.Get("FormTitles", "ContainerSelectForm");

            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        private void Build()
        {
            // The component must belong to a page whose Report is set, since both are
            // dereferenced.
            var components = this.component.Page.Report.GetComponents();

            this.lbPanels.Items.Clear();
            this.lbPanels.Items.Add("[" + StiLocalization.Get("Report", "NotAssigned") + "]");
            // Selection starts on not-assigned and moves only if the current container is found
            // below.
            this.lbPanels.SelectedIndex = 0;

            this.datas = new List<StiComponent>();
            foreach (StiComponent cont in components)
            {
                var container = cont as StiContainer;
                // A container is a candidate only if it is not the component itself, not a band
                // and not a page.
                if (container != null && cont != this.component && !(cont is StiBand) && !(cont is StiPage))
                {
                    // Walks up from the component's parent; reaching this container breaks the
                    // loop with parent non-null, so no container that encloses the component is
                    // listed.
                    var parent = this.component.Parent;
                    while (parent != null)
                    {
                        if (parent == container) break;
                        parent = parent.Parent;
                    }

                    if (parent == null)
                    {
                        this.datas.Add(cont);
                        this.lbPanels.Items.Add(cont.Name);

                        // Preselects the entry whose container is already assigned to the
                        // component.
                        if (cont == ((IStiClone)this.component).Container)
                        {
                            this.lbPanels.SelectedIndex = this.lbPanels.Items.Count - 1;
                        }
                    }
                }
            }
        }
    }
}
