using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.WebContent;
using Stimulsoft.Dashboard.Design.Editors.Menu;
using Stimulsoft.Report.Design.Controls;

namespace Stimulsoft.Dashboard.Design.Editors
{
    /// <summary>
    /// The web content element's editor: its URL (an address, or a data column or variable of the report in the hyperlink
    /// form) typed or picked from the web content menu's columns and variables; a change is written back.
    /// </summary>
    public class DorlaRelContentElementEditorForm : StiElementEditorForm
    {
        #region Fields
        private readonly TextBox textBoxHyperlink;
        private bool lockRefresh;
        #endregion

        #region Properties
        internal StiButtonItemX ExpressionMenu { get; } = new StiButtonItemX();

        private DorlaRelContentElement ContentElement => Element as DorlaRelContentElement;
        #endregion

        #region Methods
        public override void ReadPropertiesFromElement()
        {
            lockRefresh = true;
            textBoxHyperlink.Text = ContentElement?.URL ?? string.Empty;
            lockRefresh = false;
        }

        public override void WritePropertiesToElement()
        {
            if (ContentElement == null) return;

            ContentElement.URL = textBoxHyperlink.Text;
        }

        /// <summary>
        /// Builds the web content menu (the report's columns and variables) for the URL box.
        /// </summary>
        internal void CreateExpressionMenu()
        {
            new DorlaRelContentExpressionMenu(ExpressionMenu, textBoxHyperlink, this, null).CreateItems();
        }
        #endregion

        public DorlaRelContentElementEditorForm(StiElement element) : base(element)
        {
            Text = Loc.Get("Components", "DorlaRelContentElement");
            ClientSize = new Size(240, 60);

            textBoxHyperlink = new TextBox { Dock = DockStyle.Top };
            textBoxHyperlink.TextChanged += (sender, args) =>
            {
                if (lockRefresh) return;

                WritePropertiesToElement();
                RefreshElementView();
            };
            Controls.Add(textBoxHyperlink);

            var buttonMenu = new Button { Dock = DockStyle.Top, Text = Loc.Get("PropertyMain", "Field") };
            buttonMenu.Click += (sender, args) =>
            {
                CreateExpressionMenu();
                ExpressionMenu.Popup(buttonMenu.PointToScreen(new Point(0, buttonMenu.Height)));
            };
            Controls.Add(buttonMenu);

            ReadPropertiesFromElement();
        }
    }
}
