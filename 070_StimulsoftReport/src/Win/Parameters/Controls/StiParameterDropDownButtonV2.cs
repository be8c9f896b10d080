using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Report.Win.Controls;

namespace Stimulsoft.Report.Win.Parameters.Controls
{
    /// <summary>
    /// The drop-down button of an input of the parameters panel: opens the values and ranges of the
    /// variable in a list; the item chosen is handed on by ItemChanged (a value by its key, or the
    /// value itself when IsKeyResult is off; a range as itself). The list stays after it closes, with
    /// the item chosen selected.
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
        /// Gets or sets the values that the list offers.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<StiDialogInfoValue> ListValues { get; set; }

        /// <summary>
        /// Gets or sets the variable of the input whose list the button shows.
        /// </summary>
        public Stimulsoft.Report.Dictionary.StiVariable Variable { get; set; }

        /// <summary>
        /// Gets or sets whether a value chosen is handed on by its key (else as the value itself).
        /// </summary>
        [DefaultValue(true)]
        public bool IsKeyResult { get; set; } = true;

        /// <summary>
        /// Gets or sets whether the list shows a search box when it holds more than ten values.
        /// </summary>
        [DefaultValue(false)]
        public bool ShowSearching { get; set; }

        /// <summary>
        /// Gets or sets whether the button stands inside an edit box as its combo button (drawn without
        /// a border of its own).
        /// </summary>
        [DefaultValue(false)]
        public bool IsComboButton
        {
            get
            {
                return isComboButton;
            }
            set
            {
                isComboButton = value;
                if (value) DrawBorder = false;
            }
        }
        private bool isComboButton;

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
        /// Opens the list as a click on the button does.
        /// </summary>
        public void InvokeMouseDown()
        {
            ShowList();
        }

        /// <summary>
        /// Takes the selection off the list (the text of the input is the value again).
        /// </summary>
        public void ResetSelection()
        {
            ListBox?.ClearSelected();
        }

        /// <summary>
        /// Opens the list of the values and ranges under the button.
        /// </summary>
        public void ShowList()
        {
            var items = new List<object>();
            if (ListValues != null) items.AddRange(ListValues);
            if (ListRanges != null) items.AddRange(ListRanges);
            if (items.Count == 0) return;

            var selected = ListBox?.SelectedItem;
            ListBox = new ListBox
            {
                BorderStyle = BorderStyle.None,
                IntegralHeight = false,
                Font = Font
            };
            ListBox.Items.AddRange(items.ToArray());
            if (selected != null) ListBox.SelectedItem = selected;
            ListBox.Size = new Size(Math.Max(Parent?.Width ?? Width, 120), Math.Min(ListBox.ItemHeight * items.Count + 4, 300));
            ListBox.MouseClick += (sender, e) => ChooseItem();
            ListBox.KeyDown += (sender, e) =>
            {
                if (e.KeyCode == Keys.Enter) ChooseItem();
            };

            var height = ListBox.Height;
            Control content = ListBox;
            if (ShowSearching && ListValues != null && ListValues.Count > 10)
            {
                var search = new TextBox { Dock = DockStyle.Top };
                search.TextChanged += (sender, e) =>
                {
                    var text = search.Text.ToLowerInvariant();
                    ListBox.Items.Clear();
                    ListBox.Items.AddRange(ListValues.Where(v => v.GetString(null, false).ToLowerInvariant().Contains(text)).Cast<object>().ToArray());
                };
                ListBox.Dock = DockStyle.Fill;
                content = new Panel { Size = new Size(ListBox.Width, height + search.Height) };
                content.Controls.Add(ListBox);
                content.Controls.Add(search);
            }

            dropDown = new ToolStripDropDown { Padding = Padding.Empty };
            dropDown.Items.Add(new ToolStripControlHost(content) { Margin = Padding.Empty, Padding = Padding.Empty, AutoSize = false, Size = content.Size });
            dropDown.Show(this, new Point(Width - content.Width, Height));
        }

        private void ChooseItem()
        {
            var item = ListBox?.SelectedItem;
            dropDown?.Close();
            Stimulsoft.Controls.Win.DotNetBar.MenuPanel.ReleaseKeyboard(dropDown);

            if (item is StiDialogInfoRange range)
                ItemChanged?.Invoke(this, new StiParameterInfoValueEventArgs(range, range.Value));

            else if (item is StiDialogInfoValue value)
                ItemChanged?.Invoke(this, new StiParameterInfoValueEventArgs(IsKeyResult ? value.Key : value, value.Value));
        }
        #endregion
    }
}
