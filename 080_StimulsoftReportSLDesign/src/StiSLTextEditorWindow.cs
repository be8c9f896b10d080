using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report.SLDesign
{
    /// <summary>
    /// The SL designer's text and code editor window: a text box with the text (tabs and line breaks as the mode
    /// allows), OK and Cancel. It is shown without waiting; the caller reads DialogResult and TextValue when it
    /// closes.
    /// </summary>
    public class StiSLTextEditorWindow : StiWindow
    {
        #region Fields
        private readonly TextBox textBox;
        #endregion

        #region Properties
        public StiReport Report { get; }

        public IStiDesignerBase Designer { get; }

        public StiCodeEditorMode Mode { get; }

        /// <summary>
        /// True when the window was closed by OK.
        /// </summary>
        public new bool DialogResult { get; set; }

        /// <summary>
        /// The edited text.
        /// </summary>
        public string TextValue
        {
            get { return textBox.Text; }
            set { textBox.Text = value; }
        }
        #endregion

        #region Methods
        private Button AddButton(StackPanel panel, string text, bool result)
        {
            var button = new Button { Content = text, MinWidth = 75, Margin = new Thickness(4) };
            button.Click += (sender, e) =>
            {
                DialogResult = result;
                Close();
            };
            panel.Children.Add(button);
            return button;
        }
        #endregion

        public StiSLTextEditorWindow(StiReport report, IStiDesignerBase designer, string text, StiCodeEditorMode mode)
        {
            Report = report;
            Designer = designer;
            Mode = mode;
            Width = 500;
            Height = 350;

            textBox = new TextBox
            {
                Text = text,
                AcceptsReturn = (mode & StiCodeEditorMode.WantReturns) != 0,
                AcceptsTab = (mode & StiCodeEditorMode.WantTabs) != 0,
                TextWrapping = TextWrapping.Wrap,
                VerticalScrollBarVisibility = ScrollBarVisibility.Auto,
                Margin = new Thickness(4)
            };

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            AddButton(buttons, "OK", true);
            AddButton(buttons, "Cancel", false);

            var root = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Bottom);
            root.Children.Add(buttons);
            root.Children.Add(textBox);
            Content = root;
        }

        public StiSLTextEditorWindow(StiReport report, string text, StiCodeEditorMode mode)
            : this(report, null, text, mode)
        {
        }
    }
}
