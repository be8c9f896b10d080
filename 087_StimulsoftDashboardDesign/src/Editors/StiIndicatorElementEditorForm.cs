using System;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Indicator;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Report.Chart.Design;

namespace Stimulsoft.Dashboard.Design.Editors
{
    /// <summary>
    /// The indicator element's editor: the lists of its value, target and series meters, each holding one meter, and the
    /// expression of the meter selected in them; a change of a list or of the expression is written back.
    /// </summary>
    public class StiIndicatorElementEditorForm : StiElementEditorForm
    {
        #region Properties
        internal StiMeterListBox ValuesListBox { get; }

        internal StiMeterListBox TargetsListBox { get; }

        internal StiMeterListBox SeriesListBox { get; }

        private StiIndicatorElement IndicatorElement => Element as StiIndicatorElement;
        #endregion

        #region Methods
        public override void ReadPropertiesFromElement()
        {
            ValuesListBox.Items.Clear();
            TargetsListBox.Items.Clear();
            SeriesListBox.Items.Clear();
            if (IndicatorElement == null) return;

            ValuesListBox.AddItem(IndicatorElement.Value, StiMeterItemImage.Measure);
            TargetsListBox.AddItem(IndicatorElement.Target, StiMeterItemImage.Measure);
            SeriesListBox.AddItem(IndicatorElement.Series, StiMeterItemImage.Dimension);
        }

        public override void WritePropertiesToElement()
        {
            if (IndicatorElement == null) return;

            IndicatorElement.Value = ValuesListBox.FirstItem()?.Meter as StiValueIndicatorMeter;
            IndicatorElement.Target = TargetsListBox.FirstItem()?.Meter as StiTargetIndicatorMeter;
            IndicatorElement.Series = SeriesListBox.FirstItem()?.Meter as StiSeriesIndicatorMeter;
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

        public StiIndicatorElementEditorForm(StiElement element) : base(element)
        {
            Text = Loc.Get("Components", "StiIndicatorElement");
            ClientSize = new Size(240, 320);

            SeriesListBox = AddList(cell => IndicatorElement?.AddSeries(cell));
            TargetsListBox = AddList(cell => IndicatorElement?.AddTarget(cell));
            ValuesListBox = AddList(cell => IndicatorElement?.AddValue(cell));
            AddExpressionBox(list => new Menu.StiIndicatorExpressionMenu(MenuExpression, TextBoxField, this, list), ValuesListBox, TargetsListBox, SeriesListBox);

            ReadPropertiesFromElement();
        }
    }
}
