using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.RangeSelector;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Report.Chart.Design;

namespace Stimulsoft.Dashboard.Design.Editors
{
    /// <summary>
    /// The range selector element's editor: the lists of its values (several), of its argument and of its series meter
    /// (one each); a change of a list is written back. The box above them edits the selected meter's expression, with
    /// the range selector's expression menu beside it (offering only date columns for the argument).
    /// </summary>
    public class StiRangeSelectorElementEditorForm : StiElementEditorForm
    {
        #region Properties
        internal StiMeterListBox ValuesListBox { get; }

        internal StiMeterListBox ArgumentsListBox { get; }

        internal StiMeterListBox SeriesListBox { get; }

        private StiRangeSelectorElement RangeSelectorElement => Element as StiRangeSelectorElement;
        #endregion

        #region Methods
        public override void ReadPropertiesFromElement()
        {
            ValuesListBox.Items.Clear();
            ArgumentsListBox.Items.Clear();
            SeriesListBox.Items.Clear();
            if (RangeSelectorElement == null) return;

            ValuesListBox.AddItems(RangeSelectorElement.Values, StiMeterItemImage.Measure);
            ArgumentsListBox.AddItem(RangeSelectorElement.Arguments, StiMeterItemImage.Dimension);
            SeriesListBox.AddItem(RangeSelectorElement.Series, StiMeterItemImage.Dimension);
        }

        public override void WritePropertiesToElement()
        {
            if (RangeSelectorElement == null) return;

            RangeSelectorElement.Values = ValuesListBox.ToItems().Select(i => i.Meter).OfType<StiValueRangeSelectorMeter>().ToList();
            RangeSelectorElement.Arguments = ArgumentsListBox.FirstItem()?.Meter as StiArgumentRangeSelectorMeter;
            RangeSelectorElement.Series = SeriesListBox.FirstItem()?.Meter as StiSeriesRangeSelectorMeter;
        }

        private StiMeterListBox AddList(bool allowMultipleElements, Action<IStiAppDataCell> add)
        {
            var list = TakeDroppedColumn(new StiMeterListBox { Dock = DockStyle.Top, Editor = this, AllowMultipleElements = allowMultipleElements }, add);
            list.ElementsChanged += (sender, args) =>
            {
                WritePropertiesToElement();
                RefreshElementView();
            };
            Controls.Add(list);
            return list;
        }
        #endregion

        public StiRangeSelectorElementEditorForm(StiElement element) : base(element)
        {
            Text = Loc.Get("Components", "StiRangeSelectorElement");
            ClientSize = new Size(240, 320);

            SeriesListBox = AddList(false, cell => RangeSelectorElement?.AddSeriesMeter(cell));
            ArgumentsListBox = AddList(false, cell => RangeSelectorElement?.AddArgumentMeter(cell));
            ValuesListBox = AddList(true, cell => RangeSelectorElement?.AddValueMeter(cell));
            AddExpressionBox(list => new Menu.StiRangeSelectorExpressionMenu(MenuExpression, TextBoxField, this, list, list == ArgumentsListBox), ValuesListBox, ArgumentsListBox, SeriesListBox);

            ReadPropertiesFromElement();
        }
    }
}
