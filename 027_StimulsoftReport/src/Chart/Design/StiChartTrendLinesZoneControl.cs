using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win;
using Stimulsoft.Report.Design.Controls;

namespace Stimulsoft.Report.Chart.Design
{
    /// <summary>
    /// The block of one trend line of a series in the trend lines' collection control (StiCloudChartTrendLinesCollectionControl):
    /// its kind (linear, exponential, logarithmic), colour, pen style and width. GetTrendLine returns the edited line; the
    /// line given to the constructor is not changed.
    /// </summary>
    [ToolboxItem(false)]
    public class StiChartTrendLinesZoneControl : StiZoneControl
    {
        #region Fields
        private readonly StiTrendLine trendLine;

        private StiHitTestVisibleLabel labelType;
        private StiHitTestVisibleLabel labelColor;
        private StiHitTestVisibleLabel labelStyle;
        private StiHitTestVisibleLabel labelWidth;
        private StiComboBox comboBoxType;
        private StiColorBoxUX colorBoxColor;
        private StiComboBox comboBoxStyle;
        private StiComboBox comboBoxWidth;

        private static readonly Type[] TrendLineTypes = { typeof(StiTrendLineLinear), typeof(StiTrendLineExponential), typeof(StiTrendLineLogarithmic) };

        private static readonly StiPenStyle[] PenStyles =
            { StiPenStyle.Solid, StiPenStyle.Dash, StiPenStyle.DashDot, StiPenStyle.DashDotDot, StiPenStyle.Dot, StiPenStyle.None };
        #endregion

        #region Methods
        public void Localize()
        {
            this.labelType.Text = StiLocalization.Get("PropertyMain", "Type");
            this.labelColor.Text = StiLocalization.Get("PropertyMain", "Color");
            this.labelStyle.Text = StiLocalization.Get("PropertyMain", "Style");
            this.labelWidth.Text = StiLocalization.Get("PropertyMain", "Width");

            var typeIndex = this.comboBoxType.SelectedIndex;
            this.comboBoxType.Items.Clear();
            foreach (var type in TrendLineTypes)
                this.comboBoxType.Items.Add(((StiTrendLine)Activator.CreateInstance(type)).LocalizedName);
            this.comboBoxType.SelectedIndex = typeIndex;

            var styleIndex = this.comboBoxStyle.SelectedIndex;
            this.comboBoxStyle.Items.Clear();
            foreach (var style in PenStyles)
                this.comboBoxStyle.Items.Add(StiLocalization.Get("PropertyEnum", "StiPenStyle" + style));
            this.comboBoxStyle.SelectedIndex = styleIndex;
        }

        /// <summary>A new trend line of the chosen kind with the line's other settings and the edited colour, style and width.</summary>
        public StiTrendLine GetTrendLine()
        {
            var type = TrendLineTypes[Math.Max(0, this.comboBoxType.SelectedIndex)];
            var result = type == this.trendLine.GetType()
                ? (StiTrendLine)this.trendLine.Clone()
                : (StiTrendLine)Activator.CreateInstance(type);

            if (result != this.trendLine && type != this.trendLine.GetType())
            {
                result.AllowApplyStyle = this.trendLine.AllowApplyStyle;
                result.ShowShadow = this.trendLine.ShowShadow;
                result.Font = this.trendLine.Font;
                result.TitleVisible = this.trendLine.TitleVisible;
                result.Text = this.trendLine.Text;
                result.Position = this.trendLine.Position;
            }

            result.LineColor = this.colorBoxColor.SelectedColor;
            result.LineStyle = PenStyles[Math.Max(0, this.comboBoxStyle.SelectedIndex)];
            result.LineWidth = this.comboBoxWidth.SelectedIndex + 1;
            return result;
        }

        private void Build()
        {
            this.Localize();

            this.comboBoxType.SelectedIndex = Math.Max(0, Array.IndexOf(TrendLineTypes, this.trendLine.GetType()));
            this.colorBoxColor.SelectedColor = this.trendLine.LineColor;
            this.comboBoxStyle.SelectedIndex = Math.Max(0, Array.IndexOf(PenStyles, this.trendLine.LineStyle));

            for (var width = 1; width <= 5; width++)
                this.comboBoxWidth.Items.Add(width.ToString());
            this.comboBoxWidth.SelectedIndex = Math.Min(4, Math.Max(0, (int)Math.Round(this.trendLine.LineWidth) - 1));
        }

        private StiHitTestVisibleLabel CreateLabel(int top)
        {
            return new StiHitTestVisibleLabel
            {
                Location = new Point(12, top),
                Size = new Size(97, 24),
                TextAlign = ContentAlignment.MiddleLeft
            };
        }

        private void InitializeComponent()
        {
            this.labelType = CreateLabel(13);
            this.labelColor = CreateLabel(46);
            this.labelStyle = CreateLabel(79);
            this.labelWidth = CreateLabel(112);

            this.comboBoxType = new StiComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(116, 13), Size = new Size(120, 24) };
            this.colorBoxColor = new StiColorBoxUX { Location = new Point(116, 46), Size = new Size(120, 24), ShowColorName = false, TabStop = false };
            this.comboBoxStyle = new StiComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(116, 79), Size = new Size(120, 24) };
            this.comboBoxWidth = new StiComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Location = new Point(116, 112), Size = new Size(120, 24) };

            foreach (Control control in new Control[] { comboBoxType, colorBoxColor, comboBoxStyle, comboBoxWidth })
                control.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;

            this.SuspendLayout();
            this.Controls.AddRange(new Control[] { comboBoxType, colorBoxColor, comboBoxStyle, comboBoxWidth, labelType, labelColor, labelStyle, labelWidth });
            this.Margin = new Padding(4);
            this.Name = "StiChartTrendLinesZoneControl";
            this.ShowClose = true;
            this.Size = new Size(257, 150);
            this.ResumeLayout(false);
        }
        #endregion

        public StiChartTrendLinesZoneControl(StiTrendLine trendLine)
        {
            this.InitializeComponent();

            if (this.DesignMode)
                return;

            this.trendLine = trendLine;
            this.Build();
        }
    }
}
