/*
 * Edits an ordered array of System.Drawing colors in a modal window. The constructor fills
 * listBoxColors with one StiColorCollectionZoneControl row per input color, the toolbar handlers
 * add, remove and reorder those rows, and the OK handler reads the rows back into ResultColors
 * before closing with a true dialog result. The add and remove handlers end in
 * RefreshButtonStates, which enables the move and remove buttons from the current selection and
 * then renumbers every row through ChangeIndex, so the 1-based numbers shown in the rows follow
 * list order. In this code ResultColors is filled only by the OK handler.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Represents the class that describes the Color Collection Editor Form.
    /// </summary>
    public partial class StiColorCollectionEditorWindow : StiWindow, IComponentConnector
    {
        #region Properties
        /// <summary>
        /// Gets or sets the colors.
        /// </summary>
        public System.Drawing.Color[] ResultColors
        {
            get; 
            set;
        }
        #endregion

        #region Events
        private void tbAddColorClick(object sender, RoutedEventArgs e)
        {
            this.AddColors();
            // Runs after AddColors so the new last row counts when the move-down button is
            // disabled and the rows are renumbered.
            RefreshButtonStates();
        }

        private void tbRemoveColorClick(object sender, RoutedEventArgs e)
        {
            // With no selection nothing is removed, but the buttons are still refreshed.
            if (this.listBoxColors.SelectedIndex != -1)
            {
                int index = this.listBoxColors.SelectedIndex;
                this.listBoxColors.Items.RemoveAt(index);

                // Removing the last row leaves the index one past the end, so the selection steps
                // back; e.g. removing index 2 of 3 rows leaves a count of 2, and index 1 is
                // selected.
                if (index >= listBoxColors.Items.Count)
                {
                    index--;
                }

                // Removing a middle row keeps the index, which now points at the row that moved up
                // into that slot. After removing the only row the index is -1, which is below the
                // count of 0, so SelectedIndex becomes -1 and nothing is selected.
                if (index < listBoxColors.Items.Count)
                {
                    this.listBoxColors.SelectedIndex = index;
                }
            }
            RefreshButtonStates();
        }

        private void buttonOkClick(object sender, RoutedEventArgs e)
        {
            // FillColors must run before DialogResult is set, because setting DialogResult on a
            // window shown with ShowDialog closes it.
            FillColors();
            this.DialogResult = true;
        }

        private void tbMoveUpClick(object sender, RoutedEventArgs e)
        {
            // The first row, at index 0, cannot move up.
            if (this.listBoxColors.SelectedIndex > 0)
            {
                var index = this.listBoxColors.SelectedIndex;
                // The same row control is removed and reinserted one slot earlier; e.g. the row at
                // index 2 moves to 1, and the row that was at 1 shifts to 2.
                var control = listBoxColors.Items[index] as Control;

                this.listBoxColors.Items.RemoveAt(index);
                index--;
                this.listBoxColors.Items.Insert(index, control);

                // Keeps the moved row selected at its new position.
                this.listBoxColors.SelectedIndex = index;
            }
        }

        private void tbMoveDownClick(object sender, RoutedEventArgs e)
        {
            var index = this.listBoxColors.SelectedIndex;
            // Only a selected row above the last one can move down; e.g. with 3 rows, only indices
            // 0 and 1 qualify.
            if (index >= 0 && index < this.listBoxColors.Items.Count - 1 && this.listBoxColors.Items.Count > 1)
            {
                var control = listBoxColors.Items[index] as Control;

                this.listBoxColors.Items.RemoveAt(index);
                index++;
                this.listBoxColors.Items.Insert(index, control);

                this.listBoxColors.SelectedIndex = index;
            }
        }

        private void zcColorsSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            RefreshButtonStates();
        }
        #endregion

        #region Methods
        private void Localize()
        {
            this.Title = StiLocalization.Get("FormStyleDesigner", "ColorCollectionEditor");

            // Ampersands become underscores, the WPF access-key marker in button content.
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
            this.tbAddColor.Content = StiLocalization.Get("Buttons", "Add");
            this.tbRemoveColor.Content = StiLocalization.Get("Buttons", "Remove");
        }

        private void DoScaling()
        {
            // Only the move buttons get image content here; the add and remove buttons get text in
            // Localize.
            this.tbMoveUp.Content = StiControlsWpfImages.Actions.MoveUp().ToImage();
            this.tbMoveDown.Content = StiControlsWpfImages.Actions.MoveDown().ToImage();
        }

        /// <summary>
        /// Rows are numbered from 1 in array order, and the last row is selected when the array has
        /// any colors; an empty array leaves the list empty with no selection.
        /// </summary>
        private void BuildColors(System.Drawing.Color[] colors)
        {
            this.listBoxColors.Items.Clear();

            foreach (var color in colors)
            {
                var control = new StiColorCollectionZoneControl(this.listBoxColors.Items.Count + 1, color, this);
                this.listBoxColors.Items.Add(control);
            }

            if (listBoxColors.Items.Count > 0)
            {
                this.listBoxColors.SelectedIndex = this.listBoxColors.Items.Count - 1;
            }
        }

        private void AddColors()
        {
            // A new row is white and is numbered one past the current count; e.g. with 4 rows it
            // shows 5.
            var control = new StiColorCollectionZoneControl(this.listBoxColors.Items.Count + 1, System.Drawing.Color.White, this);
            this.listBoxColors.Items.Add(control);

            if (listBoxColors.Items.Count > 0)
            {
                this.listBoxColors.SelectedIndex = this.listBoxColors.Items.Count - 1;
            }
        }

        private void RefreshButtonStates()
        {
            // With nothing selected or an empty list, all three buttons are disabled.
            if ((this.listBoxColors.SelectedIndex == -1) || (this.listBoxColors.Items.Count == 0))
            {
                this.tbMoveUp.IsEnabled = false;
                this.tbMoveDown.IsEnabled = false;
                this.tbRemoveColor.IsEnabled = false;
            }
            else
            {
                // E.g. with 3 rows and index 2 selected, move up is on and move down is off.
                this.tbMoveUp.IsEnabled = (this.listBoxColors.SelectedIndex > 0);
                this.tbMoveDown.IsEnabled = (this.listBoxColors.SelectedIndex < this.listBoxColors.Items.Count - 1);
                this.tbRemoveColor.IsEnabled = true;
            }

            // Renumbering runs on each refresh, so after a removal the rows below it shift down by
            // one number.
            ChangeIndex();
        }

        /// <summary>
        /// Items that are not StiColorCollectionZoneControl rows are skipped, so ResultColors holds
        /// the row colors in list order; an empty list gives an empty array.
        /// </summary>
        private void FillColors()
        {
            var colors = new List<Color>();
            foreach (Control control in this.listBoxColors.Items)
            {
                {
                    var item = control as StiColorCollectionZoneControl;
                    if (item != null)
                    {
                        colors.Add(item.SelectedColor);
                    }
                }
            }

            this.ResultColors = colors.ToArray();
        }

        private void ChangeIndex()
        {
            // Numbers start at 1 and advance only for zone controls; setting Index rebuilds that
            // row's text.
            var index = 1;
            foreach (Control control in this.listBoxColors.Items)
            {
                var controlS = control as StiColorCollectionZoneControl;
                if (controlS != null)
                {
                    controlS.Index = index;
                    index++;
                }
            }
        }
        #endregion

        /// <summary>
        /// Creates the window instance.
        /// </summary>
        /// <param name="colors">The array of colors.</param>
        public StiColorCollectionEditorWindow(System.Drawing.Color[] colors)
        {
            this.InitializeComponent();
            // In the designer the constructor stops after InitializeComponent, so no rows are
            // built.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            DoScaling();

            Localize();

            BuildColors(colors);
        }
    }
}
