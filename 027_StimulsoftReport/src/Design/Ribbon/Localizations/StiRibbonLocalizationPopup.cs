/*
 * Builds and shows a drop-down popup of the localization files found in the localization
 * directory, with a "Default" entry, and passes the chosen file name to the designer. Show first
 * calls Build, which reads the xml files, sorts them by name and works out columns and rows. Show
 * then sizes the panel from those counts and the screen height, and runs View on a
 * BackgroundWorker. View creates the buttons into allControls, and the completion handler adds
 * them to the panel. Closing the popup sets isDisposed, which View checks to stop early. A button
 * click calls SelectLanguage with the button's Tag and hides the popup.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Ribbon.Localizations
{
    /// <summary>
    /// An owner-drawn flat button whose border, fill and text colors follow hover and IsChecked;
    /// Tag holds a localization file name, or null for the default entry.
    /// </summary>
    [ToolboxItem(false)]
    internal sealed class StiLocButton : Control
    {
        #region Fields
        private bool isMouseOver;
        #endregion

        #region Properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsChecked { get; set; } = false;
        #endregion

        #region Methods.Painting
        protected override void OnPaint(PaintEventArgs e)
        {
            var rect = ClientRectangle;
            var g = e.Graphics;

            Base.Drawing.StiDrawing.FillRectangle(g, Base.Drawing.StiUX.ItemBackground, rect);

            Color brushColor = Base.Drawing.StiUX.ItemBorder;
            Color brushColorTop = Base.Drawing.StiUX.ItemBackground;
            Color brushColorText = Base.Drawing.StiUX.ItemForeground;

            // Hovering switches fill and text to hover colors, and a checked button also gets the
            // active-selected border. A checked button that is not hovered uses the selected
            // colors for fill and text.
            if (isMouseOver)
            {
                brushColorTop = Base.Drawing.StiUX.ItemBackgroundMouseOver;
                brushColorText = Base.Drawing.StiUX.ItemForegroundMouseOver;

                if (IsChecked)
                    brushColor = Base.Drawing.StiUX.ItemBackgroundActiveSelected;
            }
            else
            {
                if (IsChecked)
                {
                    brushColor = Base.Drawing.StiUX.ItemBackgroundActiveSelected;
                    brushColorTop = Base.Drawing.StiUX.ItemBackgroundSelected;
                    brushColorText = Base.Drawing.StiUX.ItemForegroundSelected;
                }
            }

            // Insets the button by 3 scaled pixels on every side, leaving a gap between
            // neighbouring buttons placed edge to edge.
            rect.X += StiScaleUI.XXI(3);
            rect.Y += StiScaleUI.YYI(3);
            rect.Width -= StiScaleUI.XXI(6);
            rect.Height -= StiScaleUI.YYI(6);

            Stimulsoft.Controls.StiButtonHelper.DrawButtonBackground(g, rect, brushColorTop);
            Stimulsoft.Controls.StiButtonHelper.DrawButtonBorder(g, rect, brushColor, Enabled, Focused, this.IsChecked);

            using (var font = new Font("Arial", 8))
            {
                using (var sf = new StringFormat())
                {
                    sf.Alignment = StringAlignment.Center;
                    sf.LineAlignment = StringAlignment.Center;
                    sf.Trimming = StringTrimming.None;
                    Base.Drawing.StiDrawing.DrawString(g, Text, font, brushColorText, rect, sf);
                }
            }
        }
        #endregion

        #region Methods.Event
        protected override void OnMouseLeave(EventArgs e)
        {
            // Clearing the hover flag and invalidating makes OnPaint redraw with the normal
            // colors.
            base.OnMouseLeave(e);
            isMouseOver = false;
            Invalidate();
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            base.OnMouseEnter(e);
            isMouseOver = true;
            Invalidate();
        }

        /// <summary>
        /// The click is raised on mouse down, for any mouse button, rather than on release.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            this.ButtonClick?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region Events
        public event EventHandler ButtonClick;
        #endregion

        public StiLocButton(string text, string tag)
        {
            // ResizeRedraw repaints the whole control after a size change; double buffering avoids
            // flicker from the full-surface redraw.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

            this.Text = text;
            this.Tag = tag;
        }
    }

    public sealed class StiRibbonLocalizationPopup
    {
        #region Classes
        [ToolboxItem(false)]
        private class StiLocPanel : Panel
        {
            protected override void OnPaintBackground(PaintEventArgs e)
            {
                Base.Drawing.StiDrawing.FillRectangle(e.Graphics, Base.Drawing.StiUX.ItemBackground, ClientRectangle);
            }

            public StiLocPanel()
            {
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

                this.BackColor = Base.Drawing.StiUX.ItemBackground;
            }
        }

        private class StiLocSeparator : Control
        {
            protected override void OnPaint(PaintEventArgs e)
            {
                var g = e.Graphics;

                Base.Drawing.StiDrawing.FillRectangle(g, Base.Drawing.StiUX.ItemBackground, ClientRectangle);
                Base.Drawing.StiDrawing.DrawLine(g, Base.Drawing.StiUX.ItemSeparator,
                    0, Base.StiScaleUI.I3, Width, Base.StiScaleUI.I3);
            }

            public StiLocSeparator()
            {
                this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                this.BackColor = Base.Drawing.StiUX.ItemBackground;
            }
        }

        /// <summary>
        /// One localization file: Text is the name shown, Tag the file name and Language the
        /// language read from the file.
        /// </summary>
        private class StiLocItem
        {
            public string Text { get; }

            public string Tag { get; }

            public string Language { get; }

            public override string ToString() => Text + ", " + Tag;

            public StiLocItem(string text, string tag, string language)
            {
                Text = text;
                Tag = tag;
                Language = language;
            }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Button size in unscaled pixels; every use goes through StiScaleUI.
        /// </summary>
        public const int ItemWidth = 180;
        public const int ItemHeight = 38;

        private int columns = 1;
        private int rows = 1;
        private List<StiLocItem> items = new List<StiLocItem>();
        private List<Control> allControls = new List<Control>();

        private StiRibbonDesignerUserControl designer;
        private ButtonItem button;
        private StiPopup popup;
        private StiLocPanel panel;
        private bool isDisposed;
        #endregion

        #region Methods
        /// <summary>
        /// When the folder does not exist, items stays empty and columns and rows keep their
        /// initial value of 1.
        /// </summary>
        private void Build()
        {
            var folder = StiOptions.Localization.GetDirectory();

            var dir = new System.IO.DirectoryInfo(folder);
            if (!dir.Exists)
                return;

            var fi = dir.GetFiles("*.xml");
            foreach (var file in fi)
            {
                if (file.Name.Contains(".ext") || file.Name.Contains("server."))
                    continue;

                // Files from which no language is read are skipped.
                StiLocalization.GetParam(file.FullName, out string language, out string text, out string _, folder);
                if (!string.IsNullOrEmpty(language))
                    items.Add(new StiLocItem(text, file.Name, language));
            }

            var count = items.Count;

            #region columns
            // One column below 3 files, two below 7, otherwise three. With 5 files there are 2
            // columns and ceiling(5/2) = 3 rows; with 10 files there are 3 columns and 4 rows.
            if (count < 3)
                columns = 1;

            else if (count < 7)
                columns = 2;

            else
                columns = 3;
            #endregion

            rows = (int)Math.Ceiling((decimal)count / (decimal)columns);

            // Sorted by display text, which sets the fill order down each column and then across.
            items = items.OrderBy(x => x.Text).ToList();
        }

        /// <summary>
        /// Runs on the worker thread and only creates controls into allControls; the panel receives
        /// them in RunWorkerCompleted. Any exception ends the method and keeps whatever was
        /// created.
        /// </summary>
        private void View()
        {
            try
            {
                var x = StiScaleUI.I2;
                var y = StiScaleUI.I2;

                int ctrlCount = 0;

                // The default entry sits at the top left with a null Tag, and it is checked when
                // the current localization is the empty string.
                var btn = new StiLocButton(StiLocalization.Get("FormOptions", "Default"), null)
                {
                    Width = StiScaleUI.XXI(ItemWidth),
                    Height = StiScaleUI.YYI(ItemHeight),
                    IsChecked = StiLocalization.Localization == string.Empty,
                };
                btn.ButtonClick += this.LocItem_Click;
                btn.Location = new Point(x, y);
                allControls.Add(btn);
                ctrlCount++;

                // x moves to the second slot of the top row, and y drops below that row of 40
                // scaled pixels.
                x += StiScaleUI.XXI(ItemWidth + 2);
                y += StiScaleUI.YYI(40);

                // Without localization files the popup holds only the Default button.
                if (items.Count == 0)
                    return;

                var separator = new StiLocSeparator
                {
                    Width = (panel.Width - (StiScaleUI.XXI(2))),
                    Height = StiScaleUI.YYI(5),
                    Location = new Point(StiScaleUI.XXI(1), y),
                };
                allControls.Add(separator);

                // Stops early once the popup has been closed.
                if (isDisposed)
                    return;

                ctrlCount = 0;
                x = StiScaleUI.XXI(2);
                y += StiScaleUI.XXI(5);
                var yStart = y;

                foreach (var item in items)
                {
                    // The "en.xml" entry gets an extra button in the top row, 184 scaled pixels
                    // from the left beside Default, in addition to its place in the grid.
                    if (item.Tag == "en.xml")
                    {
                        var btn2 = new StiLocButton(item.Text, item.Tag)
                        {
                            Width = StiScaleUI.XXI(ItemWidth),
                            Height = StiScaleUI.YYI(ItemHeight),
                            Location = new Point(StiScaleUI.XXI(184), StiScaleUI.YYI(2)),
                            IsChecked = (item.Tag == StiLocalization.Localization),
                        };
                        btn2.ButtonClick += this.LocItem_Click;
                        allControls.Add(btn2);
                    }

                    // A column is full after `rows` buttons. With 4 rows, the fifth item starts a
                    // new column one ItemWidth to the right, back at yStart.
                    if (ctrlCount == rows)
                    {
                        ctrlCount = 0;
                        x += StiScaleUI.XXI(ItemWidth);
                        y = yStart;
                    }

                    var locBtn = new StiLocButton(item.Text, item.Tag)
                    {
                        IsChecked = (item.Tag == StiLocalization.Localization),
                        Width = StiScaleUI.XXI(ItemWidth),
                        Height = StiScaleUI.YYI(ItemHeight),
                        Location = new Point(x, y)
                    };
                    locBtn.ButtonClick += this.LocItem_Click;

                    if (isDisposed)
                        return;

                    allControls.Add(locBtn);
                    ctrlCount++;

                    y += StiScaleUI.XXI(ItemHeight);
                }
            }
            catch { }
        }

        /// <summary>
        /// Captures the ribbon button's screen bounds so the popup can sit 2 scaled pixels below
        /// it, right-aligned to its right edge.
        /// </summary>
        public void Show()
        {
            var screen = button.ScreenRectangle;

            Build();

            panel = new StiLocPanel();
            panel.Scroll += this.Panel_Scroll;
            var yPos = screen.Bottom + StiScaleUI.I2;
            // One header allowance plus a row per full column fill, and one more row for any
            // remainder. With 5 items in 2 columns at 100% scale: 50 + 2×38 + 38 = 164.
            var height = StiScaleUI.YYI(50) + ((items.Count / columns) * StiScaleUI.YYI(ItemHeight));

            if ((items.Count % columns) > 0)
                height += StiScaleUI.YYI(ItemHeight);

            if (items.Count == 0)
                height = StiScaleUI.YYI(ItemHeight + 4);

            #region screen bounds
            // When the panel is taller than the space from its top to 30 pixels above the primary
            // screen's bottom, it is clipped to that space, scrolls, and gets 24 extra pixels of
            // width for the scrollbar.
            var screenHeight = Screen.PrimaryScreen.Bounds.Height - yPos - 30;

            int scrollWidth = 0;

            if (height > screenHeight)
            {
                panel.AutoScroll = true;
                height = screenHeight;
                scrollWidth += 24;
            }
            #endregion

            // Width is one ItemWidth per column plus 4 pixels of padding and 2 pixels between
            // columns. With 3 columns and no scrolling: 540 + 4 + 4 = 548, before scaling.
            panel.Width = StiScaleUI.XXI(ItemWidth * columns + scrollWidth + 4 + ((columns - 1) * 2));
            panel.Height = height;
            panel.Paint += this.Panel_Paint;

            popup = new StiPopup(panel);
            // Setting isDisposed on close lets View stop creating buttons for a popup that is
            // gone.
            popup.Closed += (_, __) => isDisposed = true;

            using (var bg = new BackgroundWorker())
            {
                bg.DoWork += (_, __) =>
                {
                    this.View();
                };

                // RunWorkerCompleted is raised through the synchronization context captured by
                // RunWorkerAsync, so on the UI thread the controls are added to the panel from
                // that thread; exceptions there are ignored.
                bg.RunWorkerCompleted += (_, __) =>
                {
                    try
                    {
                        panel.SuspendLayout();
                        panel.Controls.AddRange(this.allControls.ToArray());
                        panel.ResumeLayout();
                    }
                    catch { }
                };

                bg.RunWorkerAsync();
            }

            // The popup appears at once, and its buttons show up when the worker completes.
            popup.Show(new Point(screen.Left + screen.Width - popup.Width, yPos));
        }
        #endregion

        #region Handlers.Event
        /// <summary>
        /// Tag carries the file name, or null for the Default button.
        /// </summary>
        private void LocItem_Click(object sender, EventArgs e)
        {
            var btn = (StiLocButton)sender;
            this.designer.SelectLanguage(btn.Tag as string);
            this.popup.Hide();
        }

        /// <summary>
        /// Repaints on scroll so Panel_Paint redraws the border along the visible edges.
        /// </summary>
        private void Panel_Scroll(object sender, ScrollEventArgs e)
        {
            panel.Invalidate();
        }

        /// <summary>
        /// Fills the panel background and draws a one-pixel border inside its bounds.
        /// </summary>
        private void Panel_Paint(object sender, PaintEventArgs e)
        {
            var panel = (Panel)sender;
            var g = e.Graphics;

            #region FillRectangle
            var rect = panel.ClientRectangle;
            Base.Drawing.StiDrawing.FillRectangle(g, Base.Drawing.StiUX.ItemBackground, rect);
            #endregion

            #region DrawRectangle
            Base.Drawing.StiDrawing.DrawRectangle(g, Base.Drawing.StiUX.ItemBorder, 0, 0, (panel.Width - 1), (panel.Height - 1));
            #endregion
        }
        #endregion

        public StiRibbonLocalizationPopup(StiRibbonDesignerUserControl designer, ButtonItem button)
        {
            this.designer = designer;
            this.button = button;
        }
    }
}
