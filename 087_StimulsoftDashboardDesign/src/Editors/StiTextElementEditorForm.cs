using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Text;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Report.Chart.Design;
using Stimulsoft.Report.Design.Controls;

namespace Stimulsoft.Dashboard.Design.Editors
{
    /// <summary>
    /// The text element's editor: its text, the list of its measures (the values its text refers to), dropped from the
    /// dictionary, reordered and removed in the list, and the expression of the selected measure; a change is written back.
    /// The Insert button over the text pops the insert menu (data sources and their columns, variables, the measures), whose
    /// pick is written into the text at the caret.
    /// </summary>
    public class StiTextElementEditorForm : StiElementEditorForm
    {
        #region Fields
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
            TextBoxField.Focus();
            TextBoxField.Select(0, TextBoxField.Text.Length);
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

            MeasuresListBox = TakeDroppedColumn(new StiMeterListBox { Dock = DockStyle.Fill, Editor = this }, cell => TextElement?.GetMeasure(cell));
            MeasuresListBox.ElementsChanged += (sender, args) =>
            {
                WritePropertiesToElement();
                RefreshElementView();
            };
            Controls.Add(MeasuresListBox);
            AddExpressionBox(list => new Menu.StiTextExpressionMenu(MenuExpression, TextBoxField, this, list), MeasuresListBox);
            Controls.Add(TextEditorControl);

            // The insert menu is made anew for each popup, so it lists the measures and the dictionary as they are now.
            var menuInsert = new StiButtonItemX { AutoExpandOnClick = true, Name = "menuInsert" };
            menuInsert.PopupOpen += (sender, args) =>
            {
                menuInsert.SubItems.Clear();
                new Menu.StiTextFieldMenu(Report, menuInsert, this, TextElement).Create();
            };
            var insertMenuBar = new StiContextMenuBarX { AntiAlias = true, Font = new Font("Arial", 9F), Stretch = true, TabStop = false, WrapItemsDock = true };
            insertMenuBar.Items.Add(menuInsert);
            Controls.Add(insertMenuBar);

            var buttonInsert = new Stimulsoft.Controls.StiButton { Text = Loc.Get("MainMenu", "menuInsert"), Dock = DockStyle.Top, Name = "buttonInsert" };
            buttonInsert.Click += (sender, args) => menuInsert.Popup(buttonInsert.PointToScreen(new Point(0, buttonInsert.Height)));
            Controls.Add(buttonInsert);

            ReadPropertiesFromElement();
        }
    }
}
