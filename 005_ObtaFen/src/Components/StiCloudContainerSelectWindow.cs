/*
 * Lets the user choose the container assigned to a component through its IStiClone interface. On
 * load, Build fills the list with a "not assigned" entry followed by every container in the
 * component's report except the component itself, bands and pages. The containers are kept in
 * datas in the same order. OK, Enter or a double-click writes the chosen container back, or null
 * for the first entry, marks the report as modified and closes the dialog.
 */
using Stimulsoft.Report.Wpf.ControlsV2;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Localization;

namespace ObtaFen.Components
{
    public sealed partial class StiCloudContainerSelectWindow : StiWindow
    {
        private StiDesignerControl designerControl;
        private StiComponent component;
        /// <summary>
        /// Parallel to the list: datas[i] is shown at list index i + 1, because index 0 is the "not
        /// assigned" entry.
        /// </summary>
        private List<StiComponent> datas;


        public StiCloudContainerSelectWindow(StiDesignerControl designerControl, StiComponent component)
        {
            this.InitializeComponent();

            // In the visual designer the constructor stops here, leaving the fields unset.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            HelpUrl = "server-manual/index.html?reports_designe_clone.htm";

            this.designerControl = designerControl;
            this.component = component;

            this.Localize();
        }

        public void Localize()
        {
            this.Title = StiLocalization.Get("FormTitles", "ContainerSelectForm");

            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }

        private void Build()
        {
            // Requires the component to be on a page that belongs to a report.
            StiComponentsCollection comps = this.component.Page.Report.GetComponents();

            this.listBoxPanels.Items.Clear();
            StiListBoxItem item = new StiListBoxItem
            {
                Height = 26,
                Padding = new Thickness(4, 0, 0, 0),
                VerticalContentAlignment = System.Windows.VerticalAlignment.Center,
                Content = $"[{StiLocalization.Get("Report", "NotAssigned")}]"
            };
            this.listBoxPanels.Items.Add(item);
            // The default selection is "not assigned"; it only moves if the current container is
            // found below.
            this.listBoxPanels.SelectedIndex = 0;

            this.datas = new List<StiComponent>();

            foreach (StiComponent comp in comps)
            {
                // Excludes the component itself, so it cannot be chosen as its own container.
                if (comp is StiContainer && comp != this.component && !(comp is StiBand) && !(comp is StiPage))
                {
                    this.datas.Add(comp);
                    StiListBoxItem itemk = new StiListBoxItem
                    {
                        Height = 26,
                        Padding = new Thickness(4, 0, 0, 0),
                        VerticalContentAlignment = System.Windows.VerticalAlignment.Center,
                        Content = comp.Name
                    };
                    this.listBoxPanels.Items.Add(itemk);
                    // Preselects the current container; if it is the second container listed, list
                    // index 2 is selected.
                    if (comp == ((IStiClone)this.component).Container)
                    {
                        this.listBoxPanels.SelectedIndex = this.listBoxPanels.Items.Count - 1;
                    }
                }
            }
        }

        #region Events
        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Loaded -= this.OnWindowLoaded;

            this.Build();
        }

        private void ThisKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                // Enter applies the current selection in the same way as OK.
                this.buttonOKClick(null, null);
            }
        }

        private void buttonOKClick(object sender, RoutedEventArgs e)
        {
            if (this.designerControl.Report != null)
            {
                this.designerControl.Report.IsModified = true;
            }

            // Index 0 clears the assignment; any other index maps back by one, so index 3 picks
            // datas[2].
            if (this.listBoxPanels.SelectedIndex > 0)
            {
                ((IStiClone)component).Container = (StiContainer)this.datas[this.listBoxPanels.SelectedIndex - 1];
            }
            else
            {
                ((IStiClone)component).Container = null;
            }

            this.DialogResult = true;
        }

        private void buttonCancelClick(object sender, RoutedEventArgs e)
        {
            // Closes without touching the component's container.
            this.Close();
        }

        private void listBoxPanelsDoubleClick(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            // A double-click applies the current selection in the same way as OK.
            this.buttonOKClick(null, null);
        }
        #endregion
    }
}
