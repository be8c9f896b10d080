using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Cards;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Report.Chart.Design;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Dashboard.Design.Editors
{
    /// <summary>
    /// The cards element's editor: the list of its columns, a column dropped from the dictionary added (a number summed, the
    /// others as dimensions), reordered and removed in the list; a change is written back.
    /// </summary>
    public class StiCardsElementEditorForm : StiElementEditorForm
    {
        #region Properties
        internal StiMeterListBox ColumnsListBox { get; }

        private StiCardsElement CardsElement => Element as StiCardsElement;
        #endregion

        #region Methods
        public override void ReadPropertiesFromElement()
        {
            ColumnsListBox.Items.Clear();
            if (CardsElement == null) return;

            ColumnsListBox.AddItems(CardsElement.Columns, StiMeterItemImage.Dimension);
        }

        public override void WritePropertiesToElement()
        {
            if (CardsElement == null) return;

            CardsElement.Columns = ColumnsListBox.ToItems().Select(i => i.Meter).OfType<StiCardsColumn>().ToList();
        }

        private void DropDataColumn()
        {
            var cell = StiDragDropColumnHelper.GetDraggedDataColumnOrVariable(Designer);
            if (cell == null || CardsElement == null) return;

            CardsElement.CreateMeter(cell);

            Designer.PageView.ResetDragging();
            ReadPropertiesFromElement();
            ColumnsListBox.SelectedMeterItem = ColumnsListBox.LastItem();
            RefreshElementView();
        }
        #endregion

        public StiCardsElementEditorForm(StiElement element) : base(element)
        {
            Text = Loc.Get("Components", "StiCardsElement");
            ClientSize = new Size(240, 200);

            ColumnsListBox = new StiMeterListBox { Dock = DockStyle.Fill, Editor = this, Designer = Designer };
            ColumnsListBox.ElementsChanged += (sender, args) =>
            {
                WritePropertiesToElement();
                RefreshElementView();
            };
            ColumnsListBox.ElementsDragDrop += (sender, args) => DropDataColumn();
            Controls.Add(ColumnsListBox);

            ReadPropertiesFromElement();
        }
    }
}
