using System;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Progress;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Report.Chart.Design;

namespace Stimulsoft.Dashboard.Design.Editors
{
    /// <summary>
    /// The progress element's editor: the lists of its value, target and series meters, each holding one meter, and the
    /// expression of the meter selected in them; a change of a list or of the expression is written back.
    /// </summary>
    public class StiProgressElementEditorForm : StiElementEditorForm
    {
        #region Properties
        internal StiMeterListBox ValuesListBox { get; }

        internal StiMeterListBox TargetsListBox { get; }

        internal StiMeterListBox SeriesListBox { get; }

        private StiProgressElement ProgressElement => Element as StiProgressElement;
        #endregion

        #region Methods
        public override void ReadPropertiesFromElement()
        {
            ValuesListBox.Items.Clear();
            TargetsListBox.Items.Clear();
            SeriesListBox.Items.Clear();
            if (ProgressElement == null) return;

            ValuesListBox.AddItem(ProgressElement.Value, StiMeterItemImage.Measure);
            TargetsListBox.AddItem(ProgressElement.Target, StiMeterItemImage.Measure);
            SeriesListBox.AddItem(ProgressElement.Series, StiMeterItemImage.Dimension);
        }

        public override void WritePropertiesToElement()
        {
            if (ProgressElement == null) return;

            ProgressElement.Value = ValuesListBox.FirstItem()?.Meter as StiValueProgressMeter;
            ProgressElement.Target = TargetsListBox.FirstItem()?.Meter as StiTargetProgressMeter;
            ProgressElement.Series = SeriesListBox.FirstItem()?.Meter as StiSeriesProgressMeter;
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

        public StiProgressElementEditorForm(StiElement element) : base(element)
        {
            Text = Loc.Get("Components", "StiProgressElement");
            ClientSize = new Size(240, 320);

            SeriesListBox = AddList(cell => ProgressElement?.AddSeries(cell));
            TargetsListBox = AddList(cell => ProgressElement?.AddTarget(cell));
            ValuesListBox = AddList(cell => ProgressElement?.AddValue(cell));
            AddExpressionBox(list => new Menu.StiProgressExpressionMenu(MenuExpression, TextBoxField, this, list), ValuesListBox, TargetsListBox, SeriesListBox);

            ReadPropertiesFromElement();
        }
    }
}
