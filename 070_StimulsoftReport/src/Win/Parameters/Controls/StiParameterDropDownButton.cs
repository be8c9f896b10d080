/*
 * Provides a drop-down button for report parameters. Pressing it opens a popup holding an
 * owner-drawn list of values and ranges, with an optional search box, and reports the picked entry
 * through ItemChanged. OnMouseDown creates and positions the StiPopupForm and calls CreateContent
 * to fill it. Each time, CreateContent builds a new ListBox, reselects the remembered item and
 * recomputes PopupWidth from the items. Picking an item raises ItemChanged, releases the button
 * and closes the popup. LockPopupInvoke and Pushed together decide whether a press opens a popup
 * or only resets the button.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using Stimulsoft.Controls.Win.DotNetMagic.Localization;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Win.Parameters.Controls
{

    [ToolboxItem(false)]
    internal class StiParameterDropDownButton : StiToolButton, IStiPopupParentControl
    {
        #region Variables
        /// <summary>
        /// Запоминает выбранный в списке После инициалиации, может содержать значение пустого Object-а.
        /// </summary>
        private object selectedItem;
        #endregion

        #region Properties
        /// <summary>
        /// Служит для блокирования вызова всплывающего окна, во время закрытия.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool LockPopupInvoke { get; set; }

        /// <summary>
        /// Выравнивание по горизонтали окна всплывающего окна.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int HorizontalOffset { get; set; }

        /// <summary>
        /// Backing width in unscaled units. CreateContent overwrites it on every opening, so a
        /// value set from outside only sizes the popup in SetLocation before the content is
        /// measured.
        /// </summary>
        private int popupWidth = 0;

        /// <summary>
        /// Ширина всплывающего списка.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int PopupWidth
        {
            get
            {
                // A configured viewer drop-down width wins when auto width is off, so in that case
                // neither the setter nor the width measured in CreateContent has any visible
                // effect.
                if (StiOptions.Viewer.RequestFromUserDropDownWidth != null && !StiOptions.Engine.Interaction.ComboBoxDropDownAutoWidth)
                    return StiOptions.Viewer.RequestFromUserDropDownWidth.GetValueOrDefault();

                return popupWidth;
            }
            set
            {
                popupWidth = value;
            }
        }

        /// <summary>
        /// Высота всплывающего списка.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int PopupHeight { get; set; }

        /// <summary>
        /// Список значений для отображения
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<StiDialogInfoValue> ListValues { get; set; }

        /// <summary>
        /// Список диапазонов значений для отображения
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<StiDialogInfoRange> ListRanges { get; set; }

        /// <summary>
        /// Если - true, то поиск возвращает результирующее значение - иначе описание.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsKeyResult { get; set; } = true;

        /// <summary>
        /// Если элементы - изображения, то - true.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsImageValue { get; set; } = false;

        /// <summary>
        /// The search box appears only when this is true and ListValues has more than 10 entries;
        /// ranges do not count toward that threshold.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool ShowSearching { get; set; } = false;

        /// <summary>
        /// CreateContent replaces this with a new instance each time the popup opens; the filter
        /// and draw handlers always work on the current one.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal ListBox ListBox { get; set; }
        #endregion

        #region EventHandlers

        /// <summary>
        /// The one-pixel border sits inside the form: DrawRectangle covers width plus one pixels,
        /// hence the minus one. DockPadding of 1 and the content panel at (1,1) keep the border
        /// uncovered.
        /// </summary>
        private void PopupForm_Paint(object sender, PaintEventArgs e)
        {
            var parentPopup = sender as StiPopupForm;
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, parentPopup.Width - 1, parentPopup.Height - 1);
        }
        #endregion

        #region Methods.Override
        protected override void OnPaint(PaintEventArgs p)
        {
            var rect = this.ClientRectangle;
            var g = p.Graphics;

            if (this.Enabled)
            {
                // Disabled takes precedence over every other state, and Pushed over hover.
                if (this.Pushed)
                    ButtonRenderer.DrawButton(g, rect, System.Windows.Forms.VisualStyles.PushButtonState.Pressed);
                else
                    ButtonRenderer.DrawButton(g, rect, this.IsMouseOver ? System.Windows.Forms.VisualStyles.PushButtonState.Hot : System.Windows.Forms.VisualStyles.PushButtonState.Normal);
            }
            else
                ButtonRenderer.DrawButton(g, rect, System.Windows.Forms.VisualStyles.PushButtonState.Disabled);

            if (this.Image == null)
            {
                // A scaled 7x5 arrow is centred and nudged one pixel right and down. Example at
                // scale 1 on a 21x21 button: X = (21-7)/2+1 = 8, Y = (21-5)/2+1 = 9.
                this.PaintDropDownArrow(g, new Rectangle(rect.X + ((rect.Width - StiScaleUI.I7) / 2) + StiScaleUI.I1, rect.Y + ((rect.Height - StiScaleUI.I5) / 2) + StiScaleUI.I1, StiScaleUI.I7, StiScaleUI.I5));
            }
            else
            {
                // The image is drawn at its natural size and centred; an image larger than the
                // button gets a negative offset and is clipped.
                g.DrawImage(Image, new Rectangle(rect.X + (rect.Width - Image.Width) / 2, rect.Y + (rect.Height - Image.Height) / 2, Image.Width, Image.Height));
            }
        }

        /// <summary>
        /// Clearing Pushed when the popup closes lets the next press pass the check in OnMouseDown
        /// and open it again.
        /// </summary>
        private void PopupForm_ClosePopup(object sender, EventArgs e)
        {
            this.Pushed = false;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // LockPopupInvoke stays set while the popup is built and shown. A press that arrives
            // while it is set, or while the button is already pushed, opens nothing: it clears the
            // lock and releases the button.
            if (!this.LockPopupInvoke && !this.Pushed)
            {
                // The lock is set before the popup is built so a press arriving during
                // construction and showing takes the reset branch.
                this.LockPopupInvoke = true;

                var parentPopup = new StiPopupForm(this) { BackColor = SystemColors.Window };
                parentPopup.DockPadding.All = 1;
                // The popup is placed from the parent's client rectangle, not this button's own
                // bounds: left edge of the parent, one scaled pixel below the parent's top plus
                // this button's height.
                var parentRectangle = this.Parent.RectangleToScreen(this.Parent.ClientRectangle);
                // PopupWidth here still holds the previous value; CreateContent recalculates it
                // and sets the form width afterwards.
                parentPopup.SetLocation(parentRectangle.Left, parentRectangle.Top + this.Height + StiScaleUI.I1, StiScaleUI.I(this.PopupWidth), StiScaleUI.I(this.PopupHeight));
                parentPopup.Paint += this.PopupForm_Paint;
                parentPopup.ClosePopup += PopupForm_ClosePopup;

                parentPopup.Controls.Add(this.CreateContent(parentPopup));

                parentPopup.ShowPopupForm();

                // The lock is cleared only after ShowPopupForm returns.
                this.LockPopupInvoke = false;
            }
            else
            {
                this.LockPopupInvoke = false;
                this.Pushed = false;
            }
        }

        /// <summary>
        /// Handles a pick from the list; the list's Tag carries the popup that must be closed.
        /// </summary>
        private void ListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var listBox = sender as ListBox;
            if (listBox.SelectedItem != null)
            {
                // Remembered so the next CreateContent can find it again with IndexOf and
                // preselect it.
                selectedItem = listBox.SelectedItem;

                // Ranges pass the range object itself as key with its Value as label. Values pass
                // their Key when IsKeyResult is true, and otherwise the whole value object.
                if (listBox.SelectedItem is StiDialogInfoRange)
                    InvokeItemChanged(listBox.SelectedItem, ((StiDialogInfoRange)listBox.SelectedItem).Value);

                else if (this.IsKeyResult == true)
                    InvokeItemChanged(((StiDialogInfoValue)listBox.SelectedItem).Key, ((StiDialogInfoValue)listBox.SelectedItem).Value);

                else
                    InvokeItemChanged((StiDialogInfoValue)listBox.SelectedItem, ((StiDialogInfoValue)listBox.SelectedItem).Value);
            }

            // This cleanup runs even when nothing is selected, so any selection change closes the
            // popup. Only the Paint handler is detached before closing.
            this.Pushed = false;
            var popup = listBox.Tag as StiPopupForm;
            popup.Paint -= this.PopupForm_Paint;
            popup.Controls.Clear();
            popup.ClosePopupForm();
        }

        /// <summary>
        /// Case-insensitive substring filter over the values' display strings. Only ListValues is
        /// scanned, so ranges drop out of the list once the text changes; empty text matches every
        /// value.
        /// </summary>
        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            var textBox = sender as TextBox;
            var text = textBox.Text.ToLower();
            this.ListBox.Items.Clear();
            foreach (var value in this.ListValues)
            {
                if (value.GetString(null, false).ToLower().Contains(text))
                    this.ListBox.Items.Add(value);
            }
        }
        #endregion

        #region Methods.Event
        /// <summary>
        /// Builds the popup body: the list first, then the width, then the container panel, and
        /// finally the optional search strip above the list.
        /// </summary>
        private Panel CreateContent(StiPopupForm parentPopup)
        {
            this.ListBox = new ListBox
            {
                BackColor = SystemColors.Window,
                BorderStyle = BorderStyle.None,
                Dock = DockStyle.None,
                Tag = parentPopup,
                Location = new Point(0, 0),
                Size = StiScaleUI.I(new Size(this.PopupWidth, this.PopupHeight)),
                DrawMode = DrawMode.OwnerDrawFixed
            };

            // With OwnerDrawFixed every row uses this one height, so it is scaled once here.
            this.ListBox.ItemHeight = StiScaleUI.I(this.ListBox.ItemHeight);
            this.ListBox.DrawItem += this.ListBox_DrawItem;
            // Values are listed before ranges.
            if (this.ListValues != null && this.ListValues.Count > 0)
                this.ListBox.Items.AddRange(this.ListValues.ToArray());

            if (this.ListRanges != null && this.ListRanges.Count > 0)
                this.ListBox.Items.AddRange(this.ListRanges.ToArray());

            // The selection is restored before SelectedIndexChanged is subscribed below, so
            // preselecting neither raises ItemChanged nor closes the popup.
            if (this.selectedItem != null)
            {
                var index = this.ListBox.Items.IndexOf(this.selectedItem);
                if (index >= 0)
                    this.ListBox.SelectedIndex = index;
            }

            // The measured pixel width is stored unscaled and then scaled again for the form.
            // Example at factor 1.5: measured 300 gives PopupWidth 200, and the form becomes 300
            // wide unless the viewer option overrides the getter.
            this.PopupWidth = (int)(StiParameterHelper.CheckDropDownWidth(this.ListBox, this.ListBox.Items) / StiScaleUI.Factor);
            parentPopup.Width = StiScaleUI.I(this.PopupWidth);

            // Inset by one pixel on each side so the border drawn in PopupForm_Paint stays
            // visible.
            var panel = new Panel
            {
                Location = new Point(1, 1),
                Size = StiScaleUI.I(new Size(this.PopupWidth - 2, this.PopupHeight - 2)),
            };

            this.ListBox.SelectedIndexChanged += ListBox_SelectedIndexChanged;

            if (this.ShowSearching && this.ListValues.Count > 10)
            {
                var paddingPanel = new Panel
                {
                    Size = StiScaleUI.I(new Size(this.PopupWidth - 2, StiScaleUI.I(33))),
                    Padding = new Padding(3),
                    Dock = DockStyle.Top,
                };

                var searchTextBox = new StiTextBox
                {
                    Dock = DockStyle.Fill,
                    Hint = StiLocalization.Get("Editor", "TypeToSearch")
                };
                searchTextBox.TextChanged += TextBox_TextChanged;

                var separator = new StiSeparator { Dock = DockStyle.Bottom };

                paddingPanel.Controls.Add(searchTextBox);
                paddingPanel.Controls.Add(separator);

                panel.Controls.Add(paddingPanel);

                // The list moves below the search strip and loses its height, so together they fit
                // the panel.
                this.ListBox.Location = new Point(0, paddingPanel.Bottom);
                this.ListBox.Height -= paddingPanel.Height;
            }

            panel.Controls.Add(this.ListBox);
            return panel;
        }


        /// <summary>
        /// Owner draw for both item types: the selected row uses highlight text on the selection
        /// background, other rows use control text. Items of any other type get only their
        /// background.
        /// </summary>
        private void ListBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Index -1 is passed when the list has no items to draw.
            if (e.Index == -1)
                return;

            e.DrawBackground();
            var rr = new System.Drawing.RectangleF(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Bounds.Height);
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                var selectedData = this.ListBox.Items[e.Index] as StiDialogInfoValue;
                var selectedRange = this.ListBox.Items[e.Index] as StiDialogInfoRange;
                if (selectedData != null || selectedRange != null)
                    e.Graphics.DrawString(selectedData != null ? selectedData.GetString(null, false) : selectedRange.ToString(), this.ListBox.Font, SystemBrushes.HighlightText, rr);
            }
            else
            {
                if (e.Index >= 0)
                {
                    // Values draw their string and ranges their label and bounds.
                    var data = this.ListBox.Items[e.Index] as StiDialogInfoValue;
                    var range = this.ListBox.Items[e.Index] as StiDialogInfoRange;
                    if (data != null || range != null)
                        e.Graphics.DrawString(data != null ? data.GetString(null, false) : range.ToString(), this.ListBox.Font, SystemBrushes.ControlText, rr);
                }
            }
        }
        #endregion

        #region StiParameterInfoValueEventHandlers
        public event StiParameterInfoValueEventHandlers ItemChanged;

        /// <summary>
        /// Raises ItemChanged with the key and display label chosen in
        /// ListBox_SelectedIndexChanged.
        /// </summary>
        private void InvokeItemChanged(object key, string label)
        {
            this.ItemChanged?.Invoke(this, new StiParameterInfoValueEventArgs(key, label));
        }
        #endregion

        #region IStiPopupParentControl
        /// <summary>
        /// Style and Pushed simply forward to the base button so the popup code can reach them
        /// through IStiPopupParentControl.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Stimulsoft.Controls.StiToolBarButtonStyle Style
        {
            get
            {
                return base.Style;
            }
            set
            {
                base.Style = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool Pushed
        {
            get
            {
                return base.Pushed;
            }
            set
            {
                base.Pushed = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Shows the drop-down arrow and uses push-button behaviour, which lets Pushed stay set
        /// while the popup is open.
        /// </summary>
        public StiParameterDropDownButton()
        {
            this.ShowArrow = true;
            this.Style = StiToolBarButtonStyle.PushButton;
        }
        #endregion
    }
}
