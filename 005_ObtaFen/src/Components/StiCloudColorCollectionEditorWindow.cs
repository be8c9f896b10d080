/*
 * Edits an array of colours held in a named property of an arbitrary object, reading and writing
 * that property through reflection. On load the current array becomes a list of numbered zone
 * controls in zcColors, and the add, remove and move buttons edit that list. RefreshButtonStates
 * enables buttons from the current selection and renumbers the zones. OK, or Enter, collects the
 * zones' colours in list order into a new array, writes it back to the same property and marks the
 * designer's report as modified, while Cancel closes without writing anything.
 */
using Stimulsoft.Report.Wpf.ControlsV2;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using ObtaFen.Images;
using System.Windows.Input;
using Stimulsoft.Base.Localization;

namespace ObtaFen.Components
{
    public sealed partial class StiCloudColorCollectionEditorWindow : StiWindow
    {
        /// <summary>
        /// Only used on OK, where its Report, if present, is flagged as modified.
        /// </summary>
        private StiDesignerControl designerControl;
        /// <summary>
        /// style and propertyName must name a public property of type Color[] on style's runtime
        /// type, because GetProperty resolves it by name both on load and on OK.
        /// </summary>
        private object style;
        private string propertyName;

        public StiCloudColorCollectionEditorWindow(StiDesignerControl designerControl, object style, string propertyName)
        {
            this.InitializeComponent();

            // In the visual designer the constructor stops here, so the fields stay unset and no
            // scaling or localisation happens.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.HelpUrl = "server-manual/index.html?reports_designer_ribbon_tabs_design_styles_color_collection_editor.htm";

            this.designerControl = designerControl;
            this.style = style;
            this.propertyName = propertyName;

            this.DoScale();
            this.Localize();
        }

        public void Localize()
        {
            this.Title = StiLocalization.Get("FormStyleDesigner", "ColorCollectionEditor");

            this.buttonAddColor.Content = StiLocalization.Get("Buttons", "Add");
            this.buttonRemoveColor.Content = StiLocalization.Get("Buttons", "Remove");
        }

        private void DoScale()
        {
            this.buttonMoveUp.Content = StiDesignerWpfImages.Actions.MoveUp().ToDesignerImage();
            this.buttonMoveDown.Content = StiDesignerWpfImages.Actions.MoveDown().ToDesignerImage();
        }

        /// <summary>
        /// Rebuilds the list from scratch, numbering zones from Items.Count + 1; for three colours
        /// this gives zones 1, 2 and 3, with the last one (index 2) selected.
        /// </summary>
        private void BuildColors(Color[] colors)
        {
            // BeginInit and EndInit bracket the clear and refill as one batch.
            this.zcColors.BeginInit();

            this.zcColors.Items.Clear();
            foreach (Color color in colors)
            {
                StiCloudColorCollectionZoneControl zone = new StiCloudColorCollectionZoneControl(this.zcColors.Items.Count + 1, color);
                this.zcColors.Items.Add(zone);
            }
            if (this.zcColors.Items.Count > 0)
                this.zcColors.SelectedIndex = this.zcColors.Items.Count - 1;

            this.zcColors.EndInit();
        }

        private void AddColors()
        {
            // A new zone starts white, is numbered one past the current count, and becomes the
            // selection.
            StiCloudColorCollectionZoneControl zone = new StiCloudColorCollectionZoneControl(this.zcColors.Items.Count + 1, Color.White);
            this.zcColors.Items.Add(zone);
            if (this.zcColors.Items.Count > 0)
                this.zcColors.SelectedIndex = this.zcColors.Items.Count - 1;
        }

        /// <summary>
        /// With no selection every button is disabled; otherwise, for three items with index 0
        /// selected, Move Up is off and Move Down is on. Renumbering runs at the end either way.
        /// </summary>
        private void RefreshButtonStates()
        {
            if ((this.zcColors.SelectedIndex == -1) || (this.zcColors.Items.Count == 0))
            {
                this.buttonMoveUp.IsEnabled = false;
                this.buttonMoveDown.IsEnabled = false;
                this.buttonRemoveColor.IsEnabled = false;
            }
            else
            {
                this.buttonMoveUp.IsEnabled = this.zcColors.SelectedIndex > 0;
                this.buttonMoveDown.IsEnabled = this.zcColors.SelectedIndex < (this.zcColors.Items.Count - 1);
                this.buttonRemoveColor.IsEnabled = true;
            }
            this.ChangeIndex();
        }

        /// <summary>
        /// Only zone controls contribute, in their current list order, and the result replaces the
        /// property value with a new array; an empty list writes a zero-length array.
        /// </summary>
        private void FillColors()
        {
            List<Color> list = new List<Color>();

            foreach (Control control in this.zcColors.Items)
            {
                StiCloudColorCollectionZoneControl zone = control as StiCloudColorCollectionZoneControl;
                if (zone != null)
                {
                    list.Add(zone.SelectedColor);
                }
            }

            Color[] newColors = new Color[list.Count];
            list.CopyTo(newColors);

            this.style.GetType().GetProperty(this.propertyName).SetValue(this.style, newColors);
        }

        /// <summary>
        /// Renumbers zones 1, 2, 3… in list order, skipping any non-zone item, so numbers stay
        /// contiguous after add, remove or move.
        /// </summary>
        private void ChangeIndex()
        {
            int count = 1;
            foreach (Control control in this.zcColors.Items)
            {
                StiCloudColorCollectionZoneControl zone = control as StiCloudColorCollectionZoneControl;
                if (zone != null)
                {
                    zone.Index = count;
                    count++;
                }
            }
        }
        #region Events
        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Unsubscribing makes the list build only on the first load.
            this.Loaded -= this.OnWindowLoaded;

            Color[] colors = this.style.GetType().GetProperty(this.propertyName).GetValue(this.style) as Color[];
            this.BuildColors(colors);
        }

        /// <summary>
        /// Enter applies the colours in the same way as OK.
        /// </summary>
        private void ThisKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                this.buttonOKClick(null, null);
            }
        }

        private void buttonAddColorClick(object sender, RoutedEventArgs e)
        {
            this.AddColors();
            this.RefreshButtonStates();
        }

        /// <summary>
        /// The selection stays at the same position, or steps back when the last item was removed.
        /// With three items, removing index 2 selects index 1; removing the only item leaves index
        /// -1.
        /// </summary>
        private void buttonRemoveColorClick(object sender, RoutedEventArgs e)
        {
            if (this.zcColors.SelectedIndex != -1)
            {
                int index = this.zcColors.SelectedIndex;
                this.zcColors.Items.RemoveAt(index);
                if (index >= this.zcColors.Items.Count)
                    index--;
                if (index < this.zcColors.Items.Count)
                    this.zcColors.SelectedIndex = index;
            }
            this.RefreshButtonStates();
        }

        private void buttonOKClick(object sender, RoutedEventArgs e)
        {
            if (this.designerControl.Report != null)
            {
                // The report is flagged before the colours are written, and setting DialogResult
                // then closes the dialog.
                this.designerControl.Report.IsModified = true;
            }
            this.FillColors();
            this.DialogResult = true;
        }

        private void buttonCancelClick(object sender, RoutedEventArgs e)
        {
            // Closes without FillColors, so the property keeps its previous array.
            this.Close();
        }

        /// <summary>
        /// Moves the selected zone one place earlier by removing it and reinserting it; for
        /// example, selected index 2 is reinserted at 1 and reselected.
        /// </summary>
        private void buttonMoveUpClick(object sender, RoutedEventArgs e)
        {
            if (this.zcColors.SelectedIndex > 0)
            {
                int selecteIndex = this.zcColors.SelectedIndex;

                Control item = this.zcColors.Items[selecteIndex] as Control;
                this.zcColors.Items.RemoveAt(selecteIndex);

                selecteIndex--;

                this.zcColors.Items.Insert(selecteIndex, item);
                this.zcColors.SelectedIndex = selecteIndex;
            }
        }

        private void buttonMoveDownClick(object sender, RoutedEventArgs e)
        {
            int selecteIndex = this.zcColors.SelectedIndex;

            // Requires a following item, so the last zone never moves down.
            if (selecteIndex >= 0 &&
                selecteIndex < (this.zcColors.Items.Count - 1) &&
                this.zcColors.Items.Count > 1)
            {
                Control item = this.zcColors.Items[selecteIndex] as Control;
                this.zcColors.Items.RemoveAt(selecteIndex);

                selecteIndex++;

                this.zcColors.Items.Insert(selecteIndex, item);
                this.zcColors.SelectedIndex = selecteIndex;
            }
        }

        /// <summary>
        /// Keeps the button states and zone numbering in step with the selection.
        /// </summary>
        private void listBoxColorsSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            this.RefreshButtonStates();
        }
        #endregion
    }
}
