/*
 * Hosts a WPF window for editing a map component in either choropleth or online mode, with one tab
 * per mode whose content control is built on the first selection of that tab. The constructor
 * snapshots the map, restores the window size, locks designer panels and records an undo step.
 * Switching tabs sets the map's mode and redraws it. Closing undoes the constructor's setup and
 * then either keeps the edits or puts the snapshot back in the map's place. OK is the only path
 * that sets the result to true, and setting it is what closes the window.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using ObtaFen.Helpers;
using ObtaFen.Images;
using ObtaFen.Visuals;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Maps;
using Stimulsoft.Base;
using Image = System.Windows.Controls.Image;
using UserControl = System.Windows.Controls.UserControl;

namespace ObtaFen
{
    public partial class StiMapDesignerWindow : Stimulsoft.Controls.Wpf.ControlsV3.StiWindow
    {
        #region Fields
        /// <summary>
        /// Lock state returned by DesignerControl.Lock in the constructor; it must be handed back
        /// to Unlock when the window closes.
        /// </summary>
        private StiPanelsState windowState;
        private StiMapTabChoroplethControl choroplethControl;
        private StiMapTabOnlineControl onlineControl;
        /// <summary>
        /// Copy of the map taken before any edits; on close without confirmation it replaces the
        /// edited map at the same position in its parent's component list.
        /// </summary>
        private StiMap cloneMap;
        #endregion

        #region Properties
        public StiMap Map 
        {
            get;
            private set;
        }

        public StiDesignerControl DesignerControl
        {
            get;
            private set;
        }

        private bool resDialogResult;
        public bool ResDialogResult
        {
            get
            {
                return resDialogResult;
            }
            // Closing here means the Closed handler always sees the value just assigned, so the
            // field must be set before Close runs.
            set
            {
                this.resDialogResult = value;
                this.Close();
            }
        }        
        #endregion

        #region Methods
        public void Localize()
        {
            this.Title = StiLocalization.Get("Components", "StiMap");

            this.tabItemChoroplethLabel.Text = StiLocalization.Get("PropertyEnum", "StiMapModeChoropleth");
            this.tabItemOnlineLabel.Text = StiLocalization.Get("PropertyEnum", "StiMapModeOnline");
            
            // WPF marks access keys with an underscore, so the ampersand marker in the localized
            // text is converted.
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        private void DoScaling()
        {
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.MapChoropleth(), this.tabItemChoroplethImage);
            StiControlsWpfImages.InitImage(StiDesignerWpfImages.Tasks.MapOnline(), this.tabItemOnlineImage);
        }

        /// <summary>
        /// Inserts a space before every character after the first that is unchanged by
        /// upper-casing, so "MapMode" becomes "Map Mode"; digits and spaces also count as
        /// unchanged, so "A1" becomes "A 1".
        /// </summary>
        private string SplitToWord(string text)
        {
            string s = text.ToUpperInvariant();

            var stringBuilder = new StringBuilder();

            for (int index = 0; index < text.Length; index++)
            {
                if ((index > 0) && (text[index] == s[index]))
                {
                    stringBuilder.Append(' ');
                    stringBuilder.Append(s[index]);
                }
                else
                {
                    stringBuilder.Append(text[index]);
                }
            }

            return stringBuilder.ToString();
        }
        #endregion

        #region Event Handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes itself so that the property grid selection is cleared only on the first
            // load.
            this.Loaded -= this.This_Loaded;

            this.DesignerControl.PropertiesPanelService.PropertyGridShell.SelectedObject = null;
        }

        private void This_Closed(object sender, EventArgs e)
        {
            // Restores the shared property grid flag and panel locks that the constructor changed,
            // and stores the window size with 700x600 as the default.
            this.DesignerControl.PropertiesPanelService.PropertyGridShell.IsMainPropertyGrid = true;
            this.DesignerControl.Unlock(this.windowState);
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(700, 600));

            // The choropleth control exists only if its tab was ever shown, so settings are saved
            // only in that case.
            if (this.choroplethControl != null) this.choroplethControl.SaveSettings();

            // Reached by Cancel, Escape or the title-bar close, since only OK sets the result to
            // true.
            if (!this.resDialogResult)
            {
                //Undo changes
                var container = this.Map.Parent;
                if (container != null)
                {
                    var index = container.Components.IndexOf(this.Map);
                    container.Components.RemoveAt(index);
                    container.Components.Insert(index, this.cloneMap);
                }

                // A full visual update is needed because the map object in the container has been
                // swapped for the snapshot.
                StiVisualUpdater.Update(this.DesignerControl, false);
            }
            else
            {
                this.DesignerControl.SimpleRedrawAddedComponents();
            }
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void OnOkClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // Only the choropleth tab pushes pending data into the map here; the online tab is not
            // applied.
            if (this.choroplethControl != null) this.choroplethControl.ApplyData();

            this.ResDialogResult = true;
        }

        private void OnCancelClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }

        private void OnTabControlSelectionChanged(object sender, RoutedEventArgs e)
        {
            switch (this.tabControl.SelectedIndex)
            {
                case 0:
                    // Each tab's control is built once and reused on later switches, keeping its
                    // edits while the user moves between tabs.
                    if (this.choroplethControl == null)
                    {
                        this.choroplethControl = new StiMapTabChoroplethControl(this, this.Map);
                        this.tabItemChoropleth.Content = this.choroplethControl;
                    }
                    this.Map.MapMode = StiMapMode.Choropleth;
                    break;

                case 1:
                    if (this.onlineControl == null)
                    {
                        this.onlineControl = new StiMapTabOnlineControl(this.DesignerControl, this.Map);
                        this.tabItemOnline.Content = this.onlineControl;
                    }
                    this.Map.MapMode = StiMapMode.Online;
                   break;
            }

            // Redraws the map after its mode changes so the designer reflects the selected tab.
            StiVisualUpdater.SimpleUpdate(this.DesignerControl, this.Map);
        }
        #endregion

        public StiMapDesignerWindow(StiDesignerControl designerControl, StiMap map)
        {
            this.InitializeComponent();
            
            // In the XAML designer, only the visual tree is initialized and no designer state is
            // touched.
            if (DesignerProperties.GetIsInDesignMode(this))return;

            this.Icon = StiDesignerIconHelper.Get();

            this.DesignerControl = designerControl;
            this.Map = map;

            //Save to undo redo stack
            this.cloneMap = (StiMap)((StiService)map).Clone();

            this.Name = StiWindowHelper.GetName(this);
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(700, 600), true);

            this.windowState = this.DesignerControl.Lock(true, true, StiLockPanelsState.Dictionary, StiLockSelectedPanel.Dictionary);
            this.DesignerControl.PropertiesPanelService.PropertyGridShell.IsMainPropertyGrid = false;

            this.DesignerControl.UndoRedoSave(StiLocalization.Get("Components", "StiMap"), true);

            // Opens on the tab matching the map's current mode, with any mode other than online
            // mapped to the choropleth tab.
            this.tabControl.SelectedIndex = map.MapMode == StiMapMode.Online ? 1 : 0;

            this.DoScaling();
            this.Localize();
        }
    }
}
