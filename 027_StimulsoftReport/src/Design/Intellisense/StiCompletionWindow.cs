using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

#nullable disable

namespace Stimulsoft.Report.Design.Intellisense
{
    /// <summary>
    /// The completion popup of the code editor: the items that start with (or else contain) the
    /// typed prefix, under the category buttons of the filter bar. The keys that the editor hands
    /// on move the selection, commit it (Enter, Tab) or close the popup (Escape); a double click
    /// commits too. Committing raises ItemSelected and closes the popup.
    /// </summary>
    internal sealed class StiCompletionWindow : Form
    {
        #region Fields
        private readonly ListBox listBox;
        private readonly Panel filterPanel;
        private readonly StiCompletionFilterBar filterBar;
        private List<StiCompletionItem> allItems = new List<StiCompletionItem>();
        private string prefix = string.Empty;
        private readonly int visibleRows = 9;
        #endregion

        #region Events
        public event EventHandler<StiCompletionItemEventArgs> ItemSelected;
        #endregion

        #region Properties
        protected override bool ShowWithoutActivation => true;

        public int ItemCount => listBox.Items.Count;

        public StiCompletionItem SelectedItem => listBox.SelectedItem as StiCompletionItem;
        #endregion

        #region Methods
        public void SetItems(List<StiCompletionItem> items)
        {
            allItems = items ?? new List<StiCompletionItem>();
            filterBar.SetCategories(new HashSet<StiCompletionCategory>(allItems.Select(i => i.Category).Where(c => c != StiCompletionCategory.None)));
            filterPanel.Height = filterBar.HasButtons ? filterBar.PreferredHeight : 0;
            Filter(prefix);
        }

        /// <summary>
        /// Shows the items that start with the prefix, or those that contain it when none starts
        /// with it, keeping to the active categories of the filter bar.
        /// </summary>
        public void Filter(string newPrefix)
        {
            prefix = newPrefix ?? string.Empty;

            var items = allItems.Where(i => filterBar.ActiveCount == 0 || filterBar.IsActive(i.Category)).ToList();
            var shown = items.Where(i => i.DisplayText.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)).ToList();
            if (shown.Count == 0 && prefix.Length > 0)
                shown = items.Where(i => i.DisplayText.IndexOf(prefix, StringComparison.OrdinalIgnoreCase) >= 0).ToList();

            listBox.BeginUpdate();
            listBox.Items.Clear();
            listBox.Items.AddRange(shown.Cast<object>().ToArray());
            if (listBox.Items.Count > 0)
            {
                // The item of the name typed whole comes before the longer names that start with it.
                var exact = shown.FindIndex(i => i.DisplayText == prefix);
                if (exact < 0)
                    exact = shown.FindIndex(i => i.DisplayText.StartsWith(prefix, StringComparison.Ordinal));
                listBox.SelectedIndex = exact >= 0 ? exact : 0;
            }
            listBox.EndUpdate();

            if (Visible && listBox.Items.Count == 0)
                HidePopup();
        }

        public void ShowAt(Control owner, Point location)
        {
            if (owner == null || listBox.Items.Count == 0) return;

            var rows = Math.Min(visibleRows, listBox.Items.Count);
            ClientSize = new Size(StiScale.XXI(280), rows * listBox.ItemHeight + filterPanel.Height + 4);
            Location = owner.PointToScreen(location);
            if (!Visible)
                Show(owner.FindForm());
            BringToFront();
        }

        /// <summary>
        /// Takes the colors of the current theme.
        /// </summary>
        public void ApplyTheme()
        {
            BackColor = listBox.BackColor = filterPanel.BackColor = StiUX.InputBackground;
            ForeColor = listBox.ForeColor = StiUX.InputForeground;
            listBox.Invalidate();
            filterPanel.Invalidate();
        }

        public void HidePopup()
        {
            if (Visible) Hide();
        }

        /// <summary>
        /// Handles a key of the editor while the popup is open; returns whether it was used.
        /// </summary>
        public bool ProcessCompletionKey(Keys key)
        {
            if (!Visible) return false;

            var count = listBox.Items.Count;
            var index = listBox.SelectedIndex;
            switch (key)
            {
                case Keys.Up:
                    if (count > 0) listBox.SelectedIndex = Math.Max(0, index - 1);
                    return true;

                case Keys.Down:
                    if (count > 0) listBox.SelectedIndex = Math.Min(count - 1, index + 1);
                    return true;

                case Keys.PageUp:
                    if (count > 0) listBox.SelectedIndex = Math.Max(0, index - visibleRows);
                    return true;

                case Keys.PageDown:
                    if (count > 0) listBox.SelectedIndex = Math.Min(count - 1, index + visibleRows);
                    return true;

                case Keys.Home:
                    if (count > 0) listBox.SelectedIndex = 0;
                    return true;

                case Keys.End:
                    if (count > 0) listBox.SelectedIndex = count - 1;
                    return true;

                case Keys.Enter:
                case Keys.Tab:
                    if (SelectedItem == null) return false;
                    CommitSelected();
                    return true;

                case Keys.Escape:
                    HidePopup();
                    return true;
            }
            return false;
        }

        public void CommitSelected()
        {
            var item = SelectedItem;
            HidePopup();
            if (item != null)
                ItemSelected?.Invoke(this, new StiCompletionItemEventArgs(item));
        }

        private void ListBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index < 0) return;

            var item = (StiCompletionItem)listBox.Items[e.Index];
            var x = e.Bounds.X + 2;
            if (item.Image != null)
            {
                var size = Math.Min(e.Bounds.Height - 2, StiScale.XXI(16));
                e.Graphics.DrawImage(item.Image, new Rectangle(x, e.Bounds.Y + (e.Bounds.Height - size) / 2, size, size));
                x += size + 4;
            }
            TextRenderer.DrawText(e.Graphics, item.DisplayText, e.Font, new Point(x, e.Bounds.Y + 1), e.ForeColor);
            e.DrawFocusRectangle();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
                filterBar.CategoriesChanged -= FilterBar_CategoriesChanged;
            base.Dispose(disposing);
        }

        private void FilterBar_CategoriesChanged(object sender, EventArgs e)
        {
            filterPanel.Invalidate();
            Filter(prefix);
        }
        #endregion

        public StiCompletionWindow()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            ControlBox = false;
            MinimizeBox = false;
            MaximizeBox = false;

            filterBar = new StiCompletionFilterBar();
            filterBar.CategoriesChanged += FilterBar_CategoriesChanged;

            filterPanel = new Panel { Dock = DockStyle.Bottom, Height = 0 };
            filterPanel.Paint += (s, e) =>
            {
                filterBar.Layout(filterPanel.ClientRectangle);
                filterBar.Paint(e.Graphics);
            };
            filterPanel.MouseClick += (s, e) =>
            {
                filterBar.Layout(filterPanel.ClientRectangle);
                filterBar.Toggle(filterBar.HitTest(e.Location));
            };

            listBox = new ListBox
            {
                Dock = DockStyle.Fill,
                DrawMode = DrawMode.OwnerDrawFixed,
                IntegralHeight = false,
                BorderStyle = BorderStyle.FixedSingle,
                ItemHeight = StiScale.YYI(20)
            };
            listBox.DrawItem += ListBox_DrawItem;
            listBox.DoubleClick += (s, e) => CommitSelected();

            Controls.Add(listBox);
            Controls.Add(filterPanel);
            ApplyTheme();
        }
    }
}
