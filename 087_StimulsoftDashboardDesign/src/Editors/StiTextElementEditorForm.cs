using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Text;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Report.Chart.Design;

namespace Stimulsoft.Dashboard.Design.Editors
{
    /// <summary>
    /// The text element's editor: the list of its measures (the values its text refers to), dropped from the dictionary,
    /// reordered and removed in the list; a change is written back.
    /// </summary>
    public class StiTextElementEditorForm : StiElementEditorForm
    {
        #region Properties
        internal StiMeterListBox MeasuresListBox { get; }

        private StiTextElement TextElement => Element as StiTextElement;
        #endregion

        #region Methods
        public override void ReadPropertiesFromElement()
        {
            ReadMeasures();
        }

        public override void WritePropertiesToElement()
        {
            if (TextElement == null) return;

            TextElement.Measures = MeasuresListBox.ToItems().Select(i => i.Meter).OfType<StiTextMeasureMeter>().ToList();
        }

        /// <summary>
        /// Fills the list with the element's measures.
        /// </summary>
        public void ReadMeasures()
        {
            MeasuresListBox.Items.Clear();
            if (TextElement == null) return;

            MeasuresListBox.AddItems(TextElement.Measures, StiMeterItemImage.Measure);
        }

        /// <summary>
        /// Selects the last measure of the list (the one just added).
        /// </summary>
        public void SelectLastMeter()
        {
            MeasuresListBox.SelectedMeterItem = MeasuresListBox.LastItem();
        }
        #endregion

        public StiTextElementEditorForm(StiElement element) : base(element)
        {
            Text = Loc.Get("Components", "StiTextElement");
            ClientSize = new Size(240, 200);

            MeasuresListBox = new StiMeterListBox { Dock = DockStyle.Fill, Editor = this };
            MeasuresListBox.ElementsChanged += (sender, args) =>
            {
                WritePropertiesToElement();
                RefreshElementView();
            };
            Controls.Add(MeasuresListBox);

            ReadPropertiesFromElement();
        }
    }
}
