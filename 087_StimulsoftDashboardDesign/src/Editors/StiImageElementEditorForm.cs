using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Image;
using Stimulsoft.Dashboard.Design.Editors.Menu;
using Stimulsoft.Report.Design.Controls;

namespace Stimulsoft.Dashboard.Design.Editors
{
    /// <summary>
    /// The image element's editor: the hyperlink of its image (a URL, or a data column, variable or resource of the report
    /// in the hyperlink form) typed or picked from the image menu's columns and variables; a change is written back.
    /// </summary>
    public class StiImageElementEditorForm : StiElementEditorForm
    {
        #region Fields
        private readonly TextBox textBoxHyperlink;
        private bool lockRefresh;
        #endregion

        #region Properties
        internal StiButtonItemX ExpressionMenu { get; } = new StiButtonItemX();

        private StiImageElement ImageElement => Element as StiImageElement;
        #endregion

        #region Methods
        public override void ReadPropertiesFromElement()
        {
            lockRefresh = true;
            textBoxHyperlink.Text = ImageElement?.ImageHyperlink ?? string.Empty;
            lockRefresh = false;
        }

        public override void WritePropertiesToElement()
        {
            if (ImageElement == null) return;

            ImageElement.ImageHyperlink = textBoxHyperlink.Text;
        }

        /// <summary>
        /// Builds the image menu (the report's columns and variables) for the hyperlink box.
        /// </summary>
        internal void CreateExpressionMenu()
        {
            new StiImageExpressionMenu(ExpressionMenu, textBoxHyperlink, this, null).CreateItems();
        }
        #endregion

        public StiImageElementEditorForm(StiElement element) : base(element)
        {
            Text = Loc.Get("Components", "StiImageElement");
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
