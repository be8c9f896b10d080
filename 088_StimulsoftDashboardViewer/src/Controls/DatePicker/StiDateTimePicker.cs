using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.DatePicker;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Controls.DatePicker
{
    /// <summary>
    /// The box of a date picker element: the date (or the two ends of the range) it selects, with a drop-down button
    /// that opens a month calendar; a pick in the calendar (in a range mode two picks, or a drag) sets the selection and
    /// raises DateChanged.
    /// </summary>
    [ToolboxItem(false)]
    public class StiDateTimePicker : Control
    {
        #region Fields
        private StiControlColorCollection colors;
        private DateTime selectionStart = DateTime.Today;
        private DateTime selectionEnd = DateTime.Today;
        #endregion

        #region Properties
        private StiDatePickerElement Element { get; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiControlColorCollection Colors
        {
            get => colors;
            set
            {
                if (value != colors)
                {
                    colors = value;
                    Invalidate();
                }
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsTransparent { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiDateSelectionMode SelectionMode { get; set; }

        private bool IsRange => SelectionMode == StiDateSelectionMode.Range || SelectionMode == StiDateSelectionMode.RangeContinuous || SelectionMode == StiDateSelectionMode.AutoRange;

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime SelectionStart
        {
            get => selectionStart;
            set
            {
                if (selectionStart == value) return;
                selectionStart = value;
                if (selectionEnd < selectionStart)
                    selectionEnd = selectionStart;
                OnDateChanged();
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTime SelectionEnd
        {
            get => selectionEnd;
            set
            {
                if (selectionEnd == value) return;
                selectionEnd = value;
                if (selectionEnd < selectionStart)
                    selectionStart = selectionEnd;
                OnDateChanged();
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public DateTimeRange SelectionRange
        {
            get => new DateTimeRange(SelectionStart, SelectionEnd);
            set
            {
                if (value == null) return;
                SelectionStart = value.FromDate;
                SelectionEnd = value.ToDate;
            }
        }

        public override Color BackColor
        {
            get => IsTransparent ? Color.Transparent : base.BackColor;
            set => base.BackColor = IsTransparent ? Color.Transparent : value;
        }
        #endregion

        #region Events
        public event EventHandler DateChanged;

        private void OnDateChanged()
        {
            Invalidate();
            DateChanged?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region Methods
        private Rectangle ButtonRect => new Rectangle(Width - Height, 0, Height, Height);

        protected override void OnPaint(PaintEventArgs e)
        {
            var g = e.Graphics;
            var colors = Colors ?? new StiControlColorCollection(this);
            if (!IsTransparent)
                StiDrawing.FillRectangle(g, colors.BackColor, ClientRectangle);

            var text = IsRange ? $"{SelectionStart.ToShortDateString()} - {SelectionEnd.ToShortDateString()}" : SelectionStart.ToShortDateString();
            using (var format = new StringFormat { LineAlignment = StringAlignment.Center, FormatFlags = StringFormatFlags.NoWrap, Trimming = StringTrimming.EllipsisCharacter })
            {
                var textRect = new Rectangle(StiScaleUI.I4, 0, Math.Max(0, Width - Height - StiScaleUI.I4), Height);
                StiDrawing.DrawString(g, text, Font, colors.ForeColor, textRect, format);
            }

            // The drop-down arrow.
            var button = ButtonRect;
            var size = StiScaleUI.I4;
            var center = new Point(button.X + button.Width / 2, button.Y + button.Height / 2);
            using (var brush = new SolidBrush(colors.GlyphColor))
                g.FillPolygon(brush, new[] { new Point(center.X - size, center.Y - size / 2), new Point(center.X + size, center.Y - size / 2), new Point(center.X, center.Y + size / 2) });
        }

        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);

            var calendar = new MonthCalendar { MaxSelectionCount = IsRange ? 3660 : 1 };
            calendar.SetSelectionRange(SelectionStart, IsRange ? SelectionEnd : SelectionStart);

            var dropDown = new ToolStripDropDown { Padding = Padding.Empty };
            dropDown.Items.Add(new ToolStripControlHost(calendar) { Padding = Padding.Empty });
            DateTime? first = null;
            calendar.DateSelected += (sender, args) =>
            {
                // In a range mode a first pick of one day starts the range and the calendar stays open (its months
                // can be turned) for the pick that ends it.
                if (IsRange && first == null && args.Start == args.End)
                {
                    first = args.Start;
                    return;
                }

                dropDown.Close();
                var start = first ?? args.Start;
                var end = IsRange ? args.End : args.Start;
                selectionStart = (start < end ? start : end).Date;
                selectionEnd = (start < end ? end : start).Date;
                OnDateChanged();
            };
            dropDown.Closed += (sender, args) =>
            {
                Stimulsoft.Controls.Win.DotNetBar.MenuPanel.ReleaseKeyboard(dropDown);
                dropDown.Dispose();
            };
            dropDown.Show(this, new Point(0, Height));
        }
        #endregion

        public StiDateTimePicker(StiDatePickerElement element)
        {
            Element = element;
            Height = StiScaleUI.YYI(30);

            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }
    }
}
