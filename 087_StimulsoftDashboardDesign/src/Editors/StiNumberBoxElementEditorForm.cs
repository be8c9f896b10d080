using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.NumberBox;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Report.Chart.Design;

namespace Stimulsoft.Dashboard.Design.Editors
{
    /// <summary>
    /// The number box element's editor: the list of its value meter (the numeric column it filters by), holding one
    /// meter; a change is written back.
    /// </summary>
    public class StiNumberBoxElementEditorForm : StiElementEditorForm
    {
        #region Properties
        internal StiMeterListBox ValuesListBox { get; }

        private StiNumberBoxElement NumberBoxElement => Element as StiNumberBoxElement;
        #endregion

        #region Methods
        public override void ReadPropertiesFromElement()
        {
            ValuesListBox.Items.Clear();
            if (NumberBoxElement == null) return;

            ValuesListBox.AddItem(NumberBoxElement.ValueMeter, StiMeterItemImage.Dimension);
        }

        public override void WritePropertiesToElement()
        {
            if (NumberBoxElement == null) return;

            NumberBoxElement.ValueMeter = ValuesListBox.FirstItem()?.Meter as StiValueNumberBoxMeter;
        }
        #endregion

        public StiNumberBoxElementEditorForm(StiElement element) : base(element)
        {
            Text = Loc.Get("Components", "StiNumberBoxElement");
            ClientSize = new Size(240, 120);

            ValuesListBox = TakeDroppedColumn(new StiMeterListBox { Dock = DockStyle.Top, Editor = this, AllowMultipleElements = false }, cell => NumberBoxElement?.AddValueMeter(cell));
            ValuesListBox.ElementsChanged += (sender, args) =>
            {
                WritePropertiesToElement();
                RefreshElementView();
            };
            Controls.Add(ValuesListBox);
            AddExpressionBox(list => new Menu.StiNumberBoxExpressionMenu(MenuExpression, TextBoxField, this, list), ValuesListBox);

            ReadPropertiesFromElement();
        }
    }
}
