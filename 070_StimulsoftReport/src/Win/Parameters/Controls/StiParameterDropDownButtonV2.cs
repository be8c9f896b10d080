using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Report.Win.Controls;

namespace Stimulsoft.Report.Win.Parameters.Controls
{
    /// <summary>
    /// The drop-down button of an input of the parameters panel: opens the ranges of the variable
    /// in a list; the range chosen is handed on by ItemChanged.
    /// </summary>
    [ToolboxItem(false)]
    internal class StiParameterDropDownButtonV2 : StiButtonX
    {
        #region Fields
        private ToolStripDropDown dropDown;
        #endregion

        #region Events
        /// <summary>
        /// Occurs when an item of the list is chosen.
        /// </summary>
        public event StiParameterInfoValueEventHandlers ItemChanged;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets whether the button draws its whole border.
        /// </summary>
        [DefaultValue(false)]
        public bool ShowFullBorder
        {
            get
            {
                return DrawBorder;
            }
            set
            {
                DrawBorder = value;
            }
        }

        /// <summary>
        /// Gets or sets the ranges that the list offers.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<StiDialogInfoRange> ListRanges { get; set; }

        /// <summary>
        /// Gets the list shown while the button is open.
        /// </summary>
        [Browsable(false)]
        public ListBox ListBox { get; private set; }
        #endregion

        #region Methods
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            ShowList();
        }

        /// <summary>
        /// Opens the list of the ranges under the button.
        /// </summary>
        public void ShowList()
        {
            if (ListRanges == null || ListRanges.Count == 0) return;

            ListBox = new ListBox
            {
                BorderStyle = BorderStyle.None,
                IntegralHeight = false,
                Font = Font
            };
            foreach (var range in ListRanges)
                ListBox.Items.Add(range);
            ListBox.Size = new Size(Math.Max(Parent?.Width ?? Width, 120), Math.Min(ListBox.ItemHeight * ListRanges.Count + 4, 300));
            ListBox.MouseClick += (sender, e) => ChooseItem();
            ListBox.KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.Enter) ChooseItem();
            };

            dropDown = new ToolStripDropDown { Padding = Padding.Empty };
            dropDown.Items.Add(new ToolStripControlHost(ListBox) { Margin = Padding.Empty, Padding = Padding.Empty, AutoSize = false, Size = ListBox.Size });
            dropDown.Closed += (sender, e) => ListBox = null;
            dropDown.Show(this, new Point(Width - ListBox.Width, Height));
        }

        private void ChooseItem()
        {
            var item = ListBox?.SelectedItem as StiDialogInfoRange;
            dropDown?.Close();
            if (item != null)
                ItemChanged?.Invoke(this, new StiParameterInfoValueEventArgs(item, item.Value));
        }
        #endregion
    }
}
