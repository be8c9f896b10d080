using System;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Gauge;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Report.Chart.Design;

namespace Stimulsoft.Dashboard.Design.Editors
{
    /// <summary>
    /// The gauge element's editor: the lists of its value, target and series meters, each holding one meter, and the
    /// expression of the meter selected in them; a change of a list or of the expression is written back.
    /// </summary>
    public class StiGaugeElementEditorForm : StiElementEditorForm
    {
        #region Properties
        internal StiMeterListBox ValuesListBox { get; }

        internal StiMeterListBox TargetListBox { get; }

        internal StiMeterListBox SeriesListBox { get; }

        private StiGaugeElement GaugeElement => Element as StiGaugeElement;
        #endregion

        #region Methods
        public override void ReadPropertiesFromElement()
        {
            ValuesListBox.Items.Clear();
            TargetListBox.Items.Clear();
            SeriesListBox.Items.Clear();
            if (GaugeElement == null) return;

            ValuesListBox.AddItem(GaugeElement.Value, StiMeterItemImage.Measure);
            TargetListBox.AddItem(GaugeElement.Target, StiMeterItemImage.Measure);
            SeriesListBox.AddItem(GaugeElement.Series, StiMeterItemImage.Dimension);
        }

        public override void WritePropertiesToElement()
        {
            if (GaugeElement == null) return;

            GaugeElement.Value = ValuesListBox.FirstItem()?.Meter as StiValueGaugeMeter;
            GaugeElement.Target = TargetListBox.FirstItem()?.Meter as StiTargetGaugeMeter;
            GaugeElement.Series = SeriesListBox.FirstItem()?.Meter as StiSeriesGaugeMeter;
        }

        /// <summary>
        /// The expression box shows the expression of the meter selected in the list last selected (empty for none).
        /// </summary>
        internal new void RefreshExpression() => base.RefreshExpression();

        private StiMeterListBox AddList(Action<IStiAppDataCell> add)
        {
            var list = TakeDroppedColumn(new StiMeterListBox { Dock = DockStyle.Top, Editor = this, AllowMultipleElements = false }, add);
            list.ElementsChanged += (sender, args) =>
            {
                WritePropertiesToElement();
                RefreshElementView();
            };
            Controls.Add(list);
            return list;
        }
        #endregion

        public StiGaugeElementEditorForm(StiElement element) : base(element)
        {
            Text = Loc.Get("Components", "StiGaugeElement");
            ClientSize = new Size(240, 320);

            SeriesListBox = AddList(cell => GaugeElement?.AddSeries(cell));
            TargetListBox = AddList(cell => GaugeElement?.AddTarget(cell));
            ValuesListBox = AddList(cell => GaugeElement?.AddValue(cell));
            AddExpressionBox(list => new Menu.StiGaugeExpressionMenu(MenuExpression, TextBoxField, this, list), ValuesListBox, TargetListBox, SeriesListBox);

            ReadPropertiesFromElement();
        }
    }
}
