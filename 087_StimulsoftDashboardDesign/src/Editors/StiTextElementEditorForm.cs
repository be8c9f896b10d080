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
    /// The text element's editor: its text, the list of its measures (the values its text refers to), dropped from the
    /// dictionary, reordered and removed in the list, and the expression of the selected measure; a change is written back.
    /// </summary>
    public class StiTextElementEditorForm : StiElementEditorForm
    {
        #region Fields
        private readonly TextBox textBoxField;
        private bool lockRefresh;
        #endregion

        #region Properties
        internal StiMeterListBox MeasuresListBox { get; }

        internal StiHtmlTextEditorControl TextEditorControl { get; }

        private StiTextElement TextElement => Element as StiTextElement;
        #endregion

        #region Methods
        public override void ReadPropertiesFromElement()
        {
            lockRefresh = true;
            TextEditorControl.HtmlText = TextElement?.Text;
            lockRefresh = false;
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
        /// Puts the caret into the expression of the selected measure, all of it selected.
        /// </summary>
        public void GoToExpressionEditor()
        {
            textBoxField.Focus();
            textBoxField.SelectAll();
        }

        private void RefreshExpression()
        {
            lockRefresh = true;
            textBoxField.Text = MeasuresListBox.SelectedMeterItem?.Meter?.Expression ?? string.Empty;
            lockRefresh = false;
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
            ClientSize = new Size(240, 320);

            TextEditorControl = new StiHtmlTextEditorControl { Dock = DockStyle.Top, Height = 120 };
            TextEditorControl.RichTextBox.TextChanged += (sender, args) =>
            {
                if (lockRefresh || TextElement == null) return;

                TextElement.Text = TextEditorControl.HtmlText;
                RefreshElementView();
            };

            textBoxField = new TextBox { Dock = DockStyle.Bottom };
            textBoxField.TextChanged += (sender, args) =>
            {
                var meter = MeasuresListBox.SelectedMeterItem?.Meter;
                if (lockRefresh || meter == null) return;

                meter.Expression = textBoxField.Text;
                RefreshElementView();
            };

            MeasuresListBox = TakeDroppedColumn(new StiMeterListBox { Dock = DockStyle.Fill, Editor = this }, cell => TextElement?.GetMeasure(cell));
            MeasuresListBox.ElementsChanged += (sender, args) =>
            {
                WritePropertiesToElement();
                RefreshElementView();
            };
            MeasuresListBox.ElementsSelectedChanged += (sender, args) => RefreshExpression();
            Controls.Add(MeasuresListBox);
            Controls.Add(textBoxField);
            Controls.Add(TextEditorControl);

            ReadPropertiesFromElement();
        }
    }
}
