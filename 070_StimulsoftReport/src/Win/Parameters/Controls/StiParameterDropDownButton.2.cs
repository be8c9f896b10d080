/*
 * Implements a toggle button that opens a popup list of parameter values and ranges, and reports
 * the entry the user picks through ItemChanged. OnMouseDown builds the popup form and calls
 * CreateContent. CreateContent fills a list box from ListValues and then ListRanges, restores the
 * previous pick, sizes the popup to fit the items and can add a search box. Picking an entry
 * raises ItemChanged, releases the button and closes the popup. The ListBox property and the
 * selectedItem field carry state between openings. TextBox_TextChanged and ListBox_DrawItem work
 * on whichever list box was built last.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Win.Parameters.Controls
{
    #region StiParameterDropDownButton
    [ToolboxItem(false)]
    internal class StiParameterDropDownButton : StiToolButton, IStiPopupParentControl
    {
        /// <summary>
        /// The Toggle style keeps the button pressed while its popup is open. PopupForm_ClosePopup
        /// and ListBox_SelectedIndexChanged reset Pushed afterwards.
        /// </summary>
        public StiParameterDropDownButton()
        {
            this.ShowArrow = true;
            this.Style = StiToolBarButtonStyle.Toggle;
        }

        #region Events
        public event StiParameterInfoValueEventHandlers ItemChanged;

        /// <summary>
        /// Raises ItemChanged with the given key and label when there are subscribers, and does
        /// nothing otherwise.
        /// </summary>
        private void InvokeItemChanged(object key, string label)
        {
            if (ItemChanged != null) ItemChanged(this, new StiParameterInfoValueEventArgs(key, label));
        }
        #endregion

        #region Properties
        /// <summary>
        /// Style is redeclared only to hide it from the property grid and from designer
        /// serialization. Both accessors pass straight through to the base.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiToolBarButtonStyle Style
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

        /// <summary>
        /// Gets or sets whether to display the Toggle Button in pushed state.
        /// If true, the Toggle Button is pushed.
        /// </summary>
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

        /// <summary>
        /// OnMouseDown sets this flag while it builds and shows the popup, and clears it once
        /// ShowPopupForm returns.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool LockPopupInvoke
        {
            get;
            set;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int HorizontalOffset
        {
            get;
            set;
        }

        int popupWidth;
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int PopupWidth
        {
            // The global viewer width option overrides the stored width only while combo-box auto
            // width is off. For example, with the option at 200 and auto width false, the getter
            // returns 200 even after CreateContent stores a measured width.
            get
            {
                if (StiOptions.Viewer.RequestFromUserDropDownWidth != null && !StiOptions.Engine.Interaction.ComboBoxDropDownAutoWidth)
                {
                    return (int)StiOptions.Viewer.RequestFromUserDropDownWidth;
                }
                return popupWidth;
            }
            set
            {
                popupWidth = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int PopupHeight
        {
            get;
            set;
        }

        /// <summary>
        /// Defaults to true, so a picked value reports its Key. When it is false, the
        /// StiDialogInfoValue object itself is reported. Ranges always report the range object.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsKeyResult
        {
            get;
            set;
        } = true;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<StiDialogInfoValue> ListValues
        {
            get;
            set;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<StiDialogInfoRange> ListRanges
        {
            get;
            set;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsImageValue
        {
            get;
            set;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal bool ShowSearching
        {
            get;
            set;
        }

        /// <summary>
        /// Replaced each time CreateContent runs, so filtering and drawing always act on the list
        /// shown in the latest popup.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        internal ListBox ListBox
        {
            get;
            set;
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Draws a one-pixel frame along the popup's edge. Subtracting 1 keeps the right and bottom
        /// lines inside the form.
        /// </summary>
        private void PopupForm_Paint(object sender, PaintEventArgs e)
        {
            var popupForm = sender as StiPopupForm;
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, popupForm.Width - 1, popupForm.Height - 1);
        }

        /// <summary>
        /// Draws a standard push button: Pressed while Pushed, Hot on hover, Normal otherwise and
        /// Disabled when the control is disabled.
        /// </summary>
        protected override void OnPaint(PaintEventArgs p)
        {
            Rectangle r = this.ClientRectangle;
            Graphics g = p.Graphics;

            if (this.Enabled)
            {
                if (Pushed)
                    ButtonRenderer.DrawButton(g, r, System.Windows.Forms.VisualStyles.PushButtonState.Pressed);
                else
                    ButtonRenderer.DrawButton(g, r, IsMouseOver ?
                        System.Windows.Forms.VisualStyles.PushButtonState.Hot : System.Windows.Forms.VisualStyles.PushButtonState.Normal);
            }
            else
                ButtonRenderer.DrawButton(g, r, System.Windows.Forms.VisualStyles.PushButtonState.Disabled);

            // Without an image, a 7x5 scaled arrow is centred and nudged one scaled pixel right
            // and down. For example, with a width of 24 at scale 1, x = (24 - 7) / 2 + 1 = 9. An
            // image is drawn at its own size, centred.
            if (Image == null)
                PaintDropDownArrow(g, new Rectangle(r.X + (r.Width - StiScaleUI.I7) / 2 + StiScaleUI.I1, r.Y + (r.Height - StiScaleUI.I5) / 2 + StiScaleUI.I1, StiScaleUI.I7, StiScaleUI.I5));
            else
                g.DrawImage(Image, new Rectangle(r.X + (r.Width - Image.Width) / 2, r.Y + (r.Height - Image.Height) / 2, Image.Width, Image.Height));
        }

        /// <summary>
        /// Releases the toggle however the popup closes, so the next mouse-down opens it again.
        /// </summary>
        private void PopupForm_ClosePopup(object sender, EventArgs e)
        {
            this.Pushed = false;
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // A mouse-down while the popup is showing or just closed only resets the lock and
            // releases the button, so the same click that dismissed the popup does not reopen
            // it at once.
            if (this.LockPopupInvoke || this.Pushed)
            {
                this.LockPopupInvoke = false;
                this.Pushed = false;
            }
            else if (!this.LockPopupInvoke && !this.Pushed)
            {
                this.LockPopupInvoke = true;

                var popupForm = new StiPopupForm(this);
                popupForm.BackColor = SystemColors.Window;
                popupForm.DockPadding.All = 1;
                // The position comes from the parent's screen rectangle, not the button's own.
                // Left is the parent's left edge, and top is the parent's top plus this button's
                // height plus one scaled pixel.
                var rect = this.Parent.RectangleToScreen(this.Parent.ClientRectangle);
                popupForm.SetLocation(rect.Left, rect.Top + this.Height + StiScaleUI.I1, StiScaleUI.I(this.PopupWidth), StiScaleUI.I(this.PopupHeight));
                popupForm.Paint += new PaintEventHandler(PopupForm_Paint);
                popupForm.ClosePopup += new EventHandler(PopupForm_ClosePopup);
                // CreateContent runs before ShowPopupForm, so the items are measured and the popup
                // width is reset before the popup appears.
                popupForm.Controls.Add(this.CreateContent(popupForm));

                popupForm.ShowPopupForm();
                this.LockPopupInvoke = false;
            }
        }

        /// <summary>
        /// Remembers the pick for the next opening, raises ItemChanged, then releases the button
        /// and closes the popup.
        /// </summary>
        private void ListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var listBox = sender as ListBox;
            if (listBox.SelectedItem != null)
            {
                this.selectedItem = listBox.SelectedItem;

                // A range reports the range object as the key and its Value as the label.
                if (listBox.SelectedItem is StiDialogInfoRange)
                {
                    this.InvokeItemChanged(listBox.SelectedItem, ((StiDialogInfoRange)listBox.SelectedItem).Value);
                }
                else
                {
                    if (this.IsKeyResult)
                    {
                        this.InvokeItemChanged(((StiDialogInfoValue)listBox.SelectedItem).Key, ((StiDialogInfoValue)listBox.SelectedItem).Value);
                    }
                    else
                    {
                        this.InvokeItemChanged(listBox.SelectedItem as StiDialogInfoValue, ((StiDialogInfoValue)listBox.SelectedItem).Value);
                    }
                }
            }

            // These steps run even when no item is selected, so any selection change closes the
            // popup.
            this.Pushed = false;

            // CreateContent stored the popup in the list box's Tag, which is how this handler
            // finds the form to close.
            var popupForm = listBox.Tag as StiPopupForm;
            popupForm.Paint -= new PaintEventHandler(PopupForm_Paint);


            popupForm.Controls.Clear();
            popupForm.ClosePopupForm();
        }

        /// <summary>
        /// Persists across openings. CreateContent finds it again with IndexOf, so it is restored
        /// only if the new items contain the same object or an equal one.
        /// </summary>
        object selectedItem = null;

        /// <summary>
        /// Case-insensitive substring filter that rebuilds the list from ListValues only, so ranges
        /// disappear once the user types. For example, "an" keeps "Anna" and "Diana". Empty text
        /// matches every value.
        /// </summary>
        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            var textBox = sender as TextBox;
            var text = textBox.Text.ToLower();

            this.ListBox.Items.Clear();
            foreach (var item in this.ListValues)
            {
                if (item.GetString(null, false).ToLower().Contains(text))
                {
                    this.ListBox.Items.Add(item);
                }
            }
        }

        private Panel CreateContent(StiPopupForm parentPopup)
        {
            this.ListBox = new ListBox()
            {
                BackColor = SystemColors.Window,
                BorderStyle = BorderStyle.None,
                Dock = DockStyle.None,
                Tag = parentPopup,
                Location = new Point(0, 0),
                Size = StiScaleUI.I(new Size(this.PopupWidth, this.PopupHeight)),

                DrawMode = DrawMode.OwnerDrawFixed
            };
            // Owner-draw fixed mode uses a single item height, so it is scaled once here to match
            // the scaled font area.
            this.ListBox.ItemHeight = StiScaleUI.I(this.ListBox.ItemHeight);
            this.ListBox.DrawItem += new DrawItemEventHandler(ListBox_DrawItem);

            // Values are added before ranges, so ranges always appear at the end of the list.
            if (this.ListValues != null && this.ListValues.Count > 0) this.ListBox.Items.AddRange(this.ListValues.ToArray());
            if (this.ListRanges != null && this.ListRanges.Count > 0) this.ListBox.Items.AddRange(this.ListRanges.ToArray());

            // The selection is restored before the SelectedIndexChanged handler is attached
            // further down. This way, restoring it neither raises ItemChanged nor closes the
            // popup.
            if (this.selectedItem != null)
            {
                int index = this.ListBox.Items.IndexOf(this.selectedItem);
                if (index >= 0) this.ListBox.SelectedIndex = index;
            }

            // The measured width is divided by the scale factor because PopupWidth holds an
            // unscaled value that is scaled again wherever it is used. For example, 300 measured
            // at factor 1.5 stores 200, and the popup becomes 300 wide again.
            this.PopupWidth = (int)(StiParameterHelper.CheckDropDownWidth(ListBox, ListBox.Items) / StiScaleUI.Factor);
            parentPopup.Width = StiScaleUI.I(this.PopupWidth);

            // The panel is inset one pixel on each side, so the frame drawn in PopupForm_Paint
            // stays visible around it.
            var panel = new Panel()
            {
                Location = new Point(1, 1),
                Size = StiScaleUI.I(new Size(PopupWidth - 2, PopupHeight - 2))
            };

            this.ListBox.SelectedIndexChanged += new EventHandler(this.ListBox_SelectedIndexChanged);

            // The search box appears only when enabled and when there are more than 10 values.
            // Ranges do not count toward that limit.
            if (ShowSearching && this.ListValues.Count > 10)
            {
                var searchingPanel = new Panel()
                {
                    Dock = DockStyle.Top,
                    Size = StiScaleUI.I(new Size(PopupWidth - 2, StiScaleUI.I(33))),
                    Padding = new Padding(3)
                };

                var textBox = new StiTextBox()
                {
                    Dock = DockStyle.Fill,
                    Hint = StiLocalization.Get("Editor", "TypeToSearch"),
                };
                textBox.TextChanged += new EventHandler(TextBox_TextChanged);

                var separator = new StiSeparator()
                {
                    Dock = DockStyle.Bottom
                };

                searchingPanel.Controls.Add(textBox);
                searchingPanel.Controls.Add(separator);

                panel.Controls.Add(searchingPanel);

                // The list moves below the search panel and shrinks by the panel's height, so both
                // fit in the original list area.
                this.ListBox.Location = new Point(0, searchingPanel.Bottom);
                this.ListBox.Height -= searchingPanel.Height;
            }

            panel.Controls.Add(this.ListBox);

            return panel;
        }

        private void ListBox_DrawItem(object sender, DrawItemEventArgs e)
        {
            // An index of -1 arrives when there is no item to draw, so even the background is
            // skipped.
            if (e.Index == -1) return;

            e.DrawBackground();

            var rect = new RectangleF(e.Bounds.Left, e.Bounds.Top, e.Bounds.Width, e.Bounds.Height);
            // Values draw their string and ranges their label and bounds, whether selected or not.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                e.Graphics.DrawString(
                    this.ListBox.Items[e.Index] is StiDialogInfoRange ? ((StiDialogInfoRange)this.ListBox.Items[e.Index]).ToString() : ((StiDialogInfoValue)this.ListBox.Items[e.Index]).GetString(null, false),
                    this.ListBox.Font,
                    System.Drawing.SystemBrushes.HighlightText,
                    rect,
                    null);
            }
            else
            {
                if (e.Index >= 0)
                {
                    var item = this.ListBox.Items[e.Index] as StiDialogInfoValue;
                    var range = this.ListBox.Items[e.Index] as StiDialogInfoRange;
                    // Items that are neither values nor ranges get only their background drawn.
                    if (item != null || range != null)
                    {
                        e.Graphics.DrawString(
                            item != null ? item.GetString(null, false) : range.ToString(),
                            this.ListBox.Font,
                            System.Drawing.SystemBrushes.ControlText,
                            rect,
                            null);
                    }
                }
            }
        }
        #endregion
    }
    #endregion
}
